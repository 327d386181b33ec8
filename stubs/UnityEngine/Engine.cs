// Stand-in for the Unity engine, which cannot run here: the frame loop of Unity's player, which
// the player/ program and the tests drive. It is not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public bool endOfFrame;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<string> labels = new List<string>();
		internal static readonly List<string> sounds = new List<string>();
		internal static bool building;
		internal static string pendingScene;
		static int frameCount;

		// Builds a scene's objects by its name; the player registers it.
		public static Action<string> SceneBuilder;

		public static IEnumerable<GameObject> ActiveObjects { get { return objects.Where(o => o.activeInHierarchy).ToList(); } }

		// The GUI labels of the last frame.
		public static IEnumerable<string> Labels { get { return labels.ToList(); } }

		// The sounds started since the last call.
		public static List<string> TakeSounds()
		{
			var started = sounds.ToList();
			sounds.Clear();
			return started;
		}

		// Every object is dropped and the named scene built; Awake then runs on its scripts.
		public static void LoadScene(string name)
		{
			foreach (var go in objects.ToList()) Object.Destroy(go);
			routines.Clear();
			pendingScene = null;
			Application.loadedLevelName = name;
			building = true;
			try { SceneBuilder(name); }
			finally { building = false; }
			foreach (var go in objects.ToList()) go.Awake();
		}

		// One frame: Start, Update, coroutines, the physics step, OnGUI, end of frame, scene change.
		public static void Frame()
		{
			frameCount++;
			Time.now += Time.fixedDeltaTime * Time.timeScale;
			Time.realNow += Time.fixedDeltaTime;
			foreach (var script in Scripts()) Begin(script);
			foreach (var script in Scripts()) if (script.started && script.gameObject.activeInHierarchy) Send(script, "Update");
			Resume(false);
			foreach (var go in ActiveObjects)
			{
				var body = go.GetComponent<Rigidbody2D>();
				if (body != null) go.transform.position += (Vector3)body.velocity * (Time.fixedDeltaTime * Time.timeScale);
			}
			labels.Clear();
			foreach (var script in Scripts()) Send(script, "OnGUI");
			Resume(true);
			if (pendingScene != null) LoadScene(pendingScene);
		}

		// A tap: OnMouseDown then OnMouseUp on the object's scripts, then a frame.
		public static void Tap(GameObject go)
		{
			SendToObject(go, "OnMouseDown");
			SendToObject(go, "OnMouseUp");
			Frame();
		}

		// A drag to a world point: the object is held there for a frame, then let go.
		public static void Drag(GameObject go, Vector3 world)
		{
			SendToObject(go, "OnMouseDown");
			Input.mousePosition = Camera.main.WorldToScreenPoint(world);
			SendToObject(go, "OnMouseDrag");
			Frame();
			SendToObject(go, "OnMouseUp");
		}

		// A key is down for one frame.
		public static void Key(KeyCode key)
		{
			Input.keyDown = key;
			try { Frame(); }
			finally { Input.keyDown = null; }
		}

		public static void Pause(bool paused)
		{
			foreach (var script in Scripts()) Send(script, "OnApplicationPause", paused);
			Frame();
		}

		static List<MonoBehaviour> Scripts()
		{
			return ActiveObjects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
		}

		static void Begin(MonoBehaviour script)
		{
			if (script.started || script.destroyed) return;
			script.started = true;
			Send(script, "Start");
		}

		// Every script has had its Start before the first input reaches any of them.
		static void SendToObject(GameObject go, string method)
		{
			foreach (var script in Scripts()) Begin(script);
			foreach (var script in go.GetComponents<MonoBehaviour>()) Send(script, method);
		}

		// Calls a script's message method, private ones too, as Unity does. An exception is
		// written to stderr with the class and method, and the frame goes on.
		internal static void Send(MonoBehaviour script, string method, params object[] args)
		{
			if (script.destroyed) return;
			var info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null) return;
			try
			{
				info.Invoke(script, args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(script.GetType().Name + "." + method + ": " + e.InnerException);
			}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			if (Step(routine)) routines.Add(routine);
		}

		static bool Step(Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(routine.owner.GetType().Name + " coroutine: " + e);
				return false;
			}
			var wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = wait == null ? 0 : Time.now + wait.seconds;
			routine.endOfFrame = routine.body.Current is WaitForEndOfFrame;
			routine.frame = frameCount;
			return true;
		}

		// A coroutine stops with its object; null waits a frame, WaitForSeconds game time.
		static void Resume(bool endOfFrame)
		{
			foreach (var routine in routines.ToList())
			{
				if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy)
					routines.Remove(routine);
				else if (routine.endOfFrame == endOfFrame && (endOfFrame || routine.frame < frameCount)
					&& Time.now >= routine.resumeAt && !Step(routine))
					routines.Remove(routine);
			}
		}
	}
}
