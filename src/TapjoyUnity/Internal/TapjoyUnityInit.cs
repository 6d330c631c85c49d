/*
 * Connects Unity's scene manager to UnityDependency once per process. The first Awake installs the
 * Android binding, forwards scene change, load and unload events, and supplies scene count, scene
 * lookup and JSON serialization as delegates. Every scene passed on is first converted to a
 * SceneCompat by Wrap.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TapjoyUnity.Internal.UnityCompat;

namespace TapjoyUnity.Internal
{
	public sealed class TapjoyUnityInit : MonoBehaviour
	{
		/// <summary>
		/// Shared by all instances and set on the first Awake, so the event handlers are subscribed
		/// only once and never pile up on later scene loads.
		/// </summary>
		static bool initialized = false;

        void Awake()
        {
            // Prevent multiple initializations when going back to the scene that initialized this GameObject.
            if (!initialized)
            {
                initialized = true;

                ApiBindingAndroid.Install();
				
				SceneManager.activeSceneChanged +=
					(oldScene, newScene) => UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));
				// The load mode enum is passed on as its int value.
				SceneManager.sceneLoaded +=
					(scene, mode) => UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
				SceneManager.sceneUnloaded +=
					scene => UnityDependency.OnSceneUnloaded(Wrap(scene));
				UnityDependency.sceneCount = () => SceneManager.sceneCount;
				UnityDependency.GetActiveScene = () => Wrap(SceneManager.GetActiveScene());
				UnityDependency.GetSceneAt = (int index) => Wrap(SceneManager.GetSceneAt(index));
				UnityDependency.ToJson = JsonUtility.ToJson;
			}
        }
		
		static SceneCompat Wrap(Scene scene)
		{
			// Reads validity, build index, name and path at wrap time and hands them, together
			// with the scene, to SceneCompat.
			return new SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
		}
	}
}
