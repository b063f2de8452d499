// Stand-in for the game's audio library (DarkTonic.MasterAudio): it plays nothing, but keeps the sounds asked
// for and each bus's volume and fades, for the example and the tests to read. With no clock, a fade ends at
// once.
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static List<string> PlayedSounds = new List<string>();
        public static Dictionary<string, float> BusVolumes = new Dictionary<string, float>();
        public static List<(string bus, float volume, float time)> Fades = new List<(string bus, float volume, float time)>();

        public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f,
            string variationName = null, double? timeToSchedulePlay = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        {
            PlayedSounds.Add(sType);
        }

        public static void FadeBusToVolume(string busName, float newVolume, float fadeTime, bool willStopAfterFade, bool willResetVolumeAfterFade)
        {
            Fades.Add((busName, newVolume, fadeTime));
            if (!willResetVolumeAfterFade) BusVolumes[busName] = newVolume;
        }
    }
}
