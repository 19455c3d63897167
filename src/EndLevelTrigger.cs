/*
 * When an object tagged Player enters this trigger, fades the screen out if a fade component
 * exists in the scene, then loads the named next scene. In the editor its bounds show as a cyan
 * wire box.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class EndLevelTrigger : MonoBehaviour
{
    public string nextScene = "WrongScene";

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            StartCoroutine(SwitchScene());
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        // The box is drawn at the object's position with its local scale as size.
        Gizmos.DrawWireCube(transform.position, transform.localScale);
    }

    IEnumerator SwitchScene()
    {
        var levelFadeComponent = FindObjectOfType<LevelFadeInOut>();
        if (levelFadeComponent != null)
        {
            levelFadeComponent.FadeOut();
            yield return new WaitForSeconds(levelFadeComponent.duration);
        }

        SceneManager.LoadScene(nextScene);
    }
}
