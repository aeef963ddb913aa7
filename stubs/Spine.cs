// Stand-in for the Spine runtime (not served by any registry): the art is missing, so each
// placeholder animation has only the length and the named events that the host gives it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	public Spine.Skeleton skeleton = new Spine.Skeleton ();
	public Spine.AnimationState state = new Spine.AnimationState ();
	public float timeScale = 1;

	/// <summary>Setting another name starts that animation looping on track 0.</summary>
	public string AnimationName {
		get { return state.Track (0)?.Animation; }
		set {
			if (value != AnimationName) {
				state.SetAnimation (0, value, true);
			}
		}
	}

	void Update ()
	{
		state.Update (Time.deltaTime * timeScale);
	}
}

namespace Spine
{
	public class Skeleton
	{
		public bool FlipX;
	}

	public class Event
	{
		readonly string name;

		internal Event (string name)
		{
			this.name = name;
		}

		public override string ToString ()
		{
			return name;
		}
	}

	public class TrackEntry
	{
		public string Animation { get; internal set; }

		public float Time { get; internal set; }

		public event AnimationState.EventDelegate Event;

		internal void Raise (AnimationState state, int track, string name)
		{
			Event?.Invoke (state, track, new Spine.Event (name));
		}
	}

	public class AnimationState
	{
		public delegate void EventDelegate (AnimationState state, int trackIndex, Event e);

		static readonly Dictionary<string, (float length, (float time, string name)[] events)> animations = new Dictionary<string, (float, (float, string)[])> ();
		readonly Dictionary<int, (TrackEntry entry, bool loop)> tracks = new Dictionary<int, (TrackEntry, bool)> ();

		/// <summary>Host call: a placeholder animation's length and its named events.</summary>
		public static void Define (string animation, float length, params (float time, string name)[] events)
		{
			animations [animation] = (length, events);
		}

		internal TrackEntry Track (int track)
		{
			return tracks.TryGetValue (track, out var t) ? t.entry : null;
		}

		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop)
		{
			var entry = new TrackEntry { Animation = animationName };
			tracks [trackIndex] = (entry, loop);
			return entry;
		}

		/// <summary>Moves each track on and raises the events that it passes.</summary>
		internal void Update (float delta)
		{
			foreach (var pair in new List<KeyValuePair<int, (TrackEntry entry, bool loop)>> (tracks)) {
				TrackEntry entry = pair.Value.entry;
				if (!animations.TryGetValue (entry.Animation, out var animation)) {
					continue;
				}
				float from = entry.Time, to = from + delta;
				entry.Time = to;
				foreach (var e in animation.events) {
					int passes = pair.Value.loop
						? (int)(Math.Floor ((to - e.time) / animation.length) - Math.Floor ((from - e.time) / animation.length))
						: (from < e.time && e.time <= to ? 1 : 0);
					for (int i = 0; i < passes; i++) {
						entry.Raise (this, pair.Key, e.name);
					}
				}
			}
		}
	}
}
