/*
 * Flashes the Green or Red child for one unscaled second. The coroutine runs on MainGUI.Instance,
 * so it outlives this object's disabling, and exceptions from starting it are swallowed.
 */
using UnityEngine;
using System.Collections;

public class UITopSplash : MonoBehaviour
{
	public GameObject Green;
	public GameObject Red;
	
	public void GreenShow(bool show = false)
	{
		// && binds first, so show = true skips both checks.
		if(MainGUI.Instance && gameObject.activeInHierarchy || show)
		{
			try
			{
				MainGUI.Instance.StartCoroutine(Show(Green));
			}
			catch
			{
				
			}
		}
	}

	public void RedShow()
	{
		if(MainGUI.Instance && gameObject.activeInHierarchy)
		{
			try
			{
				MainGUI.Instance.ErrorSound.Play();
				MainGUI.Instance.StartCoroutine(Show(Red));
			}
			catch
			{
				
			}
		}
	}
	
	private IEnumerator Show(GameObject go)
	{
		if(!go) yield break;
		go.SetActive(true);
		float t = .0f;
		while(t < 1f)
		{
			t += Time.unscaledDeltaTime;
			yield return null;
		}	
		// The object may have been destroyed during the wait.
		if(go) go.SetActive(false);
	}

	public void OnDisable()
	{
		// Only stops coroutines on this component; those running on MainGUI are covered by hiding
		// both children here.
		StopAllCoroutines();
		if(Green) Green.SetActive(false);
		if(Red) Red.SetActive(false);
	}
}
