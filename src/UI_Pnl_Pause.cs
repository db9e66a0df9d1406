/*
 * In-game pause panel. On enable it freezes time, marks the game paused and copies the saved
 * audio, control, accelerometer and touch settings into its widgets. It also fills the mission tab
 * for the current stage. The change handlers write widget values back to GameEnvironment. On
 * disable it hands the control type to the ship and restores the earlier time scale.
 */
using System.Collections;
using uScript;
using UnityEngine;
using UnityEngine.UI;

public class UI_Pnl_Pause : MonoBehaviour
{
    public Slider Music;
    public Slider SFX;

    public Toggle Folow;
    public Toggle Relativ;

    public Slider Sensitivity;

    public Toggle fx3D_Accelerometr;
    public Toggle fx3D_Native;
    public Toggle fx3D_Off;

    public Toggle RecOn;
    public Toggle RecOff;

    public Toggle Touch3D_On;
    public Toggle Touch3D_Off;

    public PlaySound CloseSound;

    public UI_ChallengeTab MissionTab;

    /// <summary>
    /// Holds the time scale from before the pause, so that resuming restores it rather than forcing
    /// 1.
    /// </summary>
    float tekTimeScale;

    private StageInfoData _stage;

    public void OnEnable()
    {
        GameGUI.Instance.PauseArt.SetActive(false);

        tekTimeScale = Time.timeScale;
        // With timeScale at 0, any wait while paused has to use unscaled time.
        Time.timeScale = 0;
        GameGUI.isPaused = true;


        TapControl.Instance.StopAllCoroutines();


        // Sliders run 0..100 while the stored values are 0..1, so a volume of 0.75 shows as 75.
        Music.value = GameEnvironment.MusicVolume * 100;
        SFX.value = GameEnvironment.SFXVolume * 100;

        Sensitivity.value = GameEnvironment.ControlSensitivity * 100;

        // Both toggles are cleared first, so a control type that is neither Touch nor Relative
        // leaves both off.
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

        // AcceleratorOff takes priority: when it is set, AcceleratorOn is ignored and only the Off
        // toggle is checked.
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

        _stage = StageEnviroment.Current;

        MissionTab.Type = _stage.type;
        MissionTab.UpdateMissionInfoInStage(_stage);

        if (GameEnvironment.ForceTouch)
        {
            Touch3D_On.isOn = true;
        }
        else
        {
            Touch3D_Off.isOn = true;
        }
    }

    public void OnDisable()
    {
        // Pushes the control type chosen in the pause menu to the ship before play resumes.
        ShipContol.Instance.ControlType = GameEnvironment.ControlType;
        Time.timeScale = tekTimeScale;
        GameGUI.isPaused = false;
        GameGUI.Instance.PauseArt.SetActive(true);
    }

    public void AcceleratorChange()
    {
        GameEnvironment.AcceleratorOn = fx3D_Accelerometr.isOn;
    }

    public void AcceleratorOffChange()
    {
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
        // Toggle change events fire on both on and off transitions, so only the toggle that turned
        // on writes the type.
        if (Folow.isOn)
            GameEnvironment.ControlType = ShipControlType.Touch;
    }

    public void ControlRelativChange()
    {
        if (Relativ.isOn)
            GameEnvironment.ControlType = ShipControlType.Relative;
    }

    public void ReplayRecOn()
    {

    }

    public void ReplayRecOff()
    {
    }


    public void Menu()
    {
        // NotShow is set before quitting so that the later code can skip its dialog.
        UI_ShowDialog.NotShow = true;
        StartCoroutine(Close());
        ShipContol.Instance.Quit();
    }

    public void Touch3dOn()
    {
        MainGUI.Instance.ButtonSound.Play();
        GameEnvironment.ForceTouch = Touch3D_On.isOn;
        // If DefaultForceTouch reports false, the widget is forced back to Off whatever the user
        // picked.
        if (!GameEnvironment.DefaultForceTouch())
        {
            Touch3D_Off.isOn = true;
            return;
        }
    }

    public void Touch3dOff()
    {
        MainGUI.Instance.ButtonSound.Play();
        // ForceTouch ends up true only when On is checked and DefaultForceTouch allows it.
        GameEnvironment.ForceTouch = Touch3D_On.isOn && GameEnvironment.DefaultForceTouch();
        if (!GameEnvironment.DefaultForceTouch())
        {
            Touch3D_Off.isOn = true;
            return;
        }
    }


    public void ClosePause()
    {
        StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        CloseSound.Play();
        Destroy(gameObject);

        float t = 0;
        while (t <= 0.5f)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
    }
}
