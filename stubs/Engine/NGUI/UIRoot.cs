// Stand-in for NGUI's UIRoot: marks the root of an NGUI hierarchy (NGUI scales it to the screen; nothing is
// scaled here).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
