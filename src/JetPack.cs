using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Feeds timed step values into the bullet's AddSpeed and AddAngle.
/// </summary>
public class JetPack : MonoBehaviour {
	public	List<VolueTime>	SpeedLine = new List<VolueTime>();
	public	List<VolueTime>	AngleLine = new List<VolueTime>();
	public	bool	LoopSpeed;
	public	bool	LoopAngle;
	private float	SpeedValue;
	private float	SpeedAngle;
	private float	TimeAngle;
	private	Bullet bullet;

	// Use this for initialization
	void Start () {
		bullet = gameObject.GetComponent<Bullet>();
		if(SpeedLine.Count > 0) StartCoroutine (SpeedLineTimer());
		if(AngleLine.Count > 0) StartCoroutine (AngleLineTimer());
	}
	
	// Update is called once per frame
	void Update () {
		if(SpeedValue != bullet.AddSpeed) bullet.AddSpeed = SpeedValue;
		if(SpeedAngle != bullet.AddAngle) bullet.AddAngle = SpeedAngle;
	}

	IEnumerator SpeedLineTimer(){
		float tm = 0;
		int next = 0;
		bool end = false;
		while(!end){
			tm += Time.deltaTime;
			// Each entry's time is the wait since the previous change, not an absolute time.
			if(tm >= SpeedLine[next].time){
				tm = 0;
				SpeedValue = SpeedLine[next].volue;
				next ++;
				if(next == SpeedLine.Count){ 
					// Looping restarts at index 1, so entry 0 acts only as the initial value; a line of
					// one entry repeats it.
					if(LoopSpeed) next = 1 % SpeedLine.Count; //если цыкл то обнуляем сразу след переход делаем
					else end = true;
				}
			}
			yield return null;
		}
	}

	IEnumerator AngleLineTimer(){
		float tm = 0;
		int next = 0;
		bool end = false;
		while(!end){
			tm += Time.deltaTime;
			if(tm >= AngleLine[next].time){
				tm = 0;
				SpeedAngle = AngleLine[next].volue;
				next ++;
				if(next == AngleLine.Count){ 
					if(LoopAngle) next = 1 % AngleLine.Count;
					else end = true;
				}
			}
			yield return null;
		}
	}
}

[System.Serializable]
public class VolueTime{
	public float time;
	public float volue;
}
