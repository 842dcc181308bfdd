// The host's side of the engine stand-in, kept apart from Unity's names: what the Unity player does
// around the game's scripts (make a prefab, load the scene it built and close it, step a frame,
// feed the input of a frame, hand the Animator its clips' events, point PlayerPrefs at a file).
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
	public static class Host
	{
		// A prefab is kept outside the scene: no messages, no search finds it; Instantiate copies it.
		public static T MakePrefab<T>(T root) where T : Object
		{
			Engine.TransformOf(root).gameObject.prefabRoot = true;
			return root;
		}

		public static void LoadScene() { Engine.LoadScene(); }

		public static void UnloadScene() { Engine.UnloadScene(); }

		public static void Step() { Engine.Step(); }

		public static float FrameTime
		{
			get { return Time.step; }
			set { Time.step = value; }
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static string PrefsFile
		{
			get { return PlayerPrefs.path; }
			set
			{
				PlayerPrefs.path = value;
				PlayerPrefs.values = null;
			}
		}

		public static bool QuitRequested { get { return Application.quitRequested; } }

		public static IEnumerable<GameObject> SceneObjects { get { return Engine.SceneObjects(); } }

		public static void SetAnimationEvents(Animator animator, string trigger, params KeyValuePair<float, string>[] events)
		{
			animator.clips[trigger] = events;
		}

		// The input of the next frame: one finger or none; a touch that begins is also the mouse
		// button going down, as on a phone.
		public static void SetTouch(TouchPhase phase, Vector2 position)
		{
			Input.touches.Clear();
			Input.touches.Add(new Touch { phase = phase, position = position });
			Input.mouse = position;
			Input.mouseDown = phase == TouchPhase.Began;
		}

		public static void ClearInput()
		{
			Input.touches.Clear();
			Input.mouseDown = false;
			Input.keysDown.Clear();
			Input.keysUp.Clear();
		}

		public static void KeyDown(KeyCode key) { Input.keysDown.Add(key); }

		public static void KeyUp(KeyCode key) { Input.keysUp.Add(key); }
	}
}
