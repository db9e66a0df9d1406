/*
 * Types out the Text's original string at about CharSec characters per unscaled second. It starts
 * again each time the component is re-enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UITextPrinting : MonoBehaviour
{
	public Text text;
	public int CharSec;
	private string val;
	// Use this for initialization
	public void Start ()
	{
		// The full string is cached once, so later runs print the same text even after the field
		// was cleared.
		if(val == null) val = text.text;
		StartCoroutine(PrintText());
	}

	public void OnEnable()
	{
		if(val != null) StartCoroutine(PrintText());
	}

	private IEnumerator PrintText()
	{
		while(!enabled) yield return null;
		text.text = string.Empty;
		float t = .0f;
		// Example: 30 characters at CharSec 10 take 3 s; at 1.5 s, Lerp(1, 30, 0.5) = 15.5 shows
		// 15 characters.
		float printTime = (float)val.Length / CharSec;
		while(t <= printTime)
		{
			t += Time.unscaledDeltaTime;
			int count = (int)Mathf.Lerp(1,val.Length,t/printTime);
			if(text.text.Length < count)
			{
				text.text = val.Substring(0,count);
			}
			yield return null;
		}
		text.text = val;
	}
}
