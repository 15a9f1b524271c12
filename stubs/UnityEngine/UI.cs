// Stand-in for the Unity engine's UI and scene loading (UnityEngine.UI, UnityEngine.SceneManagement), not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = new Color(1, 1, 1, 1);
		private float from = 1, to = 1, start, duration;
		private bool unscaled;

		/// <summary>
		/// Host-only: the colour's alpha times the cross-fade's, now.
		/// </summary>
		public float alpha {
			get { return color.a * Faded(); }
		}

		private float Faded() {
			float elapsed = (unscaled ? Player.unscaledTime : Player.time) - start;
			return duration <= 0 || elapsed >= duration ? to : from + (to - from) * elapsed / duration;
		}

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) {
			from = Faded();
			to = alpha;
			this.duration = duration;
			unscaled = ignoreTimeScale;
			start = unscaled ? Player.unscaledTime : Player.time;
		}
	}

	public class Text : Graphic {
		public string text;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class RectTransform : Component {
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

		/// <summary>
		/// Host-only: the builder that makes what the named scene holds.
		/// </summary>
		public static void Register(string name, Action builder) {
			builders[name] = builder;
		}

		/// <summary>
		/// Loads at the end of the frame.
		/// </summary>
		public static void LoadScene(string name) {
			Player.pending = name;
		}
	}
}
