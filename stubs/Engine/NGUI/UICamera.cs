// Stand-in for NGUI's UICamera: the screen position of the last touch or click event. The start sets it
// when it delivers a click; it stays where it was otherwise.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static Vector2 lastEventPosition = Vector2.zero;
}
