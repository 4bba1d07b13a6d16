using UnityEngine;

/// <summary>
/// Holds a set of transforms (for example the coin places of a mini-game pattern). Left empty, it
/// holds its direct children.
/// </summary>
public class TranformHolder : MonoBehaviour
{
    public Transform[] allTransform;

    void Awake()
    {
        if (allTransform == null || allTransform.Length == 0)
        {
            allTransform = new Transform[transform.childCount];
            for (int i = 0; i < allTransform.Length; i++)
            {
                allTransform[i] = transform.GetChild(i);
            }
        }
    }
}
