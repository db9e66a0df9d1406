/*
 * A coin-type pickup that slides on the ground plane under three summed per-second velocities. The
 * first is a launch velocity that decays by Drag. The second is a backward drift that ramps up to
 * Speed. The third is an optional pull toward the ship while the ship's magnet is on and
 * isMagneted is set. The coin removes itself once it passes z -15 or has travelled 25 units.
 * PickUp either adds its counts to the StageEnviroment totals or, when Special, registers its
 * SpecialLoot components, then spawns ArtOfPick.
 */
using UnityEngine;


[AddComponentMenu("Game/Coin")]
public class CoinBonus : MonoBehaviour 
{
	public float Speed = 1;
	public int CoinsCount = 1;
	public bool Special;
	public float MaxSpeed;
	public GameObject ArtOfPick;

	public int CrystalsCount;
	public int EnergyCount;
	[HideInInspector]
	public Vector3 Velosity;

	public float Drag;

	public float CoinsMagnetSpeed = 5;
	public float Force;

	public bool isMagneted;

	static int Count = 0;

	Vector3 _vel;
	Vector3 back;

	float _z;
	float dist;

	// Use this for initialization
	public void Start ()
	{
		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;

		if (MaxSpeed > Speed)
		{
			Speed = Random.Range(Speed, MaxSpeed);
		}

		_vel = Velosity;
		if (Velosity == Vector3.zero)
		{
			_vel = Vector3.back * Speed;
		}

		// Zero means unset, so 5 and 2 are the defaults; a spawner may assign Drag, Force and
		// Velosity right after Instantiate, which is before Start runs.
		if (Drag == 0)
		{
			Drag = 5;
		}
		if (Force == 0)
		{
			Force = 2;
		}

		if (CameraSlider.Instance)
		{
			back =  CameraSlider.Instance.transform.TransformDirection(Vector3.back); 
		}
		else
		{
			back = Vector3.back;
		}
		_z = 0;

		dist = 0;
	}
	
	void Update()
	{
		Vector3 velosity = _vel;
		// Decays the launch velocity exponentially: with Drag 5 and a 0.02 s frame, it keeps 90%
		// each frame.
		_vel -= _vel * Drag * Time.deltaTime;

		// Uses the drift from before this frame's increase, so the first frame has none. With
		// Force 2 and Speed 1, the drift reaches full speed after 0.5 s.
		velosity += back * _z;
		_z += Force * Time.deltaTime;
		_z = Mathf.Min(_z, Speed);

		if (ShipContol.Instance)
		{
			if (ShipContol.Instance.CoinsMagnetOn && isMagneted)
			{
				Vector3 magenetVelosity = ShipContol.Instance.transform.position - transform.position;
				magenetVelosity.Normalize();
				magenetVelosity *= CoinsMagnetSpeed;

				velosity += magenetVelosity;
			}
		}

		// Every term is summed as a per-second speed, then scaled once by the frame time.
		velosity  *= Time.deltaTime;

		transform.Translate(velosity, Space.World);

		// Adds up the path length, so a coin circling under the magnet still expires.
		dist += velosity.magnitude;
		if (transform.position.z < -15 || dist > 25)
		{
			Destroy(gameObject);
		}
	}

	void PickUp()
	{
		if (!Special)
		{
			StageEnviroment.Coins += CoinsCount;
			StageEnviroment.Crystals += CrystalsCount;
			StageEnviroment.Energy += EnergyCount;
		}
		else //but special
		{
			SpecialLoot[] specs = GetComponents<SpecialLoot>();
			foreach (SpecialLoot sp_l in specs)
			{
				StageEnviroment.Specials.Add(sp_l);
			}
		}
		// Destroy takes effect at the end of the frame, so the position read below is still valid.
		Destroy(gameObject);

		if (ArtOfPick)
		{
			Instantiate(ArtOfPick, transform.position, Quaternion.identity);
		}
	}

	void OnDestroy()
	{
		
	}
}
