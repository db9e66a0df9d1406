/*
 * Counts down from Counter seconds each frame and shows whole seconds and hundredths on a small
 * display. Below FinalCounter it switches to a big display and ticks once per whole second. At
 * zero it stops the tick sound, removes itself and raises Done.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_Pnl_Timer : MonoBehaviour
{
    public float Counter;
    public float FinalCounter;
    public PlaySound TickSound;
    public GameObject Small,Big;
    public Text Second;
    public Text MiliSecond;
    public Text BigSecond;
    public Text BigMiliSecond;
    public UnityEvent Done;

    float _count;
    int _soundTime;

    void Start()
    {
        _count = Counter;
        Second.text = _count.ToString();
        MiliSecond.text = "00";
    }

    /// <summary>
    /// Disabling the component halts Update, which freezes the countdown without firing Done.
    /// </summary>
    public void Stop()
    {
        enabled = false;
    }

    void Update ()
	{
	    _count -= Time.deltaTime;
        // Destroy takes effect at the end of the frame, so the rest of Update still runs once and
        // shows a value of zero.
        if (_count <= 0)
        {
            _count = 0;
            TickSound.Stop();
            Destroy(this);
            if (Done != null)
                Done.Invoke();
        }
        // Splits the remaining time, e.g. 2.5 gives t = 2 and ms = 50, shown as "2" and "50".
        int t = (int)_count;
        int ms= (int)((_count - t)*100);
        if (_count < FinalCounter)
        {
            // Plays the tick only when the whole-second value changes.
            if (_soundTime != t)
            {
                TickSound.Play(true);
                _soundTime = t;
            }
            Small.SetActive(false);
            Big.SetActive(true);
            BigSecond.text = t.ToString();
            BigMiliSecond.text = ms.ToString("00");
        }
        else
        {
            Small.SetActive(true);
            Big.SetActive(false);
            Second.text = t.ToString();
            MiliSecond.text = ms.ToString("00");
        }

	}

    /// <summary>
    /// Shows the "d27" dialog after a 2 second delay when the stage is not won and the ship still
    /// exists.
    /// </summary>
    public void EndCound()
    {
        if (!StageEnviroment.Win && ShipContol.Instance)
        {
            ShowDialog dialog=gameObject.AddComponent<ShowDialog>();
            dialog.ReplicaId = "d27";
            dialog.DelayTimer = 2;
        }
    }
}
