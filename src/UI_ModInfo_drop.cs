/*
 * Shows a dropped UI_Mod in the hangar mod info panel and ignores other dragged objects.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_ModInfo_drop : MonoBehaviour, IDropHandler
{
	public void OnDrop(PointerEventData eventData)
	{
		UI_Mod m = eventData.pointerDrag.GetComponent<UI_Mod>();
		if (m)
		{
			UI_Hungar.Instance.ModInfo.SetMod(m);
		}
	}
}
