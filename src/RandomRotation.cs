/*
 * Spins the object at a constant Euler rate per second. With UseRandom, Start replaces each zero
 * axis of Angle with a random value in -1..1 and scales the vector by RotationSpeed.
 */
using UnityEngine;

[AddComponentMenu("Game/Other/RandomRotation")]
public class RandomRotation : MonoBehaviour
{
    public Vector3 Angle;
    public float RotationSpeed = 1f;
    public bool UseRandom = true;

    private void Start()
    {
        if (UseRandom) {
            // The loop repeats only on an exact zero draw; nonzero inspector values are kept,
            // though they are still scaled.
            while (Angle.x == 0)
                Angle.x = UnityEngine.Random.Range(-1f, 1f);

            while (Angle.y == 0)
                Angle.y = UnityEngine.Random.Range(-1f, 1f);

            while (Angle.z == 0)
                Angle.z = UnityEngine.Random.Range(-1f, 1f);

            Angle = Angle * RotationSpeed;
        }
    }

    private void Update()
    {
        transform.Rotate(Angle * Time.deltaTime);
    }

}
