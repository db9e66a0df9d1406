/*
 * Shows an animated click hint and waits half a second, then waits for the left mouse button. On
 * the click it bumps Tut.Done when set, plays the click animation and destroys itself. Two watcher
 * coroutines started beside it remove the hint early if Parent is destroyed or inactive, or if
 * certain windows open.
 */
using UnityEngine;
using System.Collections;

public class UI_ClickTutorial : MonoBehaviour
{
    public Animator Anim;
    public Transform Pos;
    public Camera Cam;
    public GameObject Parent;
    public bool TutOnStageInfo;
    public bool TutOnLab;

    [HideInInspector]
    public TutorInfo Tut;

    public void Start ()
    {
        StartCoroutine(DoTutor());
        StartCoroutine(OnParentDie());
        StartCoroutine(OnOpenWin());
    }

    IEnumerator OnOpenWin()
    {
        // Keeps waiting only while none of the listed windows is up; an open Lab or StageInfo
        // window is ignored when its matching Tut flag is set.
        while((!UI_Wnd_Lab.Instance || TutOnLab) && !UI_Wnd_IAP.Instance.IsShow && !UI_Wnd_PlayerInfo.Instance && !UI_Pnl_Settings.Instance && (!UI_Wnd_StageInfo.Instance || TutOnStageInfo))
        {
            yield return null;
        }
        Destroy(gameObject);
        StopAllCoroutines();
    }

    IEnumerator OnParentDie()
    {
        while(Parent && Parent.activeInHierarchy)
        {
            yield return null;
        }
        Destroy(gameObject);
        StopAllCoroutines();
    }

    IEnumerator DoTutor()
    {
        Anim.SetBool("show", true);
        yield return new WaitForSeconds(0.5f);
        // GetMouseButton reports the held state, so a button already held down when the delay ends
        // counts at once.
        while(!Input.GetMouseButton(0))
        {
            yield return null;
        }
        if (Tut != null)
        {
            Tut.Done++;
        }
        Anim.SetBool("click", true);
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
