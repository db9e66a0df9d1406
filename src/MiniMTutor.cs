/*
 * Shows a click tutorial that points at a button on a given stage. Start removes the component
 * unless a stage is loaded and it matches StageID (an empty StageID matches any stage). It also
 * removes the component when the TutorInfo with the same Id has already been shown Count times.
 * Otherwise Scenario waits StartTime seconds and then for any win panel to close. It spawns Pref
 * under the main menu, positions its pointer over Btn and counts one more showing.
 */
using UnityEngine;
using System.Collections;

public class MiniMTutor : MonoBehaviour {

	public string Id;
	public float StartTime;
	public GameObject Pref;
	public GameObject Btn;
	public Camera Cam;
	public GameObject HideCam;

	// MiniM begin
	public string MiniMissionId;
	public string StageID;
	// MiniM end

	private TutorInfo Tut;

	void Start () {
		if (!EnabledMM ()) {
			Destroy(this);
			return;
		}
		foreach (TutorInfo info in GameEnvironment.DataBase.Tutorials) {
			if (info.Id == Id) {
				Tut = info;
				break;
			}
		}
		if (Tut.Done >= Tut.Count) {
			Destroy (this);
		} else {
			StartCoroutine (Scenario());
		} //if
	} //f Start

	private bool EnabledMM() {
		if (StageEnviroment.Current == null) {
			return false;
		} //if

		if (StageID != string.Empty && StageID != StageEnviroment.Current.Id) {
			return false;
		} //if

		if (!Cam) {
			// Falls back to the camera of the enclosing canvas when none is assigned.
			Cam = GetComponentInParent<Canvas>().worldCamera;
		} //if

		return true;
	} //enf EnabledMM
	
	IEnumerator Scenario() {
		yield return new WaitForSeconds(StartTime);
		while (UI_Pnl_win.Instance) {
			yield return null;
		} //while
		if (HideCam) {
			HideCam.SetActive (false);
		} //if
		GameObject go = Instantiate (Pref);
		go.transform.SetParent (MainGUI.Instance.transform, false);
		UI_ClickTutorial ct = go.GetComponent<UI_ClickTutorial>();
		ct.Parent = Btn;
		ct.TutOnStageInfo = true;
		// Btn is seen through Cam, but the pointer lives under the tutorial's own camera, so the
		// position is carried across in screen space.
		Vector3 pos = Cam.WorldToScreenPoint (Btn.transform.position);
		ct.Pos.position = ct.Cam.ScreenToWorldPoint (pos);
		Tut.Done++;
		Destroy (this);
	} //IEnumerator Scenario
	
	void Update () {
	
	} //f Update
} //c MiniM_Tutor
