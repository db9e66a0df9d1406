/*
 * Shows one mail message and grants its prize. Start fills the texts from MSG and, for a prize,
 * shows either the modification's picture and description or a crystal amount. CloseInfo hides the
 * panel through the animator, waits about 0.2 unscaled seconds and destroys it, then grants what
 * Start found, refreshes the main GUI and saves. MSG must be set before Start runs.
 */
using System.Collections;
using uScript;
using UnityEngine;
using UnityEngine.UI;

public class UI_Pnl_MailInfo : MonoBehaviour
{
    public Text TextTop;
    public Text TextBot;

    public Image Pic;

    public Text ModInfo;
    public Text CryInfo;

    public Animator Anim;

    public MailMessage MSG;

    private Modificator Mod;

    // Use this for initialization
    public void Start()
    {
        TextTop.text = string.Format(GameEnvironment.GetTextValue("MailInfoTop"), MSG.Name, MSG.Nom);
        TextBot.text = GameEnvironment.GetTextValue("MailInfoBot");

        // PrizId is 1-based and 0 means no prize, so PrizId 3 reads Prizes[2].
        if (MSG.PrizId > 0)
        {
            Ui_PrizeTrophy pr = GameEnvironment.DataBase.Prizes[MSG.PrizId - 1];
            Mod = pr.Mod;
            if (!Mod.Enabled)
            {
                Pic.sprite = Mod.Pic;
                ModInfo.transform.parent.parent.gameObject.SetActive(true);
                ModInfo.text = pr.Mod.Description();
            }
            else
            {
                CryInfo.transform.parent.parent.gameObject.SetActive(true);
                CryInfo.text = FBxxZam.getI("SURV_PRISE_BUF_C").ToString();
            }
        }
    }

    public static UI_Pnl_MailInfo Instantiate()
    {
        // The caller gets the component back in the same frame, so it can assign MSG before Start
        // reads it.
        GameObject res = Instantiate((GameObject)Resources.Load("GUI/Mail_Info"));
        return res.GetComponent<UI_Pnl_MailInfo>();
    }

    public void CloseInfo()
    {
        StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        Anim.SetBool("show", false);
        MainGUI.Instance.CloseWinSound.Play();

        float t = 0;
        while (t <= 0.2f)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        Anim.SetBool("show", true);

        Destroy(gameObject);
        // Mod is set only in Start when a prize exists, so null here means there is nothing to
        // grant.
        if (Mod != null)
        {
            if (!Mod.Enabled)
            {
                BoxTrophy.SetupModeOnShip(Mod);
            }
            else
            {
                GameEnvironment.Crystals += FBxxZam.getI("SURV_PRISE_BUF_C");
            }
        }
        MainGUI.Instance.UpdateData();
        GameEnvironment.Save();
    }
}
