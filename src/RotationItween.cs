using UnityEngine;

public class RotationItween : MonoBehaviour {

	void Start () {
		
		// Swings to z 180 and back each second, looping forever.
		iTween.RotateTo (gameObject, iTween.Hash ("z", 180f, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
