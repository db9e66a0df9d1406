/*
 * Forwards collisions and damage messages from this object to its Bullet.
 */
using UnityEngine;

public class RemoteBullet : MonoBehaviour {
	public Bullet Script;

	void OnCollisionEnter(Collision collision){
		Script.OnCollisionEnter(collision);
	}

	void DoDamage(DmgPar d){
		Script.DoDamage(d);
	}
}
