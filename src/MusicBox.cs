/*
 * Keeps a particle system running only while an audio source plays, starting or stopping it each
 * frame to match.
 */
using UnityEngine;

public class MusicBox : MonoBehaviour
{
    public AudioSource audioSource;
    public ParticleSystem particles;

    void Update()
    {
        if (audioSource.isPlaying && !particles.isPlaying)
        {
            particles.Play();
        }

        if (!audioSource.isPlaying && particles.isPlaying)
        {
            particles.Stop();
        }
    }
}
