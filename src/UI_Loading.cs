/*
 * A loading overlay that survives scene loads. When a level above index 0 loads, it waits while
 * DontClose is set, hides with an animation and destroys itself after 1.5 unscaled seconds.
 */
using UnityEngine;
using System.Collections;

public class UI_Loading : MonoBehaviour
{
	public Animator Anim;
	public bool DontClose;

	private float t;

	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void OnLevelWasLoaded(int level)
	{
		if (level > 0)
			StartCoroutine(Close());
	}

	IEnumerator Close()
	{
		while (DontClose)
		{
			yield return null;
		}
		Anim.SetBool("show", false);
		t = 0;
		while (t < 1.5f)
		{
			t += Time.unscaledDeltaTime;
			yield return null;
		}
		Destroy(gameObject);
	}
}
