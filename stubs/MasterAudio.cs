// MasterAudio, PersistentAudioSettings — plain stand-in for the Master Audio package (audio is a device here):
// sounds and playlists only go to the log; the mixer and music volumes are kept in PlayerPrefs (default 1).
using UnityEngine;

public static class MasterAudio
{
    static void Log(string s) => Debug.Log("MasterAudio: " + s);
    public static void PlaySound(string sType, float volumePercentage = 1f) => Log("PlaySound " + sType);
    public static void StartPlaylist(string playlistName) => Log("StartPlaylist " + playlistName);
    public static void TriggerRandomPlaylistClip() => Log("TriggerRandomPlaylistClip");
    public static void StopAllPlaylists() => Log("StopAllPlaylists");
    public static void ChangePlaylistByName(string playlistName, bool playFirstClip = true) => Log("ChangePlaylistByName " + playlistName);
}

public static class PersistentAudioSettings
{
    public static float? MixerVolume { get => PlayerPrefs.GetFloat("MixerVolume", 1f); set => PlayerPrefs.SetFloat("MixerVolume", value ?? 1f); }
    public static float? MusicVolume { get => PlayerPrefs.GetFloat("MusicVolume", 1f); set => PlayerPrefs.SetFloat("MusicVolume", value ?? 1f); }
}
