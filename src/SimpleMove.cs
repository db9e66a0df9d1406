using UnityEngine;

/// <summary>
/// Background mover: moves at Speed (units per second, in its own space).
/// </summary>
public class SimpleMove : MonoBehaviour
{
    public Vector3 Speed = new Vector3(0, 0, -1);

    void Update()
    {
        transform.Translate(Speed * Time.deltaTime);
    }
}
