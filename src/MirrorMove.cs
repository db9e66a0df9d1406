using UnityEngine;

/// <summary>
/// Moves with Target mirrored: each step of the target is repeated scaled by Mirror (by default
/// the sideways step is reversed).
/// </summary>
public class MirrorMove : MonoBehaviour
{
    public GameObject Target;
    public Vector3 Mirror = new Vector3(-1, 1, 1);

    private GameObject _last;
    private Vector3 _lastPos;

    void Update()
    {
        if (!Target)
        {
            _last = null;
            return;
        }
        Vector3 p = Target.transform.position;
        if (_last != Target)
        {
            _last = Target;
            _lastPos = p;
            return;
        }
        Vector3 d = p - _lastPos;
        _lastPos = p;
        transform.position += Vector3.Scale(d, Mirror);
    }
}
