// Stand-in for NGUI's UIDragScrollView: drags on this object scroll a view in NGUI; here it is only present.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
