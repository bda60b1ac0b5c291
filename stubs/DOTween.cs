// Stand-in for the DOTween tween library (namespace DG.Tweening): only the shortcuts the scripts call,
// with linear easing. Tweens advance in Host's frames over scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum RotateMode
	{
		FastBeyond360
	}

	public class Tweener
	{
		internal Component target;
		internal Func<Vector3> get;
		internal Action<Vector3> set;
		internal Vector3 start, end, shake;
		internal float duration, elapsed;
		bool _begun, _relative;

		// Starts from the given value and goes to the current one.
		public Tweener From()
		{
			Begin();
			(start, end) = (end, start);
			set(start);
			return this;
		}

		public Tweener SetRelative()
		{
			_relative = true;
			return this;
		}

		void Begin()
		{
			if (_begun)
				return;
			_begun = true;
			start = get();
			if (_relative)
				end += start;
		}

		internal bool Step(float deltaTime)
		{
			Begin();
			elapsed += deltaTime;
			float k = Math.Min(1f, elapsed / duration);
			var offset = new Vector3(UnityEngine.Random.Range(-shake.x, shake.x), UnityEngine.Random.Range(-shake.y, shake.y), UnityEngine.Random.Range(-shake.z, shake.z));
			set(start + (end - start) * k + offset * (1f - k));
			return k >= 1f;
		}
	}

	public static class ShortcutExtensions
	{
		internal static readonly List<Tweener> tweens = new List<Tweener>();

		static Tweener Add(Component target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
		{
			var tween = new Tweener { target = target, get = get, set = set, end = end, duration = duration };
			tweens.Add(tween);
			return tween;
		}

		public static Tweener DOLocalMoveX(this Transform t, float x, float duration) =>
			Add(t, () => new Vector3(t.localPosition.x, 0f, 0f), v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(x, 0f, 0f), duration);

		public static Tweener DOLocalMoveY(this Transform t, float y, float duration) =>
			Add(t, () => new Vector3(0f, t.localPosition.y, 0f), v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0f, y, 0f), duration);

		public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration) =>
			Add(t, () => t.localPosition, v => t.localPosition = v, to, duration);

		// Euler angles are tweened as they are, so turns beyond 360 degrees are kept.
		public static Tweener DORotate(this Transform t, Vector3 to, float duration, RotateMode mode) =>
			Add(t, () => t.eulerAngles, v => t.eulerAngles = v, to, duration);

		// Shakes by up to strength, easing out, and ends where it started.
		public static Tweener DOShakePosition(this Camera camera, float duration, Vector3 strength, int vibrato, float randomness)
		{
			var tween = Add(camera, () => camera.transform.position, v => camera.transform.position = v, Vector3.zero, duration).SetRelative();
			tween.shake = strength;
			return tween;
		}

		public static int DOKill(this Component target, bool complete = false) => tweens.RemoveAll(t => t.target == target);

		internal static void Step(float deltaTime) => tweens.RemoveAll(t => !t.target || t.Step(deltaTime));
	}
}
