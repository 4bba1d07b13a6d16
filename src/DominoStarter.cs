/*
 * Base for domino starters: each must start its sequence and take its owning player.
 */
using UnityEngine;
using common;
using play;

public abstract class DominoStarter : MonoBehaviour
{
    public abstract void Play();
    public abstract void Initlize(PlayerType onwer);
}
