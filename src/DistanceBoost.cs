using System.Collections;
using UnityEngine;

/// <summary>
/// The bought distance boost: at the start of the stage the camera (and the ship with it) rushes
/// forward for BoostTime while the ship cannot be hurt.
/// </summary>
public class DistanceBoost : MonoBehaviour
{
    public static DistanceBoost Instance;

    public float BoostTime = 3f;
    public float SpeedFactor = 5f;
    public GameObject BoostFx;

    private bool _run;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Bought in the menu before the stage was loaded.
        if (GameEnvironment.DistanceBoost) GoDistance();
    }

    void OnDestroy()
    {
        if (Instance == this) Instance = null;
        // A stage left mid-boost does not hand the boost on to the next one.
        if (_run) GameEnvironment.DistanceBoost = false;
    }

    public void GoDistance()
    {
        if (_run) return;
        _run = true;
        StageEnviroment.DistanceBoostOnStage++;
        StartCoroutine(Boost());
    }

    IEnumerator Boost()
    {
        // Scaled time: a boost bought in the paused boost shop starts when the game does; the
        // ship comes once the shop has closed.
        yield return null;
        while (!ShipContol.Instance) yield return null;
        CameraSlider cs = CameraSlider.Instance;
        float speed = cs ? cs.Speed : 0;
        if (cs) cs.Speed = speed * SpeedFactor;
        if (ShipContol.Instance) ShipContol.Instance.IDDQD = true;
        if (BoostFx) BoostFx.SetActive(true);
        yield return new WaitForSeconds(BoostTime);
        if (cs) cs.Speed = speed;
        if (ShipContol.Instance) ShipContol.Instance.IDDQD = false;
        if (BoostFx) BoostFx.SetActive(false);
        // The boost serves one run; till it ends the boost shop does not sell it again.
        GameEnvironment.DistanceBoost = false;
        _run = false;
    }
}
