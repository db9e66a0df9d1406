/*
 * Drives a bullet along an ellipse, anchored to a helper object that copies the start pose. The
 * half-axes are MinR sideways and MaxR forward. Bullet's own movement is stopped by zeroing its
 * Speed, and the bullet is removed once the swept angle reaches LoopAngle.
 */
using UnityEngine;

public class Bullet_elipse : MonoBehaviour {
	public	float MinR = 2;
	public	float MaxR = 8;
	public	float AngleSpeed = 90;
	public	float LoopAngle = 720;

	private	GameObject startPos;
	private	Vector3 offset;
	private	Bullet bul;
	private	float a;
	private	float travelledAngle;
	private	int loop;

	void Start () {
		// Starting at 3π/2 puts the first point on the start position: cos gives 0, sin gives
		// -MaxR, and the offset (0,0,MaxR) cancels it.
		a = Mathf.PI * 3 / 2;
		AngleSpeed = AngleSpeed * Mathf.Deg2Rad;
		LoopAngle = LoopAngle * Mathf.Deg2Rad;
		bul = GetComponent<Bullet>();
		bul.Speed = 0;
		startPos = new GameObject();
		startPos.transform.position = transform.position;
		startPos.transform.rotation = transform.rotation;
	
		offset = new Vector3(0, 0, MaxR);
	}

	public void OnDestroy(){
		Destroy(startPos);
	}

	void Update () {
		float x = Mathf.Cos(a) * MinR;
		float z = Mathf.Sin(a) * MaxR;
		Vector3 pos = new Vector3(x, 0, z);
		pos = startPos.transform.TransformPoint(pos + offset);
		transform.position = pos;

		float d = AngleSpeed * Time.deltaTime;
		a += d; 
		travelledAngle += d;
		if(Mathf.Abs(travelledAngle) >= LoopAngle){
			bul.DestroyBullet(false);
		}
	}
}
