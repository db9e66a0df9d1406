/*
 * Once at start, projects this object through the camera tagged CamFromTag. It casts a ray from
 * the same screen point through the camera tagged CamToTag and places a copy of PlaceObject, with
 * no rotation, at the first collider hit.
 */
using UnityEngine;

[AddComponentMenu("Game/Other/Raycast from camera to camera")]
public class RayCastFromCameraToCamera : MonoBehaviour {

    public GameObject PlaceObject;
    public string CamFromTag;
    public string CamToTag;

    void Start()
    {
        Camera camFrom = FindCam(CamFromTag);
        Camera camTo = FindCam(CamToTag);

        // If either camera is missing, nothing is placed.
        if (!camFrom || !camTo) {
            return;
        }

        Vector3 screenPoint = camFrom.WorldToScreenPoint(transform.position);
        Ray _ray = camTo.ScreenPointToRay(screenPoint);

        RaycastHit _rh;
        if (Physics.Raycast(_ray,out _rh, float.MaxValue)) {
            Instantiate(PlaceObject, _rh.point, Quaternion.identity);
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Returns null when no object has the tag or the tagged object has no Camera.
    /// </summary>
    Camera FindCam(string tag)
    {
        GameObject tagged = GameObject.FindGameObjectWithTag(tag);

        if (!tagged) {
            return null;
        }

        return tagged.GetComponent<Camera>();
    }
}
