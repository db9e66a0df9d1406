/*
 * Runs the end-of-game sequence as one coroutine started in Start. It waits while a dialog is
 * shown, a revive is in progress or the static Wait flag is set. It then hides the boost and touch
 * controls, restores normal time scale and disarms the ship. After TimeToHyper seconds it spawns a
 * hyper-exit effect and a mover at the player's pose and hides the player. After TimeToMove more
 * seconds it removes the effect, pushes the mover forward for TimeMove seconds and destroys it.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {

	/// <summary>
	/// Static, so other code can hold the sequence before it starts; it is checked only after the
	/// dialog and revive wait has ended.
	/// </summary>
	public static bool Wait = false;
	public GameObject HyperExitPrefab;
	public GameObject MovePrefab;
	public float TimeToHyper = 2f;
	public float TimeToMove = 2f;
	public float TimeMove = 1f;
	public float speed = 15f;


	void Start () {
		StartCoroutine (End());
	}

	IEnumerator End() {
		while (UI_ShowDialog.IsShow || CameraSlider.isRevive) {
			yield return null;
		} //while
		while (Wait) {
			yield return null;
		} //while

		GameGUI.Instance.BoostButtons.gameObject.SetActive (false);
		TapControl.Instance.TouchAnim.SetBool ("show", false);
		TapControl.Instance.StopAllCoroutines ();

		Time.timeScale = 1f;
		ShipContol.Instance.DeActivateTurrets ();
		ShipContol.Instance.ControlType = ShipControlType.Non;
		ShipContol.Instance.transform.localRotation = Quaternion.AngleAxis (0f, Vector3.forward);
		CameraSlider.isGameOver = false;
		CameraSlider.Instance.GameOver(0f);
		yield return new WaitForSeconds(TimeToHyper);
		GameObject hyperExit = Instantiate (HyperExitPrefab, ShipContol.Player.transform.position, ShipContol.Player.transform.rotation);
		GameObject mover = Instantiate (MovePrefab, ShipContol.Player.transform.position, ShipContol.Player.transform.rotation);

		ShipContol.Player.SetActive(false);
		yield return new WaitForSeconds(TimeToMove);
		Destroy(hyperExit);

		float t = 0f;
		while (t < TimeMove){
			t += Time.deltaTime;
			// Checks mover because another script may destroy the prefab during the move.
			if (mover)
				mover.transform.position = Vector3.Lerp(mover.transform.position, mover.transform.position + ShipContol.Player.transform.forward * speed, Time.deltaTime * speed);
			yield return null;
		}

		if (mover)
			Destroy (mover);
	}

}
