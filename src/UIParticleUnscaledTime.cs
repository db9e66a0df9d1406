/*
 * Steps the attached ParticleSystem by unscaled delta time, so it animates while Time.timeScale is
 * 0; without a ParticleSystem the component removes itself.
 */
using UnityEngine;

public class UIParticleUnscaledTime : MonoBehaviour 
{

	private ParticleSystem particles;

	// Use this for initialization
	void Start () 
	{
		
	}

	public void OnEnable()
	{
		particles = GetComponent<ParticleSystem>();
		if(!particles) Destroy(this);
		else particles.Play(true);
	}

	private void Update()
	{
		particles.Simulate(Time.unscaledDeltaTime,true,false);
	}
}
