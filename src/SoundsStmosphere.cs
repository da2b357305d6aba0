using UnityEngine;

/// <summary>Level sound effects: bus door and passengers getting on and off.</summary>
public class SoundsStmosphere : MonoBehaviour
{
    public static SoundsStmosphere Instance;
    public float getOnDistanceOffset = 0.5f;
    public float getOffDistanceOffset = 0.5f;
    public string[] getOnSounds = { "GetOn1", "GetOn2" };
    public string[] getOffSounds = { "GetOff1", "GetOff2" };
    public float soundInterval = 1f;
    float nextTime;
    static System.Random random = new System.Random();

    void Awake()
    {
        Instance = this;
    }

    public void CloseBusDoor()
    {
        MasterAudio.PlaySound("CloseBusDoor");
    }

    public void PlayRandomGetOnSounds()
    {
        PlayRandom(getOnSounds);
    }

    public void PlayRandomGetOffSounds()
    {
        PlayRandom(getOffSounds);
    }

    void PlayRandom(string[] sounds)
    {
        // Passengers ask every frame while in range, so a sound plays at most once per interval.
        if (Time.time < nextTime)
        {
            return;
        }
        nextTime = Time.time + soundInterval;
        MasterAudio.PlaySound(sounds[random.Next(sounds.Length)]);
    }
}
