/*
 * Plays ring items in round-robin order: each PlayOne uses the next entry of allCircleLoopItem,
 * wrapping to index 0 after the last.
 */
using UnityEngine;
using DG.Tweening;

public class UiBtnDash_CircleLoop : MonoBehaviour
{
    public CircleLoopItem[] allCircleLoopItem;
    int index;

    internal void PlayOne(float size)
    {
        allCircleLoopItem[index].Play(size);
        index++;
        if (index >= allCircleLoopItem.Length)
            index = 0;
    }
}
