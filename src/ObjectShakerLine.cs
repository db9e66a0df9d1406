/*
 * Shakes the position of another object, found by ObjectTag, for ShakeTime seconds. A coroutine
 * picks a random offset from the start position every DeltaTime seconds and shrinks it linearly
 * over time. LateUpdate eases the object toward that target and counts elapsed time. When time
 * runs out, the coroutine puts the object back and this component disables itself.
 */
using UnityEngine;
using System.Collections;

public class ObjectShakerLine : MonoBehaviour
{
    public string ObjectTag = "CameraCont";

    public Vector3 MinPos;
    public Vector3 MaxPos;
    public float Speed;
    public float DeltaTime;
    public float ShakeTime;
    public bool LocalSpace;

    public bool UnscaledTime;

    public bool UseVibra;

    private Vector3 pos;

    private Vector3 StartPos;

    public GameObject Obj;

    private float _tm;

    public Vector3 DestPos;

    void Start()
    {
        Obj = GameObject.FindGameObjectWithTag(ObjectTag);
        // With no tagged object the component removes itself, so neither LateUpdate nor the
        // coroutine runs.
        if (!Obj)
        {
            Destroy(this);
            return;
        }

		if (LocalSpace) {
            StartPos = Obj.transform.localPosition;
		} else {
			StartPos = Obj.transform.position;
		}
    
        pos = StartPos;
        StartCoroutine(RandomPos());
    }

    public void LateUpdate() {
        if (!Obj) return;

        pos = Vector3.Lerp(pos, DestPos, Speed * (UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime));
		if (LocalSpace) {
            Obj.transform.localPosition = pos;
		} else {
            Obj.transform.position = pos;
		}

        // _tm advances here rather than in the coroutine, and the coroutine reads it both to fade
        // the offsets and to end the shake.
        _tm += UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
    }

    IEnumerator RandomPos()
    {
        _tm = 0;
        while (DeltaTime > 0 && _tm <= ShakeTime)
        {
            // The factor falls from 1 to 0 over ShakeTime; with ShakeTime 2 and _tm 0.5, offsets
            // are scaled by 0.75.
            DestPos = StartPos + new Vector3(UnityEngine.Random.Range(MinPos.x, MaxPos.x), UnityEngine.Random.Range(MinPos.y, MaxPos.y), UnityEngine.Random.Range(MinPos.z, MaxPos.z))*Mathf.Lerp(1,0,_tm/ShakeTime);
            // This wait uses scaled time even when UnscaledTime is set, so with timeScale 0 no new
            // target is picked.
            yield return new WaitForSeconds(DeltaTime);
        }
        // Restores the start position in the space it was taken in, then lets the object go.
		if (LocalSpace) {
            Obj.transform.localPosition = StartPos;
		} else {
			Obj.transform.position = StartPos;
		}
        DestPos = StartPos;
        // Disabling stops LateUpdate, so the restored position is not pulled away again by the
        // lerp.
        enabled = false;
    }
}
