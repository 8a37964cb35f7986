/*
 * Each test plays whole rounds through the static Engine with the Play helpers: it loads the menu,
 * holds keys through a counted number of frames and checks the objects that Scenes exposes or that
 * FindObjectsOfType finds. The numbers in the asserts take 60 frames as one second and a player
 * speed of 5 units a second, so 30 frames of an arrow key move 2.5 units. Each test starts again
 * from scene 0 instead of using state left by another test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>
/// One test for each job of the scripts, played from the program's start.
/// </summary>
public class JobTests
{
    [Fact]
    public void MenuSubmitStartsTheRoundAndEscapeQuits()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Step("return");
        Assert.Equal(1, Engine.SceneIndex);

        // The menu is loaded again before escape, so escape is pressed on the menu and not in the
        // round.
        Engine.LoadScene(0);
        Engine.Step("escape");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void RoundTimerCountsDownAndRunningOutShowsGameOverPaused()
    {
        Play.Round();
        // Round has already run one frame, and 60 more make one second, so the timer reads 59.00s.
        // The further 3600 frames run the timer out, which must show only the game-over screen and
        // set timeScale to 0.
        Play.Frames(60);
        Assert.Equal("59.00s", Scenes.TimerText.text);

        Play.Frames(60 * 60);
        Assert.True(Scenes.GameOverScreen.activeSelf);
        Assert.False(Scenes.GameWinScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EndScreenSubmitReturnsToTheMenuWithTimeRestored()
    {
        Play.Round();
        Play.Frames(61 * 60);
        Assert.True(Scenes.GameOverScreen.activeSelf);

        Play.Frames(1, "return");
        Assert.Equal(0, Engine.SceneIndex);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ArrowsMoveAtSpeedDiagonalsNoFasterAndASecondPressDashes()
    {
        Play.Round();
        Transform player = Scenes.Player.transform;
        Vector3 start = player.position;
        // Each measurement is taken after one extra frame with no key held. The diagonal run must
        // also cover 2.5 units in total, so holding two keys is no faster.
        Play.Frames(30, "right");
        Play.Frames(1);
        Assert.Equal(2.5f, player.position.x - start.x, 3);

        start = player.position;
        Play.Frames(30, "left", "up");
        Play.Frames(1);
        Assert.Equal(2.5f, (player.position - start).magnitude, 3);

        start = player.position;
        Play.Frames(1, "right");
        Play.Frames(1);
        Play.Frames(1, "right");
        Play.Frames(40);
        // The 42 frames of this run would carry a walking player at most 3.5 units, so covering
        // more than 5 shows that the second tap dashed.
        Assert.True(player.position.x - start.x > 5, "dash moved " + (player.position.x - start.x));
    }

    [Fact]
    public void FireShootsAtTheFireRateAndExpiredBulletsGoBackToThePool()
    {
        Play.Round();
        Play.Frames(45, "space");
        Bullet[] fired = Object.FindObjectsOfType<Bullet>();
        // Holding fire for 45 frames gives exactly two bullets, both ahead of the player. The
        // single shot after they expire must be one of those two, so expired bullets are reused
        // from the pool.
        Assert.Equal(2, fired.Length);
        Assert.All(fired, x => Assert.True(x.transform.position.x > Scenes.Player.transform.position.x));

        Play.Frames(120);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());

        Play.Frames(1, "space");
        Assert.Contains(Object.FindObjectsOfType<Bullet>().Single(), fired);
    }

    [Fact]
    public void EnemyBulletCostsOneHealthLogsItAndTheBitsFollow()
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is redirected to find the hit message and restored in finally, so a
        // failure inside the round does not leave it redirected.
        Console.SetOut(log);
        try
        {
            Play.Round();
            // Holding up for 24 frames moves the player 2 units (0.4 s at 5 units a second). The
            // enemy bullet that hits in the next 7 seconds takes health from 3 to 2.
            Play.Frames(24, "up");
            Play.Frames(7 * 60);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(2, Scenes.Player.ShipHealth);
        Assert.Contains("Player hit: 2", log.ToString());
        Assert.Equal(2, Scenes.HealthBits.Count(x => x.activeSelf));

        // A destroyed display no longer follows the health.
        Play.Round();
        Object.Destroy(Object.FindObjectOfType<UI_HealthDisplay>().gameObject);
        Play.Frames(1);
        Scenes.Player.AddHealth();
        Assert.Equal(4, Scenes.Player.ShipHealth);
    }

    [Fact]
    public void WaveIsActivatedAtItsTimeAndRemovedOnceItsShipsEnd()
    {
        Play.Round();
        GameObject wave = Scenes.Spawner.transform.Find("GunWave(Clone)").gameObject;
        // The wave's clone sits inactive under the spawner from the first frame. It must still be
        // inactive after 100 frames and active by frame 130.
        Play.Frames(100);
        Assert.False(wave.activeSelf);

        Play.Frames(30);
        Assert.True(wave.activeSelf);
        Assert.NotNull(wave.GetComponentInChildren<Enemy_Move>());

        Play.Frames(10 * 60);
        Assert.True(wave == null);
    }

    [Fact]
    public void ShipRunsItsStepsInOrder()
    {
        Play.Round();
        Play.Frames(3 * 60);
        Transform gunship = Object.FindObjectOfType<Enemy_Move>().transform;
        // Waits up to 2 seconds for an exact arrival at (5, 2). From there the steps must run in
        // order: no bullets yet, bullets within a second, movement down toward the player's
        // height, then a bullet level with the ship.
        for (int i = 0; i < 120 && gunship.position != new Vector3(5, 2); i++)
        {
            Play.Frames(1);
        }
        Assert.Equal(new Vector3(5, 2), gunship.position);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());

        Play.Frames(60);
        Assert.NotEmpty(Object.FindObjectsOfType<Bullet>());

        Play.Frames(90);
        Assert.True(gunship.position.y < 2, "following the player's height down");

        Play.Frames(60);
        Assert.Contains(Object.FindObjectsOfType<Bullet>(), x => x.transform.position.y == gunship.position.y);

        Play.Frames(6 * 60);
        Transform laser = Object.FindObjectOfType<ShipLaser>().transform;
        // The laser is checked once its warning shows. It must be at (6, 0), its beam must have
        // replaced the warning 70 frames later, and 3 seconds after that it must be moving left.
        for (int i = 0; i < 180 && !laser.Find("Warning").gameObject.activeSelf; i++)
        {
            Play.Frames(1);
        }
        Assert.Equal(new Vector3(6, 0), laser.position);

        Play.Frames(70);
        Assert.True(laser.Find("Beam").gameObject.activeSelf);
        Assert.False(laser.Find("Warning").gameObject.activeSelf);

        Play.Frames(3 * 60);
        Assert.True(laser.position.x < 6, "moving off to the left");

        // A ship with no active steps ends its pattern at once, and its wave goes.
        Play.Round();
        GameObject wave = Scenes.Spawner.transform.Find("GunWave(Clone)").gameObject;
        wave.transform.Find("Gunship").Find("Pattern").gameObject.SetActive(false);
        Play.Frames(3 * 60);
        Assert.True(wave == null);
    }

    [Fact]
    public void RightAnswerAddsThePromptsPointsAndFillsTheBar()
    {
        Play.Round();
        Prompts prompt = Play.NextPrompt();
        Play.Answer(prompt, true);
        Assert.Equal(prompt.m_points, Scenes.PromptSystem.Points);
        Assert.Equal((float)prompt.m_points / Scenes.PromptSystem.MaxPoints, Scenes.PointsBar.fillAmount);
        Assert.False(prompt.m_promptUIObject.activeSelf);
        Assert.NotNull(Play.NextPrompt());

        // A key held since before an AnyKey prompt started does not answer it.
        Play.Answer(Play.NextPrompt(), false);
        Prompts shown = null;
        // Holds q on every frame and answers each prompt that is not AnyKey wrongly, for up to 50
        // seconds, until an AnyKey prompt shows. Because q stays held across that prompt's start,
        // 30 more frames of q must leave it shown and the points unchanged.
        for (int i = 0; i < 50 * 60 && !(shown is AnyKey); i++)
        {
            if (shown != null)
            {
                Play.Answer(shown, false);
            }
            Engine.Step("q");
            shown = Play.Shown();
        }
        int points = Scenes.PromptSystem.Points;
        Play.Frames(30, "q");
        Assert.IsType<AnyKey>(shown);
        Assert.True(shown.m_promptUIObject.activeSelf);
        Assert.Equal(points, Scenes.PromptSystem.Points);
    }

    [Fact]
    public void TimerRunsItsActionAfterItsTime()
    {
        Play.Round();
        bool ran = false;
        Timer_Manager.AddTimer(Scenes.Player.gameObject, () => ran = true, 1);
        // A timer of one second must not have run after 59 frames and must have run by frame 61.
        Play.Frames(59);
        Assert.False(ran);

        Play.Frames(2);
        Assert.True(ran);
    }

    [Fact]
    public void BackgroundCopyPastTheLeftEdgeJumpsBehindTheLast()
    {
        Play.Round();
        Play.Frames(19 * 60);
        float[] copies = Object.FindObjectsOfType<BoundsRetreiver>().Select(x => x.transform.position.x).ToArray();
        // After 19 seconds none of the three copies lies left of -18.9, because the copy that
        // passed the left edge has moved beyond x 40.
        Assert.True(copies.Min() > -18.9f);
        Assert.Equal(3, copies.Length);
        Assert.True(copies.Max() > 40, "jumped to " + copies.Max());
    }

    [Fact]
    public void CameraWandersWithinItsAmplitude()
    {
        Play.Round();
        Transform camera = Scenes.MainCamera.transform;
        var seen = new HashSet<float>();
        for (int i = 0; i < 300; i++)
        {
            Play.Frames(1);
            Assert.InRange(camera.position.x, 0, 0.5f);
            Assert.InRange(camera.position.y, 0, 0.5f);
            seen.Add(camera.position.x);
        }
        // More than 100 distinct x values over 300 frames show that the camera keeps moving and
        // does not sit at one offset.
        Assert.True(seen.Count > 100);
    }
}
