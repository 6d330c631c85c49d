/*
 * Runs the game without its scene assets, driven from the command line. Main reads --script,
 * --frames and --seconds, registers builders that create each scene's root objects in code, and
 * boots at the start scene. It then steps frames until a quit command, an engine quit, or a frame
 * or time limit is reached. Commands come from a script file or from a background thread reading
 * standard input; both feed the shared s_input queue, which only the frame loop drains. After each
 * frame, _WatchScreens compares the active screens with s_screens and prints what opened or
 * closed. Paths printed by _Path are the ones _Find accepts, so printed paths can be reused as
 * click, type, show or wait targets.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity player's part: builds each scene's root objects, runs the frame loop, prints
/// scene changes, screens, packets and log lines, and delivers typed commands as touches and keys.
/// </summary>
public static class Program
{
	/// <summary>
	/// Build index under which _RegisterStageScene registers the additively loaded stage scene.
	/// </summary>
	const int STAGE_SCENE_INDEX = 5;

	/// <summary>
	/// Holds command lines waiting to run. The script or the reader thread fills it and only the
	/// frame loop drains it, so it must be a thread-safe queue. Print also uses it as its lock
	/// object.
	/// </summary>
	static readonly ConcurrentQueue<string> s_input = new ConcurrentQueue<string>();
	/// <summary>
	/// Maps each screen reported as open to the path printed when it opened, so the close line can
	/// reuse that path after the object has left the active hierarchy.
	/// </summary>
	static readonly Dictionary<Component, string> s_screens = new Dictionary<Component, string>();
	/// <summary>
	/// Seconds left before the next command may run. It is reduced by EngineHost.FrameStep each
	/// frame, so it counts engine time, not wall time.
	/// </summary>
	static float s_wait;
	/// <summary>
	/// Path given by a "wait &lt;path&gt;" command. While it is set, commands are held until _Find
	/// sees that object active.
	/// </summary>
	static string s_until;
	/// <summary>
	/// Last printed line and the number of identical lines that followed it without being printed.
	/// </summary>
	static string s_last;
	static int s_repeats;
	static bool s_quit;

	public static int Main(string[] args)
	{
		string script = null;
		int frames = -1;
		float seconds = -1f;
		// Arguments are read in pairs. Unknown flags are skipped and a trailing lone argument is
		// ignored. --seconds is parsed culture-invariantly, so "1.5" works in any locale.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--script": script = args[i + 1]; break;
				case "--frames": frames = int.Parse(args[i + 1]); break;
				case "--seconds": seconds = float.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
			}
		}
		// With a frame or time limit set, reaching the end of input does not queue quit, so the
		// run lasts until the limit.
		bool limited = frames >= 0 || seconds >= 0f;

		Application.logMessageReceived += _OnLog;
		// Prints "scene <index> <name>", with " (additive)" appended for scenes loaded additively.
		SceneManager.sceneLoaded += (scene, mode) => Print("scene " + scene.buildIndex + " " + scene.name + (mode == LoadSceneMode.Additive ? " (additive)" : ""));
		// Builders are registered before Boot is asked to load the start scene.
		_RegisterScenes();

		if (script != null)
		{
			// The whole script is queued up front, but each line still runs only when the loop
			// reaches it and no wait is pending.
			foreach (string line in File.ReadAllLines(script)) s_input.Enqueue(line);
			if (!limited) s_input.Enqueue("quit");
		}
		else
		{
			// Console.ReadLine blocks, so standard input is read on a background thread that does
			// not keep the process alive. End of input (null) queues quit unless a limit is set.
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null) s_input.Enqueue(line);
				if (!limited) s_input.Enqueue("quit");
			});
			reader.IsBackground = true;
			reader.Start();
		}

		EngineHost.Boot((int)fcE_GAME_SCENE_TYPE.StartScene);
		// Packet binding follows Boot. If the UI binder is not found, _BindPackets returns and no
		// "recv" lines are ever printed.
		_BindPackets();

		Stopwatch clock = Stopwatch.StartNew();
		for (int frame = 0; !s_quit && !EngineHost.QuitRequested; frame++)
		{
			// Limits are checked before each frame, so "--frames 0" runs no frame. --seconds
			// compares against unscaled engine time, not the stopwatch.
			if ((frames >= 0 && frame >= frames) || (seconds >= 0f && Time.unscaledTime >= seconds)) break;
			// A path wait ends as soon as that object is active, and this is checked before
			// commands are read in the same frame.
			if (s_until != null && _Find(s_until) != null) s_until = null;
			bool typed = false;
			// Drains every ready command in one frame, stopping as soon as one sets a timed wait,
			// a path wait or quit. For example, "click A", "wait 0.5", "click B" runs the first
			// two now and holds B for half a second of frame steps.
			while (s_wait <= 0f && s_until == null && !s_quit && s_input.TryDequeue(out string line))
			{
				_Command(line.Trim());
				typed = true;
			}
			// After commands, only closings are reported before the frame, so screens a command
			// closed are printed ahead of the frame's output. Openings are reported after
			// EngineHost.Frame.
			if (typed) _WatchScreens(false);
			// May go below zero; the loop's <= 0 test treats that as finished.
			s_wait -= EngineHost.FrameStep;

			EngineHost.Frame();
			_WatchScreens();

			// Keeps pace with real time. If engine time has run ahead of the stopwatch, the loop
			// sleeps the difference: engine at 2.000 s and stopwatch at 1.970 s sleeps 30 ms. When
			// the engine is behind, frames run back to back.
			int ahead = (int)(Time.unscaledTime * 1000f - clock.ElapsedMilliseconds);
			if (ahead > 0) Thread.Sleep(ahead);
		}
		Print("end");
		return 0;
	}

	static void Print(string line)
	{
		// The lock guards s_last and s_repeats and keeps each output line whole.
		lock (s_input)
		{
			// An identical line is only counted. The count is written once a different line
			// arrives, just before that line.
			if (line == s_last) { s_repeats++; return; }
			if (s_repeats > 0) Console.WriteLine("     (repeated " + s_repeats + " more times)");
			s_last = line;
			s_repeats = 0;
			// Prefixes unscaled time with two decimals, for example "12.35 screen opened ...".
			Console.WriteLine(Time.unscaledTime.ToString("0.00", CultureInfo.InvariantCulture) + " " + line);
		}
	}

	static void _OnLog(string text, string stack, LogType type)
	{
		// Only the first stack frame is kept, and only for exceptions. Plain logs print as "log
		// ..."; other types print with their lower-cased type, such as "error ..." or "warning
		// ...".
		string first = (stack ?? "").Split('\n')[0].Trim();
		Print((type == LogType.Log ? "log " : type.ToString().ToLowerInvariant() + " ") + text + (type == LogType.Exception && first.Length > 0 ? " @ " + first : ""));
	}

	static void _BindPackets()
	{
		if (fcSingleton<fcSyncUIManager>.Instance.TryGetBinder(fcE_SyncBindType.UI, out fcSyncBinder binder) == false) return;
		foreach (fcPacketType type in Enum.GetValues(typeof(fcPacketType)))
		{
			// A loop-local copy, so each closure prints its own packet type.
			fcPacketType t = type;
			binder.Bind(t, () => Print("recv " + t));
		}
	}

	static void _RegisterScenes()
	{
		EngineHost.RegisterScene((int)fcE_GAME_SCENE_TYPE.StartScene, fcE_GAME_SCENE_TYPE.StartScene.ToString(), _BuildStart);
		EngineHost.RegisterScene((int)fcE_GAME_SCENE_TYPE.LoginScene, fcE_GAME_SCENE_TYPE.LoginScene.ToString(), () => _BuildSceneObject(fcE_GAME_SCENE_TYPE.LoginScene));
		EngineHost.RegisterScene((int)fcE_GAME_SCENE_TYPE.MainScene, fcE_GAME_SCENE_TYPE.MainScene.ToString(), () => _BuildSceneObject(fcE_GAME_SCENE_TYPE.MainScene));
		// Battle and story builders register the stage scene first, reading the current stage data
		// at build time, and then create their scene object.
		EngineHost.RegisterScene((int)fcE_GAME_SCENE_TYPE.BattleScene, fcE_GAME_SCENE_TYPE.BattleScene.ToString(), () => { _RegisterStageScene(); new GameObject("BattleSceneObject").AddComponent<fcBattleSceneObject>(); });
		EngineHost.RegisterScene((int)fcE_GAME_SCENE_TYPE.StoryScene, fcE_GAME_SCENE_TYPE.StoryScene.ToString(), () => { _RegisterStageScene(); new GameObject("StorySceneObject").AddComponent<fcStorySceneObject>(); });
	}

	static void _BuildSceneObject(fcE_GAME_SCENE_TYPE type)
	{
		new GameObject(type + "Object").AddComponent<fcSceneObject>()._scene_type = type;
	}

	/// <summary>
	/// The stage scene loaded additively under the battle or story scene holds the battle camera and
	/// the stage's lighting (fcIBL).
	/// </summary>
	static void _RegisterStageScene()
	{
		fcDataInfoStage stage = fcSingleton<fcStageManager>.Instance.stageData;
		// With no stage data or no scene name, no builder is registered at STAGE_SCENE_INDEX.
		if (stage != null && !string.IsNullOrEmpty(stage._stageSceneName))
			EngineHost.RegisterScene(STAGE_SCENE_INDEX, stage._stageSceneName, () => { new GameObject("BattleCamera").AddComponent<Camera>(); new GameObject("StageLight").AddComponent<fcIBL>(); });
	}

	/// <summary>
	/// Walks a slash-separated path from parent, reusing children found by name and creating
	/// missing ones with a RectTransform. Components are added only to the last element. With a
	/// null parent, the first element is always a new root. A repeated call with components adds
	/// them again.
	/// </summary>
	static GameObject UI(Transform parent, string path, params Type[] comps)
	{
		Transform t = parent;
		foreach (string name in path.Split('/'))
		{
			Transform child = t != null ? t.Find(name) : null;
			if (child == null)
			{
				GameObject go = new GameObject(name);
				go.AddComponent<RectTransform>();
				if (t != null) go.transform.SetParent(t, false);
				child = go.transform;
			}
			t = child;
		}
		foreach (Type c in comps) t.gameObject.AddComponent(c);
		return t.gameObject;
	}

	static void Set(object target, string field, object value)
	{
		// A wrong field name makes GetField return null, and the SetValue call then throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static void _BuildStart()
	{
		new GameObject("GlobalObject").AddComponent<fcGlobalObject>();

		GameObject loading = UI(null, "UI_LoadingCanvas");
		Transform v = UI(loading.transform, "LoadingScene_V", typeof(CanvasGroup)).transform;
		// Slider/Handle is created here, so the next line finds the existing Slider and only adds
		// the Slider component to it.
		foreach (string path in new[] { "BackGround", "Cover", "LoadingTip_Position", "MushroomHouse/BrokenDoor", "Slider/Handle" }) UI(v, path);
		UI(v, "Slider", typeof(Slider));
		foreach (string path in new[] { "Progress/ProgressText", "LoadingTip_Description", "TitleText" }) UI(v, path, typeof(Text));
		loading.AddComponent<Canvas>();
		loading.AddComponent<fcUI_DontDestroyObject>()._objectName = "UI_LoadingCanvas";
		loading.AddComponent<fcUI_LoadingSceneManager>();

		GameObject background = UI(null, "UI_Canvas_Background", typeof(Canvas));
		UI(background.transform, AssetName.Prefab.START_BACKGROUND + "/Titleillust_Logo");
		UI(background.transform, AssetName.Prefab.START_BACKGROUND + "/Titleillust_Logo_CHN");

		GameObject canvas = UI(null, "StartScene_Canvas", typeof(Canvas));
		Animator logo = UI(canvas.transform, "ValrelioLogo", typeof(Animator), typeof(AudioSource)).GetComponent<Animator>();
		// Puts the logo animator at the end (normalized time 1) of IntroEnd.
		logo.Play("IntroEnd", 0, 1f);
		fcUI_StartScene_MessageBox box = _MessageBox(canvas.transform, "MessageBox");
		fcUI_StartScene_MessageBox agree = _MessageBox(canvas.transform, "MessageBox_PermissionAgree");

		fcStartSceneObject start = new GameObject("StartSceneObject").AddComponent<fcStartSceneObject>();
		// These fields are filled after AddComponent, so they are still unset during the
		// component's Awake.
		Set(start, "_message_box", box);
		Set(start, "_message_box_PermissionAgree", agree);
		Set(start, "_start_canvas", canvas.GetComponent<Canvas>());
	}

	static fcUI_StartScene_MessageBox _MessageBox(Transform parent, string name)
	{
		GameObject go = UI(parent, name);
		// The box is deactivated before its component is added, so the component's Awake waits
		// until the box is first shown, by which time Set has filled its fields.
		go.SetActive(false);
		fcUI_StartScene_MessageBox box = go.AddComponent<fcUI_StartScene_MessageBox>();
		Set(box, "_txtMessage", UI(go.transform, "Message", typeof(Text)).GetComponent<Text>());
		foreach (string button in new[] { "ok", "cancel", "yes", "no" })
		{
			GameObject b = UI(go.transform, "Btn_" + button, typeof(Image), typeof(fcUIButton));
			UI(b.transform, "Text", typeof(Text));
			Set(box, "_button_" + button, b.GetComponent<fcUIButton>());
		}
		return box;
	}

	static IEnumerable<GameObject> _Active()
	{
		// Returns every object that is active in the hierarchy under each active root, the root
		// included. GetComponentsInChildren without includeInactive skips inactive objects.
		return EngineHost.Roots().Where(r => r.activeSelf).SelectMany(r => r.GetComponentsInChildren<Transform>().Select(t => t.gameObject));
	}

	// An object's path; the n-th (n >= 2) of several active same-named siblings is written Name[n].
	static string _Path(Transform t)
	{
		// Example: under Box, two active siblings named Btn give Root/Box/Btn and Root/Box/Btn[2].
		// Inactive earlier siblings are not counted.
		if (t.parent == null) return t.name;
		int n = 1;
		for (int i = 0; i < t.GetSiblingIndex(); i++)
		{
			Transform s = t.parent.GetChild(i);
			if (s.name == t.name && s.gameObject.activeSelf) n++;
		}
		return _Path(t.parent) + "/" + t.name + (n > 1 ? "[" + n + "]" : "");
	}

	static string _Texts(GameObject go)
	{
		// Joins the non-empty Text values under the object with " | " and flattens line breaks,
		// for example " \"Title | OK\"".
		string texts = string.Join(" | ", go.GetComponentsInChildren<Text>().Select(t => t.text).Where(s => !string.IsNullOrEmpty(s)));
		return texts.Length > 0 ? " \"" + texts.Replace("\n", " ") + "\"" : "";
	}

	static void _WatchScreens(bool opened = true)
	{
		// A screen is any fcUIBase or message box component on an active object. It counts as
		// closed once its object goes inactive or is destroyed.
		HashSet<Component> now = new HashSet<Component>(_Active().SelectMany(g => g.GetComponents<Component>()).Where(c => c is fcUIBase || c is fcUI_StartScene_MessageBox));
		// ToList copies the matching keys so that s_screens can be changed inside the loop.
		foreach (Component c in s_screens.Keys.Where(c => !now.Contains(c)).ToList())
		{
			Print("screen closed " + s_screens[c]);
			s_screens.Remove(c);
		}
		if (!opened) return;
		foreach (Component c in now.Where(c => !s_screens.ContainsKey(c)))
		{
			// The path is taken when the screen opens and then kept, so the close line matches the
			// open line.
			s_screens[c] = _Path(c.transform);
			Print("screen opened " + s_screens[c] + _Texts(c.gameObject));
		}
	}

	static GameObject _Find(string path)
	{
		// Drops outer slashes and "[1]" to match _Path, which never writes [1]. An exact full path
		// wins. Otherwise the first object whose path ends with "/" + path is used, so "Btn_ok"
		// finds the first active message box's button.
		path = path.Trim('/').Replace("[1]", "");
		return _Active().FirstOrDefault(g => _Path(g.transform) == path) ?? _Active().FirstOrDefault(g => _Path(g.transform).EndsWith("/" + path));
	}

	static void _Command(string line)
	{
		// Blank lines and lines starting with # are skipped without an echo.
		if (line.Length == 0 || line.StartsWith("#")) return;
		Print("> " + line);
		// Splits off only the verb; the rest, spaces included, is the argument.
		string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "quit":
				s_quit = true;
				return;
			case "wait":
				// A number sets a timed wait. Anything else becomes a path to wait for, so "wait
				// 2" and "wait MessageBox" behave differently. A failed parse also sets s_wait to
				// 0.
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out s_wait)) s_until = arg;
				return;
			case "show":
				// With a path, lists that object and everything active beneath it; without one,
				// lists every active object. These lines go straight to the console, without
				// Print's timestamp or repeat folding.
				foreach (GameObject g in arg.Length > 0 ? (_Find(arg)?.GetComponentsInChildren<Transform>().Select(t => t.gameObject) ?? Enumerable.Empty<GameObject>()) : _Active())
				{
					Text text = g.GetComponent<Text>();
					InputField input = g.GetComponent<InputField>();
					// [click] marks anything selectable or with a click handler. An input field
					// shows its text after [type]; otherwise any non-empty Text is shown.
					string what = g.GetComponent<Selectable>() != null || g.GetComponent<IPointerClickHandler>() != null ? " [click]" : "";
					Toggle toggle = g.GetComponent<Toggle>();
					if (toggle != null) what += toggle.isOn ? " [on]" : " [off]";
					if (input != null) what += " [type] \"" + input.text + "\"";
					else if (text != null && text.text.Length > 0) what += " \"" + text.text.Replace("\n", " ") + "\"";
					Console.WriteLine("  " + _Path(g.transform) + what);
				}
				return;
			case "click":
			{
				GameObject go = _Find(arg);
				if (go == null) { Print("no active object " + arg); return; }
				// Simulates a left click as down, up, then click. Each event bubbles from the
				// object to the first parent that handles it. Only a missing click handler is
				// reported.
				PointerEventData e = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, pointerCurrentRaycast = new RaycastResult { gameObject = go } };
				ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerDownHandler);
				ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerUpHandler);
				if (ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerClickHandler) == null) Print("nothing to click on " + arg);
				return;
			}
			case "type":
			{
				// The first word is the path and the rest is the text. For example, "type
				// Form/Name a b" sets "a b", and with no text the field is cleared.
				int cut = arg.IndexOf(' ');
				GameObject go = _Find(cut < 0 ? arg : arg.Substring(0, cut));
				// The field may be on the found object or on any active child.
				InputField input = go != null ? go.GetComponentInChildren<InputField>() : null;
				if (input == null) { Print("no input field " + arg); return; }
				input.ActivateInputField();
				input.text = cut < 0 ? "" : arg.Substring(cut + 1);
				input.DeactivateInputField();
				return;
			}
			default:
				// Unknown verbs print the usage line.
				Print("commands: click <path>, type <path> <text>, show [path], wait <seconds|path>, quit");
				return;
		}
	}
}
