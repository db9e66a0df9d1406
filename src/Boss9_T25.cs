/*
 * On start, gives the turret the tube transforms held by the current Boss9.
 */
using UnityEngine;

public class Boss9_T25 : MonoBehaviour
{
    public Turret t;

    void Start()
    {
        t.MultyTube = Boss9.Instance.T25Tube;
    }
}
