using DarkTonic.MasterAudio;

namespace RALRARIA
{
    public class ModtheAudio
    {
        public static void FadeBusToVolume(string busName, float newVolume, float fadeTime, bool willStopAfterFade, bool willResetVolumeAfterFade)
        {
            // Hands the fade to the game's MasterAudio, which fades the named bus over fadeTime.
            MasterAudio.FadeBusToVolume(busName, newVolume, fadeTime, willStopAfterFade, willResetVolumeAfterFade);
        }
    }
}
