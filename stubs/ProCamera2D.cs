// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): the 2-D camera with its
// cinematics, shake, transition and trigger-influence extensions. The camera and the cinematics
// keep their targets and whether a cinematic plays; nothing moves, shakes or wipes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum EaseType { EaseOut }

    [Serializable]
    public class CameraTarget
    {
        public Transform TargetTransform;
    }

    [Serializable]
    public class CinematicTarget
    {
        public Transform TargetTransform;
    }

    public class ProCamera2D : MonoBehaviour
    {
        public List<CameraTarget> CameraTargets = new List<CameraTarget>();

        /// <summary>Adds a target to the end of CameraTargets and returns it (only its transform is kept).</summary>
        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1, float targetInfluenceV = 1, float duration = 0, Vector2 targetOffset = default(Vector2))
        {
            var target = new CameraTarget { TargetTransform = targetTransform };
            CameraTargets.Add(target);
            return target;
        }
    }

    /// <summary>Plays a list of targets; here Play and Stop only set IsPlaying (it does not end by itself).</summary>
    public class ProCamera2DCinematics : MonoBehaviour
    {
        public List<CinematicTarget> CinematicTargets = new List<CinematicTarget>();

        public bool IsPlaying { get; private set; }

        /// <summary>Inserts the target at index, or adds it at the end when index is -1 or past the end
        /// (only its transform is kept).</summary>
        public void AddCinematicTarget(Transform targetTransform, float easeInDur = 1, float holdDuration = 1, float zoom = 1, EaseType easeType = EaseType.EaseOut, string sendMessageName = "", string sendMessageParam = "", int index = -1)
        {
            var target = new CinematicTarget { TargetTransform = targetTransform };
            if (index < 0 || index > CinematicTargets.Count) CinematicTargets.Add(target);
            else CinematicTargets.Insert(index, target);
        }

        public void Play() { IsPlaying = true; }
        public void Stop() { IsPlaying = false; }
    }

    /// <summary>Camera shakes; nothing shakes.</summary>
    public class ProCamera2DShake : MonoBehaviour
    {
        public void Shake(int presetIndex) { }
        public void StopShaking() { }
    }

    /// <summary>Screen wipes; nothing is drawn.</summary>
    public class ProCamera2DTransitionsFX : MonoBehaviour
    {
        public Color BackgroundColorEnter = Color.black;
        public float DurationExit = 0.5f;
        public Material _transitionEnterMaterial = new Material();

        public void TransitionEnter() { }
        public void TransitionExit() { }
    }

    public class ProCamera2DTriggerInfluence : MonoBehaviour
    {
        public float ExclusiveInfluencePercentage;
    }
}
