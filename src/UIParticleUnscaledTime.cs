using UnityEngine;

public class UIParticleUnscaledTime : MonoBehaviour 
{

	private ParticleSystem P;

	// Use this for initialization
	void Start () 
	{
		
	}

	public void OnEnable()
	{
		P = GetComponent<ParticleSystem>();
		if(!P) Destroy(this);
		else P.Play(true);
	}

	private void Update()
	{
		// The particles are advanced by real time so they keep moving when the game is paused or
		// slowed.
		P.Simulate(Time.unscaledDeltaTime,true,false);
	}
}
