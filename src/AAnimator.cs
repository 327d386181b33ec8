/*
 * Runs timed animations in game time. Each one sets a target's position, scale or sprite colour by
 * linear interpolation, from its value when the animation was added toward a goal. Add stamps the
 * start with Time.time. Each Update turns elapsed time into progress, snaps to the goal once it is
 * reached, drops the entry and then calls its callback. Entries whose target has been destroyed
 * are dropped without a callback.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves, scales or recolours objects over game time; Game and HowTo add it to their camera.
/// </summary>
public class AAnimator : MonoBehaviour {
	public enum TypeAnim { position, scale, colorSprite }
	public enum MethodAnim { linear }

	class Animation {
		public GameObject target;
		public TypeAnim type;
		public Vector3 from, to;
		public Color fromColor, toColor;
		public float start, seconds;
		public AnimComplete onComplete;
	}

	private List<Animation> animations = new List<Animation>();

	/// <summary>
	/// The start value is read now: localScale for scale, and position for anything else.
	/// </summary>
	public void AddAnimationTo(GameObject target, TypeAnim type, Vector3 to, bool replace = true, float seconds = 1, MethodAnim method = MethodAnim.linear, AnimComplete onComplete = null) {
		Animation a = Add(target, type, replace, seconds, onComplete);
		a.from = type == TypeAnim.scale ? target.transform.localScale : target.transform.position;
		a.to = to;
	}

	public void AddAnimationTo(GameObject target, TypeAnim type, Color to, bool replace = true, float seconds = 1, MethodAnim method = MethodAnim.linear, AnimComplete onComplete = null) {
		Animation a = Add(target, type, replace, seconds, onComplete);
		// The target needs a SpriteRenderer, both here and in every Update.
		a.fromColor = target.GetComponent<SpriteRenderer>().color;
		a.toColor = to;
	}

	// With replace, an unfinished animation of the same kind on the same object is dropped.
	Animation Add(GameObject target, TypeAnim type, bool replace, float seconds, AnimComplete onComplete) {
		if(replace)
			animations.RemoveAll(a => a.target == target && a.type == type);
		Animation anim = new Animation { target = target, type = type, start = Time.time, seconds = seconds, onComplete = onComplete };
		animations.Add(anim);
		return anim;
	}

	// Update is called once per frame
	void Update () {
		// A copy is walked, because entries are removed and callbacks may add new ones during the
		// loop.
		foreach(Animation a in animations.ToArray()) {
			if(a.target == null) {
				animations.Remove(a);
				continue;
			}
			// Progress as a fraction. An animation added at time 2 with seconds 0.5 has t 0.5 at
			// time 2.25, and t 1 at 2.5, when it finishes.
			float t = (Time.time - a.start) / a.seconds;
			bool done = t >= 1;
			if(a.type == TypeAnim.position)
				a.target.transform.position = done ? a.to : Vector3.Lerp(a.from, a.to, t);
			else if(a.type == TypeAnim.scale)
				a.target.transform.localScale = done ? a.to : Vector3.Lerp(a.from, a.to, t);
			else
				a.target.GetComponent<SpriteRenderer>().color = done ? a.toColor : Color.Lerp(a.fromColor, a.toColor, t);
			if(done) {
				// The entry is removed before the callback, so a callback that starts a new
				// animation on this object leaves only the new one in the list.
				animations.Remove(a);
				if(a.onComplete != null) a.onComplete();
			}
		}
	}
}
