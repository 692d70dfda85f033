// Stand-in for the system's master volume and mute: a playback device keeping the values set.
internal partial class Module1
{
    private static int masterVolume = 100;
    private static bool masterMute;

    internal static int GetMasterVolume() => masterVolume;

    internal static void SetMasterVolume(int value) => masterVolume = value;

    internal static bool GetMasterMute() => masterMute;

    internal static void SetMasterMute(bool value) => masterMute = value;
}
