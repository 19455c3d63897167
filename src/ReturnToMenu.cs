/*
 * On Escape it stores the current scene as the place to return to, fades out if a fade component
 * exists, then loads the menu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnToMenu : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            StartCoroutine(SwitchScene());
        }
    }

    IEnumerator SwitchScene()
    {
        // Stored before leaving, so the menu's Continue button loads this scene again.
        PersistentState.THIS.sceneToReturnTo = SceneManager.GetActiveScene().name;

        var levelFadeComponent = FindObjectOfType<LevelFadeInOut>();
        if (levelFadeComponent != null)
        {
            levelFadeComponent.FadeOut();
            yield return new WaitForSeconds(levelFadeComponent.duration);
        }

        SceneManager.LoadScene("Menu");
    }
}
