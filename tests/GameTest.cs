using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test boots the example's scenes from the game's initial state, with a prefs file of its own.
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.GetTempFileName();

	protected GameTest() { Boot(); }
	public void Dispose() { File.Delete(prefs); }

	// The game's statics as the program starts.
	static readonly (FieldInfo, object)[] initial = typeof(UIManager).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

	// A restart: the statics start over and UIManager loads what was saved.
	protected void Boot()
	{
		foreach (var (field, value) in initial)
			field.SetValue(null, value is Array a ? a.Clone() : value);
		Play.Boot(prefs);
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Play.Do(line);
	}

	protected static string Panels { get { return string.Join(",", Play.Panels().Select(p => p.name.Replace("(Clone)", ""))); } }

	protected static GameObject Panel(string name) { return Play.Panels().Last(p => p.name == name + "(Clone)"); }

	protected static GameObject[] Active(string name)
	{
		return Host.objects.Where(g => g.name == name && g.activeInHierarchy).ToArray();
	}

	// From the main menu through level select into a level, tutorial done.
	protected static void Level(int level)
	{
		NPCManager.guide[6] = 1;
		Do("Start", level.ToString(), "wait 1");
	}

	protected static void WaitFor(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 0.1f) Do("wait 0.1");
		Assert.True(done());
	}
}
