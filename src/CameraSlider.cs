using System.Collections;
using UnityEngine;

/// <summary>
/// The stage camera. It slides forward while the run goes on and gives the screen borders on the
/// ship's plane (y = 0) in world coordinates. GameOver ends the run and opens the results.
/// </summary>
public class CameraSlider : MonoBehaviour
{
    public static CameraSlider Instance;
    // Set while the ship's death sequence (and the revive offer) runs.
    public static bool isRevive;
    // Set while the ship is ejecting after its last death.
    public static bool isGameOver;

    public Camera Cam;
    public float Speed = 1f;
    // Stops the sliding (boss stages hold the camera).
    public bool Off;
    // Seconds the coin fountain runs after a won run before the results open.
    public float FontainTime = 3f;
    // Stage objects hidden when the results window opens.
    public GameObject[] HideOnFinalCheck;

    [HideInInspector] public float ScreenBorderLeft;
    [HideInInspector] public float ScreenBorderRight;
    [HideInInspector] public float ScreenBorderUp;
    [HideInInspector] public float ScreenBorderDown;

    private bool _final;
    private float _fontain;

    void Awake()
    {
        Instance = this;
        isRevive = false;
        isGameOver = false;
        if (!Cam) Cam = GetComponentInChildren<Camera>();
        if (!Cam) Cam = Camera.main;
        CalcBorders();
    }

    void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }

    void Update()
    {
        if (!Off && !_final)
        {
            transform.Translate(Vector3.forward * Speed * Time.deltaTime);
        }
        CalcBorders();

        // A won run ends once the coin fountain has run for its time.
        if (!_final && StageEnviroment.Win && !StageEnviroment.Lose && FontainOfCoins.isWork)
        {
            _fontain += Time.deltaTime;
            if (_fontain >= FontainTime) GameOver(0);
        }
    }

    /// <summary>
    /// Borders where the camera's view meets the ship's plane: left/right through the middle of the
    /// screen height, down/up through the middle of its width.
    /// </summary>
    public void CalcBorders()
    {
        if (!Cam) return;
        ScreenBorderLeft = OnPlane(0f, 0.5f).x;
        ScreenBorderRight = OnPlane(1f, 0.5f).x;
        ScreenBorderDown = OnPlane(0.5f, 0f).z;
        ScreenBorderUp = OnPlane(0.5f, 1f).z;
        if (ScreenBorderLeft > ScreenBorderRight)
        {
            float t = ScreenBorderLeft; ScreenBorderLeft = ScreenBorderRight; ScreenBorderRight = t;
        }
        if (ScreenBorderDown > ScreenBorderUp)
        {
            float t = ScreenBorderDown; ScreenBorderDown = ScreenBorderUp; ScreenBorderUp = t;
        }
    }

    Vector3 OnPlane(float vx, float vy)
    {
        Ray r = Cam.ScreenPointToRay(new Vector3(Screen.width * vx, Screen.height * vy, 0));
        if (Mathf.Abs(r.direction.y) < 0.0001f) return r.origin;
        // Walks along the ray to y = 0, as the ship does with its touch ray.
        return r.origin - r.direction * (r.origin.y / r.direction.y);
    }

    /// <summary>
    /// Inside the screen borders on the ship's plane.
    /// </summary>
    public bool InRect(Vector3 pos)
    {
        return pos.x >= ScreenBorderLeft && pos.x <= ScreenBorderRight
            && pos.z >= ScreenBorderDown && pos.z <= ScreenBorderUp;
    }

    /// <summary>
    /// Seen by the camera.
    /// </summary>
    public bool InCameraRect(Vector3 pos)
    {
        if (!Cam) return InRect(pos);
        Vector3 v = Cam.WorldToViewportPoint(pos);
        return v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
    }

    /// <summary>
    /// Ends the run after delay (unscaled) seconds and opens the results window. Only the first
    /// call counts.
    /// </summary>
    public void GameOver(float delay)
    {
        if (_final) return;
        _final = true;
        Off = true;
        if (delay > 0)
            StartCoroutine(Final(delay));
        else
            ShowFinal();
    }

    IEnumerator Final(float delay)
    {
        yield return new WaitForUnscaledSeconds(delay);
        ShowFinal();
    }

    void ShowFinal()
    {
        // TapControl survives into the results; left running it would stop time under their
        // scaled waits.
        TapControl.Instance.StopAllCoroutines();
        TapControl.Instance.enabled = false;
        Time.timeScale = 1f;
        UI_Wnd_FinalStat.Instantiate();
    }
}
