using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

public class TextTests : Play
{
    static FadingText Text(float duration, float startAlpha)
    {
        var text = Add<FadingText>();
        text.fadeCurve = Linear();
        text.duration = duration;
        text.headlineGO = new GameObject();
        text.headlineTMP = text.headlineGO.AddComponent<TextMeshProUGUI>();
        text.textTMP = text.gameObject.AddComponent<TextMeshProUGUI>();
        text.textTMP.color = new Color(1, 1, 1, startAlpha);
        return text;
    }

    [Fact]
    public void FadingTextFadesInAndFadesOutBeforeNewText()
    {
        var text = Text(1.0f, 0.0f);
        text.DisplayText("Title", "Body");
        Seconds(0.5f);
        Assert.InRange(text.textTMP.color.a, 0.45f, 0.55f);
        Assert.Equal(text.textTMP.color.a, text.headlineTMP.color.a);
        Seconds(0.6f);
        Assert.Equal(1.0f, text.textTMP.color.a);
        Assert.Equal("Title", text.headlineTMP.text);
        Assert.True(text.headlineGO.activeInHierarchy);

        text.DisplayText("", "Next");
        Seconds(1.0f);
        Assert.InRange(text.textTMP.color.a, 0.0f, 0.05f);
        Assert.Equal("Body", text.textTMP.text);
        Seconds(0.2f);
        Assert.Equal("Next", text.textTMP.text);
        Assert.False(text.headlineGO.activeInHierarchy);
        Seconds(1.1f);
        Assert.Equal(1.0f, text.textTMP.color.a);

        text.Hide();
        Seconds(1.1f);
        Assert.Equal(0.0f, text.textTMP.color.a);
    }

    [Fact]
    public void RotatorShowsMessagesInOrderWithAddedDelays()
    {
        var rotator = Add<MessageRotator>();
        rotator.fadingText = Text(0.1f, 0.0f);
        rotator.additionalInterMessageDelay = 1.5f;
        rotator.infoMessages = new List<InfoMessage>
        {
            new InfoMessage { Headline = "A", Text = "one", ShowTime = 1.0f },
            new InfoMessage { Text = "two", ShowTime = 0.5f },
            new InfoMessage { Text = " ", ShowTime = 0.0f },
        };
        var empty = Add<MessageRotator>();
        Host.Step(Frame);
        Assert.True(empty.HasFinished);

        Seconds(0.9f);
        Assert.Null(rotator.fadingText.textTMP.text);
        Seconds(0.2f);
        Assert.Equal("one", rotator.fadingText.textTMP.text);
        Seconds(0.8f);
        Assert.Equal("one", rotator.fadingText.textTMP.text);
        Seconds(0.5f);
        Assert.Equal("two", rotator.fadingText.textTMP.text);
        Assert.False(rotator.fadingText.headlineGO.activeInHierarchy);
        Assert.False(rotator.HasFinished);

        Seconds(0.7f);
        Assert.True(rotator.HasFinished);
        Seconds(0.2f);
        Assert.Equal(0.0f, rotator.fadingText.textTMP.color.a);
    }

    [Fact]
    public void CreditsLeaveOnceRotatorFinishesOrOnEscape()
    {
        var rotator = Add<MessageRotator>();
        rotator.infoMessages = new List<InfoMessage> { new InfoMessage { Text = " ", ShowTime = 1.0f } };
        var credits = Add<CreditsLogic>();
        credits.messageRotator = rotator;
        credits.nextScene = "Menu";
        Seconds(0.9f);
        Assert.Null(Scene);
        Seconds(0.2f);
        Assert.Equal("Menu", Scene);

        credits = Add<CreditsLogic>();
        credits.messageRotator = Add<MessageRotator>();
        credits.messageRotator.infoMessages = new List<InfoMessage> { new InfoMessage { Text = " ", ShowTime = 10.0f } };
        credits.nextScene = "Level2";
        Host.Step(Frame);
        Host.PressKey(KeyCode.Escape);
        Host.Step(Frame);
        Assert.Equal("Level2", Scene);
    }

    [Fact]
    public void ExperimentShowsThreeTextsThreeSecondsApartThenHides()
    {
        var text = Text(1.0f, 1.0f);
        Add<FadingTextExperiment>().fadingText = text;

        Seconds(1.5f);
        Assert.Equal("AHOJ", text.headlineTMP.text);
        Assert.Equal("Tak co... funguje to?", text.textTMP.text);
        Seconds(3.0f);
        Assert.Equal("Oooo, supeeer, dokonce i bez nadpisu.", text.textTMP.text);
        Assert.False(text.headlineGO.activeInHierarchy);
        Seconds(3.0f);
        Assert.Equal("A tenhle text uz by se mel nakonec jen skryt.", text.textTMP.text);
        Seconds(1.0f);
        Assert.Equal(1.0f, text.textTMP.color.a);
        Seconds(2.0f);
        Assert.Equal(0.0f, text.textTMP.color.a);
    }
}
