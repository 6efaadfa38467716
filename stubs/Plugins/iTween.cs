// Stand-in for iTween, written from its callers only: MoveTo, MoveBy, ScaleTo and RotateTo move the
// world position, local scale or euler angles linearly over "time", then send "oncomplete" to
// "oncompletetarget" (default: the tweened object); pingPong runs back and forth until stopped. A
// tween is a behaviour on its object: it starts on its first frame, where it stops any older tween
// of the same kind on that object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none, pingPong }

	string method;
	Hashtable args;
	float time;
	float elapsed;
	bool pingPong;
	bool paused;
	bool stopped;
	bool begun;
	Vector3 from;
	Vector3 to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "MoveTo", args); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, "MoveTo", Hash("x", position.x, "y", position.y, "z", position.z, "time", time)); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "MoveBy", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "ScaleTo", args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, "ScaleTo", Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "RotateTo", args); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, "RotateTo", Hash("x", rotation.x, "y", rotation.y, "z", rotation.z, "time", time)); }

	public static void Pause(GameObject target, string type) { Hold(target, type, true); }
	public static void Resume(GameObject target, string type) { Hold(target, type, false); }

	static void Hold(GameObject target, string type, bool pause)
	{
		foreach (iTween tween in Tweens(target))
			if (string.Equals(tween.method, type, StringComparison.OrdinalIgnoreCase))
				tween.paused = pause;
	}

	static iTween[] Tweens(GameObject target)
	{
		return target.components.FindAll(c => c is iTween && !c.destroyed).ConvertAll(c => (iTween)c).ToArray();
	}

	/// <summary>
	/// Only time, looptype, x, y, z, oncomplete and oncompletetarget are read from the hash; keys
	/// such as delay, speed, easetype or islocal are ignored here, unlike iTween, which honours
	/// them.
	/// </summary>
	static void Launch(GameObject target, string method, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.method = method;
		tween.args = args;
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.pingPong = args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.pingPong;
	}

	string Kind { get { return method == "MoveBy" ? "MoveTo" : method; } }

	Vector3 Current
	{
		get { return method == "ScaleTo" ? transform.localScale : method == "RotateTo" ? transform.eulerAngles : transform.position; }
		set
		{
			if (method == "ScaleTo")
				transform.localScale = value;
			else if (method == "RotateTo")
				transform.eulerAngles = value;
			else
				transform.position = value;
		}
	}

	float Axis(string key, float start, bool by)
	{
		if (!args.ContainsKey(key))
			return start;
		float value = Convert.ToSingle(args[key]);
		if (by)
			return start + value;
		if (method == "RotateTo")
			return start + (value - start > 180 ? value - start - 360 : value - start < -180 ? value - start + 360 : value - start);
		return value;
	}

	void Start()
	{
		foreach (iTween other in Tweens(gameObject))
			if (other != this && other.Kind == Kind && other.begun && !other.stopped)
			{
				other.stopped = true;
				Destroy(other);
			}
		from = Current;
		bool by = method == "MoveBy";
		to = new Vector3(Axis("x", from.x, by), Axis("y", from.y, by), Axis("z", from.z, by));
		begun = true;
	}

	void Update()
	{
		if (paused || stopped)
			return;
		elapsed += Time.deltaTime;
		// Motion is always linear, whatever easetype says, unlike iTween, whose default ease is
		// easeOutExpo.
		float phase = time <= 0 ? 1 : elapsed / time;
		if (pingPong)
		{
			float cycle = phase % 2;
			Current = Vector3.Lerp(from, to, cycle <= 1 ? cycle : 2 - cycle);
			return;
		}
		if (phase < 1)
		{
			Current = Vector3.Lerp(from, to, phase);
			return;
		}
		Current = to;
		stopped = true;
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			if (target.activeInHierarchy)
				World.Send(target, (string)args["oncomplete"], null);
		}
	}
}
