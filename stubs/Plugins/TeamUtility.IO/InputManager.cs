// Stand-in for the TeamUtility InputManager asset: the gamepad device, buttons and axes per player, fed by the host.
using System.Collections.Generic;
using UnityEngine;

namespace TeamUtility.IO
{
	public enum PlayerID { One, Two }

	public class InputConfiguration
	{
		public string name;
	}

	public class InputManager : MonoBehaviour
	{
		class Button { public bool held; public int down = -9; }

		static Dictionary<string, InputConfiguration> configs = new Dictionary<string, InputConfiguration>();
		static InputConfiguration[] current = new InputConfiguration[2];
		static Dictionary<string, Button> buttons = new Dictionary<string, Button>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		static InputManager()
		{
			foreach (string n in new[] { "IM1", "IM2", "IM3", "IM4", "PLR1", "PLR2" })
				configs[n] = new InputConfiguration { name = n };
			ResetHost();
		}

		/// <summary>Host: releases every button, zeroes every axis, gives the players PLR1 and PLR2.</summary>
		public static void ResetHost()
		{
			buttons.Clear();
			axes.Clear();
			current[0] = configs["PLR1"];
			current[1] = configs["PLR2"];
		}

		/// <summary>Host: a player's button goes down or up; GetButtonDown reports it during the next frame.</summary>
		public static void SetHostButton(PlayerID player, string button, bool held)
		{
			Button b = Get(button, player);
			if (held && !b.held) b.down = Time.frameCount;
			b.held = held;
		}

		/// <summary>Host: a player's axis value, -1..1.</summary>
		public static void SetHostAxis(PlayerID player, string axis, float value) { axes[player + axis] = value; }

		static Button Get(string button, PlayerID player)
		{
			Button b;
			if (!buttons.TryGetValue(player + button, out b)) buttons[player + button] = b = new Button();
			return b;
		}

		public static bool GetButton(string button, PlayerID player) { return Get(button, player).held; }

		public static bool GetButtonDown(string button, PlayerID player) { return Get(button, player).down == Time.frameCount - 1; }

		public static float GetAxis(string axis, PlayerID player)
		{
			float v;
			return axes.TryGetValue(player + axis, out v) ? v : 0f;
		}

		public static bool GetKeyDown(KeyCode key) { return Input.GetKeyDown(key); }

		// An unknown name (or none) leaves the player's configuration as it was.
		public static void SetInputConfiguration(string name, PlayerID player)
		{
			InputConfiguration c = GetInputConfiguration(name);
			if (c != null) current[(int)player] = c;
		}

		public static InputConfiguration GetInputConfiguration(PlayerID player) { return current[(int)player]; }

		public static InputConfiguration GetInputConfiguration(string name)
		{
			InputConfiguration c;
			return name != null && configs.TryGetValue(name, out c) ? c : null;
		}
	}
}
