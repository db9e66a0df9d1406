/*
 * Mirrors the active menu stage's ScrollState into this object's Animator and plays SlidePlanet
 * when it changes. It also spins each planet about its up axis by DeltaPos.x times KF degrees per
 * unscaled second; for example 10 × 2 × 0.016 s turns 0.32 degrees in a frame.
 */
using UnityEngine;

public class UIMainBack : MonoBehaviour
{
	public float KF;
	public GameObject[] Planet;
	public PlaySound SlidePlanet;
	private Animator AnimScrollState;
	private int ScrollState;
	private Vector3 startAngle;
	// Use this for initialization
	void Start ()
	{
		AnimScrollState = GetComponent<Animator>();
		// Seeded from the Animator, so the sound plays only when the stage differs from the
		// starting state.
		ScrollState = AnimScrollState.GetInteger("ScrollState");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(GameEnvironment.MenuActiveStage == null) return;
		if(ScrollState != GameEnvironment.MenuActiveStage.ScrollState)
		{
			SlidePlanet.Play();
		}
		ScrollState = GameEnvironment.MenuActiveStage.ScrollState;
		AnimScrollState.SetInteger("ScrollState",GameEnvironment.MenuActiveStage.ScrollState);
		if(GameEnvironment.MenuActiveStage.UI.DeltaPos.x != 0)
		{
			foreach (var item in Planet) 
			{
				item.transform.Rotate(Vector3.up,GameEnvironment.MenuActiveStage.UI.DeltaPos.x * KF * Time.unscaledDeltaTime);
			}
		}
	}

	public void LateUpdate()
	{
	}
}
