using UnityEngine;

public class LaserBeamControl : MonoBehaviour {
	public	float		Length = 25;
	public	float 		radius = 0.3f;
	public	GameObject	RayObj;						//объект со скриптом "разрушения" строений
	public	Transform	BulletInst;					//"пуля"
	public	LayerMask	LayerForCast;				//с какими объектами сталкиваться луч
	public	Turret		Trt;						//турель, которая использует лазер

	// Use this for initialization
	void Start () {
		// Beam length follows the turret bullet's travel Distance.
		if(Trt) Length = Trt.Bullet.GetComponent<Bullet>().Distance;
	}
	
	// Update is called once per frame
	void Update () {
		// Reset to full length every frame before shortening to the hit point.
		RayObj.transform.localScale = new Vector3(RayObj.transform.localScale.x, RayObj.transform.localScale.y, Length );

		RaycastHit hit;
		Ray ray = new Ray(BulletInst.position, BulletInst.forward);
		if(Physics.SphereCast(ray, radius, out hit, Length, LayerForCast)){
			// Distance is measured from RayObj, while the cast starts at BulletInst.
			float d = (hit.point -RayObj.transform.position).magnitude;
			RayObj.transform.localScale = new Vector3(RayObj.transform.localScale.x, RayObj.transform.localScale.y, d);
		}
	}
}
