using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's energy counter and its refill countdown: one point every Interval seconds while
/// energy is below MaxEnergy. The current interval began at GameEnvironment.StartDisable. When the
/// counter goes away (OnDisable) the moment and the energy are stored
/// (GameEnvironment.EnergyDisable); SinkTimer adds what was earned since then
/// (GameEnvironment.EnergyEnable), so energy also refills while the game is closed.
/// </summary>
public class UI_Energy : MonoBehaviour
{
    public static UI_Energy Instance;

    public Text Value;                  //Количество энергии
    public Text Timer;                  //Время до следующей единицы, "04:59"
    public GameObject TimerArt;         //Прячется, когда энергия полная
    public float Interval = 300;        //Секунд на одну единицу энергии
    public int MaxEnergy = 100;         //Выше этого энергия сама не растёт

    void OnEnable()
    {
        Instance = this;
        SinkTimer();
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Brings energy up to date with the stored moment of the last OnDisable, if there is one.
    /// </summary>
    public void SinkTimer()
    {
        if (!SKConst.LoadCript().ContainsKey("DATA_EXIT"))
        {
            ShowData();
            return;
        }
        int stored = SKConst.loadSomeICript("ENERGY");
        float part = GameEnvironment.EnergyEnable(Interval);
        // Сверх максимума энергия сама не набирается
        int limit = Mathf.Max(stored, MaxEnergy);
        if (GameEnvironment.Energy > limit)
        {
            GameEnvironment.Energy = limit;
        }
        GameEnvironment.StartDisable = GameEnvironment.NowTime() - (int)part;
        ShowData();
    }

    /// <summary>
    /// Stores the energy and the start of the running interval.
    /// </summary>
    public void OnDisable()
    {
        GameEnvironment.EnergyDisable(GameEnvironment.NowTime() - GameEnvironment.StartDisable);
    }

    void Update()
    {
        int now = GameEnvironment.NowTime();
        if (GameEnvironment.Energy >= MaxEnergy)
        {
            GameEnvironment.StartDisable = now;
        }
        else
        {
            int count = (int)((now - GameEnvironment.StartDisable) / Interval);
            if (count > 0)
            {
                GameEnvironment.Energy = Mathf.Min(GameEnvironment.Energy + count, MaxEnergy);
                GameEnvironment.StartDisable += (int)(count * Interval);
            }
        }
        ShowData();
    }

    void ShowData()
    {
        bool full = GameEnvironment.Energy >= MaxEnergy;
        if (Value)
        {
            Value.text = GameEnvironment.Energy.ToString();
        }
        if (TimerArt)
        {
            TimerArt.SetActive(!full);
        }
        if (Timer)
        {
            int left = full ? 0 : Mathf.Max(0, (int)Interval - (GameEnvironment.NowTime() - GameEnvironment.StartDisable));
            Timer.text = (left / 60).ToString("00") + ":" + (left % 60).ToString("00");
        }
    }
}
