// Stand-in for the game's account server (not rebuilt here): it keeps the players' accounts and answers
// each request with a status (0 done, -1 refused) and an error code whose text the language files hold as "AU_<code>".
using System;
using System.Collections.Generic;

public static class AccountServer
{
	class Account { public string Name, Password; }

	static readonly Dictionary<string, Account> s_Accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);

	static bool ValidEmail(string email)
	{
		int at = email == null ? -1 : email.IndexOf('@');
		return at > 0 && email.IndexOf('.', at) > at + 1 && !email.EndsWith(".");
	}

	public static void Register(string name, string email, string password, Action<int, string> answer)
	{
		if (!ValidEmail(email)) { answer(-1, "INVALID_EMAIL"); return; }
		if (s_Accounts.ContainsKey(email)) { answer(-1, "EMAIL_EXISTS"); return; }
		s_Accounts[email] = new Account { Name = name, Password = password };
		answer(0, string.Empty);
	}

	public static void Login(string email, string password, Action<int, string> answer)
	{
		Account acc;
		if (!s_Accounts.TryGetValue(email ?? string.Empty, out acc)) { answer(-1, "USER_NOT_FOUND"); return; }
		if (acc.Password != password) { answer(-1, "WRONG_PASSWORD"); return; }
		answer(0, string.Empty);
	}

	// A known e-mail gets a new password by mail; the server answers that it was sent.
	public static void Restore(string email, Action<int, string> answer)
	{
		if (!ValidEmail(email)) { answer(-1, "INVALID_EMAIL"); return; }
		if (!s_Accounts.ContainsKey(email)) { answer(-1, "USER_NOT_FOUND"); return; }
		answer(0, string.Empty);
	}
}
