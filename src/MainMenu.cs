/*
 * Handles the menu screen. It unlocks the cursor and mirrors the persisted mouse sensitivity
 * through a slider. Its buttons load the saved scene, the tutorial or the credits, or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Slider sensitivitySlider;

    void Start()
    {
        // Unlocked here because MouseLook locks the cursor during play.
        Cursor.lockState = CursorLockMode.None;

        sensitivitySlider.value = PersistentState.THIS.mouseSensitivity;
    }

    public void SliderChanged(Slider slider)
    {
        PersistentState.THIS.mouseSensitivity = slider.value;
    }

    public void Continue()
    {
        // ReturnToMenu stores this value when Escape is pressed in a level; it defaults to
        // "Tutorial".
        SceneManager.LoadScene(PersistentState.THIS.sceneToReturnTo);
    }

    public void Restart()
    {
        SceneManager.LoadScene("Tutorial");
    }

    public void Credits()
    {
        SceneManager.LoadScene("Credits");
    }

    public void Quit()
    {
        Application.Quit();
    }
}
