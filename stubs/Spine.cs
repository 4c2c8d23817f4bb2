// Stand-in for the Spine runtime (spine-csharp and spine-unity): skeleton animations that record
// what the scripts ask for. SetAnimation keeps the animation name per track, FindSlot makes a slot
// for each name and keeps its colour and attachment. Nothing is animated or drawn, and no animation
// event is raised; the host can read the records.
using System.Collections.Generic;
using UnityEngine;
using Spine;

/// <summary>A skeleton on a GameObject. Each component makes its own Skeleton on first use, so a
/// copy made by Instantiate does not share the original's.</summary>
public class SkeletonRenderer : MonoBehaviour
{
    Skeleton current;

    public Skeleton skeleton
    {
        get
        {
            if (current == null || !ReferenceEquals(current.owner, this)) current = new Skeleton(this);
            return current;
        }
    }
}

/// <summary>A skeleton with an AnimationState, made on first use for each component.</summary>
public class SkeletonAnimation : SkeletonRenderer
{
    AnimationState currentState;

    public AnimationState state
    {
        get
        {
            if (currentState == null || !ReferenceEquals(currentState.owner, this)) currentState = new AnimationState(this);
            return currentState;
        }
    }
}

namespace Spine
{
    public class EventData
    {
        public string name;
    }

    public class Event
    {
        public EventData Data;
    }

    /// <summary>What SetAnimation started on a track.</summary>
    public class TrackEntry
    {
        public string animationName;
    }

    public class AnimationState
    {
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

        internal readonly object owner;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(object owner) { this.owner = owner; }

        public event EventDelegate Event;

        /// <summary>Records the animation as the one on that track and returns its entry.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { animationName = animationName };
            tracks[trackIndex] = entry;
            return entry;
        }
    }

    /// <summary>A slot's colour (alpha is one value, reached as A or a) and the name of its attachment.</summary>
    public class Slot
    {
        public Slot(string name) { this.name = name; }

        public string name;
        public float r = 1, g = 1, b = 1, a = 1;
        public string attachmentName;

        public float A { get { return a; } set { a = value; } }
    }

    public class Skeleton
    {
        internal readonly object owner;
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public Skeleton(object owner) { this.owner = owner; }

        /// <summary>The slot with this name, made on the first request; the same slot afterwards.</summary>
        public Slot FindSlot(string slotName)
        {
            Slot slot;
            if (!slots.TryGetValue(slotName, out slot)) { slot = new Slot(slotName); slots[slotName] = slot; }
            return slot;
        }

        /// <summary>Records the attachment name on the slot.</summary>
        public void SetAttachment(string slotName, string attachmentName)
        {
            FindSlot(slotName).attachmentName = attachmentName;
        }
    }

    public static class SkeletonExtensions
    {
        public static void SetColor(this Slot slot, Color color)
        {
            slot.r = color.r;
            slot.g = color.g;
            slot.b = color.b;
            slot.a = color.a;
        }
    }
}
