/*
 * Goes through a list of timed messages in order and sends each one to a fading text when its time
 * comes, then sets HasFinished. Start spaces the messages by adding their index times a fixed
 * delay to each show time. Update compares elapsed time against the next message's adjusted time.
 * A message with blank text hides the display instead of showing it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageRotator : MonoBehaviour
{
    public bool HasFinished { get; private set; }

    public FadingText fadingText;
    public float additionalInterMessageDelay;
    public List<InfoMessage> infoMessages;
    private int nextMessageId;
    private float timeSinceStart;

    // Start is called before the first frame update
    void Start()
    {
        if (infoMessages == null)
        {
            infoMessages = new List<InfoMessage>();
        }

        float totalTime = 0.0f;
        // E.g. a delay of 2 with three messages adds offsets 0, 2 and 4 to their ShowTime values.
        for (int i = 0; i < infoMessages.Count; i++)
        {
            infoMessages[i].AdditionalDelay = totalTime;
            totalTime += additionalInterMessageDelay;
        }
        nextMessageId = 0;
        timeSinceStart = 0.0f;
        HasFinished = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (HasFinished)
        {
            return;
        }

        timeSinceStart += Time.deltaTime;

        if (nextMessageId >= infoMessages.Count)
        {
            HasFinished = true;
            return;
        }

        InfoMessage info = infoMessages[nextMessageId];
        // At most one message is used per frame, so several that fall due together go out on
        // consecutive frames.
        if (timeSinceStart > info.ActualShowTime)
        {
            if (string.IsNullOrWhiteSpace(info.Text))
            {
                // The null-conditional call lets the rotator keep its timing with no text display
                // attached.
                fadingText?.Hide();
            }
            else
            {
                fadingText?.DisplayText(info.Headline, info.Text);
            }

            nextMessageId++;
        }

        // Checked again so the flag is set in the same frame the last message goes out.
        if (nextMessageId >= infoMessages.Count)
        {
            HasFinished = true;
        }
    }
}

/// <summary>
/// One timed entry; AdditionalDelay is hidden in the Inspector because MessageRotator.Start
/// overwrites it.
/// </summary>
[Serializable]
public class InfoMessage
{
    public string Headline;
    [TextArea(1, 4)]
    public string Text;
    public float ShowTime;
    [HideInInspector]
    public float AdditionalDelay;

    /// <summary>
    /// E.g. ShowTime 1 plus offset 4 shows the message 5 s after start.
    /// </summary>
    public float ActualShowTime => ShowTime + AdditionalDelay;
}
