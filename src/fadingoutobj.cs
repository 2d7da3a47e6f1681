/*
 * Fades the object's tk2dSprite by 0.007 alpha per frame, resetting its tint to white, and
 * disables itself once alpha is no longer above zero.
 */
using UnityEngine;

public class fadingoutobj : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (gameObject.GetComponent<tk2dSprite>().color.a > 0) {
			gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, gameObject.GetComponent<tk2dSprite>().color.a - 0.007f);
		} else {
			enabled = false;
		}
	}
}
