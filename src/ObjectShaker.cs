/*
 * Wobbles this transform's rotation around its starting Euler angles. A coroutine picks a random
 * offset between MinAngle and MaxAngle every DeltaTime seconds, and LateUpdate eases the current
 * angle toward that target each frame. It works in local or world space, and in scaled or unscaled
 * time as UnscaledTime selects.
 */
using System;
using UnityEngine;
using System.Collections;

public class ObjectShaker : MonoBehaviour
{
    public Vector3 MinAngle;
    public Vector3 MaxAngle;
    public float Speed;
    public float DeltaTime;
    public bool LocalSpace;

    private Vector3 angle;

    /// <summary>
    /// Captured once in Start; every random target is an offset from it, so the wobble never drifts
    /// away.
    /// </summary>
    private Vector3 StartAngle;

    public Vector3 DestAngle;

    public bool UnscaledTime;

    void Start()
    {
		if (LocalSpace) {
			StartAngle = transform.localEulerAngles;
		} else {
			StartAngle = transform.eulerAngles;
		}
    
        angle = StartAngle;
        StartCoroutine(RandomAngle());
    }

    public void LateUpdate() {
        // Each frame covers a fixed fraction of the remaining gap: Speed 10 at dt 0.02 closes 20%,
        // and a product above 1 clamps and snaps.
        angle = Vector3.Lerp(angle, DestAngle, Speed * (UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime));
		if (LocalSpace) {
			transform.localRotation = Quaternion.Euler(angle);
		} else {
			transform.rotation = Quaternion.Euler(angle);
		}
    }

    IEnumerator RandomAngle() {
        // DeltaTime is read on every pass, so setting it to zero or less stops new targets and the
        // angle settles on the last DestAngle.
        while(DeltaTime>0) {
            DestAngle = new Vector3(UnityEngine.Random.Range(MinAngle.x, MaxAngle.x), UnityEngine.Random.Range(MinAngle.y, MaxAngle.y), UnityEngine.Random.Range(MinAngle.z, MaxAngle.z)) + StartAngle;
            if (UnscaledTime)
            {
                yield return new WaitForUnscaledSeconds(DeltaTime);
            }
            else {
                yield return new WaitForSeconds(DeltaTime);
            }
            
        }
    }

}
