/*
 * An empty MonoBehaviour whose Start and Update do nothing, so attaching it has no runtime effect.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
