// Stand-in for the Unity player's frame loop: scenes by name, each built by a builder the host registers, and
// frames of 1/60 s that call the scripts' message methods in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<(float at, MonoBehaviour behaviour, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		static readonly List<(float at, IEnumerator routine)> routines = new List<(float, IEnumerator)>();
		internal static string pending;
		internal static int frame;

		public static void Register(string scene, Action build) => scenes[scene] = build;

		public static void Load(string scene)
		{
			Application.LoadLevel(scene);
			Frame();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
				Frame();
		}

		public static void Frame()
		{
			if (pending != null)
			{
				objects.Clear();
				invokes.Clear();
				routines.Clear();
				Application.loadedLevelName = pending;
				pending = null;
				scenes[Application.loadedLevelName]();
			}
			var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var behaviour in behaviours.Where(b => !b.awoken))
			{
				behaviour.awoken = true;
				behaviour.Call("Awake");
				behaviour.Call("OnEnable");
			}
			foreach (var behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (var behaviour in behaviours.Where(b => b.gameObject.activeSelf && b.gameObject.components.Contains(b)))
				behaviour.Call("Update");
			var due = invokes.FindAll(i => i.at <= Time.time);
			invokes.RemoveAll(due.Contains);
			due.ForEach(i => i.behaviour.Call(i.method));
			var ready = routines.FindAll(r => r.at <= Time.time);
			routines.RemoveAll(ready.Contains);
			ready.ForEach(r => Resume(r.routine));
			foreach (var behaviour in behaviours.Where(b => b.gameObject.activeSelf))
				behaviour.Call("OnGUI");
			frame++;
		}

		/// <summary>Runs a coroutine to its next yield, as Unity does when it starts or resumes one.</summary>
		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
		}
	}
}
