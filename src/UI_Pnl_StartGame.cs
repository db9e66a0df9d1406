/*
 * Plays a start countdown when the panel is enabled: after StartTime it plays Three, Two, One and
 * Go in order, waiting ThreeTime, TwoTime and OneTime between them.
 */
using UnityEngine;
using System.Collections;

public class UI_Pnl_StartGame : MonoBehaviour {

    public float StartTime;

    public PlaySound Three;

    public float ThreeTime;

    public PlaySound Two;

    public float TwoTime;

    public PlaySound One;

    public float OneTime;

    public PlaySound Go;

    void OnEnable()
    {
        StartCoroutine(Play());
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a timeScale of 0 holds the countdown.
    /// </summary>
    IEnumerator Play()
    {
        yield return new WaitForSeconds(StartTime);
        Three.Play();
        yield return new WaitForSeconds(ThreeTime);
        Two.Play();
        yield return new WaitForSeconds(TwoTime);
        One.Play();
        yield return new WaitForSeconds(OneTime);
        Go.Play();
    }


}
