using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as a new process would, with the player's data in a folder of its own.
public static class GameRun
{
	public static string NewFolder()
	{
		return Path.Combine(Path.GetTempPath(), "shooter-" + Guid.NewGuid().ToString("N"));
	}

	public static void Boot(string folder, SystemLanguage language = SystemLanguage.English)
	{
		Engine.Reset(folder);
		Application.systemLanguage = language;
		FreshStatics();
		Engine.RunInitializers(typeof(GameEnvironment).Assembly);
	}

	static Dictionary<FieldInfo, object> first;

	// A new process starts with the game's static fields at their first values.
	static void FreshStatics()
	{
		if (first == null)
		{
			first = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(GameEnvironment).Assembly.GetTypes())
				if (!t.IsGenericTypeDefinition)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly)
							first[f] = Copy(f.GetValue(null));
			return;
		}
		foreach (var field in first)
			field.Key.SetValue(null, Copy(field.Value));
	}

	static object Copy(object value)
	{
		if (value is Array array)
			return array.Clone();
		if (value is ICollection && value.GetType().IsGenericType)
			return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	// A player presses the button at a child path: it is there, shown and can be pressed.
	public static void Press(Component root, string path)
	{
		var button = root.transform.Find(path).GetComponent<UnityEngine.UI.Button>();
		Assert.True(button.isActiveAndEnabled && button.IsInteractable(), path);
		button.onClick.Invoke();
	}
}

// A stage as its scene holds it: the level is loaded, then its camera, HUD and start point are placed.
public static class StageRun
{
	public static void Place(string level)
	{
		Application.LoadLevel(level);
		Engine.Step();
		foreach (string part in new[] { "Stage/CameraSlider", "Stage/GameGUI", "Stage/StartLevel" })
			Object.Instantiate(Resources.Load(part));
		Engine.Step(2);
	}
}
