/*
 * Grows Art from MinScale toward MaxScale while the linked Turret is in its Pump state. When
 * pumping ends it spawns ArtOfDie at this position and drops back to MinScale.
 */
using UnityEngine;

public class ObjectScale : MonoBehaviour
{
    public GameObject Art;
    public Vector3 MinScale;
    public Vector3 MaxScale;
    public GameObject ArtOfDie;

    public Turret Turret;
    private float _time;

    void Start()
    {
       
    }

    public void OnEnable()
    {
        Art.transform.localScale = MinScale;
        _time = 0;
    }

    void Update()
    {
        if (Turret._state == TurretState.Pump) {
            _time += Time.deltaTime;
        } else {
            // _time is nonzero only after at least one pumping frame, so ArtOfDie spawns once per
            // pumping spell, not on every idle frame.
            if (_time != 0) {
                _time = 0;
                GameObject go = Instantiate(ArtOfDie);
                go.transform.position = transform.position;
			}
        }
        
        // With TimePumping 2, one second of pumping gives the midpoint scale; Lerp clamps, so
        // longer pumping holds MaxScale.
        Art.transform.localScale = Vector3.Lerp(MinScale, MaxScale, _time / Turret.TimePumping);
    }
}
