/*
 * A destructible crate. On Start it sizes Radius from its collider, picks a speed and may place
 * itself on a spawn row. That is either at the player's x and y, or at a random x clamped to the
 * screen borders, retried to avoid overlaps. Each frame it moves toward negative z, and its
 * collider is on only while the crate is inside the camera rect. DoDamage lowers Health and either
 * flashes a damage material or calls DropLoot. DropLoot runs once: it fans out loot copies, runs
 * enabled Loot components, spawns death art and awards scores.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Game/Container for bonus")]
public class CrateBonus : MonoBehaviour 
{
	public Vector3 RespCenter = new Vector3(0f, 0f, 15f);
	public float RespLenght = 7f;
	public int Scores;
	public float MinCrateSpeed = 2f;
	public float MaxCrateSpeed = 2f;
	public float Health = 50f;
	public float MeleeDamage  = 100f;
	public Material DmgMaterial;
	
	public PlaySound HitSound;

	public GameObject ArtOfDie;
	public float Radius = 0.5f;

	public bool NotUseRespOnStart;
	public bool AimToPlayer;

	public GameObject loot;
	public int Count = 5;
	public float MinAngle = -45;
	public float MaxAngle = 45;
	public float MinSpeed = 2;
	public float MaxSpeed = 3;
	public float Drag = 0.99f;
	public float Force = 5f;
	
	public Vector3 LootDir;

	protected float Speed;
	
	bool  lootDropped;

	MeshRenderer mr;
	protected Collider coll;
	protected float dist;

	public virtual void Start()
	{
		MeshCollider mc = GetComponent<MeshCollider>();
		if (mc)
		{
			// Extents magnitude is half the bounds diagonal, halved again. A SphereCollider, if
			// present, overrides this with its radius.
			Radius = mc.bounds.extents.magnitude / 2;
		}

		SphereCollider sc = GetComponent<SphereCollider>();
		if (sc)
		{
			Radius = sc.radius;
		}
		Radius += 0.1f;

		mr = GetComponentInChildren<MeshRenderer>();
		coll = GetComponent<Collider>();

		Speed = Random.Range(MinCrateSpeed, MaxCrateSpeed);

		if (!NotUseRespOnStart)
		{	
			Vector3 pos = RespCenter;
			if (AimToPlayer)
			{
				// Returning here skips the random rotation and the Health check at the end of
				// Start.
				pos.x = ShipContol.Player.transform.position.x;
				pos.y = ShipContol.Player.transform.position.y;
				transform.position = pos;
				return;
			}

			if (RespLenght != 0)
			{
				// The crate tries up to five extra random x positions on the row. Once all are
				// used, it moves forward by Radius and tries five more. It then keeps the last
				// position, free or not.
				int tries = 5;

				pos.x = RespCenter.x + Random.Range(-RespLenght, RespLenght);
				pos.x = Mathf.Clamp(pos.x, CameraSlider.Instance.ScreenBorderLeft + 0.1f, CameraSlider.Instance.ScreenBorderRight- 0.1f);

				while (Physics.CheckSphere(pos, Radius) && tries > 0) 
				{ 
					tries --;
					pos.x = RespCenter.x + Random.Range(-RespLenght,RespLenght); 
					pos.x = Mathf.Clamp(pos.x, CameraSlider.Instance.ScreenBorderLeft + 0.1f, CameraSlider.Instance.ScreenBorderRight- 0.1f);
				}

				if (tries <= 0)
				{
					tries = 5;
					pos.z += Radius;

					while (Physics.CheckSphere(pos, Radius) && tries > 0) 
					{ 
						tries --;
						pos.x = RespCenter.x + Random.Range(-RespLenght,RespLenght); 
						pos.x = Mathf.Clamp(pos.x, CameraSlider.Instance.ScreenBorderLeft + 0.1f, CameraSlider.Instance.ScreenBorderRight- 0.1f);
					}
				}
			}

			pos.y = 0;
			transform.position = pos;

			transform.rotation = Quaternion.Euler(Random.Range(0f, 180f), Random.Range(0f, 180f), Random.Range(0f, 180f));
		}

		// A crate starting with no Health drops its loot at once, with its collider off.
		if (Health <= 0)
		{
			Collider c = GetComponent<Collider>();
			if (c)
			{
				c.enabled = false;
			}
			DropLoot();
		}
	}

	void Update()
	{
		Vector3 move = Vector3.back * Speed * Time.deltaTime;
		transform.Translate(move, Space.World);

		dist += move.magnitude;

		// The 3-unit margin lets the crate leave the screen fully before it is destroyed.
		if (transform.position.z + 3 < CameraSlider.Instance.ScreenBorderDown || dist >= 40)
		{
			Destroy(gameObject);
		}

		if (coll)
		{
			coll.enabled = CameraSlider.Instance.InRect(transform.position);
		}
	}

	public virtual void DoDamage(DmgPar d)
	{
		Health -= d.dmg;

		if (Health <= 0)
		{
			DropLoot();
		}
		else
		{
			StartCoroutine(Splash());
		}
	}

	protected void DropLoot()
	{
		// Guards against more damage reaching the crate before the deferred Destroy takes effect.
		if (lootDropped)
		{
			return;
		}

		lootDropped = true;

		if (Count > 0 && loot)
		{
			// Even angular steps, for example MinAngle -45, MaxAngle 45 and Count 5 give a step of
			// 18 and angles -45, -27, -9, 9 and 27. The integer Random.Range adds a shared offset
			// of 0 to 59 degrees.
			float angle = (MaxAngle - MinAngle) / Count;

			float rotate = Random.Range(0, 60);
			for (float i = MinAngle; i < MaxAngle; i += angle)
			{
				GameObject l = Instantiate(loot, transform.position, Quaternion.identity);
				CoinBonus c = l.GetComponent<CoinBonus>();

				// Turns the copy only long enough to read its forward axis as the launch
				// direction, then turns it back so it keeps identity rotation.
				l.transform.Rotate(Vector3.up, rotate + i);
				if (c)
				{
					c.Drag = Drag;
					c.Force = Force;
					c.Velosity = l.transform.forward * Random.Range(MinSpeed, MaxSpeed);
				}
				l.transform.Rotate(Vector3.up, -(rotate + i));

				
				Bullet b = l.GetComponent<Bullet>();
				if (b)
				{
					// Bullet-type loot gets a fixed rotation from LootDir, read as Euler angles.
					b.transform.rotation = Quaternion.Euler(LootDir);
				}


			}
		}

		Loot[] loots = gameObject.GetComponents<Loot>();
		if (loots.Length >0 )
		{
			foreach (Loot l in loots)
			{
				if (l.enabled)
				{
					l.DropLoot();
				}
			}
		}

		Destroy(gameObject);
		if (ArtOfDie)
		{
			GameObject splash = Instantiate(ArtOfDie, transform.position, transform.rotation);
			// Copies this crate's RandomRotation Angle onto the splash with UseRandom off.
			RandomRotation r = gameObject.GetComponent<RandomRotation>();
			if (r)
			{
				RandomRotation randRot = splash.AddComponent<RandomRotation>();
				randRot.Angle = r.Angle;
				randRot.UseRandom = false;
			}
		}

		// Same floating score text as the ball bonus, placed at the crate's screen position.
		if (Scores != 0)
		{
			StageEnviroment.Scores += Scores;
			RectTransform canvasRectTransform = GameGUI.Instance.MainCanvas.gameObject.GetComponent<RectTransform>();
			Text t = Instantiate(GameGUI.Instance.ScoresGUI);
			t.rectTransform.SetParent(canvasRectTransform);

			Vector3 localPosition = Camera.main.WorldToViewportPoint(transform.position);

			localPosition.x *= canvasRectTransform.rect.width;
			localPosition.x-= canvasRectTransform.rect.width/2;
			localPosition.y *= canvasRectTransform.rect.height;
			localPosition.y-= canvasRectTransform.rect.height/2;

			t.rectTransform.localPosition = localPosition;
			t.transform.localScale = Vector3.one;

			t.text = (Scores > 0 ? "+" : string.Empty) + Scores.ToString();
		}
	}

	public IEnumerator Splash()
	{
		if (HitSound)
		{
			HitSound.Play();
		}

		int count = mr.sharedMaterials.Length;
		// Adds DmgMaterial as one extra slot after the current materials, which overlays it on the
		// mesh for 0.1 s.
		Material[] m = new Material[count + 1];
		for (int i = 0; i < count; i ++)
		{
			m[i] = mr.sharedMaterials[i];
		}

		m[count] = DmgMaterial;

		mr.sharedMaterials = m;


		yield return new WaitForSeconds(0.1f);

		// Stops if the renderer was destroyed during the wait, for example because the crate died.
		if (!mr)
		{
			yield break;
		}

		Material[] m1 = new Material[mr.sharedMaterials.Length - 1];

		for (int i = 0;i < m1.Length; i ++)
		{
			m1[i]  = mr.sharedMaterials[i];
		}
		mr.sharedMaterials = m1;

	}
}
