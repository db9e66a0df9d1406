using UnityEngine;

/// <summary>
/// The train stage: the wagons pass for TimeToBoss seconds, then the train's boss comes
/// (Action becomes Boss). _timer is the stage's countdown, stopped when the boss dies.
/// </summary>
public class Train : MonoBehaviour
{
    public static Train Instance;
    public static UI_Pnl_Timer _timer;

    public UI_Pnl_Timer Timer;
    public float TimeToBoss = 30f;
    public TrainAction Action = TrainAction.Move;

    private float _time;

    void Awake()
    {
        Instance = this;
        _timer = Timer;
    }

    void Start()
    {
        // The stage's countdown sits in the HUD when the train doesn't name one.
        if (!_timer) _timer = FindObjectOfType<UI_Pnl_Timer>();
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
            _timer = null;
        }
    }

    void Update()
    {
        if (Action == TrainAction.Boss) return;
        _time += Time.deltaTime;
        if (_time >= TimeToBoss) Action = TrainAction.Boss;
    }
}
