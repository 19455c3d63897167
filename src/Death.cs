/*
 * Plays the player's death. Die, called from outside, picks a tilt direction, plays a sound and
 * disables movement and mouse look. Update then rolls the body around a pivot point along a curve
 * for the set duration and marks it dead. Once the death sound has stopped, Update starts one
 * fade-out coroutine that reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Death : MonoBehaviour
{
    public float duration = 1.5f;
    public float deathRaycastLength = 1.25f;
    public AnimationCurve rotateCurve;
    public Transform pointOfRotation;
    public AudioSource deathAudioSource;
    public PlayerMovement playerMovementComponent;
    public MouseLook mouseLookComponent;

    bool isDying = false;
    float finalAngle = 90.0f;
    float time = 0.0f;
    float lastAngle = 0.0f;
    bool isDead = false;
    bool isTransitioningToNextScene = false;

    public void Die()
    {
        Debug.Log("Oh, I died!");
        isDying = true;

        // A ray cast to the object's left decides the sign: a hit within deathRaycastLength flips
        // the final roll to -90 degrees, otherwise it is +90.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.left), out _, deathRaycastLength))
        {
            finalAngle = -90.0f;
        }
        else
        {
            finalAngle = 90.0f;
        }

        deathAudioSource.Play();
        playerMovementComponent.isEnabled = false;
        mouseLookComponent.isEnabled = false;
    }

    private void DeathComplete()
    {
        isDying = false;
        isDead = true;
    }

    void Start()
    {

    }

    void Update()
    {
        if (time > duration)
        {
            DeathComplete();
        }

        if (isDying)
        {
            // Only the change since last frame is applied, because RotateAround adds to the
            // current rotation; e.g. curve 0.5 of 90 gives 45, and with lastAngle 30 the body
            // turns 15 degrees.
            float currentAngle = rotateCurve.Evaluate(time / duration) * finalAngle;
            float deltaAngle = currentAngle - lastAngle;

            transform.RotateAround(pointOfRotation.position, transform.forward, deltaAngle);

            lastAngle = currentAngle;

            time += Time.deltaTime;
        }

        // isTransitioningToNextScene keeps a new coroutine from starting on every frame while the
        // fade is running.
        if (isDead && !deathAudioSource.isPlaying && !isTransitioningToNextScene)
        {
            StartCoroutine(Blackout());
            isTransitioningToNextScene = true;
        }
    }

    IEnumerator Blackout()
    {
        var levelFadeComponent = FindObjectOfType<LevelFadeInOut>();
        if (levelFadeComponent != null)
        {
            levelFadeComponent.FadeOut();
            yield return new WaitForSeconds(levelFadeComponent.duration);
        }

        // Reloading the active scene restarts the level; with no fade component in the scene this
        // happens at once.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
