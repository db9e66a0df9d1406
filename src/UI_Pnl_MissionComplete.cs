/*
 * Shows a mission-complete banner with Description. When ShowTime is positive it raises the
 * animator's show flag, waits ShowTime, lowers it, waits again and deactivates itself; otherwise
 * it stays up.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UI_Pnl_MissionComplete : MonoBehaviour
{

    public string Description;
    public Text DescTxt;
    public Animator Anim;
    public float ShowTime;

    public void OnEnable()
    {
        if (DescTxt)
        {
            DescTxt.text = Description;
        }

        if (ShowTime > 0)
        {
            StartCoroutine(Show());
        }
    }

    IEnumerator Show()
    {
        if (Anim)
        {
            Anim.SetBool("show", true);
        }

        yield return new WaitForSeconds(ShowTime);

        if (Anim)
        {
            Anim.SetBool("show", false);
        }

        // The second wait gives the hide animation time to play before the object is switched off.
        yield return new WaitForSeconds(ShowTime);

        gameObject.SetActive(false);
    }
}
