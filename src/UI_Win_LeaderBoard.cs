/*
 * Each frame, copies two static strings into two UI Text labels, so other code can set the board
 * and win text by assigning the statics.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Win_LeaderBoard : MonoBehaviour
{
	public static string BoardText = string.Empty;

	public static string WinText = string.Empty;

	public Text Board;

	public Text win;

	public void Open()
	{
		base.gameObject.SetActive(true);
	}

	public void Update()
	{
		// The label is written only when its text differs from the static value.
		if (Board.text != BoardText)
		{
			Board.text = BoardText;
		}
		if (win.text != WinText)
		{
			win.text = WinText;
		}
	}
}
