// Plain stand-in for the Unity engine, written from the game's callers, not from
// Unity's code; it is not the engine. This file: UnityEngine.Events, UnityEngine.UI, UnityEngine.SceneManagement, and the namespaces
// UnityEngine.XR and UnityEngine.AI that src only names in `using`.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		[SerializeField] List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic
	{
		public enum Type { Simple, Filled }
		public Sprite sprite;
		public Type type;
		public float fillAmount = 1;
		public void SetNativeSize() { }
	}
	public class Button : MonoBehaviour
	{
		[Serializable] public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
	public class Toggle : MonoBehaviour { public bool isOn = true; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { public static void LoadScene(string sceneName) => Host.LoadScene(sceneName); }
}

namespace UnityEngine.XR { internal class Namespace { } }
namespace UnityEngine.AI { internal class Namespace { } }
