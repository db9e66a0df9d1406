using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Info panel of one mod: picture, name, grade marks and stats. In the hangar it stays and shows
/// the card given to SetMod; in the lab it is a popup (Delete) that removes itself on Close.
/// </summary>
public class UI_Hungar_ModInfo : MonoBehaviour
{
    public Modificator Mod;
    public bool Delete;         // окно создано лабораторией и удаляется при закрытии

    public Image Pic;
    public Text Name;
    public Text Description;
    public GameObject[] ActiveGrade;

    void Start()
    {
        UpdateInfo();
    }

    public void SetMod(UI_Mod m)
    {
        Mod = m.Mod;
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        bool has = Mod != null && !string.IsNullOrEmpty(Mod.Name);
        if (Pic)
        {
            Pic.sprite = has ? Mod.Pic : null;
        }
        if (Name)
        {
            Name.text = has ? Mod.Name : string.Empty;
        }
        if (Description)
        {
            Description.text = has ? Mod.Description() : string.Empty;
        }
        if (ActiveGrade != null)
        {
            int grade = has ? Mod.CurrentGrade : 0;
            for (int i = 0; i < ActiveGrade.Length; i++)
            {
                ActiveGrade[i].SetActive(i < grade);
            }
        }
    }

    public void Close()
    {
        if (Delete)
        {
            Destroy(gameObject);
            return;
        }
        Mod = null;
        UpdateInfo();
    }
}
