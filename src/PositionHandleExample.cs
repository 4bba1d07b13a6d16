/*
 * Turns its transform every frame to face a serialized target position, in edit mode too because
 * of ExecuteInEditMode. targetPosition reads and writes the same field.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PositionHandleExample : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_TargetPosition = new Vector3(1, 0, 2);

    public Vector3 targetPosition
    {
        get {
            return m_TargetPosition;
        }
        set {
            m_TargetPosition = value;
        }
    }

    public virtual void Update()
    {
        transform.LookAt(m_TargetPosition);
    }
}
