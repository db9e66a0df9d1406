/*
 * Blends an Image from Color1 to Color2 over time unscaled seconds. It then either swaps the two
 * ends and repeats (PingPong) or removes itself; NotLerp skips the blend and only snaps to the end
 * colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIImageColorLerp : MonoBehaviour
{
	 public Color Color1 = Color.white;
	 public Color Color2 = Color.white;
	 public float time = 1f;
	 public bool PingPong;
	 public bool NotLerp;
	 
	 
	 private Image img;
	 private Color c1;
	 private Color c2;
	 private float t = 0f;
	 
	 public void Start ()
	 {
		img = GetComponent<Image>();
		c1 = Color1;
		c2 = Color2;
		t = 0f;
	 }

	public void OnEnable()
	{
		// Each enable restarts the fade from Color1.
		Start();
	}
	 
	private void Update()
	{
		// Frames longer than a second are skipped so a stall does not jump the fade.
		if(!img || Time.unscaledDeltaTime > 1f) return;
		t += Time.unscaledDeltaTime;
		if(NotLerp == false) img.color = Color.Lerp(c1,c2,t / time);
		 if(t >= time)
		 {
			img.color = c2;

			if(PingPong)
			{
				// img.color now holds the old c2, so the two ends are swapped.
				c2 = c1;
				c1 = img.color;
				t = .0f;
			}
			else
			{
				Destroy(this);
			}
		}
	}  
}
