/*
 * Counts down from Hours, Minutes and Seconds to zero against the wall clock. It writes the
 * remaining time into one Text or into separate hour, minute and second Texts. Start fixes an
 * absolute end time, Update recomputes the remaining span each frame, and at zero Done fires
 * EndCount, shows zero text and may destroy the object. A coroutine flips the blink objects every
 * half second while the timer is enabled. Both ReStart overloads clear Stop and rerun Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections;

public class UI_Timer : MonoBehaviour {
	
	public string TimerName;
	public Text TimeString;
	public GameObject Art;

	public int Hours;
	public int Minutes;
	public int Seconds;

	public bool DelOnEnd = false;

	public Text TimeH;
	public Text TimeM;
	public Text TimeS;

	public bool sec = true;

	public GameObject[] blink;
	
	public string ZeroTime;

	public UnityEvent EndCount;

	[HideInInspector]
	public bool noStart = false;

	DateTime _endTime;
	private TimeSpan _time;
	
	/// <summary>
	/// The end moment as DateTime ticks; setting it moves the deadline, and the next Update
	/// recomputes the remaining time from it.
	/// </summary>
	public long EndTime {
		get{ return _endTime.Ticks; }
		set{ _endTime = new DateTime(value);}
	}
	
	public bool Stop = false;
	
	public int TotalMinutes{ get{ return (int)_time.TotalMinutes;} }
	
	private void Start ()
	{
		if(noStart)return;

		if(ZeroTime == string.Empty)
		{
			ZeroTime = sec ? "00:00:00" : "00:00";
		}

		if(TimeString)
		{
			TimeString.text = ZeroTime;
		}

		// The end is measured against DateTime.Now, so the countdown follows real time even while
		// timeScale is zero.
		_endTime = DateTime.Now;
		_endTime = _endTime.AddHours(Hours);
		_endTime = _endTime.AddMinutes(Minutes);
		_endTime = _endTime.AddSeconds(Seconds);
		_time = _endTime - DateTime.Now;
		
		ShowTime();

		// Stops any blink coroutine already running, so a restart never leaves two of them
		// flipping the same objects.
		StopAllCoroutines ();

		if (blink.Length > 0 && gameObject.activeInHierarchy){
			StartCoroutine(blinkTimer());}
	}

	IEnumerator blinkTimer()
	{
		while(true)
		{	
			float t = 0f;
			while(t < 0.5f) 
			{
				t += Time.unscaledDeltaTime; // Нужно отсчитывать imaginary time, т.е. такое время, которое не зависит от timeScale. Используем unscaleDeltaTime вместо Time.deltaTime.
				yield return null;
			}
			
			foreach (GameObject item in blink) {
				// While Stop is set, every blink object is forced active instead of being flipped.
				item.SetActive(!item.activeSelf||Stop);
			}
		}
	}
	
	private void Update()
	{
		if(Stop) return;	
		_time = _endTime - DateTime.Now;		
		ShowTime();
		
		if(_time.TotalSeconds <= 0)
		{
			Done();
		}
	}
	
	private void ShowTime()
	{
		int hh = _time.Hours;
		int mm = _time.Minutes;
		int ss = _time.Seconds;

		// In minutes-only mode a partial minute rounds up: 1:05:30 shows 01:06, and 0:59:10 shows
		// 01:00.
		if(!sec)
		if(_time.Seconds != 0)
		{
			if(mm == 59)
			{
				hh++;
				mm = 0;
			}
			else
			{
				mm++;
			}
		}

		if(TimeString)
		{
			if(sec)
				TimeString.text = hh.ToString ("00") + ":" + mm.ToString("00") + ":" + ss.ToString("00");
			else
				TimeString.text = hh.ToString ("00") + ":" + mm.ToString("00");
		}
		else
		{
			if(TimeH)
				TimeH.text = hh.ToString ("00");
			if(TimeM)
				TimeM.text = mm.ToString("00");
			if(TimeS)
				TimeS.text = ss.ToString("00");
		}
	}
	
	public void ReStart (int hh, int mm, int ss)
	{
		// Normalizes the input into hours, minutes and seconds. For example, (0, 90, 75) is 5475
		// s, which gives mm 91 and ss 15, then hh 1 and mm 31.
		ss = ss + mm*60 + hh*3600;
		
		mm = ss/60;
		ss = ss - mm*60;
		
		hh = mm/60;
		mm = mm - hh*60;
		
		Hours = hh;
		Minutes = mm;
		Seconds = ss;
		
		Stop = false;
		Start ();
	}

	private void Done()
	{
		// Fires only when listeners are set up in the Inspector; listeners added only from code
		// are skipped by this check.
		if (EndCount.GetPersistentEventCount() > 0) {
			EndCount.Invoke();}

		Stop = true;
		if(TimeString)
		{
			TimeString.text = ZeroTime;
		}
		else
		{
			if(TimeH)TimeH.text = "00";
			if(TimeM)TimeM.text = "00";
			if(TimeS)TimeS.text = "00";
		}
		
		if (blink.Length > 0) {
			StopAllCoroutines ();

			foreach (GameObject item in blink) {
				item.SetActive(true);
			}
		}
		
		// The object is destroyed after the zero text is written and the blink objects are shown.
		if(DelOnEnd)Destroy (this.gameObject);
	}

	internal void ReStart ()
	{
		Stop = false;
		Start ();
	}

	public void OnEnable(){
		// The blink coroutine is restarted because OnDisable stopped it.
		StopAllCoroutines ();
		
		if (blink.Length > 0) {
			StartCoroutine(blinkTimer());}
	}

	public void OnDisable()
	{
		StopAllCoroutines ();
	}
}
