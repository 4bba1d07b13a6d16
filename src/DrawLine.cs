/*
 * Holds an inspector-set GameObject array; ExecuteInEditMode lets it exist in edit mode, but it
 * does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawLine : MonoBehaviour
{
    public GameObject[] GameObjects;
}
