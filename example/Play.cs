// The start: boots the game as the engine would, then turns typed lines into taps, keys and
// joystick input, printing the game's state after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Play
{
	/// <summary>
	/// Order matters: Reset, then the prefs file, then all three scene builders registered before
	/// scene 0 loads. The final Step runs one frame so the Boot objects start before any input.
	/// </summary>
	public static void Boot(string prefsFile)
	{
		Host.Reset();
		Host.Prefs(prefsFile);
		Host.Register(0, Scenes.Boot);
		Host.Register(1, Scenes.Game);
		Host.Register(2, Scenes.Menu);
		Host.Load(0);
		Host.Step();
	}

	// The panels open under the UI root, newest last.
	public static List<GameObject> Panels()
	{
		// The SpecialEffect child holds tips and gold popups, not panels, so it is left out.
		var panels = new List<GameObject>();
		Transform root = UIManager.UIManagerScript.transform;
		for (int i = 0; i < root.childCount; i++)
			if (root.GetChild(i).gameObject != UIManager.SpecialEffect) panels.Add(root.GetChild(i).gameObject);
		return panels;
	}

	/// <summary>
	/// Searches depth first in child order and returns the first match. An inactive object hides
	/// its whole subtree, and finding nothing gives null.
	/// </summary>
	static GameObject Find(Transform t, string name)
	{
		if (!t.gameObject.activeInHierarchy) return null;
		if (t.name == name) return t.gameObject;
		GameObject found = null;
		for (int i = 0; found == null && i < t.childCount; i++) found = Find(t.GetChild(i), name);
		return found;
	}

	// A tap as NGUI gives one: on the newest open panel that has the button, unless its collider is off.
	public static bool Tap(string name)
	{
		// Reversed so the newest panel is searched first. A button whose collider is off is not
		// pressed, yet it still ends the search with true, so older panels beneath never get the
		// tap.
		foreach (GameObject panel in Enumerable.Reverse(Panels()))
		{
			GameObject button = Find(panel.transform, name);
			if (button == null) continue;
			Collider collider = button.GetComponent<Collider>();
			if (collider == null || collider.enabled) Press(button);
			return true;
		}
		return false;
	}

	static void Press(GameObject target)
	{
		// Sends press down, release, then click, as a touch gives them; objects without a handler
		// ignore each message.
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	// Input comes within a frame, after the new scripts' Start, as in Unity.
	public static void Do(string line)
	{
		// The first word is the command: wait seconds, back, move x y, tap, or otherwise a button
		// name. Repeated spaces are dropped.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "wait":
				// The invariant culture reads "0.5" the same way whatever the machine's locale.
				Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "back":
				Host.Key(KeyCode.Escape, true);
				Host.Key(KeyCode.Escape, false);
				Host.Step();
				break;
			case "move":
				Host.Step(() => {
					// With no joystick in the scene, the move is skipped.
					if (UIManager.Joystick[0] != null)
						UIManager.Joystick[0].GetComponent<Joystick>().position = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				});
				break;
			case "tap":
				// Presses the current target, whose NPC.OnClick makes it the player's chosen
				// target.
				Host.Step(() => { if (PlayerManager.playerTarget != null) Press(PlayerManager.playerTarget.gameObject); });
				break;
			default:
				Host.Step(() => { if (!Tap(words[0])) Console.WriteLine("no button " + words[0]); });
				break;
		}
	}

	public static float BossHealth()
	{
		// Reads the Boss script's private _currentHealth by reflection. BossObj must be set, which
		// Status checks before calling.
		return (float)typeof(Boss).GetField("_currentHealth", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(NPCManager.BossObj.GetComponent<Boss>());
	}

	public static string Status()
	{
		// Pooled enemies go inactive when killed, so only active entries are counted.
		int enemies = NPCManager.SceneNpc.Count(n => n != null && n.gameObject.activeSelf);
		string boss = NPCManager.BossObj != null && NPCManager.BossObj.activeSelf ? " | boss " + BossHealth() : "";
		return string.Format(CultureInfo.InvariantCulture, "scene {0} | {1} | {2} | x{3} | level {4} | {5}s | hp {6:0.#} | gold {7} | score {8} | enemies {9}{10} | target {11}",
			Host.scene, string.Join(",", Panels().Select(p => p.name.Replace("(Clone)", ""))), UIManager.gameState, Time.timeScale,
			NPCManager.currentWaveNum, NPCManager.WaveTime, PlayerManager.playerHP, PlayerManager.playerGoldNum, PlayerManager.playerScoreNum,
			enemies, boss, PlayerManager.playerTarget != null ? PlayerManager.playerTarget.name.Replace("(Clone)", "") : "none");
	}

	static void Main()
	{
		Boot("game.prefs");
		Console.WriteLine(Status());
		string line;
		// Ends when the game quits or input runs out. Each line is run, echoed, then followed by
		// the state.
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			Do(line.Trim());
			Console.WriteLine("> " + line.Trim());
			Console.WriteLine(Status());
		}
	}
}
