/*
 * Holds a Rigidbody2D reference set in the inspector. Its Update is empty, so it does nothing at
 * runtime.
 */
using UnityEngine;

public class TestSpin : MonoBehaviour
{
    public Rigidbody2D rigied2DStick;

    // Update is called once per frame
    void Update()
    {
        
    }
}
