using UnityEngine;
using UnityEngine.SceneManagement;

public class EpilogueLogic : MonoBehaviour
{
    public GameObject messageRotator;
    public AudioSource voiceAudioSource;
    public string nextScene;

    private bool playEpilogue = false;

    // Start is called before the first frame update
    void Start()
    {
        // The voice starts after a 0.75 second pause; until then the flag stays false, so a
        // not-yet-playing source does not count as finished.
        Invoke("StartAudio", 0.75f);
    }

    // Update is called once per frame
    void Update()
    {
        // Leaves once the voice clip has been started and then stopped, or at once on Escape.
        if ((playEpilogue && !voiceAudioSource.isPlaying) || Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(nextScene);
        }
    }

    void StartAudio()
    {
        voiceAudioSource.Play();
        playEpilogue = true;
    }
}
