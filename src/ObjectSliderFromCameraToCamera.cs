/*
 * Maps this object from one camera's view into another's. Each frame its screen point in CamFrom
 * becomes a ray from CamTo, and GO is placed where that ray meets y = 0. GO takes this object's
 * rotation, reduced to yaw when UseYRotation is set.
 */
using UnityEngine;

public class ObjectSliderFromCameraToCamera : MonoBehaviour {

    public string CamFromTag;
    public string CamToTag;

    public GameObject GO;

    private Camera CamFrom;
    private Camera CamTo;

    public bool UseYRotation = true;

	void Start () {
        // A tag that no object carries leaves its camera null, and the check below turns this off.
        CamFrom = GameObject.FindGameObjectWithTag(CamFromTag)?.GetComponent<Camera>();
        CamTo = GameObject.FindGameObjectWithTag(CamToTag)?.GetComponent<Camera>();
        if (!CamFrom || !CamTo) {
            enabled = false;
        }
	}

    private void LateUpdate() {
        // A missing or destroyed GO switches the component off, and nothing shown here turns it
        // back on.
        if (GO == null) {
            enabled = false;
            return;
        }

        Vector3 screenPoint = CamFrom.WorldToScreenPoint(transform.position);

        Ray ray = CamTo.ScreenPointToRay(screenPoint);
        // origin.y / direction.y is the signed distance along the ray to y = 0; a downward ray has
        // negative direction.y, hence the subtraction.
        var view = ray.origin - ray.direction * (ray.origin.y / ray.direction.y);

        GO.transform.position = view;
        // The full rotation is copied first so that the yaw read below comes from this object.
        GO.transform.rotation = transform.rotation;

        if (UseYRotation) {
            GO.transform.rotation = Quaternion.Euler(0, GO.transform.rotation.eulerAngles.y, 0);
        }
    }
}
