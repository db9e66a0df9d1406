using UnityEngine;

/// <summary>
/// Destroys every GameObject in the scene when it starts, including the one holding this script.
/// </summary>
public class DelScene : MonoBehaviour
{
    void Start()
    {
        GameObject[] objs = GameObject.FindObjectsOfType<GameObject>();
        foreach (GameObject o in objs)
        {
            Destroy(o);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
