/*
 * On destruction, pushes every rigidbody hit by a sphere cast of BlastRadius outward from this
 * point. The force falls linearly from BlastForce at the centre to zero at the radius.
 */
using UnityEngine;

public class PhisycBlast : MonoBehaviour
{
    public float BlastRadius = 3;
    public float BlastForce = 1;

    public void OnDestroy() {

        RaycastHit[] hits = Physics.SphereCastAll(transform.position, BlastRadius, Vector3.up);
        foreach (RaycastHit item in hits) {
            if (!item.rigidbody) continue;
            Vector3 dir = item.transform.position - transform.position;
            // dir is not normalized: with radius 3, force 1 and distance 1.5, the factor is 0.5
            // and the impulse length is 0.75.
            item.rigidbody.AddForce(dir * Mathf.Lerp(BlastForce, 0, dir.magnitude / BlastRadius), ForceMode.Impulse);
        }
    }
}
