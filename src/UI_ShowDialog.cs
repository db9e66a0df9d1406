/*
 * Shows one story dialog at a time, with a portrait and localized text. It slows time to a stop
 * while the dialog opens and ramps it back when it closes. The static IsShow flag queues
 * instances, so a new dialog waits until the current one has closed. The static NotShow flag
 * closes any open dialog at once. The replica's Count and DontShow are updated for the caller to
 * use in later showings.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_ShowDialog : MonoBehaviour, IPointerClickHandler
{
    public DialogReplica Replica;
    public GameObject PicCommander;
    public GameObject PicHelper;
    public GameObject PicHelperBad;
    public GameObject PicHelperGood;
    public GameObject PicMan;
    public GameObject PicGirl;
    public GameObject PicBrain;
    public GameObject PicGate;
    public Text Txt;
    public Text CheckBoxTxt;
    public Animator Anim;
    public GameObject CheckBox;
    public GameObject Incoming;
    public float TimeForStop = 1;
    public bool NoIncoming;
    public bool NoStartTime;

    bool canTouch;
    public static bool IsShow;
    public static bool NotShow;

    public PlaySound SndTxt;
    public PlaySound SndClose;


    /// <summary>
    /// A missing replica, or an open final stats window, cancels the dialog before it takes any
    /// game state.
    /// </summary>
    void Start()
    {
        if (Replica==null || UI_Wnd_FinalStat.Instance)
        {
            Destroy(gameObject);
            return;
        }
        StartCoroutine(StopTime());
        StartCoroutine(CloseD());
        // The text key is "StoryLine_" plus the upper-cased replica id.
        Txt.text = GameEnvironment.GetTextValue("StoryLine_"+Replica.ReplicID.ToUpper());
        switch (Replica.Person)
        {
            case DPerson.Commander:
                PicCommander.SetActive(true);
                break;
            case DPerson.Helper:
                PicHelper.SetActive(true);
                break;
            case DPerson.HelperGood:
                PicHelperGood.SetActive(true);
                break;
            case DPerson.HelperBad:
                PicHelperBad.SetActive(true);
                break;
            case DPerson.Brain:
                PicBrain.SetActive(true);
                break;
            case DPerson.Gate:
                PicGate.SetActive(true);
                break;
            // The friend portrait is the opposite gender of the player's choice.
            case DPerson.Frend:
                (GameEnvironment.IsMan ? PicGirl : PicMan).SetActive(true);
                break;
        }

        CheckBox.SetActive(!Replica.NoSkip);
        CheckBoxTxt.text = GameEnvironment.GetTextValue("StoryLine_DontShowAgain");

        // On the second showing of a skippable replica the "don't show again" toggle starts
        // checked.
        Replica.Count++;
        if (Replica.Count == 2 && !Replica.NoSkip)
        {
            CheckBox.GetComponentInChildren<Toggle>().isOn = true;
        }
        Replica.DontShow = CheckBox.GetComponentInChildren<Toggle>().isOn;
    }



    /// <summary>
    /// Waits for the global NotShow switch, then restores time, input and pause state and removes
    /// the dialog.
    /// </summary>
    IEnumerator CloseD()
    {
        while (!NotShow)
            yield return null;
        ShipContol.Instance.IDDQD = false;
        Time.timeScale = 1;
        TapControl.isStoped = false;
        GameGUI.isPaused = false;
        IsShow = false;
        Destroy(gameObject);
    }

    /// <summary>
    /// Waits while another dialog is up or a revive is running, then claims IsShow. IDDQD is set on
    /// the ship until the dialog can be touched.
    /// </summary>
    IEnumerator StopTime()
    {
        while (IsShow || CameraSlider.isRevive)
            yield return null;
        ShipContol.Instance.IDDQD = true;
        IsShow = true;
        float t = 0;
        // The "imcoming" parameter is set one frame before "show".
        Anim.SetBool("imcoming", !NoIncoming);
        yield return null;
        Anim.SetBool("show",true);
        // Ramps timeScale from 1 to 0 over TimeForStop unscaled seconds. With TimeForStop = 1,
        // timeScale is 0.5 after half a second. Input axes are then reset so held input does not
        // carry past the pause.
        if (Time.timeScale>0)
        {
            t = 0;
            while (t<TimeForStop)
            {
                t += Time.unscaledDeltaTime;
                Time.timeScale = Mathf.Lerp(1, 0, t / TimeForStop);
                yield return null;
            }
            Time.timeScale = 0;
            TapControl.isStoped = true;
            GameGUI.isPaused = true;
            Input.ResetInputAxes();
        }
        SndTxt.Play();
        // Touches are ignored for one unscaled second after the text sound starts.
        t = 0;
        while (t < 1)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        canTouch = true;
        ShipContol.Instance.IDDQD = false;
    }

    /// <summary>
    /// Toggle handler: stores the checkbox state on the replica, then closes like the close button.
    /// </summary>
    public void DontShow()
    {
        if (!canTouch)
            return;
        Replica.DontShow = CheckBox.GetComponentInChildren<Toggle>().isOn;
        StartCoroutine(StartTime());

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!canTouch)
            return;
        CloseBtn();
    }
    /// <summary>
    /// Unlike the pointer click and toggle handlers, this does not wait for canTouch.
    /// </summary>
    public void CloseBtn()
    {
        StartCoroutine(StartTime());
    }

    /// <summary>
    /// Unless NoStartTime is set, timeScale ramps back from 0 to 1 over TimeForStop and the pause
    /// flags are cleared. Otherwise it waits one unscaled second and leaves time as it is.
    /// </summary>
    IEnumerator StartTime()
    {
        Anim.SetBool("show", false);
        SndClose.Play();
        float t = 0;
        if (!NoStartTime)
        {
            while (t < TimeForStop)
            {
                t += Time.unscaledDeltaTime;
                Time.timeScale = Mathf.Lerp(0, 1, t / TimeForStop);
                yield return null;
            }

            Time.timeScale = 1;
            TapControl.isStoped = false;
            GameGUI.isPaused = false;
        }
        else
        {
            while (t < 1)
            {
                t += Time.unscaledDeltaTime;
                yield return null;
            }
        }
        // Destroy is deferred to the end of the frame, so the lines below still run. Clearing
        // IsShow lets the next queued dialog start.
        Destroy(gameObject);
        if (StageEnviroment.Win)
            Time.timeScale = 1;
        IsShow = false;
    }
}

/// <summary>
/// Data for one dialog line. Count rises each time a dialog for it starts, and DontShow mirrors the
/// checkbox.
/// </summary>
[System.Serializable]
public class DialogReplica
{
    public DPerson Person;
    public string ReplicID;
    public GameObject Pref;
    public bool Show;
    public bool DontShow;
    public int Count;
    public bool NoSkip;
}
