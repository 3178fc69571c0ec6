// Stand-in for Dark Tonic's Master Audio: an audio device that records what plays and what is paused.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    // One sound that was played: its group, variation and where it plays from.
    public class SoundGroupVariation
    {
        public string GroupName { get; private set; }
        public string VariationName { get; private set; }
        // The transform it plays at or follows; null for 2D sounds and sounds at a position.
        public Transform SourceTransform { get; private set; }
        public Vector3 Position { get; private set; }
        public float Volume { get; private set; }
        public bool IsPlaying { get; private set; }

        internal SoundGroupVariation(string groupName, string variationName, Transform sourceTransform, Vector3 position, float volume)
        {
            GroupName = groupName;
            VariationName = variationName;
            SourceTransform = sourceTransform;
            Position = position;
            Volume = volume;
            IsPlaying = true;
        }

        // Ends the sound (it is not faded here).
        public void FadeOutNow(float fadeTime)
        {
            Stop(false);
        }

        public void Stop(bool stopEndDetection)
        {
            IsPlaying = false;
            MasterAudio.playing.Remove(this);
        }
    }

    public class PlaySoundResult
    {
        public SoundGroupVariation ActingVariation { get; internal set; }
    }

    public static class MasterAudio
    {
        internal static readonly List<SoundGroupVariation> played = new List<SoundGroupVariation>();
        internal static readonly List<SoundGroupVariation> playing = new List<SoundGroupVariation>();
        private static readonly List<string> pausedGroups = new List<string>();

        // Every sound played since the last Clear, in order.
        public static IReadOnlyList<SoundGroupVariation> Played
        {
            get { return played; }
        }

        // The sounds not yet stopped.
        public static IReadOnlyList<SoundGroupVariation> Playing
        {
            get { return playing; }
        }

        // The groups paused by PauseSoundGroup until UnpauseMixer.
        public static IReadOnlyList<string> PausedGroups
        {
            get { return pausedGroups; }
        }

        public static bool MixerPaused { get; private set; }

        /// <summary>
        /// This stub ignores pitch, delaySoundTime and the chaining flags, and records the sound as
        /// playing at once, whereas Master Audio applies the pitch and waits out the delay.
        /// </summary>
        public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        {
            return Play(sType, variationName, null, Vector3.zero, volumePercentage);
        }

        public static PlaySoundResult PlaySound3DAtTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        {
            return Play(sType, variationName, sourceTrans, sourceTrans.position, volumePercentage);
        }

        public static PlaySoundResult PlaySound3DFollowTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        {
            // The position is read only once here, so the recorded sound does not follow the
            // transform as Master Audio's would.
            return Play(sType, variationName, sourceTrans, sourceTrans.position, volumePercentage);
        }

        public static PlaySoundResult PlaySound3DAtVector3(string sType, Vector3 sourcePosition, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        {
            return Play(sType, variationName, null, sourcePosition, volumePercentage);
        }

        // Stops every sound of the group playing at or following the transform.
        public static void StopSoundGroupOfTransform(Transform sourceTrans, string sType)
        {
            foreach (SoundGroupVariation variation in playing.ToArray())
            {
                if (variation.GroupName == sType && variation.SourceTransform == sourceTrans)
                {
                    variation.Stop(false);
                }
            }
        }

        public static void PauseMixer()
        {
            // Only a flag is set here, whereas Master Audio actually pauses the sounds that are
            // playing.
            MixerPaused = true;
        }

        // Unpauses the mixer and every paused group.
        public static void UnpauseMixer()
        {
            MixerPaused = false;
            pausedGroups.Clear();
        }

        public static void PauseSoundGroup(string sType)
        {
            if (!pausedGroups.Contains(sType))
            {
                pausedGroups.Add(sType);
            }
        }

        internal static void Clear()
        {
            played.Clear();
            playing.Clear();
            pausedGroups.Clear();
            MixerPaused = false;
        }

        private static PlaySoundResult Play(string sType, string variationName, Transform sourceTrans, Vector3 position, float volume)
        {
            var variation = new SoundGroupVariation(sType, variationName, sourceTrans, position, volume);
            played.Add(variation);
            playing.Add(variation);
            return new PlaySoundResult { ActingVariation = variation };
        }
    }
}
