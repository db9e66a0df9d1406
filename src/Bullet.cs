/*
 * A projectile that moves along its forward axis each frame and turns at a set rate. It ends after
 * travelling Distance, when its Health runs out, or when it hits layer 13. Health works as a
 * penetration budget: each enemy or crate hit subtracts that target's health, and the remainder
 * becomes the new Damage. Hits deal damage through a DoDamage message that carries a DmgPar. With
 * ReCircle set, removal deactivates objects and records them instead of destroying them. ReNew
 * then restores the saved Health and Damage, so the bullet can be fired again from the blst list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Game/Bullet")]
public class Bullet : MonoBehaviour {
	public	float		Damage;
	public	GameObject	ArtOfShoot;
	public	GameObject	ArtOfHit;
	public	PathManager	BulletPath;
	public	float		Speed;
	public	float		Distance;
	public	float		Health;
	public	bool		IsBeam;
	public	bool		NotDamageAll;
	public	bool		ArtOfHitAllways;
	[HideInInspector]
	public	Vector3		Direction;
	[HideInInspector]
	public	float		RotateAngle;
	[HideInInspector]
	public	float		AddSpeed;
	[HideInInspector]
	public	float		AddAngle;
	[HideInInspector]
	public	bool		ReCircle;
	[HideInInspector]
	public	List<Bullet>blst;
	[HideInInspector]
	public	Turret		trt;

	/// <summary>
	/// _health and _damage hold the starting values, which ReNew restores after hits have lowered
	/// Health and Damage.
	/// </summary>
	private	float		_dist;
	private	float		_health;
	private	float		_damage;
	private	bool		_destroy;

	public	bool		Ricochet = false;
	public	GameObject	ArtOfRicochet;
	public	float		DestroyTimer;
	public	List<GameObject>DestroyList;
	public	int			Rank;
	public	float		MinTimeForDestroy=0;
	public	float		MaxTimeForDestroy;

	public	Vector3		cp;
	public	Collider	BulletCollider;//для возобновления

	private	List<GameObject>	ListReNew;

	public void Start(){ 
		_health = Health;
	    _damage = Damage;
		_dist = 0.0f;
		if(!BulletCollider) BulletCollider = GetComponent<Collider>();
		if(IsBeam && !NotDamageAll) gameObject.layer = 19;//любой снаряд луча не рикошетит :)
		// ListReNew is created only when a turret is set; both ReNew and dactiv use it.
		if(trt) ListReNew = new List<GameObject>();
		if(MinTimeForDestroy>0) StartCoroutine( DestroyAfterRandomTime() );
	}

	IEnumerator DestroyAfterRandomTime(){
		float t = Random.Range(MinTimeForDestroy, MaxTimeForDestroy);
		yield return new WaitForSeconds(t);
		DestroyBullet(false, true);
	}

	public void ReNew(){
		Health = _health;
	    Damage = _damage;
		_dist = 0.0f;
		BulletCollider.enabled = true;
		_destroy = false;
		 
		gameObject.SetActive(true);
		// Everything deactivated during the last removal is switched back on, and the record is
		// cleared for the next cycle.
		foreach(GameObject go in ListReNew) go.SetActive(true);
		ListReNew.Clear();
		if(MinTimeForDestroy>0) StartCoroutine( DestroyAfterRandomTime() );
	}

	public void off(){
		if(BulletCollider) BulletCollider.enabled = false;
		_destroy = true;
	}

	void Update(){ 
		if(_destroy) return;
		Vector3 d  = transform.forward * (Speed + AddSpeed) * Time.deltaTime;
		// A zero Speed stops all movement, even when AddSpeed is set.
		if(Speed == 0) d = Vector3.zero;
		_dist += d.magnitude;
		if(transform.parent == null) transform.Translate(d, Space.World); 
		else {
			// The world-space step is converted into the parent's space, because Translate
			// relative to the parent reads the vector in that space.
			d = transform.parent.InverseTransformDirection(d);
			transform.Translate(d, transform.parent);
		}
		transform.Rotate(Vector3.up, (RotateAngle + AddAngle) * Time.deltaTime);  
		if(_dist >= Distance) {
			cp = transform.position;
			DestroyBullet(false, true);
		}

		// Without ricochet, the collider is on only while the bullet is inside the camera rect and
		// is not being removed.
		if(!Ricochet && BulletCollider) BulletCollider.enabled = CameraSlider.Instance.InCameraRect(transform.position) && !_destroy;
	}

	public void OnCollisionEnter(Collision collision) {
		cp = collision.contacts[0].point;

		// The damage sent is read before Health changes. A bullet with Health 10 that hits an
		// enemy with health 4 sends 10, then is left with Health 6 and Damage 6 for its next hit.
		float dmg = Damage;
		if(Health > 0) {
				if(collision.gameObject.layer == 9 || collision.gameObject.layer == 16) {//враг
				NPCControl npc = collision.gameObject.GetComponent<NPCControl>();
				if(npc == null){ //иногда NPCControl может быть у кого то из родителей
					NPCRemote r = collision.gameObject.GetComponent<NPCRemote>();
					if(r) npc = r.NPC;
				}
				if(npc != null && !npc.Indestructible) {
					Health -= npc.Health;
					Damage = Health;
				}
				Bullet otherBullet = collision.gameObject.GetComponent<Bullet>();
				if(otherBullet){
					otherBullet.cp = cp;
				}
			}
			
			if(collision.gameObject.layer == 15) {//Create with bonus
				CrateBonus cb = collision.gameObject.GetComponent<CrateBonus>();
				if(cb != null) {
					Health -= cb.Health;
					Damage = Health;
				}
			}
		}
		collision.gameObject.SendMessage("DoDamage", new DmgPar(dmg, cp), SendMessageOptions.DontRequireReceiver);

		// Crates on layer 15 never deflect the bullet. The reflected direction is flattened to the
		// horizontal plane before the bullet turns to face it.
		if(Ricochet && collision.gameObject.layer != 15){
			Vector3 d = Vector3.Reflect(transform.forward, collision.contacts[0].normal);
			d.y = 0;
			transform.LookAt(transform.position + d);
			if(ArtOfRicochet){
				GameObject go = Instantiate(ArtOfRicochet, transform.position, transform.rotation);
				go.transform.parent = transform;
			}
		}
		// A hit on layer 13 removes the bullet whatever Health it has left.
		if(Health <= 0 || collision.gameObject.layer == 13) DestroyBullet(true, true);
	}

	//метод для удара по луче. сталкиваения нет, лучь наносит урон при помощи `RayCast`-а
	public	void DoDamage(DmgPar d) {
		cp = d.cp;
		Health -= d.dmg;
		if(Health <= 0) DestroyBullet(true, true);
	}

	public void DestroyBullet(bool hit, bool snd_msg = false) {
		// The _destroy flag makes removal run once, whichever of distance, timer, collision or
		// damage triggers it.
		if(_destroy) return;
		_destroy = true;
		if(ArtOfHit && (hit || ArtOfHitAllways)) Instantiate(ArtOfHit, cp, transform.rotation);
		if(BulletCollider) BulletCollider.enabled = false;
		foreach(GameObject go in DestroyList) _Destroy(go, DestroyTimer);
		// The root is scheduled 0.01 s after the DestroyList objects, so it outlives them.
		_Destroy(gameObject, DestroyTimer + 0.01f);
		DestroyAll();
		// OnDie is sent to the components on this object; Homing uses it to spawn its death
		// effect.
		if(snd_msg) SendMessage("OnDie", 0f, SendMessageOptions.DontRequireReceiver); 
	}

	private void DestroyAll(){
		// The other children are removed at once only when some parts linger on a timer.
		if(DestroyList.Count == 0 || DestroyTimer == 0) return;
		Transform[] trs = GetComponentsInChildren<Transform>();
		foreach(Transform tr in trs) if(tr.gameObject != gameObject)
			if(!DestroyList.Contains(tr.gameObject)) _Destroy(tr.gameObject);
	}

	private void DestroyNow(Transform tr){
		if(!DestroyList.Contains(tr.gameObject)) _Destroy(tr.gameObject);
		for(int i = 0; i < tr.childCount; i ++) DestroyNow(tr.GetChild(i));
		tr.parent = null;
	}

	public	void _Destroy(){
		_Destroy(gameObject);
	}
	
	public	void _Destroy(GameObject go){
		_Destroy(go, 0);
	}
	
	public	void _Destroy(GameObject go, float t){
		if(!ReCircle){
			Destroy(go, t);
		}else{
			// The delayed path runs its coroutine on GameGUI, because coroutines on this object
			// stop once the object is deactivated.
			if(t > 0 && GameGUI.Instance) GameGUI.Instance.StartCoroutine (_DestroyTimer(go, t));
			else dactiv(go);
		}
	}

	IEnumerator _DestroyTimer(GameObject go, float t){
		if(!go) yield break;
		if(t > 0) yield return new WaitForSeconds(t);
		dactiv(go);
	}

	private void dactiv(GameObject go){
		if(!go) return;
		go.SetActive(false);
		ListReNew.Add(go);
		// Only the root bullet is thrown aside and returns itself to the pool list; its parts keep
		// their places on it.
		if(go == gameObject) go.transform.localPosition = Vector3.up * 100;
		if(go == gameObject && blst != null) blst.Add(this);
	}

	public void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, 0.3f);
		Gizmos.DrawRay(transform.position, transform.forward);
	}

	public void OnDisable(){
		//кастыль, который броска объекты со всеми компонентами куда подальше
		if(trt) transform.position = Vector3.up * 100;
	}
}

/// <summary>
/// Carries the damage amount together with the contact point used for hit effects.
/// </summary>
public class DmgPar{//параметры дамага
	public	float dmg;
	public	Vector3 cp;
	
	public DmgPar(float d, Vector3 p){
		dmg = d;
		cp = p;
	}
}
