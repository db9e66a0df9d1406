/*
 * A banner popup. Yes opens URL when it is set, and Shop opens the crystal shop. Every choice
 * closes the banner with a hide animation and destroys it after one unscaled second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class UI_Pnl_Baner : MonoBehaviour {
    public Animator Anim;
    public string URL;

    public void OnEnable()
    {
    }
   
    public void Yes()
    {
        if (URL != string.Empty)
        {
            Application.OpenURL(URL);
        }
        No();
    }

    public void No()
    {
        StartCoroutine(Close());
    }

    public void Shop()
    {
        MainGUI.Instance.ShowIAP_Crystal();
        No();
    }

    IEnumerator Close()
    {
        Anim.SetBool("show", false);
        yield return new WaitForUnscaledSeconds(1f);
        Destroy(gameObject);
    }


}
