/*
 * An account window with three tabs, for register, login and password restore. The ToWin methods
 * show one tab at a time. Start fills every label with localized text looked up by key. Each
 * action sends field values to AccountServer with a callback. A negative status shows a localized
 * error on that tab; otherwise the error is hidden and the window closes, except restore, which
 * shows a success note and returns to login after three seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;

public class UI_Win_RegLog : MonoBehaviour {

	public Text Error1;
	public GameObject Error1Obj;
	public Text Name;
	public Text EMail1;
	/// <summary>
	/// An InputField rather than a Text, so its text is the value typed in.
	/// </summary>
	public InputField Password1;

	public Text Error2;
	public GameObject Error2Obj;
	public Text EMail2;
	public InputField Password2;

	public Text Error3;
	public GameObject Error3Obj;
	public Text EMail3;

	//Вкладки
	public GameObject RegTab;
	public GameObject LogTab;
	public GameObject FogonTab;

	//Регистрация
	public Text[] RegTitle;
	public Text RegDesc;
	public Text RegBtn;
	public Text RegName;

	//Логинка
	public Text[] LogTitle;
	public Text LogDesc;
	public Text LogBtn;

	//Забыл пасс
	public Text ResTitle;
	public Text ResDesc;
	public Text ResBtn;

	//кнопка
	public Text ForgotPass;

	//Пароль
	public Text[] TitlePass;

	//Емайл
	public Text[] TitleEmail;

	//Клава
	TouchScreenKeyboard kbrd;

	public void Start()
	{
		//Регистрация
		foreach (Text item in RegTitle) {
			item.text = GameEnvironment.GetTextValue("AU_RegisterTitle");}

		RegDesc.text = GameEnvironment.GetTextValue("AU_RegisterDesc");
		RegBtn.text = GameEnvironment.GetTextValue("AU_RegisterButton");


		//Вошёл
		foreach (Text item in LogTitle) {
			item.text = GameEnvironment.GetTextValue("AU_LoginTitle");}

		LogDesc.text = GameEnvironment.GetTextValue("AU_LoginDesc");
		LogBtn.text = GameEnvironment.GetTextValue("AU_LoginButton");


		ResTitle.text = GameEnvironment.GetTextValue("AU_ForgotTitle");
		ResDesc.text = GameEnvironment.GetTextValue("AU_ForgotDesc");
		ResBtn.text = GameEnvironment.GetTextValue("AU_ForgotButton");

		ForgotPass.text = GameEnvironment.GetTextValue("AU_ForgotPassword");

		foreach (Text item in TitlePass) {
			item.text = GameEnvironment.GetTextValue ("AU_PASSWORD");}

		foreach (Text item in TitleEmail) {
			item.text = GameEnvironment.GetTextValue ("AU_EMAIL");}

		RegName.text = GameEnvironment.GetTextValue ("AU_PLAYERNAME");
	}

	public void ToWin1()
	{
		FogonTab.SetActive (false);
		LogTab.SetActive (false);
		RegTab.SetActive (true);
	}

	public void ToWin2()
	{
		FogonTab.SetActive (false);
		RegTab.SetActive (false);
		LogTab.SetActive (true);
	}

	public void ToWin3()
	{
		RegTab.SetActive (false);
		LogTab.SetActive (false);
		FogonTab.SetActive (true);
	}

	public void Close()
	{
		MainGUI.Instance.CloseWinSound.Play ();
		// Destroy takes effect at the end of the frame, so the player info refresh below still
		// runs on this call.
		Destroy (this.gameObject);

		UI_Wnd_PlayerInfo.Instance.Start ();
	}

	public void Login()
	{
		AccountServer.Login (EMail2.text, Password2.text, OnLogin);
	}

	string GetError(string er)
	{
		// Error codes with the prefix are used as given, and others get it added: "WrongPassword"
		// looks up "AU_WrongPassword".
		return er.StartsWith ("AU_") ? GameEnvironment.GetTextValue (er) : GameEnvironment.GetTextValue ("AU_" + er);
	}

	private void OnLogin (int status, string error)
	{
		// A negative status means failure; zero or more counts as success.
		if (status < 0) {
			Error2Obj.SetActive(true);
			Error2.text = GetError(error);
		}
		else
		{
			Error2Obj.SetActive(false);
			Close();
		}
	}

	public void Restore()
	{
		AccountServer.Restore (EMail3.text, OnRestore);
	}

	private void OnRestore (int status, string error)
	{
		if (status < 0) {
			Error3.text = GetError (error);
			Error3Obj.SetActive (true);
		} else {
			Error3Obj.SetActive(false);

			ResDesc.text = GameEnvironment.GetTextValue ("AU_ForgotDescSucces");
			// The coroutine runs on this object, so closing the window before three seconds pass
			// cancels the switch back to login.
			StartCoroutine (CloseRestore());
		}
	}

	IEnumerator CloseRestore()
	{
		yield return new WaitForSeconds (3f);

		ToWin2 ();
	}

	public void Register()
	{
		AccountServer.Register (Name.text, EMail1.text, Password1.text, OnRegister);
	}

	private void OnRegister (int status, string error)
	{
		if (status < 0) {
			Error1Obj.SetActive(true);
			Error1.text = GetError (error);
		}
		else
		{
			Error1Obj.SetActive(false);
			Close();
		}
	}

	public void Privacy()
	{		
		// Opens the privacy policy page in the external browser.
		Application.OpenURL ("http://www.meltarix.com/privacy_policy/");
	}
}
