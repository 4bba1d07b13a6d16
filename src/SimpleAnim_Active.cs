/*
 * Each time this component is enabled, it sets target active when inActive is true and inactive
 * otherwise.
 */
using UnityEngine;

public class SimpleAnim_Active : MonoBehaviour {

	public bool inActive = true;
	public GameObject target;
    void OnEnable()
    {
		target.SetActive(inActive);
	}
}
