/*
 * Steers a bullet toward the player ship. It launches at a random speed that drag brings down to
 * zero, after which it faces backward. Environment pieces stay idle, with Bullet disabled, until
 * the player comes within HomingDistance. While the player is in range, it turns toward them at a
 * limited rate. It is destroyed once it is 3 units below the bottom screen border.
 */
using UnityEngine;

[AddComponentMenu("Game/Homing bullet")]
public class Homing : MonoBehaviour {
	public float AngleSpeed = 10;
	public float HomingDistance = 3;
	public float DeploySpeedMin = 5;
	public float DeploySpeedMax = 10;
	public float DragForce = 5;
	public float TimeToHoming;
	public GameObject ArtOfDie;
	public GameObject HomingFX;
	public bool IsEnviroment = false;

	float speed;
	Bullet bul;
	GameObject pointer;
	float _timeToHoming;
	bool IsLaunch = false;

	void Start () {
		speed = Random.Range(DeploySpeedMin, DeploySpeedMax);
		bul = GetComponent<Bullet>();
		IsLaunch = !IsEnviroment;
		bul.enabled = IsLaunch;
		// Bullet's Start is called here directly, because a disabled Bullet would not run its own
		// Start.
		bul.Start();
		pointer = new GameObject();
		pointer.transform.parent = transform;
		pointer.transform.localPosition = Vector3.zero;
	}
	
	void Update () {
		if(!ShipContol.Player || !bul) return;
        Vector3 d = ShipContol.Player.transform.position - transform.position;
		if(IsEnviroment && !IsLaunch && d.magnitude <= HomingDistance){
			IsLaunch = true;
			bul.enabled = true;
		}
		if(!IsLaunch) return;
		if(speed > 0) {
			transform.Translate(transform.forward * speed * Time.deltaTime, Space.World);
			speed = speed - DragForce * Time.deltaTime;
			speed = Mathf.Max(speed, 0);
			if(speed == 0) transform.LookAt(transform.position + Vector3.back);
		}

		// A positive TimeToHoming limits homing to that many seconds after launch.
		if(TimeToHoming > 0){
			_timeToHoming += Time.deltaTime;
			if(_timeToHoming > TimeToHoming){
				if(HomingFX) HomingFX.SetActive(false);
				return;
			}
		}

        if(d.magnitude <= HomingDistance && _timeToHoming <= TimeToHoming && pointer){
			if(HomingFX) HomingFX.SetActive(true);
			pointer.transform.LookAt(ShipContol.Player.transform.position);
			// The pointer's local yaw lies between 0 and 360. The shorter signed turn is taken and
			// then capped: 350 becomes -10, which is then limited to AngleSpeed times the frame
			// time.
			float a = pointer.transform.localRotation.eulerAngles.y;
			float n = a - 360;
			if(Mathf.Abs(a) > Mathf.Abs(n)) a = n;
			a = Mathf.Sign(a) * Mathf.Min(Mathf.Abs(a), AngleSpeed * Time.deltaTime);
			transform.Rotate(Vector3.up, a, Space.World);
        }else{
			if(HomingFX) HomingFX.SetActive(false);
		}

		if(CameraSlider.Instance)
			if(transform.position.z < CameraSlider.Instance.ScreenBorderDown - 3) Destroy(gameObject);
	}

	private void OnDie(float q){
		if(ArtOfDie != null) Instantiate(ArtOfDie, transform.position, transform.rotation);
	}

	private void OnDrawGizmos(){
		Gizmos.DrawRay(transform.position, transform.forward);
	}
}
