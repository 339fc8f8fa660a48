// Small working replacement for the HOTween tween library, written from the scripts' calls: it
// moves a Transform's position, localPosition or localScale on the engine's frames, with an ease,
// yoyo loops and a callback once all loops have ended.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween {
	public enum EaseType { Linear, EaseInQuint, EaseOutSine, EaseInOutQuint }
	public enum LoopType { Yoyo }
	public enum CallbackType { OnComplete }

	public class TweenParms {
		internal readonly List<KeyValuePair<string, Vector3>> props = new List<KeyValuePair<string, Vector3>>();
		internal EaseType ease;
		internal int loops = 1;

		public TweenParms Prop(string propertyName, object endValue) {
			// Real HOTween tweens properties of many types; this stub casts every end value to
			// Vector3 and sets only position, localPosition or localScale, any other name going to
			// localScale.
			props.Add(new KeyValuePair<string, Vector3>(propertyName, (Vector3)endValue));
			return this;
		}

		public TweenParms Ease(EaseType easeType) {
			ease = easeType;
			return this;
		}

		// Yoyo is the only loop type used: every second loop runs back to the start.
		public TweenParms Loops(int loops, LoopType loopType) {
			this.loops = loops;
			return this;
		}
	}

	public class Tweener : ABSTweenComponent {
		internal Transform target;
		internal TweenParms parms;
		internal Vector3[] from;
		internal float duration, elapsed;
	}

	public static class HOTween {
		static readonly List<Tweener> tweens = new List<Tweener>();
		static Runner runner;

		public static Tweener To(object target, float duration, TweenParms parms) {
			if (runner == null) {
				tweens.Clear();
				GameObject g = new GameObject("HOTween");
				UnityEngine.Object.DontDestroyOnLoad(g);
				runner = g.AddComponent<Runner>();
			}
			Transform t = (Transform)target;
			var tween = new Tweener { target = t, parms = parms, duration = duration, from = parms.props.Select(p => Get(t, p.Key)).ToArray() };
			tweens.Add(tween);
			return tween;
		}

		static Vector3 Get(Transform t, string property) {
			return property == "position" ? t.position : property == "localPosition" ? t.localPosition : t.localScale;
		}

		static void Set(Transform t, string property, Vector3 value) {
			if (property == "position") t.position = value;
			else if (property == "localPosition") t.localPosition = value;
			else t.localScale = value;
		}

		static float Ease(EaseType ease, float f) {
			switch (ease) {
				case EaseType.EaseInQuint: return f * f * f * f * f;
				case EaseType.EaseOutSine: return (float)Math.Sin(f * Math.PI / 2);
				case EaseType.EaseInOutQuint: return f < 0.5f ? 16 * f * f * f * f * f : 1 - (float)Math.Pow(2 - 2 * f, 5) / 2;
				default: return f;
			}
		}

		internal static void Update() {
			foreach (Tweener t in tweens.ToList()) {
				if (t.target == null) {
					tweens.Remove(t);
					continue;
				}
				float total = t.duration * t.parms.loops;
				t.elapsed = t.elapsed + Time.deltaTime > total - 1e-4f ? total : t.elapsed + Time.deltaTime;
				float f = 1;
				int loop = t.parms.loops - 1;
				if (t.duration > 0) {
					loop = Math.Min((int)(t.elapsed / t.duration), loop);
					f = (t.elapsed - loop * t.duration) / t.duration;
				}
				if (loop % 2 == 1) f = 1 - f;
				f = Ease(t.parms.ease, f);
				for (int i = 0; i < t.from.Length; i++)
					Set(t.target, t.parms.props[i].Key, t.from[i] + (t.parms.props[i].Value - t.from[i]) * f);
				if (t.elapsed < total) continue;
				tweens.Remove(t);
				if (t.onComplete != null) t.onComplete();
			}
		}

		class Runner : MonoBehaviour {
			void Update() { HOTween.Update(); }
		}
	}
}

namespace Holoville.HOTween.Core {
	public abstract class ABSTweenComponent {
		internal TweenDelegate.TweenCallback onComplete;

		/// <summary>
		/// The callback type is ignored, so any callback becomes OnComplete, unlike HOTween, which
		/// has several callback types.
		/// </summary>
		public void ApplyCallback(CallbackType callbackType, TweenDelegate.TweenCallback callback) {
			onComplete = callback;
		}
	}

	public class TweenDelegate {
		public delegate void TweenCallback();
	}
}
