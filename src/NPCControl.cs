using UnityEngine;

/// <summary>
/// An enemy's hull. Bullets (by message) and the ramming ship call DoDamage; at zero health the
/// enemy dies: OnDie, the kill counter, its score and its death effect. OnActivateTurrets tells
/// its turrets when it comes on screen and when it leaves or dies.
/// </summary>
public class NPCControl : MonoBehaviour
{
    public delegate void DieEvent(GameObject go);
    public delegate void ActivateTurretsEvent(bool on);

    public float Health = 10;
    public float MeleeDamage = 10;
    public bool NotDieOnColision;
    public bool isBoss;
    public bool Indestructible;
    public int Scores = 10;
    public GameObject ArtOfDie;
    // Time the dead object stays (its death effect can play on it).
    public float DestroyDelay = 0;

    public event DieEvent OnDie;
    public event ActivateTurretsEvent OnActivateTurrets;

    private bool _dead;
    private bool _onScreen;

    void Update()
    {
        if (_dead || !CameraSlider.Instance) return;
        bool on = CameraSlider.Instance.InRect(transform.position);
        if (on != _onScreen)
        {
            _onScreen = on;
            if (OnActivateTurrets != null) OnActivateTurrets(on);
        }
    }

    public void DoDamage(DmgPar d)
    {
        if (_dead || Indestructible) return;
        Health -= d.dmg;
        if (Health <= 0) Die();
    }

    void Die()
    {
        _dead = true;
        Health = 0;
        if (_onScreen && OnActivateTurrets != null) OnActivateTurrets(false);
        _onScreen = false;
        StageEnviroment.DestroyEnemy++;
        StageEnviroment.Scores += Scores;
        if (ArtOfDie) Instantiate(ArtOfDie, transform.position, transform.rotation);
        if (OnDie != null) OnDie(gameObject);
        Destroy(gameObject, DestroyDelay);
    }
}
