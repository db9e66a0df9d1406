using UnityEngine;

/// <summary>
/// The boss of stage 5. Its Animator plays the "Intro" set by Level5CameraControl; isLaunched is
/// set when the intro is over, and from then on its turrets fire.
/// </summary>
public class Boss5 : MonoBehaviour
{
    public static bool isLaunched;

    public Turret[] Turrets;

    private bool _launched;

    void Awake()
    {
        isLaunched = false;
    }

    void Start()
    {
        SetTurrets(false);
    }

    void Update()
    {
        if (isLaunched != _launched)
        {
            _launched = isLaunched;
            SetTurrets(_launched);
        }
    }

    void SetTurrets(bool on)
    {
        if (Turrets == null) return;
        foreach (Turret t in Turrets)
            if (t) t.enabled = on;
    }

    void OnDestroy()
    {
        isLaunched = false;
    }
}
