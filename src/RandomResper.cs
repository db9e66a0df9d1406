/*
 * Places the object when it spawns. When aiming at the player, it takes the player's x and y.
 * Otherwise it sits at RespCenter, with a random x chosen to avoid overlapping colliders, on the
 * ground plane.
 */
using UnityEngine;

public class RandomResper : MonoBehaviour {
	public	Vector3		RespCenter;
	public	float		RespLenght;
	public	float		Radius;
	public	bool		AimToPlayer;

	// Use this for initialization
	void Start () {
		// A sphere collider's radius wins over a mesh collider's bounds; 0.5 is used when neither
		// is present.
		if(Radius == 0){
			Radius = 0.5f;
			MeshCollider mc = GetComponent<MeshCollider>();
			if(mc) Radius = mc.bounds.extents.magnitude;
			SphereCollider sc = GetComponent<SphereCollider>();
			if(sc) Radius = sc.radius;
		}
		Vector3 pos = RespCenter;
		if(AimToPlayer){
			pos.x = ShipContol.Player.transform.position.x;
			pos.y = ShipContol.Player.transform.position.y;
			transform.position = pos;
			return;
		}
		if(RespLenght != 0){//рандомить по горизонтали только есть есть вник от рандома
			int loop = 5;
			pos.x = RespCenter.x + Random.Range(-RespLenght, RespLenght);
			// Up to five more x picks are tried. If those run out, the row moves forward by Radius
			// and five more are tried.
			while(Physics.CheckSphere(pos, Radius) && loop > 0) {
				loop --;
				pos.x = RespCenter.x + Random.Range(-RespLenght, RespLenght);
			}
			if(loop <= 0){
				loop = 5;
				pos.z = RespCenter.z + Radius;
				while(Physics.CheckSphere(pos, Radius) && loop > 0) {
					loop --;
					pos.x = RespCenter.x + Random.Range(-RespLenght, RespLenght);
				}
			}
		}
		pos.y = 0;
		transform.position = pos;
	}
}
