/*
 * Shows one dialog replica after DelayTimer seconds and can start the next one in a chain.
 * MakeDialog spawns the replica's prefab only if it is still marked to show and not suppressed,
 * then clears Show so the replica appears once. When a dialog appears and NextReplic is set, the
 * coroutine waits for that dialog object to be destroyed and then enables NextReplic, whose own
 * Start begins its delay.
 */
using UnityEngine;
using System.Collections;

public class ShowDialog : MonoBehaviour {

	public string ReplicaId;
	public bool NoIncoming = false;
	public bool NoStartTime = false;
	public float DelayTimer = 0;
	public bool DelGameObject = false;

	public ShowDialog NextReplic = null;

	void Start () {
		StartCoroutine (DelayMake ());
	}

	IEnumerator DelayMake() {
		yield return new WaitForSeconds(DelayTimer);
		GameObject go = MakeDialog ();
		// If no dialog appeared, NextReplic is never enabled and the chain stops here.
		if (NextReplic && go) {
			while (go) {
				yield return null;
			} //while
			NextReplic.enabled = true;
		} //if
		DestroyThis ();
	} //IEnumerator

	private GameObject MakeDialog () {
		DialogReplica dr = GameEnvironment.GetDialogReplica (ReplicaId);
		if (dr != null && dr.Show && !dr.DontShow) {
			dr.Show = false;
			GameObject go = Instantiate (dr.Pref);
			UI_ShowDialog dialog = go.GetComponent<UI_ShowDialog>();
			dialog.Replica = dr;
			dialog.NoIncoming = NoIncoming;
			dialog.NoStartTime = NoStartTime;
				return go;
		} //if
		return null;
	} //f MakeDialog

	private void DestroyThis () {
		if (DelGameObject) {
			Destroy (this.gameObject);
		} else {
			Destroy (this);
		} //if
	} //f DestroyThis
}
