/*
 * Closes the credits panel by starting the hide animation and sound, waiting about 0.2 unscaled
 * seconds, resetting "show" and destroying the panel. Url plays the button sound and opens the
 * link.
 */
using UnityEngine;
using System.Collections;

public class UI_Pnl_Credits : MonoBehaviour {

    public Animator Anim;

    public void CloseCredits()
    {
        StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        Anim.SetBool("show", false);
        MainGUI.Instance.CloseWinSound.Play();

        float t = 0;
        while (t <= .2f)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        Anim.SetBool("show", true);
        Destroy(gameObject);
    }

    public void Url(string url)
    {
        MainGUI.Instance.ButtonSound.Play();
        Application.OpenURL(url);
    }
}
