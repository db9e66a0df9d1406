/*
 * Keeps reward messages in a static list and shows the mailbox icon with a count. The list must be
 * created by Init; while it is null, loading and saving are skipped. OnEnable reloads the list
 * from the SKConst "MailBox" entry, while OnDisable and each change write it back. A click opens
 * the oldest message and removes it. MailForPlayer adds at most one message per date string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// One stored reward message. The constructor takes the prize id before the rank, while the saved
/// text lists the rank before the prize id.
/// </summary>
[Serializable]
public class MailMessage
{
    public string Name;
    public int PrizId;
    public int Nom;
    public string dt;

    public MailMessage(int prize_id, int rank, string PName, string ddate)
    {
        PrizId = prize_id;
        Nom = rank;
        Name = PName;
        dt = ddate;
    }
}

public class UI_MailBox : MonoBehaviour, IPointerClickHandler
{
    public static UI_MailBox Instance;

    public Text Count;
    public GameObject Art;
    public Image Pic;

    public DateTime LastTime;
    /// <summary>
    /// Shared by every instance and by the static methods; it stays null until Init is called.
    /// </summary>
    public static List<MailMessage> Messages;


    public void OnEnable()
    {
        if (Messages == null)
        {
            return;
        }
        Messages.Clear();
        Dictionary<string, string> data = SKConst.LoadCript();
        string MailBoxData;
        if (!data.TryGetValue("MailBox", out MailBoxData))
        {
            return;
        }
        if (MailBoxData == string.Empty)
        {
            return;
        }
        // The saved text is a flat list in groups of four, so "A|1|5|d1|B|2|7|d2" yields two
        // messages, and the loop steps by 4.
        string[] MessList = MailBoxData.Split('|');
        for (int i = 0; i < MessList.Length; i += 4)
        {
            string ms_name = MessList[i];
            int ms_rank = int.Parse(MessList[i + 1]);
            int ms_prize_id = int.Parse(MessList[i + 2]);
            string ms_ddate = MessList[i + 3];
            // Fields 2 and 3 are the rank (Nom) and the prize id (PrizId), as SaveBox writes them.
            Messages.Add(new MailMessage(ms_prize_id, ms_rank, ms_name, ms_ddate));
        }
    }

    public void OnDisable()
    {
        SaveBox();
    }

    private static void SaveBox()
    {
        if (Messages == null)
        {
            return;
        }
        // Each field is followed by '|' and the last one is trimmed, so one message (A, 1, 5, d)
        // is saved as "A|1|5|d" and an empty list as an empty string.
        string MessListString = string.Empty;
        foreach (MailMessage msg in Messages)
        {
            MessListString = MessListString + msg.Name + "|";
            MessListString = MessListString + msg.Nom + "|";
            MessListString = MessListString + msg.PrizId + "|";
            MessListString = MessListString + msg.dt + "|";
        }
        if (MessListString != string.Empty)
        {
            MessListString = MessListString.Substring(0, MessListString.Length - 1);
        }
        Dictionary<string, string> data = new Dictionary<string, string>
		{
			{
				"MailBox",
				MessListString
			}
		};
        SKConst.SaveCript(data);
    }

    /// <summary>
    /// Moves the oldest message, at index 0, into a new mail info panel, refreshes the count and
    /// saves at once; with no messages it only hides the icon.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (Messages.Count > 0)
        {
            UI_Pnl_MailInfo mailInfo = UI_Pnl_MailInfo.Instantiate();
            mailInfo.MSG = Messages[0];
            Messages.RemoveAt(0);
            UpdateDate();
            SaveBox();
            return;
        }
        Art.SetActive(false);
    }

    public void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Registers the singleton and loads the list before the first refresh of the icon.
    /// </summary>
    public void Start()
    {
        Instance = this;
        OnEnable();
        UpdateDate();
    }

    public void UpdateDate()
    {
        if (Messages == null)
        {
            Art.SetActive(false);
            this.Pic.enabled = false;
            return;
        }
        // LastTime is moved to now once the calendar day has changed.
        if (LastTime.Date < System.DateTime.Now.Date)
        {
            LastTime = System.DateTime.Now;
        }
        Count.text = Messages.Count.ToString();
        Art.SetActive(Messages.Count > 0);
        this.Pic.enabled = (Messages.Count > 0);
    }

    public static void Init()
    {
        Messages = new List<MailMessage>();
    }

    /// <summary>
    /// Returns without saving if any message already has this date. A prize_id of 0 or less adds
    /// nothing, but the list is still saved and the icon refreshed.
    /// </summary>
    public static void MailForPlayer(int prize_id, int count, int rank, List<int> listT10Players, string ddate)
    {
        foreach (MailMessage current in Messages)
        {
            if (current.dt == ddate)
            {
                return;
            }
        }
        if (prize_id > 0)
            Messages.Add(new MailMessage(prize_id, rank, "name", ddate));
        if (UI_MailBox.Instance)
        {
            Instance.UpdateDate();
        }
        SaveBox();
    }

    /// <summary>
    /// Refreshes the icon when the app regains focus or resumes.
    /// </summary>
    public void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            UpdateDate();
        }
    }

    public void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            UpdateDate();
        }
    }
}
