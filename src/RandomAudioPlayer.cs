/*
 * Plays a randomly chosen clip from clips whenever PlayRandomAudio is called and a random 5 to 10
 * second gap has passed since the last play.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomAudioPlayer : MonoBehaviour
{
    public AudioClip[] clips;
    private AudioSource source;
    private float lastTime;
    private int clipCounter;
    private float randomTime;

    public virtual void Awake()
    {
        source = GetComponent<AudioSource>();
        // clips must contain at least one entry, or this throws.
        source.clip = clips[0];
        clipCounter = 0;
        randomTime = UnityEngine.Random.Range(5f, 10f);
    }

    public virtual void Start()
    {
        print("Random Audio Started");
    }

    public virtual void PlayRandomAudio()
    {
        // lastTime starts at 0, so the first play can happen only after randomTime seconds of the
        // level.
        if (Time.timeSinceLevelLoad - lastTime <= randomTime)
            return;
        lastTime = Time.timeSinceLevelLoad;
        // The float draw is truncated, for example 7.8 becomes index 7.
        clipCounter = (int)UnityEngine.Random.Range(0f, 10f);
        source.clip = clips[clipCounter];
        source.Play();
        randomTime = UnityEngine.Random.Range(5f, 10f);
    }

    public virtual void Main()
    {
    }
}
