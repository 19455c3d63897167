using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from an empty stand-in and builds its objects as a scene would hold them.
/// </summary>
public abstract class Play
{
    protected const float Frame = 0.02f;

    protected Play()
    {
        Host.Reset();
    }

    protected static T Add<T>(string tag = "Untagged") where T : Component, new()
    {
        return new GameObject { tag = tag }.AddComponent<T>();
    }

    protected static T AddTrigger<T>() where T : Component, new()
    {
        var component = Add<T>();
        component.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        return component;
    }

    protected static void Seconds(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            Host.Step(Frame);
        }
    }

    protected static AnimationCurve Linear() => AnimationCurve.Linear(0, 0, 1, 1);

    protected static AudioSource Source(GameObject go, float seconds)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = AudioClip.Create("tone", (int)(seconds * 48000), 1, 48000, false);
        source.clip.SetData(Enumerable.Range(0, (int)(seconds * 48000)).Select(i => (float)Math.Sin(i * 2 * Math.PI * 440 / 48000)).ToArray(), 0);
        return source;
    }

    protected static LevelFadeInOut Fade(float duration)
    {
        var fade = Add<LevelFadeInOut>();
        fade.fadeCurve = Linear();
        fade.duration = duration;
        fade.blackPanel = fade.gameObject.AddComponent<Image>();
        return fade;
    }

    /// <summary>
    /// A Death that can die: its movement and look sit on an inactive object.
    /// </summary>
    protected static Death Death(float soundSeconds)
    {
        var death = Add<Death>();
        death.rotateCurve = Linear();
        death.pointOfRotation = new GameObject().transform;
        death.deathAudioSource = Source(death.gameObject, soundSeconds);
        var body = new GameObject();
        body.SetActive(false);
        death.playerMovementComponent = body.AddComponent<PlayerMovement>();
        death.mouseLookComponent = body.AddComponent<MouseLook>();
        return death;
    }

    protected static string Output(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        action();
        Console.SetOut(console);
        return output.ToString();
    }

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
