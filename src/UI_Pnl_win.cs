/*
 * Keeps a static handle to the open win panel and closes it with a hide animation and sound.
 */
using System.Collections;
using UnityEngine;

public class UI_Pnl_win : MonoBehaviour
{
    public static UI_Pnl_win Instance;
    public Animator Anim;

    public void OnDestroy()
    {
        Instance = null;
    }

    public void Start()
    {
        Instance = this;
    }

    public void CloseBtn()
    {
        StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        Anim.SetBool("show", false);
        if (MainGUI.Instance)
            MainGUI.Instance.CloseWinSound.Play();
        // The short delay lets the hide animation play before the panel is destroyed.
        yield return new WaitForUnscaledSeconds(0.2f);
        Destroy(gameObject);
    }
}
