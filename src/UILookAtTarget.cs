/*
 * Turns this object so its forward points from the target to itself. It snaps on enable, then
 * eases with Slerp on unscaled time, so it keeps turning while time is paused. X, Y and Z set to
 * false keep the current Euler angle on those axes.
 */
using UnityEngine;
using System;

public class UILookAtTarget : MonoBehaviour 
{
	public Transform target;
	public float speed = 8.0f;
	public string TagTarget;
	public bool X = true;
	public bool Y = true;
	public bool Z = true;

	private void Start() {
		// Looks up by tag only when no target was assigned.
		if(!target) target = GameObject.FindGameObjectWithTag(TagTarget).transform;
	}

	public void OnEnable()
	{
		if (target)
		{
			Quaternion qt = Quaternion.LookRotation(transform.position - target.position);  
			Vector3 ea = qt.eulerAngles;
			Vector3 ca = transform.rotation.eulerAngles;
			if(!X) ea.x = ca.x;
			if(!Y) ea.y = ca.y;
			if(!Z) ea.z = ca.z;
			qt.eulerAngles = ea;
			transform.rotation = qt;
		}
	}
 
	void LateUpdate () 
	{         
		if (target != null)
		{      
			Vector3 direction = transform.position - target.position;
			direction.Normalize();
			float sqrDelta = (direction-transform.forward).sqrMagnitude;     
			// A squared gap of 0.001 between unit vectors is about 1.8 degrees; smaller
			// misalignments are left alone.
			if(sqrDelta > 0.001f)
				{
					Quaternion rotation = Quaternion.LookRotation(transform.position - target.position);
					
					Vector3 ea = rotation.eulerAngles;
					Vector3 ca = transform.rotation.eulerAngles;
					if(!X) ea.x = ca.x;
					if(!Y) ea.y = ca.y;
					if(!Z) ea.z = ca.z;
					rotation.eulerAngles = ea;
					transform.rotation = Quaternion.Slerp(transform.rotation, 
					                                         rotation,
					                                         Mathf.Clamp01(speed*Time.unscaledDeltaTime));
				}	
		}
	}
}
