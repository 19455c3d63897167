/*
 * Raises an audio source's volume from silence along a curve over a set duration, then holds it at
 * full volume once that time has passed.
 */
using UnityEngine;

public class AudioSourceFadeIn : MonoBehaviour
{
    public AudioSource audioSource;
    public AnimationCurve volumeCurve;
    public float duration = 3.0f;

    float time;
    bool isFading = true;

    void Start()
    {
        audioSource.volume = 0.0f;
        isFading = true;
    }

    void Update()
    {
        // This check runs before the fade step, so the frame after time passes duration sets
        // exactly 1 whatever value the curve ends on.
        if (time > duration)
        {
            audioSource.volume = 1.0f;
            isFading = false;
        }

        if (isFading)
        {
            // The curve is sampled on 0..1 progress; e.g. time 1.5 with duration 3 samples it at
            // 0.5.
            audioSource.volume = volumeCurve.Evaluate(time / duration);

            time += Time.deltaTime;
        }
    }
}
