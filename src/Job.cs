using UnityEngine;

/// <summary>
/// Empty host for a coroutine started from static code (GameEnvironment.LoadGame).
/// </summary>
public class Job : MonoBehaviour
{
}
