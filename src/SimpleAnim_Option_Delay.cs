/*
 * Adds plusDelay to the delay of every SimpleAnim on the same GameObject when it wakes. A zero
 * value does nothing.
 */
using UnityEngine;

public class SimpleAnim_Option_Delay : MonoBehaviour
{
    public float plusDelay;

    void Awake()
    {
        if (plusDelay == 0.0f)
            return;

        SimpleAnim[] anim_list = gameObject.GetComponents<SimpleAnim>();

        for (int i = 0; i < anim_list.Length; i++)
        {
            anim_list[i].delay += plusDelay;
        }
    }
}
