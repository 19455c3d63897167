using UnityEngine;

public class IntroSound : MonoBehaviour
{
    public AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        // Starts the clip one second after the scene begins.
        audioSource.PlayDelayed(1.0f);
    }
}
