/*
 * xUnit tests that load the 02_game scene through the Play base class and drive it with scripted
 * commands (move, down, up, wheel, key, wait, show) passed to Run, whose returned text some
 * asserts search. They check the camera's orbit, pitch and zoom limits, MoveTo and SetTarget, the
 * menu and Deactivate freezing the camera, dragging the bomb, the aerobomb, the timed crash and
 * the effect prefabs. CONST.CRASH_PROJECT is restored in a finally block so later tests run with
 * it off.
 */
using System;
using UnityEngine;
using Xunit;

public class GameSceneTests : Play
{
    /// <summary>
    /// Shorthand for the scene's CameraClass component, looked up again on each call.
    /// </summary>
    static CameraClass Camera()
    {
        return Get<CameraClass>();
    }

    [Fact]
    public void TheCameraStartsAtTheLevelsPositionOrbitsAndZooms()
    {
        Start("02_game");
        Assert.Contains("camera (0.00, 2.71, -4.70)", Run("move 100 500", "show"));
        // A press, a 200-pixel sideways drag and one wheel step orbit and zoom the camera; the
        // position is matched as text, to two decimals as Vector3 prints it.
        Assert.Contains("camera (-5.17, 2.88, 0.00)", Run("down 100 500", "move 300 500", "up 300 500", "wheel 1", "move 300 500", "show"));
        Start("shop");
        CameraClass.SetStartPosition(null);
    }

    [Fact]
    public void PitchStaysBetweenItsFloorAndMaximumAndZoomWithinItsRange()
    {
        Start("02_game");
        // A long vertical drag one way must clamp the pitch at exactly CAMERA_Y_MAX, and the drag
        // back at the floor checked below.
        Run("down 400 500", "move 400 50", "up 400 50");
        Assert.Equal(CONST.CAMERA_Y_MAX, Camera().y);
        Run("down 400 50", "move 400 550", "up 400 550");
        // The floor is the arcsine of (1 − CAMERA_MIN_HEIGHT) / 5, negated and turned into
        // degrees, compared to three decimals.
        Assert.Equal(-Math.Asin((1 - CONST.CAMERA_MIN_HEIGHT) / 5) * 180 / Math.PI, Camera().y, 3);
        for (int i = 0; i < 20; i++)
            Run("wheel 1");
        Assert.Equal(CONST.CAMERA_DISTANCE_MAX, Camera().distance);
        for (int i = 0; i < 20; i++)
            Run("wheel -1");
        Assert.Equal(CONST.CAMERA_DISTANCE_MIN, Camera().distance);
    }

    [Fact]
    public void MoveToTakesTheShortWayRoundAndKeepsItsTargetOverTheNextSetTarget()
    {
        Start("02_game");
        Run("move 0 0");
        // From yaw 170 towards −170 the short way is 20 degrees on through 180, so after three
        // seconds x reads 190, not −170.
        Camera().x = 170;
        CameraClass.MoveTo(new Vector3(0, 1.5f, 0), new Vector3(-170, 20, 5));
        Run("wait 3");
        Assert.Equal(190, Camera().x, 0);
        // The first SetTarget after a MoveTo keeps MoveTo's target (0, 1.5, 0); only the second
        // takes (0, 1, 0) from the beam.
        CameraClass.SetTarget(Get("beam").transform);
        Assert.Equal(new Vector3(0, 1.5f, 0), Camera()._target);
        CameraClass.SetTarget(Get("beam").transform);
        Assert.Equal(new Vector3(0, 1, 0), Camera()._target);
    }

    [Fact]
    public void TheCameraStandsStillWhileTheMenuIsOpenOrItIsDeactivated()
    {
        Start("02_game");
        Run("move 100 500");
        Assert.True(CameraClass.CanClickMenuItem());
        Run("down 100 500");
        Assert.False(CameraClass.CanClickMenuItem());
        // With the menu open the same drag leaves yaw at 0; after a second Escape it turns 90
        // degrees, and after Deactivate it stays there.
        Run("up 100 500", "key Escape", "down 100 500", "move 300 500", "up 300 500");
        Assert.Equal(0, Camera().x);
        Run("key Escape", "down 100 500", "move 300 500", "up 300 500");
        Assert.Equal(90, Camera().x, 3);
        CameraClass.Deactivate();
        Run("down 100 500", "move 300 500", "up 300 500");
        Assert.Equal(90, Camera().x, 3);
    }

    [Fact]
    public void TheBombFollowsThePointerAlongTheBeamAndGoesWhenDraggedOff()
    {
        Start("02_game");
        GameObject bomb = Get("bomb");
        // Moving 100 pixels sideways puts the bomb between x 0.8 and 1.1; dragged off the beam it
        // stays until release, then a tap brings it back.
        Run("move 400 300", "down 400 300", "move 500 300");
        Assert.True(bomb.active);
        Assert.InRange(bomb.transform.position.x, 0.8f, 1.1f);
        Run("move 400 550");
        Assert.True(bomb.active);
        Run("up 400 550");
        Assert.False(bomb.active);
        Run("down 400 300", "up 400 300");
        Assert.True(bomb.active);
    }

    [Fact]
    public void ADoubleClickDropsTheAerobombAndTheCameraZoomsInWhileItFalls()
    {
        Start("02_game");
        // Two clicks at one point drop the aerobomb; while it falls the distance nears 3, and a
        // second double click ends it at CAMERA_DISTANCE_MIN.
        Run("move 100 100", "down 100 100", "up 100 100", "down 100 100", "up 100 100");
        Assert.True(LevelGame.IsAeroBomb());
        Run("wheel 1", "wait 1");
        Assert.InRange(Camera().distance, 2.9f, 3.1f);
        Run("down 100 100", "up 100 100", "down 100 100", "up 100 100", "wait 1.5");
        Assert.False(LevelGame.IsAeroBomb());
        Assert.Equal(CONST.CAMERA_DISTANCE_MIN, Camera().distance);
    }

    [Fact]
    public void TheGameCrashesOnPurposeAfterThreeMinutesOnlyWithCrashProjectOn()
    {
        Start("02_game");
        // 181 seconds passes the three minutes; the check looks for the exception name that
        // Engine.Log prints.
        Assert.DoesNotContain("Exception", Run("wait 181"));
        CONST.CRASH_PROJECT = true;
        try
        {
            Assert.Contains("NullReferenceException", Run("wait 181"));
        }
        finally
        {
            CONST.CRASH_PROJECT = false;
        }
    }

    [Fact]
    public void EffectsComeFromTheScenesPrefabs()
    {
        Start("02_game");
        // Instantiate appends (Clone) to the burn effect's name; no fire effect is expected from
        // this scene.
        BoomClass boom = Prefabs.CreateBoom(new Vector3(1, 2, 3));
        Assert.Equal(new Vector3(1, 2, 3), boom.transform.position);
        Assert.Contains(boom.gameObject, Engine.objects);
        Assert.Null(Prefabs.CreateFire());
        Assert.Equal("burn(Clone)", Prefabs.CreateBurn().name);
    }
}
