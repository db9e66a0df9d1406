/*
 * Shows a one-off in-flight tutorial hint that pauses the game. It looks up its TutorInfo by Id
 * and removes itself once Done reaches Count. Otherwise it disables UI input and waits StartTime,
 * then shows Obj and freezes time for ShowTime.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_ShipTuturial : MonoBehaviour
{
    public string Id;
    public float StartTime;
    public float ShowTime;
    public bool WhileTouch;
    public GameObject Obj;
    public static bool IsShow;
    EventSystem es;

    TutorInfo Tut;

    public void Update()
    {
        // es.enabled is false until ShowTime ends, so a press only dismisses the hint and resumes
        // the game after that.
        if (WhileTouch && Input.GetMouseButton(0) && es.enabled)
        {
            Tut.Done++;
            Destroy(gameObject);
            Time.timeScale = 1;
            GameGUI.isPaused = false;
            IsShow = false;
        }
    }

    public void Start()
    {
        es = EventSystem.current;
        foreach (TutorInfo info in GameEnvironment.DataBase.Tutorials)
        {
            if (info.Id==Id)
            {
                Tut = info;
                break;
            }
        }
        if (Tut.Done>= Tut.Count)
        {
            Destroy(gameObject);
            return;
        }

        StartCoroutine(DoTutor());
    }

    /// <summary>
    /// IsShow is a static flag that other code can read while a hint is up.
    /// </summary>
    IEnumerator DoTutor()
    {
        IsShow = true;
        es.enabled = false;
        yield return new WaitForSeconds(StartTime);
        Obj.SetActive(true);
        GameGUI.isPaused = true;
        Time.timeScale = 0;
        yield return new WaitForUnscaledSeconds(ShowTime);
        IsShow = false;
        es.enabled = true;
    }

    public void OnDestroy()
    {
        IsShow = false;
    }
}
