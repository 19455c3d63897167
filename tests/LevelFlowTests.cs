using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests : Play
{
    [Fact]
    public void LevelOpensFromBlackAndFadesOutAlongTheCurve()
    {
        var fade = Fade(1.0f);

        foreach (float alpha in new[] { 1.0f, 0.5f, 0.0f, 0.0f })
        {
            Host.Step(0.5f);
            Assert.Equal(alpha, fade.blackPanel.color.a, 3);
        }

        fade.FadeOut();
        foreach (float alpha in new[] { 0.0f, 0.5f, 1.0f, 1.0f })
        {
            Host.Step(0.5f);
            Assert.Equal(alpha, fade.blackPanel.color.a, 3);
        }
    }

    [Fact]
    public void PlayerInEndTriggerLoadsNextSceneAfterFadeOrAtOnce()
    {
        Fade(1.0f);
        AddTrigger<EndLevelTrigger>().nextScene = "Level2";
        Add<BoxCollider>();
        Seconds(0.5f);
        Assert.Null(Scene);

        Add<CharacterController>("Player");
        Seconds(0.9f);
        Assert.Null(Scene);
        Seconds(0.2f);
        Assert.Equal("Level2", Scene);

        AddTrigger<EndLevelTrigger>().nextScene = "Level3";
        Add<CharacterController>("Player");
        Host.Step(Frame);
        Assert.Equal("Level3", Scene);
    }

    [Fact]
    public void EscapeRecordsTheLevelAndReturnsToMenuAfterFade()
    {
        SceneManager.LoadScene("Level3");
        Host.Step(Frame);
        Fade(1.0f);
        Add<ReturnToMenu>();
        Host.Step(Frame);

        Host.PressKey(KeyCode.Escape);
        Seconds(0.9f);
        Assert.Equal("Level3", PersistentState.THIS.sceneToReturnTo);
        Assert.Equal("Level3", Scene);

        Seconds(0.2f);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void MainMenuShowsStoredSensitivityAndLoadsEachChoice()
    {
        Cursor.lockState = CursorLockMode.Locked;
        PersistentState.THIS.mouseSensitivity = 1500.0f;
        var menu = Add<MainMenu>();
        menu.sensitivitySlider = menu.gameObject.AddComponent<Slider>();
        Host.Step(Frame);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(1500.0f, menu.sensitivitySlider.value);

        menu.sensitivitySlider.value = 800.0f;
        menu.SliderChanged(menu.sensitivitySlider);
        Assert.Equal(800.0f, PersistentState.THIS.mouseSensitivity);

        var choices = new (Action choice, string scene)[] { (menu.Continue, "Tutorial"), (menu.Credits, "Credits"), (menu.Restart, "Tutorial") };
        foreach (var (choice, scene) in choices)
        {
            choice();
            Host.Step(Frame);
            Assert.Equal(scene, Scene);
        }

        PersistentState.THIS.sceneToReturnTo = "Level2";
        menu.Continue();
        Host.Step(Frame);
        Assert.Equal("Level2", Scene);

        bool quit = false;
        Application.quitting += () => quit = true;
        menu.Quit();
        Assert.True(quit);
    }

    [Fact]
    public void PersistentStateIsFoundOnceAndOutlivesSceneLoads()
    {
        var placed = Add<PersistentState>();
        Assert.Same(placed, PersistentState.THIS);
        PersistentState.THIS.sceneToReturnTo = "Level2";

        SceneManager.LoadScene("Menu");
        Host.Step(Frame);
        Assert.Same(placed, PersistentState.THIS);
        Assert.Equal("Level2", PersistentState.THIS.sceneToReturnTo);
    }

    [Fact]
    public void PlayerInWallTriggerLowersTheColumnAlongTheCurve()
    {
        var wall = Add<MovingWallColumn>();
        wall.transform.position = new Vector3(0, 2, 0);
        wall.moveCurve = Linear();
        var trigger = AddTrigger<MovingWallTrigger>();
        trigger.wall = wall;
        trigger.transform.position = new Vector3(5, 0, 0);
        var player = Add<CharacterController>("Player");
        player.transform.position = new Vector3(20, 0, 0);
        Host.Step(1.0f);
        Assert.Equal(2.0f, wall.transform.position.y);

        player.transform.position = trigger.transform.position;
        foreach (float y in new[] { 2.0f, 0.2f, -1.6f, -1.6f })
        {
            Host.Step(1.0f);
            Assert.Equal(y, wall.transform.position.y, 3);
        }
    }

    [Fact]
    public void GizmoPassDrawsTriggersAndColumn()
    {
        var end = Add<EndLevelTrigger>();
        end.transform.position = new Vector3(1, 2, 3);
        end.transform.localScale = new Vector3(2, 2, 2);
        var wall = Add<MovingWallColumn>();
        wall.transform.localScale = new Vector3(1, 4, 2);
        var trigger = Add<MovingWallTrigger>();
        trigger.wall = wall;
        trigger.transform.localScale = new Vector3(2, 1, 3);

        string output = Output(Host.DrawGizmos);
        Assert.Contains("Gizmos.DrawWireCube RGBA(0, 1, 1, 1) at (1, 2, 3) size (2, 2, 2)", output);
        Assert.Contains("Gizmos.DrawCube RGBA(1, 0, 0, 1) at (0, 0, 0) size (1.01, 4.04, 2.02)", output);
        Assert.Contains("Gizmos.DrawWireCube RGBA(1, 0, 0, 1) at (0, 0, 0) size (2, 4, 6)", output);
    }
}
