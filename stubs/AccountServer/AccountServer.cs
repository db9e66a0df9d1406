// Stand-in for the game's account server (not rebuilt here): it keeps the players' accounts in a file under
// Application.persistentDataPath and answers each request with a status (0 done, -1 refused) and an error code
// whose text the language files hold as "AU_<code>".
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class AccountServer
{
	// One account a line: e-mail, password, name, split by tabs.
	static string FilePath { get { return Path.Combine(Application.persistentDataPath, "Accounts.txt"); } }

	static Dictionary<string, string> Passwords()
	{
		var passwords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		if (File.Exists(FilePath))
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] f = line.Split('\t');
				passwords[f[0]] = f[1];
			}
		return passwords;
	}

	static bool ValidEmail(string email)
	{
		int at = email == null ? -1 : email.IndexOf('@');
		return at > 0 && email.IndexOf('.', at) > at + 1 && !email.EndsWith(".");
	}

	public static void Register(string name, string email, string password, Action<int, string> answer)
	{
		if (!ValidEmail(email)) { answer(-1, "INVALID_EMAIL"); return; }
		if (Passwords().ContainsKey(email)) { answer(-1, "EMAIL_EXISTS"); return; }
		File.AppendAllText(FilePath, email + "\t" + password + "\t" + name + "\n");
		answer(0, string.Empty);
	}

	public static void Login(string email, string password, Action<int, string> answer)
	{
		string known;
		if (!Passwords().TryGetValue(email ?? string.Empty, out known)) { answer(-1, "USER_NOT_FOUND"); return; }
		if (known != password) { answer(-1, "WRONG_PASSWORD"); return; }
		answer(0, string.Empty);
	}

	// A known e-mail gets a new password by mail; the server answers that it was sent.
	public static void Restore(string email, Action<int, string> answer)
	{
		if (!ValidEmail(email)) { answer(-1, "INVALID_EMAIL"); return; }
		if (!Passwords().ContainsKey(email)) { answer(-1, "USER_NOT_FOUND"); return; }
		answer(0, string.Empty);
	}
}
