/*
 * Shows an optional headline and a body text on TextMeshPro labels, fading their alpha along a
 * curve. DisplayText stores the strings; if text is still visible it hides it first and calls the
 * private display step after the fade time. Update runs whichever hide or show fade is active on
 * one shared timer, and snaps alpha to the end value once the timer passes the duration.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FadingText : MonoBehaviour
{
    public AnimationCurve fadeCurve;
    public GameObject headlineGO;
    public TextMeshProUGUI headlineTMP;
    public TextMeshProUGUI textTMP;
    public float duration = 1.0f;

    private bool isDisplaying;
    private bool isHiding;
    private float time;
    private string textToDisplay;
    private string headlineToDisplay;

    // Update is called once per frame
    void Update()
    {
        // Hiding is handled before displaying; both use the same time field, which each completion
        // resets to 0.
        if (isHiding && time > duration)
        {
            isHiding = false;
            time = 0.0f;
            SetAlpha(0.0f);
        }

        if (isHiding)
        {
            float evaluatedCurve = fadeCurve.Evaluate(time / duration);

            // The curve is inverted so a curve rising from 0 to 1 takes the text from visible to
            // invisible.
            SetAlpha(1.0f - evaluatedCurve);

            time += Time.deltaTime;
        }

        if (isDisplaying && time > duration)
        {
            isDisplaying = false;
            time = 0.0f;
            SetAlpha(1.0f);
        }

        if (isDisplaying)
        {
            SetAlpha(fadeCurve.Evaluate(time / duration));

            time += Time.deltaTime;
        }
    }

    public void DisplayText(string headline, string text)
    {
        // A null or empty headline both become null, which later deactivates the headline object.
        if (headline == null || headline == "")
        {
            headlineToDisplay = null;
        }
        else
        {
            headlineToDisplay = headline;
        }

        textToDisplay = text;

        // Only the body label's alpha decides whether something is still visible.
        if (textTMP.color.a > 0.0f)
        {
            isDisplaying = false;
            Hide();
            // Gives the hide its full duration plus a 0.1 s margin before the new text is set;
            // e.g. duration 1 waits 1.1 s.
            Invoke(nameof(DisplayText_Private), duration + 0.1f);
        }
        else
        {
            DisplayText_Private();
        }
    }

    public void Hide()
    {
        time = 0.0f;
        isDisplaying = false;
        isHiding = true;
    }

    private void DisplayText_Private()
    {
        // Starting at alpha 0 keeps the new strings invisible until the fade-in raises them.
        SetAlpha(0.0f);

        if (headlineToDisplay != null)
        {
            headlineGO.SetActive(true);
            headlineTMP.text = headlineToDisplay;
        }
        else
        {
            headlineGO.SetActive(false);
        }

        textTMP.text = textToDisplay;

        time = 0.0f;
        isDisplaying = true;
    }

    private void SetAlpha(float a)
    {
        // Both labels always share one alpha, even when the headline object is inactive.
        headlineTMP.color = headlineTMP.color.WithA(a);
        textTMP.color = textTMP.color.WithA(a);
    }
}
