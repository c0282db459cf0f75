// Working replacement of the iTween tween library, written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, spring, easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic
	}

	/// <summary>
	/// Only loop is offered here, while iTween's LoopType also has none and pingPong.
	/// </summary>
	public enum LoopType { loop }

	enum Kind { Move, Rotate, Scale, Shake, Punch, Fade }

	static readonly List<iTween> live = new List<iTween>();

	Kind kind;
	Hashtable args;
	float delay, duration, elapsed;
	bool begun, paused, stopped;
	Vector3 from, to, applied;
	float alphaFrom, alphaTo;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.Punch); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade); }

	public static void Stop() { Stop(null); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in Live(target)) t.Remove();
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween t in Live(target)) t.paused = true;
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween t in Live(target)) t.paused = false;
	}

	static List<iTween> Live(GameObject target)
	{
		live.RemoveAll(t => t == null);
		return live.FindAll(t => target == null || t.gameObject == target);
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		t.delay = Number("delay", 0f, t.args);
		live.Add(t);
	}

	static float Number(string key, float fallback, Hashtable args)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	bool IsLocal { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

	void Update()
	{
		if (stopped || paused) return;
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			if (delay > 0f) return;
		}
		if (!begun) Begin();
		elapsed += Time.deltaTime;
		if (elapsed < duration)
		{
			Apply(Ease(elapsed / duration));
			return;
		}
		if (Equals(args["looptype"], LoopType.loop) && duration > 0f)
		{
			Apply(kind == Kind.Shake || kind == Kind.Punch ? 1f : 0f);
			elapsed = 0f;
			return;
		}
		Apply(1f);
		Remove();
		string message = args["oncomplete"] as string;
		if (message == null) return;
		GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
		// Any oncompleteparams entry is not passed here, unlike iTween, which sends it as the
		// message argument.
		if (receiver != null) receiver.SendMessage(message);
	}

	// Starting values are taken when the delay ends; a tween of the same kind already running on
	// the object gives way to the new one.
	void Begin()
	{
		begun = true;
		foreach (iTween other in Live(gameObject))
			if (other != this && other.kind == kind && other.begun)
			{
				other.Undo();
				other.Remove();
			}
		switch (kind)
		{
			case Kind.Move:
				from = IsLocal ? transform.localPosition : transform.position;
				to = (Vector3)args["position"];
				break;
			case Kind.Rotate:
				from = IsLocal ? transform.localRotation.eulerAngles : transform.rotation.eulerAngles;
				to = (Vector3)args["rotation"];
				to = from + new Vector3(DeltaAngle(from.x, to.x), DeltaAngle(from.y, to.y), DeltaAngle(from.z, to.z));
				break;
			case Kind.Scale:
				from = transform.localScale;
				to = (Vector3)args["scale"];
				break;
			case Kind.Shake:
			case Kind.Punch:
				to = (Vector3)args["amount"];
				applied = Vector3.zero;
				break;
			case Kind.Fade:
				alphaFrom = Alpha;
				alphaTo = Number("alpha", 0f, args);
				break;
		}
		if (args.Contains("time")) duration = Number("time", 0f, args);
		else if (args.Contains("speed"))
		{
			float distance = Vector3.Distance(from, to);
			duration = distance > 0f ? distance / Number("speed", 0f, args) : 0f;
		}
		else duration = 1f;
	}

	void Apply(float e)
	{
		Vector3 v = from + (to - from) * e;
		switch (kind)
		{
			case Kind.Move:
				if (IsLocal) transform.localPosition = v; else transform.position = v;
				break;
			case Kind.Rotate:
				if (IsLocal) transform.localRotation = Quaternion.Euler(v); else transform.rotation = Quaternion.Euler(v);
				break;
			case Kind.Scale:
				transform.localScale = v;
				break;
			case Kind.Shake:
				Offset(e >= 1f ? Vector3.zero : new Vector3(
					to.x * UnityEngine.Random.Range(-1f, 1f), to.y * UnityEngine.Random.Range(-1f, 1f), to.z * UnityEngine.Random.Range(-1f, 1f)) * (1f - e));
				break;
			case Kind.Punch:
				Offset(to * (MathF.Sin(e * MathF.PI * 3f) * (1f - e)));
				break;
			case Kind.Fade:
				Alpha = alphaFrom + (alphaTo - alphaFrom) * e;
				break;
		}
	}

	// Shake and punch add an offset to the local position or scale, taken back off at the end,
	// so they end where they started even if something else moved the object meanwhile.
	void Offset(Vector3 offset)
	{
		if (kind == Kind.Shake) transform.localPosition = transform.localPosition - applied + offset;
		else transform.localScale = transform.localScale - applied + offset;
		applied = offset;
	}

	void Undo()
	{
		if (kind == Kind.Shake || kind == Kind.Punch) Offset(Vector3.zero);
	}

	void Remove()
	{
		stopped = true;
		live.Remove(this);
		Destroy(this);
	}

	/// <summary>
	/// Only this object's own GUITexture, GUIText or renderer is read and faded here, while iTween
	/// also fades the children unless includechildren is false.
	/// </summary>
	float Alpha
	{
		get
		{
			if (guiTexture != null) return guiTexture.color.a;
			if (guiText != null) return guiText.color.a;
			if (renderer != null) return renderer.material.color.a;
			return 1f;
		}
		set
		{
			if (guiTexture != null) { Color c = guiTexture.color; c.a = value; guiTexture.color = c; }
			else if (guiText != null) { Color c = guiText.color; c.a = value; guiText.color = c; }
			else if (renderer != null) { Color c = renderer.material.color; c.a = value; renderer.material.color = c; }
		}
	}

	static float DeltaAngle(float a, float b)
	{
		float d = (b - a) % 360f;
		return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
	}

	float Ease(float t)
	{
		// With no easetype given, the tween runs linear in this stub, whereas iTween's default
		// ease is easeOutExpo.
		EaseType ease = args["easetype"] is EaseType ? (EaseType)args["easetype"] : EaseType.linear;
		switch (ease)
		{
			case EaseType.easeInOutSine:
				return -0.5f * (MathF.Cos(MathF.PI * t) - 1f);
			case EaseType.easeInBack:
				return t * t * (2.70158f * t - 1.70158f);
			case EaseType.easeOutElastic:
				return 1f + MathF.Pow(2f, -10f * t) * MathF.Sin((t - 0.075f) * 2f * MathF.PI / 0.3f);
			// Every other ease type runs linear here, spring and the bounce curves included, while
			// iTween gives each listed type its own curve.
			default:
				return t;
		}
	}
}
