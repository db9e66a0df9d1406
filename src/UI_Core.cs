/*
 * Slot for the CoreList entry chosen by Idx that shows its count. Dragging spawns a copy of the
 * slot, flagged DragInstance, which follows the pointer and lets raycasts pass through to drop
 * targets underneath. The copy is destroyed when the drag ends. Only the original registers itself
 * as core.UI. Clicking the slot opens the lab's CoreInfo prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class UI_Core : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    public int Idx;
    public Text Count;
    public CoreModificator core;
    
    public GameObject DropSplash;

    Vector3 SMpos;
    Vector3 zeroPos;
    GameObject drag;

    public bool DragInstance;

    void Start()
    {
        core = GameEnvironment.DataBase.CoreList[Idx];
        zeroPos = transform.localPosition;
        UpdateData();
        if (DragInstance)
        {
            return;
        }
        core.UI = this;
    }

    public void OnEnable()
    {
        UpdateData();
    }

    public void UpdateData()
    {
        if (core.Count == 0)
        {
            Count.text = "0";
        }
        else
        {
            Count.text = core.Count.ToString();
        }
        if (DragInstance)
        {
            Count.text = String.Empty;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (core.Count == 0 || DragInstance)
        {
            return;
        }
        SMpos = Input.mousePosition;
        drag = Instantiate(gameObject);
        drag.transform.parent = transform.parent;
        drag.transform.localPosition = transform.localPosition;
        drag.transform.localScale = Vector3.one;
        UI_Core dragCore = drag.GetComponent<UI_Core>();
        dragCore.Count.text = String.Empty;
        dragCore.DragInstance = true;
        CanvasGroup gr = drag.AddComponent<CanvasGroup>();
        gr.blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (core.Count == 0 || DragInstance)
        {
            return;
        }
        // The pointer's screen-pixel movement since the drag began is divided by the canvas scale
        // to get local units; for example, moving 100 px right at scale 2 puts the copy 50 units
        // right of zeroPos.
        drag.transform.localPosition = zeroPos - (SMpos - Input.mousePosition) / UI_Wnd_Lab.Instance.Canv.scaleFactor;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!DragInstance)
        {
            Destroy(drag);
        }
    }

    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        Instantiate(UI_Wnd_Lab.Instance.CoreInfo);
    }
}

[Serializable]
public class CoreModificator
{
    public int Points;
    public int Count;
    public int hour;
    public int min;
    public int coins;
    [NonSerialized]
    public UI_Core UI;
}
