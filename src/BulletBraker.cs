using UnityEngine;

/// <summary>
/// Lerps Speed from its start value to EndSpeed over TimeForStop seconds, then removes itself.
/// </summary>
public class BulletBraker : MonoBehaviour {
	public	float TimeForStop;
	public	float EndSpeed;

	private	float t;
	private	Bullet bullet;
	private float startSpeed;

	// Use this for initialization
	void Start () {
		bullet = GetComponent<Bullet>();
		startSpeed = bullet.Speed;
	}
	
	// Update is called once per frame
	void Update () {
		t += Time.deltaTime;
		bullet.Speed = Mathf.Lerp(startSpeed, EndSpeed, t / TimeForStop);
		// Removing the component leaves Speed at EndSpeed.
		if(t >= TimeForStop) Destroy(this);
	}
}
