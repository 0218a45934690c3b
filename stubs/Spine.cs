// Stand-in for the Spine runtime's SkeletonAnimation (Spine.Unity), a renderer part that is not
// rebuilt: it records the animation set on each track.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public bool AtSetupPose { get; private set; }
        public void SetToSetupPose() { AtSetupPose = true; }
    }

    public class AnimationState
    {
        public readonly Dictionary<int, string> Tracks = new Dictionary<int, string>();
        public void ClearTracks() { Tracks.Clear(); }
        public void SetAnimation(int trackIndex, string animationName, bool loop) { Tracks[trackIndex] = animationName; }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Skeleton skeleton = new Skeleton();
        public AnimationState state = new AnimationState();
    }
}
