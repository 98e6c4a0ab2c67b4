// Stand-in for HOTween, which isn't served here: linear tweens of a target's Vector3 properties,
// driven by the stand-in engine's frames through a hidden object's Update.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// Ease types.
	/// </summary>
	public enum EaseType
	{
		Linear
	}

	/// <summary>
	/// Starts and kills tweens.
	/// </summary>
	public static class HOTween
	{
		internal static readonly List<Tweener> _Tweens = new List<Tweener>();
		private static GameObject _Driver;

		/// <summary>
		/// Tweens the target's named properties from their values now to the given ones.
		/// </summary>
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			if (_Driver == null)
			{
				_Driver = new GameObject("HOTween");
				_Driver.AddComponent<TweenDriver>();
			}
			Tweener tweener = new Tweener(target, duration, parms);
			_Tweens.Add(tweener);
			return tweener;
		}

		/// <summary>
		/// Kills every tween.
		/// </summary>
		public static void Kill()
		{
			_Tweens.ForEach(t => t.Kill());
		}
	}

	/// <summary>
	/// The properties to tween, and what to call at the end.
	/// </summary>
	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, Vector3>> _Props = new List<KeyValuePair<string, Vector3>>();
		internal Action _OnComplete;

		public TweenParms Prop(string propName, Vector3 endValue)
		{
			_Props.Add(new KeyValuePair<string, Vector3>(propName, endValue));
			return this;
		}

		public TweenParms OnComplete(Action function)
		{
			_OnComplete = function;
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			return this;
		}
	}

	/// <summary>
	/// One running tween.
	/// </summary>
	public class Tweener
	{
		private readonly object _Target;
		private readonly float _Duration;
		private readonly TweenParms _Parms;
		private readonly List<KeyValuePair<PropertyInfo, Vector3>> _Starts = new List<KeyValuePair<PropertyInfo, Vector3>>();
		private float _Elapsed;
		private bool _Killed;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			_Target = target;
			_Duration = duration;
			_Parms = parms;
			foreach (KeyValuePair<string, Vector3> prop in parms._Props)
			{
				PropertyInfo property = target.GetType().GetProperty(prop.Key);
				_Starts.Add(new KeyValuePair<PropertyInfo, Vector3>(property, (Vector3)property.GetValue(target)));
			}
		}

		public void Kill()
		{
			_Killed = true;
		}

		/// <summary>
		/// Moves the tween on; returns false once it is over, its OnComplete called at its end.
		/// </summary>
		internal bool _Step(float deltaTime)
		{
			if (_Killed || (_Target is UnityEngine.Object target && target == null))
			{
				return false;
			}
			_Elapsed += deltaTime;
			float t = Math.Min(1, _Elapsed / _Duration);
			for (int i = 0; i < _Starts.Count; i++)
			{
				Vector3 start = _Starts[i].Value;
				_Starts[i].Key.SetValue(_Target, start + (_Parms._Props[i].Value - start) * t);
			}
			if (t < 1)
			{
				return true;
			}
			_Killed = true;
			_Parms._OnComplete?.Invoke();
			return false;
		}
	}

	/// <summary>
	/// The hidden object's behaviour that moves the tweens on each frame.
	/// </summary>
	internal class TweenDriver : MonoBehaviour
	{
		private void Update()
		{
			foreach (Tweener tweener in HOTween._Tweens.ToArray())
			{
				if (!tweener._Step(Time.deltaTime))
				{
					HOTween._Tweens.Remove(tweener);
				}
			}
		}
	}
}
