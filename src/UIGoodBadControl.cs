/*
 * Keeps the game frozen and flagged as paused on every frame while this panel exists. After
 * ShowTime unscaled seconds, a held click hides it, and 0.3 s later time and the pause flag are
 * restored and the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class UIGoodBadControl : MonoBehaviour
{
	public Animator anim;
	public float ShowTime = 2f;
	private float t;

	private void Start () 
	{
	}

	private void Update () 
	{
		Time.timeScale = 0f;
		GameGUI.isPaused = true;
		t += Time.unscaledDeltaTime;
		if(t > ShowTime && Input.GetMouseButton(0))
			StartCoroutine(Close());
	}

	private IEnumerator Close()
	{
		anim.SetBool("show",false);
		yield return new WaitForUnscaledSeconds(0.3f);
		Time.timeScale = 1f;
		GameGUI.isPaused = false;
		Destroy(gameObject);
	}
}
