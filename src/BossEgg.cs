using UnityEngine;

public class BossEgg : MonoBehaviour
{
    public float Speed = 3; // target speed
    public float DeploySpeedMin = 5; // Min deploy speed 
    public float DeploySpeedMax = 10; // Max deploy speed 
    public float Drag; // Way come
    public float Force; // To target force

    Vector3 _vel;


    private float _z;

	void Start () 
    {
        // Launch speed is random per egg between the two deploy limits.
        _vel = transform.forward * Random.Range(DeploySpeedMin, DeploySpeedMax);
	}
	
	void Update () 
    {
        Vector3 v = _vel;
        _vel -= _vel * Drag * Time.deltaTime; // sright deceleration

        // Move pain
        v.z -= _z;
        v.z = Mathf.Max(v.z, -Speed);
        _z += Force * Time.deltaTime;

        // Move initialize
        v *= Time.deltaTime;
        // Motion stays on the horizontal plane.
        v.y = 0;
        transform.Translate(v, Space.World);

        // Destory when far
        if (transform.position.z < -12)
            GameObject.Destroy(gameObject);
	}
}
