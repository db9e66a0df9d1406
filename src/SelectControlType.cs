/*
 * Pauses the game until the player picks a control scheme. Either choice stores it, saves,
 * unpauses, plays the hide animation and destroys the object one second later.
 */
using UnityEngine;

public class SelectControlType : MonoBehaviour {

	public void Start () {
		GameGUI.isPaused = true;
		Time.timeScale = 0f;
	}

	public void Relative () {
		GameEnvironment.ControlType = ShipControlType.Relative;
		GameGUI.isPaused = false;
		Time.timeScale = 1f;
		GameEnvironment.Save ();
		GetComponent<Animator> ().SetBool ("show", false);
		Destroy (this.gameObject, 1f);
	}

	public void Touch () {
		GameEnvironment.ControlType = ShipControlType.Touch;
		GameGUI.isPaused = false;
		Time.timeScale = 1f;
		GameEnvironment.Save ();
		GetComponent<Animator> ().SetBool ("show", false);
		Destroy (this.gameObject, 1f);
	}
}
