/*
 * An empty MonoBehaviour: its Start and Update bodies are empty, so attaching it changes nothing
 * at runtime.
 */
using UnityEngine;

public class SceneGUIRotate : MonoBehaviour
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
