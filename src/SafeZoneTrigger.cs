/*
 * Plays an audio source the first time the player enters this trigger, and never again afterwards.
 */
using UnityEngine;

public class SafeZoneTrigger : MonoBehaviour
{
    public AudioSource audioSource;

    private bool triggered = false;

    void OnTriggerEnter(Collider other)
    {
        if (!triggered && other.gameObject.CompareTag("Player"))
        {
            triggered = true;
            audioSource.Play();
        }
    }
}
