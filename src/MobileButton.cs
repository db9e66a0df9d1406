/*
 * Lets a keyboard key press a UI Button and hides the button on platforms it is not meant for.
 * Start caches the Button and removes this component when the object has none.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobileButton : MonoBehaviour
{
    public KeyCode Key;

    public bool AndroidOnly = false;
    public bool IPhoneOnly = false;

    Button uiButton;

    void Start()
    {
        // A button flagged for one platform is hidden on every other.
        if ((IPhoneOnly && Application.platform != RuntimePlatform.IPhonePlayer)
            || (AndroidOnly && Application.platform != RuntimePlatform.Android))
        {
            this.gameObject.SetActive(false);
        }

        uiButton = this.GetComponent<Button>();

        if (!uiButton)
        {
            Destroy(this);
        }
    }

    void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so holding the key clicks once.
        if (Input.GetKeyDown(Key))
        {
            uiButton.onClick.Invoke();
        }
    }
}
