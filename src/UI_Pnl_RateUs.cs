/*
 * Rate prompt. Yes opens the store page and then closes like No. Closing hides the animator, plays
 * the close sound if a main GUI exists, waits one unscaled second, then destroys the panel.
 */
using System.Collections;
using uScript;
using UnityEngine;

public class UI_Pnl_RateUs : MonoBehaviour
{
    public Animator Anim;

    public void OnEnable()
    {

    }

    public void Yes()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.galaxywarrior");
        No();
    }

    public void No()
    {
        StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        Anim.SetBool("show", false);
        if (MainGUI.Instance)
        {
            MainGUI.Instance.CloseWinSound.Play();
        }
        yield return new WaitForUnscaledSeconds(1);

        Destroy(gameObject);
    }
}
