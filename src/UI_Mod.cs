/*
 * Modificator holds one mod's data: its points, its grade table and the stats for each grade. Its
 * properties turn points into a grade, and its description methods format that grade's stats as
 * text. UI_Mod shows one mod, updates the grade markers and progress bar, and handles clicks and
 * drags. A drag lifts the mod above its siblings and turns off its raycasts, so drop targets
 * underneath receive it. On release, the mod slides back to where it started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public class Modificator
{
	public string Name;
	public SlotType Type;
	public SlotColor Color;

	// Имеем ли 
	public bool Enabled;
	public bool New;

	// Пееменные для поулчения модицикации
	public int Points;
	public int SetPoints;

	public Sprite Pic;
	public Sprite DisabledPic;

    /// <summary>
    /// When EndTime is above 0, UpdateData makes this mod's UI the UI_Forge.ActiveMod.
    /// </summary>
    [NonSerialized]
    public long EndTime;
    [NonSerialized]
    public UI_Mod UI;

    // Уровни модификации  процемт есди все ок 
    public ModGrade[] Grade;

    /// <summary>
    /// Walks Grade in order and relies on ascending Point values. With thresholds 10, 20 and 30 for
    /// grades 1 to 3, 20 points give grade 2, 25 points give 2 (30 is the first above, minus one),
    /// 5 points give 0, and 40 points give Grade.Length, which is 3.
    /// </summary>
    public int CurrentGrade
    {
        get
        {
            if (Grade == null || Grade.Length == 0)
                return 0;
            foreach (ModGrade gr in Grade)
            {
                if (gr.Point == Points)
                    return gr.Grade;
                else
                    if (gr.Point > Points)
                        return gr.Grade - 1;
            }
            return Grade.Length;
        }
    }

    /// <summary>
    /// The last entry's Point, which is the points needed for the top grade when the table is
    /// ascending.
    /// </summary>
    public int AllPoints
    {
        get
        {
            if (Grade.Length == 0)
                return 0;
            return Grade[Grade.Length - 1].Point;
        }
    }

    /// <summary>
    /// The same lookup as CurrentGrade, but against SetPoints; an empty Grade table returns 0.
    /// </summary>
    public int SetGrade
    {
        get
        {
            foreach (ModGrade gr in Grade)
            {
                if (gr.Point == SetPoints)
                    return gr.Grade;
                else
                    if (gr.Point > SetPoints)
                        return gr.Grade - 1;
            }
            return Grade.Length;
        }
    }

    /// <summary>
    /// Adds one labelled line for each positive stat and drops the final newline, so Rate 10 and
    /// Damage 5 give "Rate of fire +10%\nDamage +5%".
    /// </summary>
    internal string Description()
    {
        string text = string.Empty;
        ModGrade gr = Grade[CurrentGrade > 0 ? CurrentGrade - 1 : 0];
        if (gr.Rate > 0)
        {
            text += string.Format("{0} +{1}%\n", "Rate of fire", gr.Rate);
        }
        if (gr.Damage > 0)
        {
            text += string.Format("{0} +{1}%\n", "Damage", gr.Damage);
        }
        if (gr.Armor > 0)
        {
            text += string.Format("{0} +{1}%\n", "Armor", gr.Armor);
        }
        if (gr.Shild > 0)
        {
            text += string.Format("{0} +{1}%\n", "Shield", gr.Shild);
        }
        text = text.Substring(0, text.Length - 1);
        return text;
    }

    /// <summary>
    /// Works like Description for a given grade v, but without labels; v and 0 both read Grade[0]
    /// when v is 1 or less.
    /// </summary>
    internal string GradeDescription(int v)
    {
        string text = string.Empty;
        ModGrade gr = Grade[v > 0 ? v - 1 : 0];
        if (gr.Rate > 0)
        {
            text += string.Format("+{0}%\n", gr.Rate);
        }
        if (gr.Damage > 0)
        {
            text += string.Format("+{0}%\n", gr.Damage);
        }
        if (gr.Armor > 0)
        {
            text += string.Format("+{0}%\n", gr.Armor);
        }
        if (gr.Shild > 0)
        {
            text += string.Format("+{0}%\n", gr.Shild);
        }
        text = text.Substring(0, text.Length - 1);
        return text;
    }

    /// <summary>
    /// Each grade fills one fifth of the bar, and the partial grade adds its share. The final fifth
    /// is then subtracted. With thresholds 10, 20 and 30 and 15 points, the bar goes 0.2 + 0.5 ×
    /// 0.2 = 0.3 and returns 0.1. With 30 points it returns 0.4.
    /// </summary>
    internal float GradeProgress(int points)
    {
        int cnt = AllPoints;
        float one = 0.2f;
        float bar = 0;
        int bef = 0;
        foreach (ModGrade gr in Grade)
        {
            if (gr.Point <= points) //полный грейд
            {
                bar += one;
            }
            else// текущий уровень
            {
                float k = points - bef;
                float all = gr.Point - bef;
                bar += k / all * one;
                return bar - one;
            }
            bef = gr.Point;
        }
        return bar - one;
    }



    /// <summary>
    /// Uses the stats of the current grade, falling back to the first entry at grade 0.
    /// </summary>
    internal string HungarDescription()
    {
        string text = string.Empty;
        ModGrade gr = Grade[CurrentGrade > 0 ? CurrentGrade - 1 : 0];
        if (gr.Rate > 0)
        {
            text += string.Format("ROF {0}%\n", gr.Rate);
        }
        if (gr.Damage > 0)
        {
            text += string.Format("DMG {0}%\n", gr.Damage);
        }
        if (gr.Armor > 0)
        {
            text += string.Format("ARM {0}%\n", gr.Armor);
        }
        if (gr.Shild > 0)
        {
            text += string.Format("SHLD {0}%\n", gr.Shild);
        }
        text = text.Substring(0, text.Length - 1);
        return text;
    }
}
/// <summary>
/// One row of the grade table: Point is the threshold for reaching Grade, and the stat fields are
/// percentage bonuses.
/// </summary>
[Serializable]
public class ModGrade
{
	public int Grade;
	public int Point;
	public float Rate;
	public float Damage;
	public float Shild;
	public float Armor;
	public int PointPrice;
}

public class UI_Mod : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
	public static GameObject LabInfo;

	public int ModIdx;
	public Modificator Mod;
	public Image ForgePic;
	public Image DisabledPic;

	public GameObject[] ActiveGrade;
	public Image Progress;

	public GameObject DropSplash;
	public Text HungarDescription;

	public GameObject EnabledMod;
	public GameObject DisabledMod;

	public GameObject[] SlotTypeLst;

	public GameObject New;

	public PlaySound OnClickSound;

	/// <summary>
	/// SMpos is the mouse position when the drag starts, and zeroPos is the local position the mod
	/// slides back to.
	/// </summary>
	private Vector3 SMpos;
	private Vector3 zeroPos;
	private CanvasGroup cg;
	private Canvas canv;

	private RectTransform rect;
	/// <summary>
	/// Set when no active lab window exists; dragging then moves by the pointer delta instead of
	/// the canvas-scaled mouse offset.
	/// </summary>
	private bool layout;

	/// <summary>
	/// Each frame covers a fraction of the remaining gap, for example 50 × 0.016 = 0.8 of it. It
	/// stops within 4 units (sqrMagnitude 16) and then snaps to place.
	/// </summary>
	IEnumerator DragEnding()
    {
        while ((transform.localPosition - zeroPos).sqrMagnitude > 16)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, zeroPos,
				Time.unscaledDeltaTime * (UI_Wnd_Lab.Instance? UI_Wnd_Lab.Instance.EndDragModSpeed : 50));
            yield return null;
        }
        transform.localPosition = zeroPos;
    }

	void Start()
	{
		// A mod left empty in the inspector is taken from DataBase.ModList at ModIdx.
		if (Mod.Name == string.Empty)
			Mod = GameEnvironment.DataBase.ModList[ModIdx];

		cg = gameObject.GetComponent<CanvasGroup>();
		layout = false;
		if (UI_Wnd_Lab.Instance && UI_Wnd_Lab.Instance.gameObject.activeSelf)
			canv = UI_Wnd_Lab.Instance.Canv;
		else
			layout = true;

		rect = (RectTransform)transform;
		UpdateData();
	}

	void UpdateData()
	{
		ForgePic.sprite = Mod.Pic;
		if (DisabledPic)
			DisabledPic.sprite = Mod.DisabledPic;
		if(HungarDescription)
			HungarDescription.text = Mod.HungarDescription();

		EnabledMod.SetActive(Mod.Enabled);
		DisabledMod.SetActive(!Mod.Enabled);

		if (Mod.EndTime > 0)
			UI_Forge.ActiveMod = this;

		UpdateProgress();

		// Hides every slot icon, then shows the one for the type: Triangle 0, Quad 1, Romb 2,
		// Circle 3.
		if (SlotTypeLst.Length > 0)
		{
			foreach (GameObject go in SlotTypeLst)
				go.SetActive(false);

			switch (Mod.Type)
			{
				case SlotType.Triangle:
					SlotTypeLst[0].SetActive(true);
					break;
				case SlotType.Quad:
					SlotTypeLst[1].SetActive(true);
					break;
				case SlotType.Romb:
					SlotTypeLst[2].SetActive(true);
					break;
				case SlotType.Circle:
					SlotTypeLst[3].SetActive(true);
					break;
			}
		}
		if (New)
		{
			New.SetActive(Mod.New);
		}
	}

	public void UpdateProgress()
	{
		int grade = Mod.CurrentGrade;

		// Turns on the first grade markers, so grade 2 lights markers 0 and 1.
		for (int i = 0; i < ActiveGrade.Length; i++)
			ActiveGrade[i].SetActive(i < grade);

		if (Progress)
		{
			Progress.fillAmount = Mod.GradeProgress(Mod.Points);
		}
	}

	/// <summary>
	/// Before Start, Mod may still be empty and waiting to be taken from the database, so it
	/// refreshes only once a name is set.
	/// </summary>
	public void OnEnable()
	{
		if (Mod.Name != string.Empty)
			UpdateData();
	}

	/// <summary>
	/// Disabled mods cannot be dragged; all three drag handlers return early for them.
	/// </summary>
	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!Mod.Enabled)
			return;
		zeroPos = transform.localPosition;
		SMpos = Input.mousePosition;
		// Turning off raycasts lets the pointer reach the drop targets under the dragged mod.
		cg.blocksRaycasts = false;
		if(UI_Wnd_Lab.Instance) UI_Wnd_Lab.Instance.Selector.SetActive(true);
		// set object as last sibling to draw the the dragging obect over other objects.
		transform.SetAsLastSibling();
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!Mod.Enabled)
			return;
		if (layout)
		{
			var pos = rect.position;
			pos.x += eventData.delta.x;
			pos.y += eventData.delta.y;
			rect.position = pos;
		}
		else
			transform.localPosition = zeroPos - (SMpos - Input.mousePosition) / canv.scaleFactor;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!Mod.Enabled)
			return;
		// Dragging a mod counts as seeing it, so its New badge is cleared.
		Mod.New = false;
		if (New)
		{
			New.SetActive(Mod.New);
		}
		StartCoroutine(DragEnding());
		cg.blocksRaycasts = true;
		if (UI_Wnd_Lab.Instance) UI_Wnd_Lab.Instance.Selector.SetActive(false);
	}

	public Color ImgColor()
	{
		Image im = GetComponent<Image>();
		return im.color;
	}

	/// <summary>
	/// In the lab, a disabled mod shows the not-available popup. An enabled mod replaces any open
	/// info window, because the static LabInfo holds only one at a time.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		if (OnClickSound)
			OnClickSound.Play();

		if (UI_Hungar.Instance && UI_Hungar.Instance.ModInfo.gameObject.activeInHierarchy)
		{
			UI_Hungar.Instance.ModInfo.SetMod(this);
		}

		if (UI_Wnd_Lab.Instance && UI_Wnd_Lab.Instance.gameObject.activeSelf)
		{
			if (!Mod.Enabled)
			{
				Instantiate(UI_Wnd_Lab.Instance.ModNotAvailable);
			}
			else
			{
				if (LabInfo) Destroy(LabInfo);
				LabInfo = Instantiate(UI_Wnd_Lab.Instance.ModInfo);
				UI_Hungar_ModInfo mi = LabInfo.GetComponent<UI_Hungar_ModInfo>();
				mi.Mod = Mod;
				mi.Delete = true;
			}
		}
		Mod.New = false;
		if (New)
		{
			New.SetActive(Mod.New);
		}
	}
}
