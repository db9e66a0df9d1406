/*
 * Keeps a Dropdown in step with the game language. On enable it selects the lng index equal to
 * GameEnvironment.CurrentLng, and on change it applies the chosen code unless it is already
 * current or out of range.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UILanguage : MonoBehaviour 
{
	public Dropdown List;
	public string[] lng;
	
	public void OnEnable()
	{
		for(int i = 0; i < lng.Length; i++)
		{
			// If a code appears twice, the last match wins.
			if(lng[i] == GameEnvironment.CurrentLng)
			{
				List.value = i;
			}
		}
	}

	public void OnChange()
	{
		if(List.value < lng.Length)
		{
			string s = lng[List.value];
			if(s == GameEnvironment.CurrentLng) return;
			GameEnvironment.ChangeLanguage(s);
		}
	}
    public void OnPointerClick(PointerEventData eventData)
    {
        MainGUI.InDev();
    }

}
