/*
 * Loads the configured next scene once the message rotator reports it has finished, or at once
 * when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsLogic : MonoBehaviour
{
    public MessageRotator messageRotator;
    public string nextScene;

    void Start()
    {

    }

    void Update()
    {
        if (messageRotator.HasFinished || Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(nextScene);
        }
    }
}
