/*
 * Switches between two panels, Win1 and Win2, by hiding one before showing the other; Close hides
 * both.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UI_Win_Login : MonoBehaviour {

	public Text Error1;
	public Text Name;
	public Text EMail1;
	public Text Password;

	public Text Error2;
	public Text EMail2;

	public GameObject Win1;
	public GameObject Win2;

	public void ToWin1()
	{
		Win2.SetActive (false);
		Win1.SetActive (true);
	}

	public void ToWin2()
	{
		Win1.SetActive (false);
		Win2.SetActive (true);
	}

	public void Close()
	{
		// Both panels are hidden, but this GameObject stays active.
		Win1.SetActive (false);
		Win2.SetActive (false);
	}

	public void Login()
	{
	}

	private void OnLogin (int status, string error)
	{
	}

	public void Restore()
	{
	}

	private void OnRestore (int status, string error)
	{
	}

	public void Register()
	{
	}

	private void OnRegister (int status, string error)
	{
	}

	public void Logout()
	{
	}
}
