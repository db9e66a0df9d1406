using UnityEngine;

/// <summary>
/// Lerps Speed from its start value to EndSpeed over TimeForStop seconds, then removes itself.
/// </summary>
public class BulletBraker : MonoBehaviour {
	public	float TimeForStop;
	public	float EndSpeed;

	private	float t;
	private	Bullet b;
	private float s;

	// Use this for initialization
	void Start () {
		b = GetComponent<Bullet>();
		s = b.Speed;
	}
	
	// Update is called once per frame
	void Update () {
		t += Time.deltaTime;
		b.Speed = Mathf.Lerp(s, EndSpeed, t / TimeForStop);
		// Removing the component leaves Speed at EndSpeed.
		if(t >= TimeForStop) Destroy(this);
	}
}
