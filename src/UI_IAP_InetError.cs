using UnityEngine;
using UnityEngine.EventSystems;

public class UI_IAP_InetError : MonoBehaviour
{
	public GameObject[] List;
	/// <summary>
	/// Caches the last state so the list is toggled only when InternetError changes, not every
	/// frame.
	/// </summary>
	private bool error = false; // иначе меняется по кадрам

	// Update is called once per frame
	void Update()
	{
		if (UI_Wnd_IAP.Instance.InternetError != error)
		{
			error = UI_Wnd_IAP.Instance.InternetError;
			foreach (GameObject go in List)
			{
				go.SetActive(error);
			}
		}
	}

	public void RestorePurchase()
	{
		IapManager.Instance.RestorePurchase();
	}
}
