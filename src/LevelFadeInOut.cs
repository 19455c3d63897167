/*
 * Fades a full-screen black image's alpha between two values along a curve. It fades in from black
 * on Start; other scripts call FadeOut and then wait its duration before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFadeInOut : MonoBehaviour
{
    public AnimationCurve fadeCurve;
    public Image blackPanel;
    public float duration = 1.0f;
    private float startAlpha;
    private float endAlpha = 1.0f;
    private bool isFading;
    private float time;

    public void FadeIn()
    {
        startAlpha = 1.0f;
        endAlpha = 0.0f;
        time = 0.0f;
        isFading = true;
    }
    public void FadeOut()
    {
        startAlpha = 0.0f;
        endAlpha = 1.0f;
        time = 0.0f;
        isFading = true;
    }

    void Start()
    {
        FadeIn();
    }

    void Update()
    {
        // Past the duration the panel is set to the exact target alpha on every frame, so it ends
        // on that value even if the curve does not end at 1.
        if (time > duration)
        {
            isFading = false;
            blackPanel.color = blackPanel.color.WithA(endAlpha);
        }

        if (isFading)
        {
            float evaluatedCurve = fadeCurve.Evaluate(time / duration);

            // Linear blend from start to end; e.g. a fade-in with curve value 0.25 gives 1 + 0.25
            // * (0 - 1) = 0.75.
            blackPanel.color = blackPanel.color.WithA(startAlpha + (evaluatedCurve  * (endAlpha - startAlpha)));

            time += Time.deltaTime;
        }
    }
}
