// Stand-in for the Spine runtime (Spine, Spine.Unity): the animation state the scripts drive, with
// tracks of named animations. The skeleton data is missing art: every animation lasts one fixed time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        /// <summary>How long every animation lasts, the skeleton data being missing.</summary>
        public const float Length = 1f;
        public string name;
        public float duration;
        public float Duration { get { return duration; } }
        public Animation(string name, float duration) { this.name = name; this.duration = duration; }
    }

    public class TrackEntry
    {
        public Animation Animation;
        public float AttachmentThreshold, MixDuration;
    }

    public class AnimationState
    {
        internal readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return tracks[trackIndex] = new TrackEntry { Animation = new Animation(animationName, Animation.Length) };
        }

        public TrackEntry AddEmptyAnimation(int trackIndex, float mixDuration, float delay)
        {
            return tracks[trackIndex] = new TrackEntry { Animation = new Animation("<empty>", 0f), MixDuration = mixDuration };
        }

        public TrackEntry GetCurrent(int trackIndex) { return tracks.TryGetValue(trackIndex, out var t) ? t : null; }

        public void ClearTracks() { tracks.Clear(); }
    }

    public class Skeleton
    {
        public bool flipX;
        public bool FlipX { get { return flipX; } set { flipX = value; } }
    }
}

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
        public SpineAnimation(string startsWith = "", string dataField = "", bool includeInDropdown = true, bool fallbackToTextField = false) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineEvent : Attribute
    {
        public SpineEvent(string startsWith = "", string dataField = "", bool includeInDropdown = true) { }
    }

    /// <summary>Brings its MeshRenderer, as Unity's RequireComponent would.</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        [NonSerialized] public Spine.AnimationState state = new Spine.AnimationState();
        [NonSerialized] public Skeleton skeleton = new Skeleton();
        public Spine.AnimationState AnimationState { get { return state; } }
        public Skeleton Skeleton { get { return skeleton; } }

        /// <summary>Track 0's animation; it keeps its name after a non-looping animation has played.</summary>
        public string AnimationName { get { return state.GetCurrent(0)?.Animation.name; } }

        public void ClearState() { state.ClearTracks(); }

        internal override void Attached() { if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>(); }
    }
}
