using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Advances child particle systems by real time so they keep animating while time scale is zero.
/// </summary>
public class ParticleUnscaledTime : MonoBehaviour
{
    void Start()
    {
        GetParticleSystemInAllChildren();
    }

    public ParticleSystem[] list;
    private void GetParticleSystemInAllChildren()
    {
        var _list = new List<ParticleSystem>();
        getParticleSystem(transform, _list);
        list = new ParticleSystem[_list.Count];
        _list.CopyTo(list);
    }

    /// <summary>
    /// Depth-first walk that includes this object itself; only children present at Start are
    /// collected.
    /// </summary>
    private void getParticleSystem(Transform _transform, List<ParticleSystem> lst) {

        var ps = _transform.gameObject.GetComponent<ParticleSystem>();
        if (ps)
            lst.Add(ps);

        for (int i = 0; i < _transform.childCount; i++)
        {
            getParticleSystem(_transform.GetChild(i), lst);
        }
    }

    public void OnEnable() {
    }

    void Update()
    {
        foreach (var ps in list) {
            // Restart false continues from the current state; destroyed systems are skipped.
            // Children are in the list themselves, so each system advances without them.
            if (ps) ps.Simulate(Time.unscaledDeltaTime,false,false);
        }
    }
}
