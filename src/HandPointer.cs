using UnityEngine;

public class HandPointer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The pointer moves 3 units down over one second, then jumps back and repeats, because the
		// loop type is loop rather than ping-pong.
		iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.position.y - 3f,
			"time", 1f,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.loop
		));
	}

	// Update is called once per frame
	void Update () {

	}
}
