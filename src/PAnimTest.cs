/*
 * Holds serialized fields naming a PAnimRoot and a group, plus a play flag, and has no behaviour.
 */
using UnityEngine;

public class PAnimTest : MonoBehaviour {

    public bool playAnim = false;
    public PAnimRoot animRoot;
    public string animName;

}
