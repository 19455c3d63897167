/*
 * Test driver for FadingText. On its first Update it starts a coroutine that shows three messages
 * three seconds apart, the first with a headline and the other two without, then hides the text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadingTextExperiment : MonoBehaviour
{
    public FadingText fadingText;

    private bool initialized = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The flag makes sure the coroutine starts only once.
        if (!initialized)
        {
            initialized = true;
            StartCoroutine(DisplayingText());
        }
    }

    IEnumerator DisplayingText()
    {
        fadingText.DisplayText("AHOJ", "Tak co... funguje to?");
        // With the default duration of 1, replacing visible text takes about 1.1 s of hiding plus
        // 1 s of showing, which fits inside the three-second wait.
        yield return new WaitForSeconds(3.0f);
        fadingText.DisplayText(null, "Oooo, supeeer, dokonce i bez nadpisu.");
        yield return new WaitForSeconds(3.0f);
        fadingText.DisplayText(null, "A tenhle text uz by se mel nakonec jen skryt.");
        yield return new WaitForSeconds(3.0f);
        fadingText.Hide();
    }
}
