using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void MouseTurnsTheBodyByScaledSensitivityWhileEnabled()
    {
        PersistentState.THIS.mouseSensitivity = 100.0f;
        var look = Add<MouseLook>();
        look.playerBody = new GameObject().transform;
        Host.Step(Frame);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Host.SetAxis("Mouse X", 2.0f);
        Host.Step(0.1f);
        Vector3 forward = look.playerBody.forward;
        Assert.Equal(2.0f / Screen.width * 900.0f * 100.0f * 0.1f, Math.Atan2(forward.x, forward.z) * 180.0 / Math.PI, 3);

        look.isEnabled = false;
        Host.SetAxis("Mouse X", 2.0f);
        Host.Step(0.1f);
        Assert.Equal(forward, look.playerBody.forward);
    }

    [Fact]
    public void PlayerWalksOnGroundAndFallsFasterInTheAir()
    {
        var floor = Add<BoxCollider>();
        floor.gameObject.layer = 8;
        floor.transform.position = new Vector3(0, -0.5f, 0);
        floor.transform.localScale = new Vector3(20, 1, 20);
        var controller = Add<CharacterController>("Player");
        controller.transform.position = new Vector3(0, 1, 0);
        controller.transform.localScale = new Vector3(1, 2, 1);
        controller.transform.Rotate(new Vector3(0, 90, 0));
        var movement = controller.gameObject.AddComponent<PlayerMovement>();
        movement.controller = controller;
        movement.groundCheck = new GameObject().transform;
        movement.groundMask = 1 << 8;

        Host.SetAxis("Horizontal", 1.0f);
        Host.SetAxis("Vertical", 1.0f);
        Host.Step(0.1f);
        Assert.Equal(0.5f, controller.transform.position.x, 3);
        Assert.Equal(-0.5f, controller.transform.position.z, 3);
        Seconds(1.0f);
        Assert.Equal(1.0f, controller.transform.position.y);

        movement.groundCheck.position = new Vector3(0, 50, 0);
        controller.transform.position = new Vector3(0, 30, 0);
        float Drop()
        {
            float y = controller.transform.position.y;
            Host.Step(Frame);
            return y - controller.transform.position.y;
        }
        float first = Drop();
        Assert.True(Drop() > first);

        movement.isEnabled = false;
        Assert.Equal(0.0f, Drop());
        movement.isEnabled = true;
        Assert.InRange(Drop(), 0.0039f, 0.0040f);
    }

    [Fact]
    public void DeathTipsAwayFromWallThenFadesAndReloadsTheLevel()
    {
        SceneManager.LoadScene("Level1");
        Host.Step(Frame);
        int loads = 0;
        SceneManager.sceneLoaded += (scene, mode) => loads++;
        Death Player(float soundSeconds)
        {
            var death = Death(soundSeconds);
            death.transform.position = new Vector3(0, 1, 0);
            death.gameObject.AddComponent<CharacterController>();
            return death;
        }

        Fade(0.5f);
        var player = Player(2.0f);
        Host.Step(Frame);
        player.Die();
        Assert.True(player.deathAudioSource.isPlaying);
        Assert.False(player.playerMovementComponent.isEnabled);
        Assert.False(player.mouseLookComponent.isEnabled);
        Seconds(1.6f);
        Assert.Equal(-1.0f, player.transform.TransformDirection(Vector3.up).x, 2);
        Assert.Equal(-1.0f, player.transform.position.x, 1);

        Seconds(0.8f);
        Assert.Equal(0, loads);
        Seconds(0.3f);
        Assert.Equal(1, loads);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);

        player = Player(0.1f);
        Add<BoxCollider>().transform.position = new Vector3(-1, 1, 0);
        Host.Step(Frame);
        player.Die();
        Seconds(1.6f);
        Assert.Equal(1.0f, player.transform.TransformDirection(Vector3.up).x, 2);
    }
}
