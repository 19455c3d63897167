// The host's part for one level, as the engine would do it: builds the level's objects with the
// project's own components on each load, steps the frames with a short scripted input (Space at
// the music box) and stops once the player has died and the level has loaded again.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Each step is 0.05 s of game time, 2400 samples of the listener's 48000-a-second output.
const float Frame = 0.05f;
// Becomes 1 on the first load and 2 on the reload.
int loads = 0;

SceneManager.sceneLoaded += (scene, mode) =>
{
    Console.WriteLine($"Scene loaded: {scene.name}");
    loads++;
    BuildLevel();
};
SceneManager.LoadScene("Level1");
// The load requested above takes place at the end of this step, so the level exists before frame
// 1.
Host.Step(Frame);

// Stops at the second load or at frame 1200, about 60 s of game time.
for (int frame = 1; loads < 2 && frame < 1200; frame++)
{
    if (frame == 1)
    {
        Console.WriteLine("Space pressed at the music box");
        // Input is released at the end of each step, so GetKeyDown sees Space during frame 1 only.
        Host.PressKey(KeyCode.Space);
    }
    Host.Step(Frame);
}
return loads == 2 ? 0 : 1;

static void BuildLevel()
{
    // Layer 8 gives groundMask 1 << 8 = 256 below; position -0.5 with height 1 puts the floor's
    // top at y = 0.
    var floor = new GameObject("Floor") { layer = 8 };
    floor.AddComponent<BoxCollider>();
    floor.transform.position = new Vector3(0, -0.5f, 0);
    floor.transform.localScale = new Vector3(20, 1, 20);

    var player = new GameObject("Player") { tag = "Player" };
    player.transform.position = new Vector3(0, 1, 0);
    // This 1 by 2 by 1 box at y = 1 spans y 0 to 2, on the floor's top.
    player.transform.localScale = new Vector3(1, 2, 1);
    var movement = player.AddComponent<PlayerMovement>();
    movement.controller = player.AddComponent<CharacterController>();
    movement.groundCheck = new GameObject("GroundCheck").transform;
    movement.groundMask = 1 << floor.layer;
    var look = player.AddComponent<MouseLook>();
    look.playerBody = player.transform;
    var death = player.AddComponent<Death>();
    death.rotateCurve = AnimationCurve.Linear(0, 0, 1, 1);
    death.pointOfRotation = movement.groundCheck;
    death.deathAudioSource = player.AddComponent<AudioSource>();
    death.deathAudioSource.clip = Tone(1.0f, 110.0f);
    death.playerMovementComponent = movement;
    death.mouseLookComponent = look;

    new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
    new GameObject("SkyLogic").AddComponent<SkyLogicManager>();
    var fade = new GameObject("Fade").AddComponent<LevelFadeInOut>();
    fade.fadeCurve = AnimationCurve.Linear(0, 0, 1, 1);
    fade.blackPanel = new GameObject("BlackPanel").AddComponent<Image>();

    var box = new GameObject("MusicBox");
    // The 4-unit trigger at the origin spans -2 to 2 on each axis, so the player's box overlaps it
    // from the first step.
    box.transform.localScale = new Vector3(4, 4, 4);
    box.AddComponent<BoxCollider>().isTrigger = true;
    var boxLevel = box.AddComponent<MusicBoxLevel>();
    boxLevel.audioSource = box.AddComponent<AudioSource>();
    boxLevel.audioSource.clip = Tone(2.0f, 440.0f);
    var musicBox = box.AddComponent<MusicBox>();
    musicBox.audioSource = boxLevel.audioSource;
    musicBox.particles = box.AddComponent<ParticleSystem>();
}

static AudioClip Tone(float seconds, float frequency)
{
    // At 48000 samples a second, the 2 s music tone has 96000 samples.
    int samples = (int)(seconds * 48000);
    var clip = AudioClip.Create("tone", samples, 1, 48000, false);
    clip.SetData(Enumerable.Range(0, samples).Select(i => (float)Math.Sin(i * 2 * Math.PI * frequency / 48000)).ToArray(), 0);
    return clip;
}
