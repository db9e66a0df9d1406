using UnityEngine;

/// <summary>
/// The menu's stage carousel. Start makes one button (StagePref, a UI_Btn_Stage) for every stage
/// of GameDB, Step apart in a row; the active stage sits in the middle and is
/// GameEnvironment.MenuActiveStage. Dragging a button moves the row (DragProgress, in steps,
/// positive to the right); letting go scrolls to the nearest stage, and the row then slides into
/// place.
/// </summary>
public class UI_Pnl_Stages : MonoBehaviour
{
    public GameObject StagePref;        //Префаб кнопки уровня
    public RectTransform Content;       //Родитель кнопок (если пусто - эта панель)
    public float Step = 400;            //Расстояние между кнопками
    public float ScrollSpeed = 4;       //Скорость доводки, шагов в секунду

    [HideInInspector]
    public UI_Btn_Stage ActiveButton;   //Кнопка в центре
    [HideInInspector]
    public float DragProgress;          //Смещение ряда от активной кнопки, в шагах

    UI_Btn_Stage[] Buttons;
    bool dragging;
    float lastX;

    void Start()
    {
        StageInfoData[] stages = GameEnvironment.DataBase.Stages;
        Transform parent = Content ? (Transform)Content : transform;
        Buttons = new UI_Btn_Stage[stages.Length];
        for (int i = 0; i < stages.Length; i++)
        {
            stages[i].idx = i;
            GameObject go = Instantiate(StagePref);
            go.transform.SetParent(parent, false);
            UI_Btn_Stage btn = go.GetComponent<UI_Btn_Stage>();
            stages[i].UI = btn;
            Buttons[i] = btn;
            btn.Init(stages[i], this);
        }
        if (Buttons.Length == 0)
        {
            return;
        }

        // После возвращения из уровня в центре остаётся последний выбранный уровень
        int active = System.Array.IndexOf(stages, GameEnvironment.MenuActiveStage);
        SetActive(active < 0 ? 0 : active);
        DragProgress = 0;
        Place();
    }

    void SetActive(int idx)
    {
        ActiveButton = Buttons[idx];
        GameEnvironment.MenuActiveStage = GameEnvironment.DataBase.Stages[idx];
    }

    /// <summary>
    /// Moves the row with the pointer while a button is dragged.
    /// </summary>
    public void Drag(UI_Btn_Stage btn)
    {
        float x = Input.mousePosition.x;
        if (!dragging)
        {
            dragging = true;
            lastX = x;
            return;
        }
        DragProgress += (x - lastX) / Step;
        lastX = x;
        Place();
    }

    /// <summary>
    /// Scrolls to the stage nearest to where the row was let go.
    /// </summary>
    public void EndDrag(UI_Btn_Stage btn)
    {
        if (!dragging)
        {
            return;
        }
        dragging = false;
        ScrollStages(Mathf.RoundToInt(DragProgress));
    }

    /// <summary>
    /// Scrolls by count stages; a positive count goes to lower stage numbers (the row moves right).
    /// The row keeps its place on screen and slides to the new stage from there.
    /// </summary>
    public void ScrollStages(int count)
    {
        if (Buttons == null || Buttons.Length == 0)
        {
            return;
        }
        int from = ActiveButton.Idx;
        int to = Mathf.Clamp(from - count, 0, Buttons.Length - 1);
        SetActive(to);
        DragProgress -= from - to;
        Place();
    }

    void Update()
    {
        if (Buttons == null || dragging || DragProgress == 0)
        {
            return;
        }
        DragProgress = Mathf.MoveTowards(DragProgress, 0, ScrollSpeed * Time.unscaledDeltaTime);
        Place();
    }

    void Place()
    {
        int active = ActiveButton.Idx;
        for (int i = 0; i < Buttons.Length; i++)
        {
            if (Buttons[i])
            {
                Buttons[i].transform.localPosition = new Vector3((i - active + DragProgress) * Step, 0, 0);
            }
        }
    }
}
