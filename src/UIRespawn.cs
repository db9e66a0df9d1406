/*
 * Over RespTime unscaled seconds, spawns copies of Prefab at random points in this rect and flies
 * each one to EndPoint, deactivating or destroying itself when all have arrived. Resp adds items
 * in proportion to elapsed time. Update steers each item with a speed that grows towards MaxSpeed
 * plus a random starting push that decays. Arrivals are collected in dieList and removed after the
 * loop, since the list cannot change while it is enumerated. Because every step uses unscaled
 * time, the effect runs during a pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIRespawn : MonoBehaviour
{
	public int Count = 100;
	public float RespTime = 1f;
	public float RespRadius = 100f;
	public float StartSpeedRadius = 100f;
	public float StartSpeedKf = 1f;
	public float MaxSpeed = 50f;
	public float Accel = 5f;
	public Canvas _canvas;
	public GameObject Prefab;
	public GameObject PrefabDie;
	public RectTransform EndPoint;

	public float Drag = .99f;
	
	public bool DeleteAfterEnd;

	/// <summary>
	/// One flying item: StartSpeed is its decaying initial push, TekSpeed its unit direction to
	/// EndPoint and speed the magnitude along it.
	/// </summary>
	public class move
	{
		public GameObject go;
		public Vector3 StartSpeed;
		public Vector3 TekSpeed;
		public float speed;

		public move(GameObject gameObject,Transform strt)
		{
			go = gameObject;
			go.transform.SetParent(strt);
			// Parenting keeps the world scale, so the local scale is reset to one.
			go.transform.localScale = Vector3.one;
		}
	}
	private List<move> list;
	private List<move> dieList;
	private float t;
	// Use this for initialization
	void Start ()
	{
		_canvas = FindCanvas(transform);
		list = new List<move>();
		dieList = new List<move>();
		// OnEnable runs before Start, while list is still null, so the first spawn run is started
		// here instead.
		OnEnable();
	}
	
	private Canvas FindCanvas(Transform tr)
	{
		Canvas canvas = tr.GetComponent<Canvas>();
		if(canvas) return canvas;
		// Walks up the parents until a Canvas is found.
		return FindCanvas(tr.parent);
	}

	public void OnEnable()
	{
		if(list != null) StartCoroutine(Resp());
	}

	public void OnDisable()
	{
		if(DeleteAfterEnd) Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
		float dt = Time.unscaledDeltaTime;
		
		foreach (var item in list)
		{
			if(!item.go) continue;
			// Distance is taken before this frame's move.
			float dist = (item.go.transform.position - EndPoint.position).magnitude;
			// Accel and Drag act per frame: with Drag 0.99 the push falls to about 55% after 60
			// frames.
			item.speed += Accel;
			item.speed = Mathf.Clamp(item.speed,0f,MaxSpeed);
			item.StartSpeed *= Drag;
			item.TekSpeed = EndPoint.position - item.go.transform.position;
			item.TekSpeed.Normalize();
			Vector3 pos = item.TekSpeed * item.speed + item.StartSpeed;
			pos *= dt;
			item.go.transform.Translate(pos,Space.World);
			if(dist <= 1)
			{
				Destroy(item.go);
				// Destroy takes effect at the end of the frame, so the position can still be read
				// for the effect.
				if(PrefabDie) Instantiate(PrefabDie,item.go.transform.position,item.go.transform.rotation);
				dieList.Add(item);
			}
		}    
		
		foreach (var item in dieList) 
		{
			list.Remove(item);
		} 
		dieList.Clear();
		// Waiting until t passes RespTime keeps the effect from ending between spawns.
		if(list.Count == 0 && t > RespTime)
		{
			if(DeleteAfterEnd) Destroy(gameObject);
			else gameObject.SetActive(false);
		}
	}

	public void OnDestroy()
	{
		// Releases the shared Animating flag on UI_Wnd_IAP when the effect goes away.
		UI_Wnd_IAP.Animating = false;
	}

	private IEnumerator Resp()
	{
		t = .0f;
		int oldCount = 1;
		while(t <= RespTime)
		{
			yield return null;
			t += Time.unscaledDeltaTime;
			// Target total so far: with Count 100 and RespTime 1, going from t 0.25 to 0.30 raises
			// it from 25 to 30 and adds five items.
			int curretCount = (int)Mathf.Lerp(.0f,Count,t/RespTime);
			for (int i = oldCount; i < curretCount; i++) 
			{
				AddItm();	
			}
			oldCount = curretCount;
		}
	}

	private void AddItm()
	{
		move m = new move(Instantiate(Prefab),transform);
		m.go.transform.SetParent(transform);
		m.go.transform.localScale = Vector3.one;
		Rect cov = RectTransformUtility.PixelAdjustRect(transform as RectTransform, _canvas);
		Vector3 up = new Vector3(cov.x,cov.y,.0f);
		Vector3 dw = new Vector3(cov.x + cov.width,cov.y + cov.height,.0f);
		// Random point inside the rect's local area, pushed back in z by up to RespRadius.
		Vector3 pos = new Vector3(Random.Range(up.x,dw.x),Random.Range(up.y,dw.y),Random.Range(-RespRadius,.0f));
		m.go.transform.localPosition = pos;
		m.StartSpeed = m.go.transform.position;
		m.StartSpeed.Normalize();
		m.StartSpeed *= Random.Range(-StartSpeedRadius,StartSpeedRadius);
		// The push points along the item's world-position direction with a random signed size, and
		// its z is forced non-positive.
		m.StartSpeed.z = m.StartSpeed.z > .0f ? -m.StartSpeed.z : m.StartSpeed.z ;
		m.StartSpeed *= StartSpeedKf;
		list.Add(m);
	}
}
