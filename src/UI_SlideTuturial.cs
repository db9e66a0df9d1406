/*
 * Shows a non-pausing menu tutorial hint, looked up by Id in the tutorial database and skipped
 * once Done reaches Count. It waits StartTime and then waits until no listed window (Lab, IAP,
 * player info, settings, stage info) is open. Then it shows Obj. It is dismissed, and counted as
 * done, by a press when WhileTouch is set, by ShowTime running out, or by any of those windows
 * opening.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UI_SlideTuturial : MonoBehaviour
{
    public string Id;
    public float StartTime;
    public float ShowTime;
    public bool WhileTouch;
    public GameObject Obj;
    TutorInfo Tut;

    public void Update()
    {
        if (WhileTouch && Input.GetMouseButton(0))
        {
            Tut.Done++;
            Destroy(gameObject);
        }
    }


    public void Start()
    {
        foreach (TutorInfo info in GameEnvironment.DataBase.Tutorials)
        {
            if (info.Id == Id)
            {
                Tut = info;
                break;
            }
        }
        if (Tut.Done >= Tut.Count)
        {
            Destroy(gameObject);
            return;
        }

        StartCoroutine(DoTutor());
    }

    /// <summary>
    /// Watches for one of the listed windows to open and treats that as finishing the hint.
    /// </summary>
    IEnumerator OnOpenWin()
    {
        while (!UI_Wnd_Lab.Instance && !UI_Wnd_IAP.Instance.IsShow && !UI_Wnd_PlayerInfo.Instance && !UI_Pnl_Settings.Instance && !UI_Wnd_StageInfo.Instance)
            yield return null;
        Destroy(gameObject);
        // Done++ still runs because Destroy only takes effect at the end of the frame.
        Tut.Done++;
    }

    IEnumerator DoTutor()
    {
        yield return new WaitForSeconds(StartTime);
        while (UI_Wnd_Lab.Instance || UI_Wnd_IAP.Instance.IsShow || UI_Wnd_PlayerInfo.Instance || UI_Pnl_Settings.Instance || UI_Wnd_StageInfo.Instance)
            yield return null;
        StartCoroutine(OnOpenWin());
        Obj.SetActive(true);
        // With WhileTouch set the hint stays until pressed, whatever ShowTime is.
        if (ShowTime>0 && !WhileTouch)
        {
            yield return new WaitForSeconds(ShowTime);
            Destroy(gameObject);
            Tut.Done++;
        }
    }
}
