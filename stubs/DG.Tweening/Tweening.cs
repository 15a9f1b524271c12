// Stand-in for DOTween (DG.Tweening), not the real library: a small working replacement that moves and scales transforms on scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening {

	/// <summary>
	/// Each shortcut hands a getter, setter and end value to the runner, which steps the tween
	/// every frame until it completes or its transform is gone.
	/// </summary>
	public enum Ease { Linear, OutBack }

	public enum LoopType { Yoyo }

	public delegate void TweenCallback();

	public class Tweener {
		internal Transform target;
		internal Func<Vector3> getter;
		internal Action<Vector3> setter;
		internal Vector3 start, end;
		internal float duration, elapsed = -1;
		/// <summary>
		/// An unset ease stays Linear here, unlike DOTween, whose default is OutQuad.
		/// </summary>
		private Ease ease;
		private int loops = 1;
		private TweenCallback onComplete;

		public Tweener SetEase(Ease ease) {
			this.ease = ease;
			return this;
		}

		/// <summary>
		/// The loop type is ignored, and -1 completes on the first update here, where DOTween loops
		/// forever.
		/// </summary>
		public Tweener SetLoops(int loops, LoopType loopType) {
			this.loops = loops;
			return this;
		}

		public Tweener OnComplete(TweenCallback action) {
			onComplete = action;
			return this;
		}

		/// <summary>
		/// The start value is read on the first update; yoyo loops run back on every second loop.
		/// Returns false once complete.
		/// </summary>
		internal bool Update(float deltaTime) {
			if (elapsed < 0) {
				start = getter();
				elapsed = 0;
			} else {
				elapsed += deltaTime;
			}
			int loop = duration <= 0 ? loops : (int) Math.Min(elapsed / duration, loops);
			float p = loop >= loops ? (loops % 2 == 0 ? 0 : 1) : elapsed / duration - loop;
			if (loop < loops && loop % 2 == 1) p = 1 - p;
			if (ease == Ease.OutBack) {
				const float c1 = 1.70158f;
				p = 1 + (c1 + 1) * (float) Math.Pow(p - 1, 3) + c1 * (float) Math.Pow(p - 1, 2);
			}
			setter(start + (end - start) * p);
			if (loop < loops) return true;
			onComplete?.Invoke();
			return false;
		}
	}

	/// <summary>
	/// Updates every tween once a frame from a hidden kept object; a tween whose transform was
	/// destroyed ends without completing.
	/// </summary>
	internal class TweenRunner : MonoBehaviour {
		private static TweenRunner runner;
		private readonly List<Tweener> tweens = new List<Tweener>();

		internal static Tweener Add(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration) {
			if (runner == null) {
				var holder = new GameObject("[DOTween]");
				DontDestroyOnLoad(holder);
				runner = holder.AddComponent<TweenRunner>();
			}
			var tween = new Tweener { target = target, getter = getter, setter = setter, end = end, duration = duration };
			runner.tweens.Add(tween);
			return tween;
		}

		private void Update() {
			foreach (Tweener tween in tweens.ToList()) {
				if (tween.target == null || !tween.Update(Time.deltaTime)) tweens.Remove(tween);
			}
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOMoveX(this Transform target, float endValue, float duration) {
			return TweenRunner.Add(target, () => target.position, v => target.position = new Vector3(v.x, target.position.y, target.position.z), new Vector3(endValue, 0, 0), duration);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration) {
			return TweenRunner.Add(target, () => target.position, v => target.position = new Vector3(target.position.x, v.y, target.position.z), new Vector3(0, endValue, 0), duration);
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) {
			return TweenRunner.Add(target, () => target.position, v => target.position = v, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration) {
			return TweenRunner.Add(target, () => target.localScale, v => target.localScale = v, Vector3.one * endValue, duration);
		}
	}
}
