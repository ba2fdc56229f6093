// Stand-in for the Spine runtime (Spine, Spine.Unity, Spine.Unity.Modules): SkeletonAnimation keeps a
// track-0 entry per animation name with a duration, nothing is posed or drawn; the types only the
// game's copy of the runtime (src/Spine) names are empty.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    /// <summary> A named animation; only its length is known here. </summary>
    public class Animation
    {
        public string name;
        /// <summary> Length in seconds. </summary>
        public float duration;
    }

    /// <summary> What plays on one track. </summary>
    public class TrackEntry
    {
        public Animation animation;
        public bool loop;
    }

    /// <summary> The tracks of a skeleton. </summary>
    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        /// <summary> The entry playing on a track, or null. </summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }

        public void ClearTrack(int trackIndex)
        {
            tracks.Remove(trackIndex);
        }

        internal TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            var entry = new TrackEntry { animation = animation, loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }
    }

    /// <summary> The bones' pose; there is none to reset here. </summary>
    public class Skeleton
    {
        public void SetToSetupPose()
        {
        }
    }

    // Named only by the game's copy of the runtime (src/Spine): empty.
    public class ExposedList<T>
    {
    }

    public class Event
    {
    }

    public class AtlasPage
    {
    }

    public class Skin
    {
    }

    public class RegionAttachment
    {
    }

    public class MeshAttachment
    {
    }

    public class BoundingBoxAttachment
    {
    }

    public class PathAttachment
    {
    }

    public class PointAttachment
    {
    }

    public class ClippingAttachment
    {
    }
}

namespace Spine.Unity
{
    /// <summary>
    /// Plays animations by name on track 0. Setting AnimationName starts an entry whose animation
    /// lasts one second; setting the name already playing with the same loop keeps the entry;
    /// an empty name clears the track. A name set in a layout starts playing in Awake.
    /// </summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public bool loop;
        public float timeScale = 1f;
        public Skeleton skeleton = new Skeleton();
        public Spine.AnimationState state = new Spine.AnimationState();

        [SerializeField]
        private string animationName;

        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.animation.name;
            }
            set
            {
                Play(value);
            }
        }

        private void Awake()
        {
            if (!string.IsNullOrEmpty(animationName) && state.GetCurrent(0) == null)
            {
                Play(animationName);
            }
        }

        private void Play(string name)
        {
            animationName = name;
            if (string.IsNullOrEmpty(name))
            {
                state.ClearTrack(0);
                return;
            }
            TrackEntry current = state.GetCurrent(0);
            if (current != null && current.animation.name == name && current.loop == loop)
            {
                return;
            }
            state.SetAnimation(0, new Spine.Animation { name = name, duration = 1f }, loop);
        }
    }

    /// <summary> A bone's transform: it follows the skeleton or overrides it. Nothing moves here. </summary>
    public class SkeletonUtilityBone : MonoBehaviour
    {
        public enum Mode
        {
            Follow,
            Override,
        }

        public Mode mode;
    }

    // Named only by the game's copy of the runtime (src/Spine): empty.
    public class SkeletonDataAsset : ScriptableObject
    {
    }

    public class SkeletonRenderer : MonoBehaviour
    {
    }

    public class MeshGenerator
    {
    }
}

namespace Spine.Unity.Modules
{
    /// <summary> Turns a skeleton into a ragdoll; here it only says so. </summary>
    public class SkeletonRagdoll2D : MonoBehaviour
    {
        public void Apply()
        {
            Console.WriteLine("[Spine] ragdoll applied to " + name);
        }
    }
}
