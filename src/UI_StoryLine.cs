/*
 * Plays the story intro. After WaitTime unscaled seconds, or earlier when Skip is called, it hides
 * the skip button and creates the character selection.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_StoryLine : MonoBehaviour
{

    public static UI_StoryLine Instance;

    public GameObject SelectCharacter;
    public GameObject SkipBtn;
    public Animator Anim;
    public GameObject HypLoading;

    public float WaitTime = 5;

    public float FinalTime = 4;

    public PlaySound MainSound;

    public void Start()
    {
        Instance = this;
        StartCoroutine(Wait());
    }

    /// <summary>
    /// The timed advance goes through the same Skip path as the button.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForUnscaledSeconds(WaitTime);
        Skip();
    }

	public void Skip ()
	{
        // This stops the auto-advance and hides the skip button, so SelectCharacter is made once.
        StopAllCoroutines();
        SkipBtn.SetActive(false);
        Instantiate(SelectCharacter);
	}



}
