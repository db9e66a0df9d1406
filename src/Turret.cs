using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A weapon. While enabled it fires its Bullet every BulletDelay - addRof seconds from each of its
/// tubes (MultyTube, or itself), along the tube's forward, with the bullet's Damage + addDMG. With
/// TimePumping it charges (state Pump) for that long before each shot. Spent bullets return to the
/// turret's pool and are shot again.
/// </summary>
[AddComponentMenu("Game/Turret")]
public class Turret : MonoBehaviour
{
    public GameObject Bullet;
    public float BulletDelay = 0.5f;
    public Transform[] MultyTube;
    public float TimePumping;
    public int Rank;
    [HideInInspector] public float addRof;
    [HideInInspector] public float addDMG;
    // The player's guns (set by the ship).
    [HideInInspector] public bool IsPlayer;
    // Fires outside the camera too; other turrets hold fire until they are on screen.
    public bool AllwaysInRect;
    [HideInInspector] public TurretState _state = TurretState.Idle;

    private float _timer;
    private float _pump;
    private List<Bullet> _pool = new List<Bullet>();

    public void OnEnable()
    {
        _timer = 0;
        _state = TurretState.Idle;
    }

    public void OnDisable()
    {
        _state = TurretState.Idle;
    }

    void Update()
    {
        if (!Bullet) return;
        if (_state == TurretState.Pump)
        {
            _pump += Time.deltaTime;
            if (_pump < TimePumping) return;
            Fire();
            _state = TurretState.Idle;
            _timer = 0;
            return;
        }

        _timer += Time.deltaTime;
        if (_timer < BulletDelay - addRof) return;
        if (!AllwaysInRect && CameraSlider.Instance && !CameraSlider.Instance.InCameraRect(transform.position)) return;

        if (TimePumping > 0)
        {
            _state = TurretState.Pump;
            _pump = 0;
            return;
        }
        Fire();
        _timer = 0;
    }

    void Fire()
    {
        if (MultyTube != null && MultyTube.Length > 0)
        {
            foreach (Transform tube in MultyTube)
                if (tube) Shoot(tube);
        }
        else
        {
            Shoot(transform);
        }
    }

    void Shoot(Transform tube)
    {
        Bullet proto = Bullet.GetComponent<Bullet>();
        Bullet b = null;
        // A bullet back in the pool is shot again instead of a new one.
        while (_pool.Count > 0 && b == null)
        {
            b = _pool[0];
            _pool.RemoveAt(0);
        }
        if (b != null)
        {
            b.transform.position = tube.position;
            b.transform.rotation = tube.rotation;
            b.ReNew();
        }
        else
        {
            GameObject go = Instantiate(Bullet, tube.position, tube.rotation);
            b = go.GetComponent<Bullet>();
            if (b)
            {
                b.trt = this;
                b.blst = _pool;
                // Only bullets with a collider can be renewed; one that steers its own flight keeps
                // that flight's state, so it is shot new each time.
                b.ReCircle = (b.BulletCollider != null || b.GetComponent<Collider>() != null)
                    && !b.GetComponent<Bullet_elipse>() && !b.GetComponent<Homing>()
                    && !b.GetComponent<JetPack>() && !b.GetComponent<BulletBraker>();
            }
        }
        if (b && proto) b.Damage = proto.Damage + addDMG;
        if (proto && proto.ArtOfShoot)
        {
            GameObject fx = Instantiate(proto.ArtOfShoot, tube.position, tube.rotation);
            fx.transform.parent = tube;
        }
    }

    void OnDestroy()
    {
        foreach (Bullet b in _pool)
            if (b) Destroy(b.gameObject);
        _pool.Clear();
    }
}
