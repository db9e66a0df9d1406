using UnityEngine;

/// <summary>
/// Turns its transform steadily, degrees per second around each axis; unscaled, so it turns while
/// the game is paused too.
/// </summary>
public class UIRotateTransform : MonoBehaviour
{
    public Vector3 Speed = new Vector3(0, 0, -30);

    void Update()
    {
        transform.Rotate(Speed * Time.unscaledDeltaTime);
    }
}
