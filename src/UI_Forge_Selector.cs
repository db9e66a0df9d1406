/*
 * Keeps a marker on UI_Forge.ActiveMod and stretches Line from it toward Forge, shortened by
 * ForgeRadius. The object turns itself off when there is no active mod. OnEnable resets lastPos so
 * the next Update recomputes the line.
 */
using UnityEngine;

public class UI_Forge_Selector : MonoBehaviour
{
    public GameObject Line;
    public RectTransform LineTransform;

    public GameObject Forge;
    RectTransform ForgeTransform;
    public float ForgeRadius = 150;

    Vector3 lastPos = Vector3.zero;

    void Update ()
    {
        if (!UI_Forge.ActiveMod)
        {
            gameObject.SetActive(false);
            return;
        }
        if (lastPos != UI_Forge.ActiveMod.transform.localPosition)
        {
            transform.localPosition = UI_Forge.ActiveMod.transform.localPosition;
            Line.transform.LookAt(ForgeTransform, Vector3.back);
            float dist = (transform.localPosition + transform.parent.localPosition - ForgeTransform.localPosition).magnitude;
            LineTransform.sizeDelta = new Vector2(LineTransform.sizeDelta.x, dist - ForgeRadius);
        }
        lastPos = UI_Forge.ActiveMod.transform.localPosition;
    }

    public void OnEnable()
    {
        if (!UI_Wnd_Lab.Instance || !UI_Forge.ActiveMod)
        {
            gameObject.SetActive(false);
            return;
        }
        transform.localPosition = UI_Forge.ActiveMod.transform.localPosition;
        ForgeTransform = (RectTransform)Forge.transform;
        lastPos = Vector3.zero;
    }
}
