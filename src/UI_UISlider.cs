/*
 * Keeps this UI element over the screen position of a world object, found by name through a camera
 * that is also found by name.
 */
using UnityEngine;

public class UI_UISlider : MonoBehaviour {

	public string CamName;
	public string TargetName;

	GameObject Trg;
	Camera Cam;

	public void OnEnable()
	{
		GameObject go = GameObject.Find (CamName);
		if (!go)return;

		Cam = go.GetComponent<Camera>();
		Trg = GameObject.Find (TargetName);
	}
	
	// Update is called once per frame
	void Update () {

		if (Cam && Trg) {
			Vector3 pos = Cam.WorldToScreenPoint(Trg.transform.position);
			// Moves the origin from the bottom-left corner to the screen centre, then divides by
			// the canvas scale factor to get local units.
			pos.x -= Screen.width/2;
			pos.y -= Screen.height/2;
		
			pos /= MainGUI.Instance.MainMenu.scaleFactor;
		
			transform.localPosition = pos;
		}
	}

}
