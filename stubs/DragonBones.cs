// Stand-in for the DragonBones Unity runtime: an armature that records the clip it plays and the
// display set on each slot. Nothing is drawn; every clip lasts ClipLength seconds.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : Behaviour
    {
        public readonly Animation animation = new Animation();
        public readonly Armature armature = new Armature();
    }

    public class Animation
    {
        public const float ClipLength = 0.5f;
        float endTime;

        public string lastAnimationName { get; private set; }
        public bool isPlaying => lastAnimationName != null && Time.time < endTime;

        // playTimes 0 or less loops.
        public void Play(string animationName, int playTimes)
        {
            lastAnimationName = animationName;
            endTime = playTimes <= 0 ? float.PositiveInfinity : Time.time + playTimes * ClipLength;
        }
    }

    public class Armature
    {
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public Slot GetSlot(string name) => slots.TryGetValue(name, out var slot) ? slot : slots[name] = new Slot { name = name };
    }

    public class Slot
    {
        public string name;
        public string displayName;
    }

    public class UnityFactory
    {
        public static readonly UnityFactory factory = new UnityFactory();

        public void ReplaceSlotDisplay(string dragonBonesName, string armatureName, string slotName, string displayName, Slot slot)
        {
            slot.displayName = displayName;
        }
    }
}
