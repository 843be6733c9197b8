// Small working replacement for the iTween tweening library (no registry serves it): each call adds
// a tween component to the target, updated every frame, that removes itself when done.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack }
	public enum LoopType { none, pingPong }

	Hashtable args;
	string kind;
	float time, delay, elapsed;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>To "x", "y" and "z", of the local position when "islocal" is true.</summary>
	public static void MoveTo (GameObject target, Hashtable args)
	{
		Vector3 p = true.Equals(args["islocal"]) ? target.transform.localPosition : target.transform.position;
		Add(target, "move", args, p, new Vector3(Number(args, "x", p.x), Number(args, "y", p.y), Number(args, "z", p.z)));
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Add(target, "scale", args, target.transform.localScale, (Vector3) args["scale"]);
	}

	/// <summary>Sends each value from "from" to "to" by name to "onupdatetarget", as its "onupdate".</summary>
	public static void ValueTo (GameObject target, Hashtable args)
	{
		Add(target, "value", args, new Vector3(Number(args, "from", 0), 0), new Vector3(Number(args, "to", 0), 0));
	}

	/// <summary>Random offsets within "amount" until the time is up, then back at the start.</summary>
	public static void ShakePosition (GameObject target, Hashtable args)
	{
		Add(target, "shake", args, target.transform.position, (Vector3) args["amount"]);
	}

	static float Number (Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
	}

	static void Add (GameObject target, string kind, Hashtable args, Vector3 from, Vector3 to)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.from = from;
		t.to = to;
		t.time = Number(args, "time", 1);
		t.delay = Number(args, "delay", 0);
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		float share = time > 0 ? (elapsed - delay) / time : 1;
		bool done = share >= 1 && !LoopType.pingPong.Equals(args["looptype"]);
		share = LoopType.pingPong.Equals(args["looptype"]) ? 1 - System.Math.Abs(share % 2 - 1) : System.Math.Min(share, 1);
		if (EaseType.easeOutBack.Equals(args["easetype"]))
			share = (share - 1) * (share - 1) * (2.70158f * (share - 1) + 1.70158f) + 1;
		Vector3 now = from + (to - from) * share;

		if (kind == "move" && true.Equals(args["islocal"]))
			transform.localPosition = now;
		else if (kind == "move")
			transform.position = now;
		else if (kind == "scale")
			transform.localScale = now;
		else if (kind == "value" && args["onupdatetarget"] is GameObject receiver)
			receiver.SendMessage((string) args["onupdate"], now.x);
		else if (kind == "shake")
			transform.position = done ? from : from + new Vector3(Random.Range(-to.x, to.x), Random.Range(-to.y, to.y), Random.Range(-to.z, to.z));

		if (done)
		{
			Destroy(this);
			if (args["oncompletetarget"] is GameObject completeTarget)
				completeTarget.SendMessage((string) args["oncomplete"]);
		}
	}
}
