/*
 * Holds the game's audio clips as public fields; BrutalidadArtificial plays audioClips[0] as the
 * hit sound.
 */
using UnityEngine;

[System.Serializable]
public class AudioList : MonoBehaviour
{
    public AudioClip fightingClip;
    public AudioClip selectClip;
    public AudioClip curtainClip;
    public AudioClip[] audioClips;
    public AudioClip[] maduroClips;
    public AudioClip[] uribeClips;
    public virtual void  Main (){}
}
