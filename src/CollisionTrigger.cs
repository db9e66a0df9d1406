/*
 * Spawns PlaceObject at this object's pose on the first collision, or on every collision unless
 * OneTimeOnly is set, and destroys itself unless NotDestroy is set.
 */
using UnityEngine;

[AddComponentMenu("Game/Other/Collision trigger")]
public class CollisionTrigger : MonoBehaviour 
{
	public GameObject PlaceObject;
	public bool OneTimeOnly = true;
	public float PlaceTime = 0.1f;
	public bool NotDestroy;
	bool first;
	float time;

	void Start()
	{
		first = true;
	}

	void OnCollisionEnter(Collision collision)
	{
		if (first || !OneTimeOnly)
		{
			first = false;
			Instantiate(PlaceObject, transform.position, transform.rotation);  
		}
		if (!NotDestroy)
		{
			Destroy(gameObject);
		}

		time = 0f;
	}

	void OnCollisionStay(Collision collisionInfo)
	{
		// While contact lasts, another copy appears every PlaceTime seconds, whatever OneTimeOnly
		// says.
		time += Time.deltaTime;

		if (time >= PlaceTime)
		{
			time = 0f;
			Instantiate(PlaceObject, transform.position, transform.rotation);
		}
		
	}

}
