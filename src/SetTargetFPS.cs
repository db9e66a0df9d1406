using UnityEngine;

public class SetTargetFPS : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Set in Awake so the cap applies before the first frame.
		Application.targetFrameRate = 60;
	}
}
