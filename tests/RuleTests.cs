/*
 * These tests check the rules beneath the jobs with the same Play helpers: scoring for each prompt
 * type, the points cap, health and invincibility, pick-ups, timers, pool growth and the dash
 * window.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void PressKeyOnlyOnTheShownKeyAndDontPressKeyOnlyOnAnother()
    {
        Play.Round();
        var wrongTried = new HashSet<System.Type>();
        var rightTried = new HashSet<System.Type>();
        for (int i = 0; i < 60 && wrongTried.Count + rightTried.Count < 4; i++)
        {
            Prompts prompt = Play.NextPrompt();
            int points = Scenes.PromptSystem.Points;
            // AnyKey is always answered rightly and never recorded. Every other type is answered
            // rightly the first time and wrongly after that. Four entries therefore mean two
            // types, each tried both ways. A wrong answer must leave the points unchanged.
            bool right = prompt is AnyKey || rightTried.Add(prompt.GetType());
            if (!right)
            {
                wrongTried.Add(prompt.GetType());
            }
            Play.Answer(prompt, right);
            Assert.False(prompt.m_promptUIObject.activeSelf);
            Assert.Equal(right ? points + prompt.m_points : points, Scenes.PromptSystem.Points);
        }
        Assert.Equal(2, wrongTried.Count);
    }

    [Fact]
    public void PointsStopAtTheMaximumAndShowTheWinScreen()
    {
        Play.Round();
        while (!Scenes.GameWinScreen.activeSelf)
        {
            Play.Answer(Play.NextPrompt(), true);
        }
        Assert.Equal(25, Scenes.PromptSystem.Points);
        Assert.Equal(1, Scenes.PointsBar.fillAmount);
        Assert.False(Scenes.GameOverScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void HealthReachingZeroShowsGameOverAndTouchesDuringInvincibilityCostNothing()
    {
        Play.Round();
        // Moving up 2 units and then right brings a hit that costs one health. A touch in the next
        // 60 frames still costs nothing, and returning 2 units down for 6 seconds takes health to
        // zero.
        Play.Frames(24, "up");
        Play.Frames(126, "right");
        Play.Frames(80);
        Assert.Equal(2, Scenes.Player.ShipHealth);

        Play.Frames(60);
        Assert.Equal(2, Scenes.Player.ShipHealth);

        Play.Frames(520);
        Play.Frames(24, "down");
        Play.Frames(6 * 60);
        Assert.Equal(0, Scenes.Player.ShipHealth);
        Assert.True(Scenes.GameOverScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void HealthPickUpAddsOne()
    {
        Play.Round();
        Play.Frames(36, "right");
        Play.Frames(12 * 60 - 26);
        float height = Object.FindObjectOfType<HealthPickUp>().transform.position.y;
        // At 5 units a second one unit takes 12 frames, so a pick-up at height 1.5 needs 18 frames
        // of up. The rest of the 150 frames leave time for it to reach the player.
        int frames = (int)(Mathf.Abs(height) * 12);
        Play.Frames(frames, height > 0 ? "up" : "down");
        Play.Frames(150 - frames);
        Assert.Equal(4, Scenes.Player.ShipHealth);
        Assert.Equal(4, Scenes.HealthBits.Count(x => x.activeSelf));
        Assert.Null(Object.FindObjectOfType<HealthPickUp>());
    }

    [Fact]
    public void CancelledTimerNeverRunsAndOneWhoseObjectIsDestroyedIsDropped()
    {
        Play.Round();
        bool ran = false;
        uint cancelled = Timer_Manager.AddTimer(Scenes.Player.gameObject, () => ran = true, 0.5f);
        var caller = new GameObject("Caller");
        uint dropped = Timer_Manager.AddTimer(caller, () => ran = true, 0.5f);
        Timer_Manager.CancelTimer(cancelled);
        Object.Destroy(caller);
        // The timer of the destroyed caller must be dropped within two frames. After 60 more
        // frames, well past both half-second timers, neither action has run.
        Play.Frames(2);
        Assert.Null(Timer_Manager.GetTimerData(dropped));

        Play.Frames(60);
        Assert.False(ran);
    }

    [Fact]
    public void PoolWhoseBulletsAreAllOutGrows()
    {
        Play.Round();
        PrefabPool pool = Scenes.PlayerBullets.PrefabPool;
        var taken = new HashSet<GameObject>();
        for (int i = 0; i < 200; i++)
        {
            taken.Add(pool.Next());
        }
        // None of the 200 objects taken is returned to the pool, so the 201st call must create a
        // new one.
        Assert.Equal(200, taken.Count);
        GameObject grown = pool.Next();
        Assert.NotNull(grown);
        Assert.DoesNotContain(grown, taken);
    }

    [Fact]
    public void OtherDirectionWithinTheDashWindowDoesNotDash()
    {
        Play.Round();
        Transform player = Scenes.Player.transform;
        Vector3 start = player.position;
        Play.Frames(1, "right");
        Play.Frames(1);
        Play.Frames(30, "up");
        Play.Frames(1);
        // Pressing up inside the dash window after a right tap is a different direction, so the
        // player only walks: 30 frames give exactly 2.5 units.
        Assert.Equal(2.5f, player.position.y - start.y, 3);
    }
}
