using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using SmartLocalization;

/// <summary>
/// One stage in the stage scroller: sets up title, picture, lock and mission ticks, scrolls on tap,
/// and shows missions on a long or hard press.
/// </summary>
public class UI_Btn_Stage : MonoBehaviour, IPointerDownHandler
{
    public string LevelName;           //Название сцены загружаемой по клику на кнопку
    public int Idx;                    //Порядковый номер кнопки
    public Text Number;                //Текст отображающий порядковый номер кнопки
    public Text Title;                 //Текст отображающий название уровня
    public RectTransform ImgPos;       //Родительский трансформ для картинки
    public Button Btn;                 //Кнопка
    public GameObject[] Progress;       //Галочки показывающие прогресс
    public GameObject LockPrefab;       //Префаб замка
    public UITopSplash Splash;          //Всплывающее сообщение
    public UI_Pnl_Stages Parent;        //Панель кнопок периодов
    public Vector3 DeltaPos;            //Смещение относительно предыдущего кадра
    private Vector3 LastPos;            //Позиция на предыдущем кадре
    public bool isDraging;              //Находится ли кнопка в режиме перетаскивания

    StageInfoData _stage;               //Объект основными параметрами уровня
    GameObject StageImage;              //Добавленная картинка
    GameObject StageLock;               //Добавленый замок
    [HideInInspector]
    public bool isUnlocked;             //Разблокирован ли уровень
    public GameObject StageProgress;    //Префаб блока миссий старого типа (true/false)

    public GameObject MissionsPref;     //Новый тип префаба для отображения миссий
    Animator Anim;
    bool forceTouch = false;

    void Start()
    {
        Btn.onClick.AddListener(OnClick);
        GameEnvironment.Translator.OnChangeLanguage += Translate;
        Anim = GetComponent<Animator>();
    }

    public void OnDestroy()
    {
        GameEnvironment.Translator.OnChangeLanguage -= Translate;
    }

    public void OnEnable()
    {
        if (_stage != null)
        {
            Title.text = GameEnvironment.GetTextValue(_stage.Title);
        }
    }

    /// <summary>
    /// Данные уровня
    /// </summary>
    /// <param name="Data">Объект с данными уровня</param>
    /// <param name="par">Панель кнопок периодов</param>
    public void Init(StageInfoData Data, UI_Pnl_Stages par)
    {
        // Data is set only on the first call; later calls (the Init() overload) only refresh lock
        // and progress.
        if (_stage == null)
        {
            _stage = Data;
            Parent = par;
            Idx = Data.idx;
            LevelName = Data.Id;
            Title.text = GameEnvironment.GetTextValue(Data.Title);
            Number.text = Data.Number;
            StageImage = Instantiate(Data.Img);
            StageImage.transform.SetParent(ImgPos);
            StageImage.transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
        }
        LockUnLock();
        int stars = _stage.MissionsProgress();
        // Ticks Progress[0] up to Progress[stars-1]; a stars value above Progress.Length just lights
        // them all.
        for (int i = 0; i < Progress.Length; i++)
        {
            Progress[i].SetActive(i < stars);
        }
    }

    /// <summary>
    /// Проверка на блокировку уровня
    /// </summary>
    public void LockUnLock()
    {
        // The lock is made at most once, while rank is below MinRank and no lock exists yet.
        if (GameEnvironment.Rank < _stage.MinRank && !StageLock)
        {
            isUnlocked = false;
            StageLock = Instantiate(LockPrefab);
            StageLock.transform.SetParent(ImgPos);
            StageLock.transform.localPosition = Vector3.zero;
            StageLock.transform.localScale = Vector3.one;
            StageLock.transform.localRotation = Quaternion.Euler(Vector3.zero);
            StageLock.GetComponent<UI_Pnl_StageLock>().SetRank(_stage.MinRank);
        }
        else if (!StageLock)
        {
            isUnlocked = true;
        }

        // With UnlockStages set, the stage unlocks even at a low rank, and the unlock popup is
        // skipped.
        if(GameEnvironment.Rank >= _stage.MinRank && StageLock || GameEnvironment.UnlockStages)
        {
            // A stage already open on the first Init is marked unlocked above, so only a stage
            // whose lock was made goes through this branch, once.
            if (!isUnlocked)
            {
                isUnlocked = true;
                Destroy(StageLock);
                if (!GameEnvironment.UnlockStages)
                {
                    var unlockPopup = Instantiate(MainGUI.Instance.UnlockStagesPref);
                    unlockPopup.transform.SetParent(MainGUI.Instance.MainMenu.transform.parent);
                    unlockPopup.transform.localPosition = Vector3.zero;
                    unlockPopup.transform.localScale = Vector3.one;
                    unlockPopup.GetComponent<UI_Pnl_UnlockStage>().init(_stage);
                }
               
            }
        }
    }

    /// <summary>
    /// Изменения параметров уровня без пересоздания кнопок уровней
    /// </summary>
    public void Init()
    {
        Init(_stage, Parent);
    }

    /// <summary>
    /// Локализация
    /// </summary>
    /// <param name="lm">Менеджер локализации</param>
    public void Translate(LanguageManager lm)
    {
        Title.text = GameEnvironment.GetTextValue(_stage.Title);
    }

    /// <summary>
    /// Начало перетаскивания кнопки
    /// </summary>
    public void BeginDrag()
    {
        isDraging = true;
    }
    public void Drag()
    {
        Parent.Drag(this);
    }
    /// <summary>
    /// Конец перетаскивания кнопки
    /// </summary>
    public void EndDrag()
    {
        isDraging = false;
        Parent.EndDrag(this);
    }

    //Вызывающаяся ф-я при нажатии на кнопку
    public void OnClick()
    {
        // A press that opened the missions window also sends a click; this swallows that one
        // click.
        if (forceTouch)
        {
            forceTouch = false;
            return;
        }

        // Tapping a stage that isn't the centred one only scrolls to it by the difference in
        // index.
        if (Parent.ActiveButton != this)
        {
            Parent.DragProgress = 0;
            Parent.ScrollStages(Parent.ActiveButton.Idx - Idx);
            EndDrag();
            return;
        }

        if (isDraging)
        {
            return;
        }

        if (_stage.MinRank > GameEnvironment.Rank && !GameEnvironment.UnlockStages)
        {
            MainGUI.Instance.Top.Rank.RedShow();
            Splash.RedShow();
            return;
        }

        Splash.GreenShow(false);
        if (!_stage.ImgInfo)
        {
            StartCoroutine(LoadLevel(LevelName));
        }
        else
        {

            GameObject StageInfoInstance = Instantiate(MainGUI.Instance.StageInfo);
            StageInfoInstance.transform.SetParent(MainGUI.Instance.transform);
            StageInfoInstance.GetComponent<Canvas>().worldCamera = MainGUI.Instance.UI2Camera;
            StageInfoInstance.GetComponent<UI_Wnd_StageInfo>().LevelName = LevelName;
        }
    }

    IEnumerator LoadLevel(string levelName)
    {
        // The loading screen starts first; the menu and top panel are hidden one frame later.
        MainGUI.Instance.LoadLevelWithScreen(MainGUI.Instance.LoadingScreenPref, LevelName);
        yield return null;
        MainGUI.Instance.SetActivMainMenu(false);
        MainGUI.Instance.Top.gameObject.SetActive(false);
    }

    public void Update()
    {
        DeltaPos = LastPos - transform.localPosition;
        LastPos = transform.localPosition;
        // Only the active stage's Animator runs; it is switched only when the state changes.
        bool ckAnim = GameEnvironment.MenuActiveStage.UI == this;
        if (Anim && ckAnim != Anim.enabled)
        {
            Anim.enabled = ckAnim;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        forceTouch = false;
        // Right mouse button stands in for a hard press on desktop.
        if ((GameEnvironment.ForceTouch && GameEnvironment.DefaultForceTouch()) || Input.GetMouseButton(1))
        {
            StartCoroutine(ForceTouch());
        }
    }

    IEnumerator ForceTouch()
    {
        float tm = 0;
        Vector3 mpos = Input.mousePosition;
        while ((Input.touchCount > 0) || Input.GetMouseButton(1))
        {
            bool show = false;
            if (Input.touchCount > 0)
            {
                Touch tch = Input.GetTouch(0);
                // Counts as a hard press above 70% of maximum pressure while the finger moves less
                // than 8 pixels a frame; the mouse allows 10.
                show = tch.pressure > 0.7f * tch.maximumPossiblePressure && (mpos - Input.mousePosition).sqrMagnitude < 8 * 8;
                mpos = Input.mousePosition;

            }
            else
            {
                show = (mpos - Input.mousePosition).sqrMagnitude < 10 * 10;

            }

            if (show)
            {
                tm += Time.deltaTime;

                // After holding a little over 0.31 seconds the missions window opens and the
                // following click is dropped.
                if (tm > 0.31f)
                {
                    GameObject m = Instantiate(MissionsPref);
                    forceTouch = true;
                    yield break;
                }
            }
            else
            {
                tm = 0;
            }
            yield return null;
        }
    }
}


[System.Serializable]
public class ChallengeMission
{
    [System.NonSerialized]
    public MiniMission Mission;
    public UnityEngine.UI.Text Name;
    public UnityEngine.UI.Image Progress;
    public RectTransform Skip;
}
