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
        // IPhoneOnly hides the button on every platform; AndroidOnly is not read.
        if (IPhoneOnly)
        {
            this.gameObject.SetActive(false);
        }

        uiButton = this.GetComponent<Button>();

        // Without a Button there is nothing to invoke, so the component removes itself.
        if (!uiButton)
        {
            Destroy(this);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(Key))
        {
            uiButton.onClick.Invoke();
        }
    }
}
