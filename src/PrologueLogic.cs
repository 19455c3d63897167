/*
 * Runs the prologue. A text is shown until Space is pressed, which hides it, reveals an escape
 * hint, starts the music and the message rotator, and starts the narration 4.25 s later. The next
 * scene loads when the narration has started and both audio sources are silent, or on Escape once
 * Space has been pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrologueLogic : MonoBehaviour
{
    public GameObject messageRotator;
    public GameObject text;
    public GameObject escToSkipText;
    public AudioSource prologAudioSource;
    public AudioSource musicAudioSource;
    public string nextScene;

    private bool playPrologue = false;
    private bool showText = true;
    private bool escActive = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Keeps turning the text back on each frame until Space dismisses it and clears showText.
        if (showText && !text.activeInHierarchy)
        {
            text.SetActive(true);
        }

        if (text.activeInHierarchy && Input.GetKeyDown(KeyCode.Space))
        {
            text.SetActive(false);
            showText = false;
            escToSkipText?.SetActive(true);
            musicAudioSource.Play();
            messageRotator.SetActive(true);
            // Invoke finds the method by its name, so this string must match StartAudio.
            Invoke("StartAudio", 4.25f);
            escActive = true;
        }

        // playPrologue is set only once the narration starts, so the silence check cannot fire
        // during the 4.25 s delay.
        if ((playPrologue && !prologAudioSource.isPlaying && !musicAudioSource.isPlaying) || (escActive && Input.GetKeyDown(KeyCode.Escape)))
        {
            SceneManager.LoadScene(nextScene);
        }
    }

    void StartAudio()
    {
        prologAudioSource.Play();
        playPrologue = true;
    }
}
