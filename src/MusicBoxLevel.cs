/*
 * While the player is inside this trigger, a left click or Space replays an audio clip if it is
 * not already playing. Each replay uses up one of a limited count, unless the box is flagged as
 * unlimited.
 */
using UnityEngine;

public class MusicBoxLevel : MonoBehaviour
{
    public AudioSource audioSource;
    public int numberOfReplays = 100;
    public bool isInifinitelyUsable;

    bool isActive = false;

    void Start()
    {
        // An unlimited box with a count of zero or less would never pass the > 0 check in Update,
        // so its count is reset to 100.
        if (isInifinitelyUsable && numberOfReplays <= 0)
        {
            numberOfReplays = 100;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
        {
            if (isActive && !audioSource.isPlaying && numberOfReplays > 0)
            {
                audioSource.Play();
                if (!isInifinitelyUsable)
                {
                    // Unlimited boxes never use up their count.
                    numberOfReplays--;
                }
            }
        }
    }

    // Called when colliding.
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            isActive = true;
        }
    }

    // Called when no longer colliding.
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            isActive = false;
        }
    }
}
