/*
 * Slows and then freezes game time whenever the player lets go of the screen during a started
 * level, and restores normal time as soon as they press again. Update moves the touch pointer to
 * the cursor and picks a branch each frame. A press with no ship button held, a game over or a
 * working coin fountain resets time and starts HideButtons. Otherwise TimeStop runs once per
 * release. ShowButton records which of the two coroutines ran last, so each starts only on a
 * change, and StopAllCoroutines keeps them from running together.
 */
using UnityEngine;
using System.Collections;

public class TapControl : MonoBehaviour
{
	public static TapControl Instance;
    public Camera GUICamera;

    public GameObject PauseButton;
    public RectTransform Screen;
    /// <summary>
    /// Read in unscaled seconds by TimeStop, because scaled time is itself being slowed.
    /// </summary>
    public float WaitBeforStop = 1f;
    public float SecForStop = 3f;
    public float TimeScaleForStop = 0.5f;
    public float TimeBeforShow = 0.2f;
    public PlaySound PauseOn;
    public PlaySound PauseOff;

    private Camera GCam;
    /// <summary>
    /// Half of the Screen rect's height and width, taken at Start, so pointer positions are
    /// measured from the rect's centre.
    /// </summary>
    private float dy;
    private float dx;

    public static bool LevelStarted;
    public static bool isStoped;
    private float _timer;
    private RectTransform Buttons;
    private Animator ButtonsAnim;
    private RectTransform TouchPointer;
    private RectTransform BoostPointer;
    public Animator TouchAnim;
    /// <summary>
    /// Set once the slow-down has played PauseOn, so the next press plays PauseOff exactly once.
    /// </summary>
    private bool PlayPauseOff;

    private bool ShowButton = true;

    public void OnDestroy()
    {
		Instance = null;
    }
    void Start()
	{
		Instance = this;
        Buttons = GameGUI.Instance.BoostButtons;
		if(Buttons) ButtonsAnim = Buttons.GetComponent<Animator>();
		TouchPointer = GameGUI.Instance.TouchPointer;
        if (TouchPointer) TouchAnim = TouchPointer.GetComponent<Animator>();
        BoostPointer = GameGUI.Instance.BoostPointer;
        dx = Screen.rect.width /2;
		dy = Screen.rect.height/2;

		CameraSlider.isGameOver = false;

		GCam = Camera.main;
		Buttons.gameObject.SetActive(false);
		TouchAnim.SetBool("show",false);
		// Parks the pointer far off-screen until Update first places it.
		TouchPointer.localPosition = Vector3.up*10000;

		// Starts true so the slow-down branch in Update returns at once; nothing slows until a
		// press first clears it.
		LevelStarted = true;
		isStoped = false;

		Time.timeScale = 1f;
	}

	// Update is called once per frame
	void Update() 
	{
		// With no player ship, or while the ship tutorial is shown, every step below is skipped
		// and time is left as it is.
		if(!ShipContol.Player || UI_ShipTuturial.IsShow) return;

        if (TouchPointer && StartLevel.IsStarted)
        {
			Vector3 pointerPos = GCam.ScreenToViewportPoint(Input.mousePosition);
			// Maps viewport 0..1 to rect units relative to the centre: on an 800x600 rect,
			// viewport (0.75, 0.5) gives (200, 0).
			pointerPos.x *= Screen.rect.width;
			pointerPos.x -= dx;
			pointerPos.y *= Screen.rect.height;
			pointerPos.y -= dy;
            TouchPointer.localPosition = pointerPos;
			TouchAnim.SetBool("show",Input.GetMouseButton(0) && !ShipContol.ButtonDown && ShipContol.Instance.ControlType == ShipControlType.Relative);

        }

        // Holding Space freezes the current state, so neither branch runs.
        if (Input.GetKey(KeyCode.Space)) return;
        if ((Input.GetMouseButton (0) && !ShipContol.ButtonDown) || CameraSlider.isGameOver || FontainOfCoins.isWork) 
		{
			if(PlayPauseOff)
			{
				PlayPauseOff = false;
				if(PauseOff) PauseOff.Play();
			}

			LevelStarted = false;
            // While the GUI pause is on, the press still clears LevelStarted but leaves the time
            // scale and buttons alone.
            if (GameGUI.isPaused) return;

            if (ShowButton)
			{
                StopAllCoroutines();
				StartCoroutine(HideButtons());
            }
			PauseButton.SetActive(false);

            Time.timeScale = 1f;
            isStoped = false;
            _timer = 0;
        }
		else
		{
            // Stops the slow-down from restarting on every frame of the same release, and keeps it
            // off before the first press and after game over.
            if (isStoped || LevelStarted ||CameraSlider.isGameOver) return;

            if (!ShowButton)
            {
                StopAllCoroutines();
                StartCoroutine(TimeStop());
            }
            isStoped = true;
           
        }
	}

    private IEnumerator HideButtons()
    {
		ShowButton = false;
		ButtonsAnim.SetBool("show",false);

		yield return new WaitForSeconds(GameGUI.Instance.BoostButtonsAnimTime);

		Buttons.gameObject.SetActive(false);
    }
    private IEnumerator TimeStop()
    {
        ShowButton = true;
        PauseButton.SetActive(true);

		// Turns the boost pointer by how far its x lies past BoostButtonXMin. With XMin 100, XMax
		// 300 and x -200: cf = (200-100)/200 = 0.5, so the angle is Lerp(0, -90, 0.5) = -45. Lerp
		// clamps cf below 0 to 0, which leaves pointers inside XMin unrotated.
		BoostPointer.localPosition = TouchPointer.localPosition;
        float range = GameGUI.Instance.BoostButtonXMax - GameGUI.Instance.BoostButtonXMin;
        float cf = Mathf.Abs(BoostPointer.localPosition.x) - GameGUI.Instance.BoostButtonXMin;
        cf = Mathf.Clamp(cf / range, -1f, 1f);
        float Angle = Mathf.Lerp(0, Mathf.Sign(BoostPointer.localPosition.x) * 90f, cf);
        BoostPointer.localEulerAngles = new Vector3(0,0,Angle);

		// First phase: time holds at TimeScaleForStop for WaitBeforStop unscaled seconds, and the
		// buttons appear once TimeBeforShow has passed.
		Time.timeScale = TimeScaleForStop;
        float t = Time.unscaledTime;
        while(Time.unscaledTime - t < WaitBeforStop)
        {
            if (Time.unscaledTime - t > TimeBeforShow)
            {
				Buttons.gameObject.SetActive(true);
                ButtonsAnim.SetBool("show", true);
            }
            yield return null;
        }
		if(PauseOn) PauseOn.Play();
		PlayPauseOff = true;

        t = Time.unscaledTime;
        // Ramps time from TimeScaleForStop down to 0 over SecForStop. While TimeScaleForStop is at
        // most 1 the lerp never passes 1, so this keeps time at 0 until game over, a GUI pause or
        // Update stops the coroutine.
        while(Time.timeScale <= 1f)
        {
			if(CameraSlider.isGameOver) yield break;
			if(GameGUI.isPaused)
			{
				Time.timeScale = 0f;
				yield break;
			}

            if (Time.unscaledTime - t > TimeBeforShow)
            {
				Buttons.gameObject.SetActive(true);
                ButtonsAnim.SetBool("show",true);
            }
            Time.timeScale = Mathf.Lerp(TimeScaleForStop, 0f, (Time.unscaledTime - t) / SecForStop);
            yield return null;
        }
        Time.timeScale = 0;
        yield return null;
		if(CameraSlider.isGameOver) Time.timeScale = 1f;
    }
}
