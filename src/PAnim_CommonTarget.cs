using UnityEngine;

/// <summary>
/// The target and delay shared by the PAnim parts on the same object.
/// </summary>
public class PAnim_CommonTarget : MonoBehaviour
{
    public GameObject target;
    public float delay;
}
