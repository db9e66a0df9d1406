/*
 * Each frame moves GO to where the main camera's ray through this object's screen point meets the
 * plane y = 0. It can copy this object's rotation and then keep only its yaw.
 */
using UnityEngine;

public class ObjectSlider : MonoBehaviour {

    public GameObject GO;
    public bool UseRotation = false;
    public bool UseYRotation = true;

	void Start () {
	}

    public void LateUpdate() {

        Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(transform.position));
        // Origin y 10 and direction y -0.5 give a factor of -20, so the point lies 20 units along
        // the ray, at y 0.
        var view = ray.origin - ray.direction * (ray.origin.y / ray.direction.y);

        GO.transform.position = view;

        if (UseRotation) {
            GO.transform.rotation = transform.rotation;
        }
        
        if (UseYRotation) {
            GO.transform.rotation = Quaternion.Euler(0,GO.transform.rotation.eulerAngles.y,0);
        }
    }
}
