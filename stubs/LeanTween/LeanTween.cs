// Plain stand-in for the LeanTween library (not the library): a small tween engine written from
// the calls that src makes. Each tween changes its target over game time; the LeanTween behaviour,
// made on first use, advances them once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
	linear,
	easeInQuad,
	easeInCubic,
	easeOutCubic,
	easeInBack,
	easeInExpo,
	easeInElastic,
	easeOutElastic
}

public class LTDescr
{
	public bool destroyOnComplete;

	internal GameObject target;
	internal float time;
	internal Func<Action<float>> begin;
	internal Action<float> onUpdate;
	internal bool cancelled;

	float delay;
	float passed;
	Action<float> apply;
	LeanTweenType ease = LeanTweenType.linear;
	Action onStart;
	Action onComplete;

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setEaseLinear() { return setEase(LeanTweenType.linear); }
	public LTDescr setEaseInCubic() { return setEase(LeanTweenType.easeInCubic); }
	public LTDescr setEaseOutCubic() { return setEase(LeanTweenType.easeOutCubic); }
	public LTDescr setEaseInBack() { return setEase(LeanTweenType.easeInBack); }
	public LTDescr setEaseInExpo() { return setEase(LeanTweenType.easeInExpo); }
	public LTDescr setEaseInElastic() { return setEase(LeanTweenType.easeInElastic); }
	public LTDescr setEaseOutElastic() { return setEase(LeanTweenType.easeOutElastic); }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setOnStart(Action onStart) { this.onStart = onStart; return this; }
	public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

	/// <summary>
	/// The start value is taken once the delay has passed. Returns true when the tween is done.
	/// </summary>
	internal bool Advance(float deltaTime)
	{
		passed += deltaTime;
		if (passed < delay)
			return false;
		if (apply == null)
		{
			apply = begin();
			if (onStart != null)
				onStart();
		}
		float ratio = time <= 0f ? 1f : Math.Min(1f, (passed - delay) / time);
		apply(Ease(ratio));
		return ratio >= 1f;
	}

	internal void Finish()
	{
		if (onComplete != null)
			onComplete();
		if (destroyOnComplete && target)
			UnityEngine.Object.Destroy(target);
	}

	float Ease(float t)
	{
		const float back = 1.70158f;
		double elastic = 2 * Math.PI / 0.3;
		switch (ease)
		{
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeInCubic: return t * t * t;
			case LeanTweenType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
			case LeanTweenType.easeInBack: return t * t * ((back + 1f) * t - back);
			case LeanTweenType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
			case LeanTweenType.easeInElastic:
				return t <= 0f || t >= 1f ? t : (float)(-Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * elastic));
			case LeanTweenType.easeOutElastic:
				return t <= 0f || t >= 1f ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * elastic) + 1);
			default: return t;
		}
	}
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;

	readonly List<LTDescr> tweens = new List<LTDescr>();

	void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (tween.cancelled)
				continue;
			if (tween.target is not null && !tween.target)
				tweens.Remove(tween);
			else if (tween.Advance(Time.deltaTime))
			{
				tweens.Remove(tween);
				tween.Finish();
			}
		}
	}

	/// <summary>
	/// Unlike LeanTween, which keeps a fixed pool of tween slots (400 unless init is given another
	/// size) and logs an error when the pool runs out, this stub's list grows without limit.
	/// </summary>
	static LTDescr Add(GameObject target, float time, Func<Action<float>> begin)
	{
		if (!runner)
			runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
		var tween = new LTDescr { target = target, time = time, begin = begin };
		runner.tweens.Add(tween);
		return tween;
	}

	static Vector3 Lerp(Vector3 from, Vector3 to, float ratio)
	{
		return from + (to - from) * ratio;
	}

	static float Lerp(float from, float to, float ratio)
	{
		return from + (to - from) * ratio;
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, () => { Vector3 from = t.position; return r => t.position = Lerp(from, to, r); });
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, () => { Vector3 from = t.localPosition; return r => t.localPosition = Lerp(from, to, r); });
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, () =>
		{
			float from = t.position.y;
			return r => t.position = new Vector3(t.position.x, Lerp(from, to, r), t.position.z);
		});
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, () =>
		{
			float from = t.localPosition.y;
			return r => t.localPosition = new Vector3(t.localPosition.x, Lerp(from, to, r), t.localPosition.z);
		});
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, () => { Vector3 from = t.localScale; return r => t.localScale = Lerp(from, to, r); });
	}

	/// <summary>Tints the sprite renderers of the object and all its children.</summary>
	public static LTDescr color(GameObject gameObject, Color to, float time)
	{
		var renderers = new List<SpriteRenderer>();
		CollectRenderers(gameObject.transform, renderers);
		return Add(gameObject, time, () =>
		{
			Color[] from = renderers.ConvertAll(s => s.color).ToArray();
			return r =>
			{
				for (int i = 0; i < from.Length; i++)
					renderers[i].color = new Color(Lerp(from[i].r, to.r, r), Lerp(from[i].g, to.g, r),
												   Lerp(from[i].b, to.b, r), Lerp(from[i].a, to.a, r));
			};
		});
	}

	static void CollectRenderers(Transform t, List<SpriteRenderer> found)
	{
		SpriteRenderer sr = t.GetComponent<SpriteRenderer>();
		if (sr != null)
			found.Add(sr);
		for (int i = 0; i < t.childCount; i++)
			CollectRenderers(t.GetChild(i), found);
	}

	/// <summary>Fades the Image on the object.</summary>
	public static LTDescr alpha(RectTransform rectTrans, float to, float time)
	{
		return Fade(rectTrans.GetComponent<Image>(), to, time);
	}

	/// <summary>Fades the Text on the object.</summary>
	public static LTDescr textAlpha(RectTransform rectTransform, float to, float time)
	{
		return Fade(rectTransform.GetComponent<Text>(), to, time);
	}

	static LTDescr Fade(Graphic graphic, float to, float time)
	{
		return Add(graphic.gameObject, time, () =>
		{
			float from = graphic.color.a;
			return r => { Color c = graphic.color; c.a = Lerp(from, to, r); graphic.color = c; };
		});
	}

	/// <summary>Passes each step's value to setOnUpdate.</summary>
	public static LTDescr value(float from, float to, float time)
	{
		LTDescr tween = null;
		tween = Add(null, time, () => r => { if (tween.onUpdate != null) tween.onUpdate(Lerp(from, to, r)); });
		return tween;
	}

	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
	{
		return Add(gameObject, delayTime, () => r => { }).setOnComplete(callback);
	}

	/// <summary>Drops the object's tweens without completing them.</summary>
	public static void cancel(GameObject gameObject)
	{
		if (!runner)
			return;
		foreach (LTDescr tween in runner.tweens.FindAll(t => t.target == gameObject))
		{
			tween.cancelled = true;
			runner.tweens.Remove(tween);
		}
	}
}
