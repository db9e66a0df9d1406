/*
 * A coloured ball that drifts in the camera's backward direction at Speed. After LifeTime seconds
 * it shrinks from scale 1 to MinScale over DieTime seconds, then spawns ArtOfDie and is destroyed.
 * It is also removed after travelling 30 units. When the ship's bonus is full, PickUp only plays a
 * failure effect and leaves the ball in place; otherwise it awards Scores and shows a floating
 * score text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ColorBallBonus : MonoBehaviour 
{
	public ColorBall Color;
	public float Speed = 1;
	public int Scores = 100;
	public float LifeTime = 2f;
	public float DieTime = 5f;
	public float MinScale = 0.3f;

	public GameObject ArtOfPick;
	public GameObject UI;

	public GameObject ArtOfDie;

	Transform anchor;
	Vector3 Back;

	float dist;

	// Use this for initialization
	void Start () 
	{
		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;

		anchor = CameraSlider.Instance.transform;
		// The drift direction is taken once here, so later camera turns do not steer the ball.
		Back =  anchor.TransformDirection(Vector3.back);

		StartCoroutine(Life());
	}

	IEnumerator Life()
	{
		yield return new WaitForSeconds(LifeTime);

		float t = 0f;
		while (t < DieTime)
		{
			t += Time.deltaTime;
			// Linear shrink: with DieTime 5 and t 2.5, the scale is Lerp(1, 0.3, 0.5) = 0.65.
			transform.localScale = Vector3.one * Mathf.Lerp(1, MinScale, t / DieTime);
			yield return null;
		}

		if (ArtOfDie)
		{
			Instantiate(ArtOfDie, transform.position, Quaternion.identity);
		}

		Destroy(gameObject);
	}
	
	void Update()
	{
		Vector3 vel = Back * Speed * Time.deltaTime;
		transform.Translate(vel, Space.World);

		dist += vel.magnitude;

		if (dist > 30f)
		{
			Destroy(gameObject);
		}
	}

	void PickUp()
	{
		if (ShipContol.BonusFull)
		{
			ShipContol.Instance.OrbFX(GameGUI.Instance.OrbFailurePrefab);
			return;
		}

		if (Scores != 0)
		{
			StageEnviroment.Scores += Scores;
			RectTransform canvasRectTransform = GameGUI.Instance.MainCanvas.gameObject.GetComponent<RectTransform>();
			Text t = Instantiate(GameGUI.Instance.ScoresGUI);
			t.rectTransform.SetParent(canvasRectTransform);

			// Viewport coordinates run from 0 to 1; scaling by the canvas size and subtracting
			// half of it gives an offset from the canvas centre. For example, x 0.75 on an
			// 800-wide canvas gives 600 - 400 = 200.
			Vector3 localPosition = Camera.main.WorldToViewportPoint(transform.position);

			localPosition.x *= canvasRectTransform.rect.width;
			localPosition.x-= canvasRectTransform.rect.width/2;
			localPosition.y *= canvasRectTransform.rect.height;
			localPosition.y-= canvasRectTransform.rect.height/2;

			t.rectTransform.localPosition = localPosition;
			t.transform.localScale = Vector3.one;

			// Negative values already carry a minus sign from ToString, so only positive values
			// get a plus.
			t.text = (Scores > 0 ? "+" : string.Empty) + Scores.ToString();
		}
		ShipContol.Instance.PickupBall(this);			
		
		Destroy(gameObject);
	
		if (ArtOfPick)
		{
			Instantiate(ArtOfPick, transform.position, Quaternion.identity);
		}
	}
}
