/*
 * Main-menu settings panel. On enable it copies the saved audio, sensitivity, control type,
 * accelerometer and touch settings into the widgets. The change handlers play the button sound and
 * write the values back to GameEnvironment. It also opens credits, external pages and a bug-report
 * email that carries device details. Closing animates out over about 0.2 unscaled seconds and
 * destroys the panel. Instance points to the live panel from Start until OnDestroy.
 */
using System.Collections;
using uScript;
using UnityEngine;
using UnityEngine.UI;

public class UI_Pnl_Settings : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start and cleared in OnDestroy, so it is null whenever no settings panel exists
    /// or its Start has not run yet.
    /// </summary>
    public static UI_Pnl_Settings Instance;

    public Slider Music;
    public Slider SFX;

    public Toggle Folow;
    public Toggle Relativ;

    public Slider Sensitivity;

    public Toggle fx3D_Accelerometr;
    public Toggle fx3D_Native;
    public Toggle fx3D_Off;

    public Toggle Touch3D_On;
    public Toggle Touch3D_Off;

    public PlaySound CloseSound;
    public PlaySound OpenSound;

    public Animator Anim;

    public GameObject CreditsPref;

    public void OnEnable()
    {
        // Sliders use 0..100 for stored 0..1 values, so a stored SFX volume of 0.5 shows as 50.
        Music.value = GameEnvironment.MusicVolume * 100;
        SFX.value = GameEnvironment.SFXVolume * 100;

        Sensitivity.value = GameEnvironment.ControlSensitivity * 100;

        Folow.isOn = false;
        Relativ.isOn = false;

        if (GameEnvironment.ControlType == ShipControlType.Touch)
        {
            Folow.isOn = true;
        }

        if (GameEnvironment.ControlType == ShipControlType.Relative)
        {
            Relativ.isOn = true;
        }

        // AcceleratorOff overrides AcceleratorOn; when it is off, Native is checked exactly when
        // Accelerometer is not.
        if (GameEnvironment.AcceleratorOff)
        {
            fx3D_Accelerometr.isOn = false;
            fx3D_Native.isOn = false;
            fx3D_Off.isOn = true;
        }
        else
        {
            fx3D_Accelerometr.isOn = GameEnvironment.AcceleratorOn;
            fx3D_Native.isOn = !GameEnvironment.AcceleratorOn;
            fx3D_Off.isOn = false;
        }
        if (GameEnvironment.ForceTouch)
        {
            Touch3D_On.isOn = true;
        }
        else
        {
            Touch3D_Off.isOn = true;
        }
    }

    public void AcceleratorChange()
    {
        MainGUI.Instance.ButtonSound.Play();
        GameEnvironment.AcceleratorOn = fx3D_Accelerometr.isOn;
    }

    public void AcceleratorOffChange()
    {
        MainGUI.Instance.ButtonSound.Play();
        GameEnvironment.AcceleratorOff = fx3D_Off.isOn;
    }

    public void SensitivityChange()
    {
        GameEnvironment.ControlSensitivity = Sensitivity.value / 100;
    }

    public void MusicChange()
    {
        GameEnvironment.MusicVolume = Music.value / 100;
        GameEnvironment.Music.Volume = GameEnvironment.MusicVolume;
    }

    public void SFXChange()
    {
        GameEnvironment.SFXVolume = SFX.value / 100;
        GameEnvironment.Sfx.Volume = GameEnvironment.SFXVolume;
        GameEnvironment.SuperSfx.Volume = GameEnvironment.SFXVolume;
    }

    public void ControlTouchChange()
    {
        MainGUI.Instance.ButtonSound.Play();
        // Only the toggle that turned on writes, because this handler also runs when the toggle
        // switches off.
        if (Folow.isOn)
            GameEnvironment.ControlType = ShipControlType.Touch;
    }

    public void ControlRelativChange()
    {
        MainGUI.Instance.ButtonSound.Play();
        if (Relativ.isOn)
            GameEnvironment.ControlType = ShipControlType.Relative;
    }

    public void Touch3dOn()
    {
        MainGUI.Instance.ButtonSound.Play();
        GameEnvironment.ForceTouch = Touch3D_On.isOn;
        // When DefaultForceTouch returns false, the UI snaps back to Off even if On was chosen.
        if (!GameEnvironment.DefaultForceTouch())
        {
            Touch3D_Off.isOn = true;
            return;
        }
    }

    public void Touch3dOff()
    {
        MainGUI.Instance.ButtonSound.Play();
        // Stores true only when On is checked and DefaultForceTouch permits it.
        GameEnvironment.ForceTouch = Touch3D_On.isOn && GameEnvironment.DefaultForceTouch();
        if (!GameEnvironment.DefaultForceTouch())
        {
            Touch3D_Off.isOn = true;
            return;
        }
    }

    public void Credits()
    {
        MainGUI.Instance.ButtonSound.Play();
        GameObject Creds = Instantiate(CreditsPref);
        // The credits canvas is parented under the main GUI and given its UI camera, so it renders
        // in the same space as the menu.
        Creds.transform.SetParent(MainGUI.Instance.transform);
        Creds.GetComponent<Canvas>().worldCamera = MainGUI.Instance.UI2Camera;
    }

    public void OurGames()
    {
        MainGUI.Instance.ButtonSound.Play();
        Application.OpenURL("http://www.studio.example/");
    }

    public void Url(string url)
    {
        MainGUI.Instance.ButtonSound.Play();
        Application.OpenURL(url);
    }

    public void QBA()
    {
        MainGUI.Instance.ButtonSound.Play();
        string YourEmailAddress = "support@studio.example";
        // The subject and body are escaped separately so that their spaces and newlines survive
        // inside the mailto query.
        string MailSubject = EscapeURL("Bug reporting or Inquiry");
        string MailBody = EscapeURL("Click here to enter text.\n->\n\n\n\n\n\n\n\n\n\n\n\n" +
        "_________________________________________" +
        "\nDevice Model : " + SystemInfo.deviceModel +
        "\nDevice OS : " + SystemInfo.operatingSystem +
        "\nVersion : " + Application.version);

        Application.OpenURL("mailto:" + YourEmailAddress + "?subject=" + MailSubject + "&body=" + MailBody);
    }

    string EscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void CloseSettings()
    {
        StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        Anim.SetBool("show", false);
        CloseSound.Play();

        float t = 0;
        // Unscaled time keeps the close delay working even when timeScale is 0.
        while (t <= 0.2f)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        Anim.SetBool("show", true);

        Destroy(gameObject);
    }

    public void OnDestroy()
    {
        Instance = null;
    }

    public void Start ()
    {
        Instance = this;
    }
}
