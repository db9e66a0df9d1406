/*
 * Sets up a boss fight in which the scene turns around the player instead of scrolling.
 * StartBattle stops the background's own movement, builds a pivot where this object appears on the
 * game camera's ground plane, reparents the cameras, ship and level under it, and takes over ship
 * control. SetCamera waits for time to be paused, recentres the ship on the camera slider and
 * starts the boss intro. Each frame, Update moves the ship from touch or relative input in the
 * saved control mode, and it rotates the background and the pivot faster the further the ship sits
 * from the centre.
 */
using UnityEngine;
using System.Collections;

public class Level5CameraControl : MonoBehaviour
{
    public GameObject Cam1;
    public GameObject Cam2;
    public float IntroTime = 2;


    public float NoRotateSpace;
    public float MaxRotateSpeed;
    public float AngleKfCam2;
    public Boss5 Boss;
    public PlaySound BossSound;
    GameObject cameraPivot;
    ShipContol Ship;
    Camera CamFrom, CamTo;
    bool LastTap;
    bool sloupok;
    float timeSloupok;
    ShipControlType ControlType;
    Vector3 LastMousePos;
    Vector3 LastPos;
    // Use this for initialization
    void Start()
    {
        UI_ShowDialog.NotShow = false;
        // Both objects are looked up by name here, which replaces anything set in the inspector.
        Cam1 = GameObject.Find("BackGround_move");
        Cam2 = GameObject.Find("GameCameraContainer");
       

        CamFrom = Cam1.GetComponentInChildren<Camera>();
        CamTo = Cam2.GetComponentInChildren<Camera>();
        StartBattle();
       
        


    }

    void StartBattle()
    {
        BossSound.Start();
        BossSound.Play();
        MirrorMove MM = Cam1.GetComponentInChildren<MirrorMove>();
        if (MM)
            MM.enabled = false;
        SimpleMove SM = Cam1.GetComponentInChildren<SimpleMove>();
        if (SM)
            SM.enabled = false;

        // This object is mapped through the background camera to a screen point, and that point is
        // then cast back out from the game camera.
        Vector3 screenPoint = CamFrom.WorldToScreenPoint(transform.position);
        Ray ray = CamTo.ScreenPointToRay(screenPoint);
        // The ray is intersected with the plane y = 0: for an origin at y 10 and a direction with
        // y -0.5 the factor is -20, so the point is origin + 20 × direction, whose y is 0.
        Vector3 point = ray.origin - ray.direction * (ray.origin.y / ray.direction.y);

        cameraPivot = new GameObject();
        cameraPivot.transform.position = point;
        cameraPivot.name = "Пивот  игровой камеры";
        Cam1.transform.parent = this.transform;
        Cam2.transform.parent = cameraPivot.transform;

        // An empty holder at the world origin under the pivot carries the ship and the level, so
        // both turn with the pivot.
        GameObject go = new GameObject();
        go.transform.position = Vector3.zero;
        go.transform.rotation = Quaternion.identity;

        go.transform.parent = cameraPivot.transform;
        Ship = ShipContol.Instance;
        ControlType = Ship.ControlType;
        // The ship's own control mode is saved and switched off, so only this script moves the
        // ship.
        Ship.ControlType = ShipControlType.Non;
        Ship.transform.parent = go.transform;

        StartLevel.Instance.transform.parent = go.transform;

        StartCoroutine(SetCamera());


    }

    IEnumerator SetCamera()
    {
       

        Vector3 pos = new Vector3(0, 0, -7);

        while (Time.timeScale > 0) yield return null;

        // This runs only once time is paused (timeScale 0); the ship keeps its offset from the
        // slider while the slider returns to the origin.
        Ship.transform.position = Ship.transform.position - CameraSlider.Instance.transform.position;

        CameraSlider.Instance.transform.position = Vector3.zero;
        CameraSlider.Instance.Off = true; 
        StartCoroutine(Intro());
    }
    IEnumerator Intro()
    {
        Animator anim = Boss.gameObject.GetComponent<Animator>();
        anim.SetBool("Intro", true);
        // WaitForSeconds counts scaled time, so the intro wait only elapses once time is running
        // again.
        yield return new WaitForSeconds(IntroTime);
        Boss5.isLaunched = true;
    }

    void Update()
    {
        // If anything restores the ship's control mode, that mode is saved as the new one and
        // switched off again.
        if (Ship.ControlType != ShipControlType.Non)
        {
            ControlType = Ship.ControlType;
            Ship.ControlType = ShipControlType.Non;
        }
        // The value is reset every frame, so whatever a controller sets lasts for one frame only.
        Ship.InputDx = 0;
        if (Input.GetMouseButton(0) && !ShipContol.ButtonDown)
        {
            switch (ControlType)
            {
                case ShipControlType.Touch:
                    ShipController0();
                    break;
                case ShipControlType.Relative:
                    ShipController1();
                    break;
            }
            // LastTap tells both controllers whether this frame continues a press or starts a new
            // one.
            LastTap = true;

        }
        else
        {
            LastTap = false;
        }

        float x = Ship.transform.localPosition.x;
        float valX = Mathf.Sign(x);
        x = Mathf.Abs(x) - NoRotateSpace;
        x /= CameraSlider.Instance.ScreenBorderRight - NoRotateSpace;
        // The ship's distance from the centre minus a dead zone, divided by the span from the dead
        // zone to the screen edge, sets the turn rate, and Lerp clamps it: inside the dead zone
        // the rate is 0 and past the edge it is MaxRotateSpeed. With NoRotateSpace 1,
        // ScreenBorderRight 5 and x = 3, the rate is half of MaxRotateSpeed, signed by the side.
        float speedRatation = valX * Mathf.Lerp(0, MaxRotateSpeed, x);
        transform.Rotate(Vector3.up, -speedRatation * Time.deltaTime);
        // The pivot turns in the same direction, scaled by AngleKfCam2.
        cameraPivot.transform.Rotate(Vector3.up, -speedRatation * AngleKfCam2 * Time.deltaTime);
        if (StageEnviroment.Win) BossSound.Stop();
    }

    void ShipController0()
    {
        Vector3 oldPos = Ship.transform.position;
        // The target is the ground point under the finger, shifted down on screen by DFinger.
        Ray ray = CamTo.ScreenPointToRay(Input.mousePosition - new Vector3(0, Ship.DFinger, 0));
        Vector3 point = ray.origin - ray.direction * (ray.origin.y / ray.direction.y);
        if (!LastTap)
        {
            // A new press farther than RadiusOfReaction from the ship starts a slow approach.
            if ((point - oldPos).magnitude > Ship.RadiusOfReaction)
                sloupok = true;
        }
        float spd = Ship.Speed;
        if (sloupok)
        {
            timeSloupok += Time.deltaTime;
            // The speed ramps from SpeedOutOfRadiuse to Speed over TimeForNormalSpeed seconds, and
            // the slow mode ends once the ship is within 0.1 of the target.
            spd = Mathf.Lerp(Ship.SpeedOutOfRadiuse, Ship.Speed, timeSloupok / Ship.TimeForNormalSpeed);
            sloupok = (point - oldPos).magnitude > 0.1f;
        }
        else
        {
            timeSloupok = 0;
        }

        // Each frame covers the fraction frame time × speed of the remaining gap.
        Vector3 newPos = Vector3.Lerp(oldPos, point, Time.deltaTime * spd);
        Ship.transform.Translate(newPos - oldPos, Space.World);
        // This is the sideways gap from the ship to the target, measured in the game camera's
        // space.
        Ship.InputDx = CamTo.transform.InverseTransformPoint(point).x - CamTo.transform.InverseTransformPoint(oldPos).x;

    }

    void ShipController1()
    {
        if (!LastTap)
        {
            // At the start of a press, the virtual cursor is placed at the ship's screen position
            // so the ship does not jump to the finger.
            LastMousePos = Input.mousePosition;
            LastPos = CamTo.WorldToScreenPoint(Ship.transform.position);
        }
        Vector3 oldPos = Ship.transform.position;
        Vector3 dMove = Input.mousePosition - LastMousePos;
        LastMousePos = Input.mousePosition;
        // Mouse movement, scaled per axis, moves the virtual cursor, which is then kept on screen.
        LastPos.x += dMove.x * Ship.RelativSensivityX;
        LastPos.y += dMove.y * Ship.RelativSensivityY;
        LastPos.x = Mathf.Clamp(LastPos.x, 0, Screen.width);
        LastPos.y = Mathf.Clamp(LastPos.y, 0, Screen.height);

        Ray ray = CamTo.ScreenPointToRay(LastPos);
        Vector3 point = ray.origin - ray.direction * (ray.origin.y / ray.direction.y);


        Vector3 newPos = Vector3.Lerp(oldPos, point, Time.deltaTime * Ship.RelativSpeed);
        Ship.transform.Translate(newPos - oldPos, Space.World);
        Ship.InputDx = CamTo.transform.InverseTransformPoint(point).x - CamTo.transform.InverseTransformPoint(oldPos).x;

    }
}
