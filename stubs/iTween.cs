// Stand-in for the iTween tweening library (outside code, not available here): Hash, MoveTo along a
// path with easing, Pause and Resume, driven by a component's Update like the real one.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInOutSine, spring }

	// Every live tween, so Pause/Resume/MoveTo can find the ones on a given object.
	static List<iTween> tweens = new List<iTween>();

	GameObject target;
	Vector3[] path;
	float time = 1f;
	float elapsed;
	/// <summary>
	/// The default ease here is linear, while iTween's own default is easeOutExpo.
	/// </summary>
	EaseType easeType = EaseType.linear;
	string onComplete;
	GameObject onCompleteTarget;
	bool paused;
	bool done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		if (args == null)
			return table;
		if (args.Length % 2 != 0)
			Debug.LogError("iTween.Hash: odd number of arguments, the last one is ignored");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == null)
			{
				Debug.LogError("iTween.Hash: null key at " + i);
				continue;
			}
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		if (target == null)
		{
			Debug.LogError("iTween.MoveTo: no target");
			return;
		}
		if (args == null)
			args = new Hashtable();

		Vector3[] path = args["path"] as Vector3[];
		if (path == null || path.Length == 0)
		{
			Debug.LogError("iTween.MoveTo: no path given for " + target.name);
			return;
		}

		foreach (iTween old in TweensOn(target))
		{
			old.done = true;
			tweens.Remove(old);
			Destroy(old);
		}

		iTween tween = target.AddComponent<iTween>();
		tween.target = target;
		// The path is walked as straight segments (see PointAt), whereas iTween's MoveTo follows a
		// curved spline through the points.
		tween.path = (Vector3[])path.Clone();
		if (args["time"] != null)
			tween.time = System.Convert.ToSingle(args["time"]);
		object ease = args["easeType"];
		if (ease is EaseType)
			tween.easeType = (EaseType)ease;
		else if (ease is string)
		{
			try
			{
				tween.easeType = (EaseType)System.Enum.Parse(typeof(EaseType), (string)ease, true);
			}
			catch (System.ArgumentException)
			{
				Debug.LogWarning("iTween.MoveTo: unknown easeType " + ease + ", using linear");
			}
		}
		tween.onComplete = args["onComplete"] as string;
		tween.onCompleteTarget = args["onCompleteTarget"] as GameObject;
		if (tween.onCompleteTarget == null)
			tween.onCompleteTarget = target;

		tweens.Add(tween);
		target.transform.position = tween.path[0];
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween t in TweensOn(target))
			t.paused = true;
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween t in TweensOn(target))
			t.paused = false;
	}

	static List<iTween> TweensOn(GameObject target)
	{
		tweens.RemoveAll(t => t == null);
		List<iTween> found = new List<iTween>();
		if (target == null)
			return found;
		foreach (iTween t in tweens)
		{
			if (t.target == target)
				found.Add(t);
		}
		return found;
	}

	void Update()
	{
		if (done || target == null || path == null)
			return;
		if (!paused)
			elapsed += Time.deltaTime;

		if (elapsed >= time)
		{
			done = true;
			tweens.Remove(this);
			target.transform.position = path[path.Length - 1];
			if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
				onCompleteTarget.SendMessage(onComplete);
			Destroy(this);
			return;
		}

		float t = time > 0f ? elapsed / time : 1f;
		target.transform.position = PointAt(Ease(easeType, t));
	}

	// Point at the given fraction of the polyline's length; outside 0..1 it carries on along the
	// first or last segment, so a spring's overshoot still shows.
	Vector3 PointAt(float fraction)
	{
		if (path.Length == 1)
			return path[0];

		float total = 0f;
		for (int i = 1; i < path.Length; i++)
			total += Vector3.Distance(path[i - 1], path[i]);
		if (total <= 0f)
			return path[0];

		float dist = fraction * total;
		for (int i = 1; i < path.Length; i++)
		{
			float seg = Vector3.Distance(path[i - 1], path[i]);
			bool last = i == path.Length - 1;
			if (dist <= seg || last)
			{
				if (seg <= 0f)
					return path[i];
				return Vector3.LerpUnclamped(path[i - 1], path[i], dist / seg);
			}
			dist -= seg;
		}
		return path[path.Length - 1];
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInQuad:
				return t * t;
			case EaseType.easeOutQuad:
				return t * (2f - t);
			case EaseType.easeInOutQuad:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeInOutSine:
				return (float)(0.5 - 0.5 * System.Math.Cos(System.Math.PI * t));
			case EaseType.spring:
				// Damped wobble: 0 at the start, exactly 1 at the end, overshooting on the way.
				return (float)(1.0 - System.Math.Cos(2.5 * System.Math.PI * t) * System.Math.Exp(-5.0 * t));
			default:
				return t;
		}
	}
}
