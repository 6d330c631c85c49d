// Stand-in for the way device SDKs answer (a later frame, on the main thread): one hidden object runs the answers queued by the SDK stand-ins.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PluginStandIns
{
	internal sealed class PluginCallbacks : MonoBehaviour
	{
		static PluginCallbacks _host;
		static readonly List<Action> _queue = new List<Action>();

		internal static void Post(Action answer)
		{
			if (answer == null) return;
			if (_host == null)
			{
				GameObject go = new GameObject("[PluginCallbacks]");
				go.hideFlags = HideFlags.HideAndDontSave;
				DontDestroyOnLoad(go);
				_host = go.AddComponent<PluginCallbacks>();
			}
			_queue.Add(answer);
		}

		void Update()
		{
			if (_queue.Count == 0) return;
			Action[] due = _queue.ToArray();
			_queue.Clear();
			foreach (Action a in due) a();
		}
	}
}
