/*
 * Scripted runs of the planet levels and of pause and mute, each a sequence of frame and input
 * commands through the Play helpers followed by assertions on positions, animator states,
 * renderers, audio and scene. Tests that start at the level itself use Opened, which runs through
 * the opening first. The static sound hub carries game_done between runs, so some tests set it
 * before acting and then check it.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Planet levels: the opening, the runner, death, the warp out; pause and mute in both kinds of level.</summary>
public class PlanetTests
{
    [Fact]
    public void OpeningWipesOpenThenRunnerWalksInFromTheGateWhileThePlanetSpinsUp()
    {
        Open("level1", "2");
        Assert.False(Get<Renderer>("player").enabled);
        // After the two opening frames the transition's x scale reads 24.8, which is 25 less 0.2.
        Assert.Equal(25 - 0.2f, GameObject.Find("tran1").transform.localScale.x, 4);
        Run("80");
        Assert.Null(GameObject.Find("wipe"));
        // By frame 82 the wipe object is gone and the transition has shrunk to zero or below.
        Assert.True(GameObject.Find("tran1").transform.localScale.x <= 0);

        Run("send warp start");
        Assert.Equal(new Vector3(-6, 0.5f, 0), Pos("player"));
        Assert.True(Get<Renderer>("player").enabled);
        Assert.True(Get<Renderer>("thread").enabled);
        Assert.Equal("spawn", Anim("player"));
        game_controller control = Get<game_controller>("game controller");
        Run("5");
        Assert.Equal(0.1f, control.rotate_speed, 4);
        // Five frames from x −6 at 0.16 per frame puts the runner at −5.2. The thread's x scale
        // tracks the 0.8 covered since the gate.
        Assert.Equal(-6 + 5 * 0.16f, Pos("player").x, 4);
        Assert.Equal(Pos("player").x + 6, GameObject.Find("thread").transform.localScale.x, 4);
        Assert.NotEqual(Quaternion.identity, GameObject.Find("planet").transform.rotation);

        Run("40");
        // After 45 frames, 0.16 × 45 = 7.2 would overshoot the 6 units to x 0, so the runner stops
        // there and the opening ends.
        Assert.Equal(0, Pos("player").x);
        Assert.False(control.starting);
        Assert.Equal(0.2f, control.rotate_speed);
        Assert.Equal("player_running", Anim("player"));
    }

    [Fact]
    public void RunnerJumpsOncePerPressAndLandsOnThePlanet()
    {
        Opened("level1");
        Run("1 Jump");
        Assert.True(Playing("jump"));
        // On the press frame the vertical velocity is 18 less 6 × 9.81 / 60, about 17.019.
        Assert.Equal(18 - 6 * 9.81f / 60, Get<Rigidbody2D>("player").velocity.y, 3);
        // Jump stays held for all 60 frames. The runner lands at height 0.5 and does not jump
        // again.
        Run("60 Jump");
        Assert.Equal(0.5f, Pos("player").y, 3);
        Assert.Equal(0, Get<Rigidbody2D>("player").velocity.y);
        // One frame with Jump released lets the next press count as new, so the runner leaves the
        // ground again.
        Run("1", "1 Jump");
        Assert.True(Pos("player").y > 0.5f);
    }

    [Theory]
    [InlineData(20, true)]
    [InlineData(31, false)]
    public void RunnerOffTheGroundKeepsAJumpForTheGhostJumpFrames(int framesInAir, bool jumps)
    {
        Opened("level1");
        // Height 30 is far above the planet, so the runner spends the given frames falling.
        GameObject.Find("player").transform.position = new Vector3(0, 30, 0);
        Run(framesInAir + "", "1 Jump");
        // A press after 20 frames of falling still jumps, while one after 31 does not.
        Assert.Equal(jumps, Get<Rigidbody2D>("player").velocity.y > 0);
    }

    [Theory]
    [InlineData("trigger player deadbox")]
    [InlineData("fall")]
    public void DeathFadesOutFasterEachFrameAndReloadsTheLevel(string death)
    {
        Opened("level1");
        // Placing the runner below the surface makes the next frame count as a fall death.
        if (death == "fall") GameObject.Find("player").transform.position = new Vector3(0, -1, 0);
        Run(death == "fall" ? "1" : death);
        player_ground player = Get<player_ground>("player");
        Assert.True(player.dead);
        Assert.Equal("dead", Anim("player"));
        Assert.True(Playing("diesound"));
        Assert.True(Get<game_controller>("game controller").dead);

        Run("2");
        Assert.Equal("dead", Get<transition_fade>("fade").gamestate);
        float[] alpha = new float[3];
        for (int i = 0; i < 3; i++)
        {
            alpha[i] = Get<SpriteRenderer>("fade").color.a;
            Run("1");
        }
        // Each frame adds more alpha than the last, so the fade speeds up.
        Assert.True(alpha[2] - alpha[1] > alpha[1] - alpha[0]);

        Run("60");
        Assert.Equal("level1", Program.scene);
        // A new player component after the reload shows the scene was built again, not reset in
        // place.
        Assert.NotSame(player, Get<player_ground>("player"));
        Assert.False(Get<player_ground>("player").dead);
    }

    [Theory]
    [InlineData("level1", false, "space1", "space")]
    [InlineData("level1", true, "levelselect", "credits")]
    [InlineData("level4", false, "intro4", "credits")]
    public void WarpClosesTheGateFadesOutAndLoadsTheNextSceneWithItsSong(string scene, bool gameDone, string next, string song)
    {
        Opened(scene);
        // game_done is set before the warp because the next scene and song depend on it.
        sound_controller.game_done = gameDone;
        Run("trigger player warp");
        Assert.True(Get<player_ground>("player").ending);
        Assert.Equal("warpclose", Anim("warp"));
        Assert.Equal("ending", Get<transition_fade>("fade").gamestate);
        Run("140");
        Assert.Equal(next, Program.scene);
        Assert.True(Playing(song));
        Assert.Equal(0.3f, Get<AudioSource>(song).volume);
        // game_done ends true if it was already set, or if the warp led to intro4.
        Assert.Equal(gameDone || next == "intro4", sound_controller.game_done);
    }

    [Fact]
    public void CameraShakeAlternatesAndDecaysToRest()
    {
        Open("level1", "1");
        Assert.Equal(0.2f, Pos("Main Camera").x, 4);
        Run("1");
        // One frame later the camera has flipped sides and lost 0.005 of its offset.
        Assert.Equal(-0.195f, Pos("Main Camera").x, 4);
        Run("40");
        Assert.Equal(new Vector3(0, 0, -10), Pos("Main Camera"));
    }

    [Fact]
    public void WarpThreadShowsAfter500UnpausedFrames()
    {
        Opened("level1");
        // The 200 frames between the two pause presses are spent paused and do not count toward
        // the thread's threshold.
        Run("1 pause", "200", "1 pause");
        Assert.False(Get<Renderer>("warpthread").enabled);
        Run("189");
        Assert.False(Get<Renderer>("warpthread").enabled);
        // The thread appears only on the frame after those 189.
        Run("1");
        Assert.True(Get<Renderer>("warpthread").enabled);
    }

    [Theory]
    [InlineData("level1", "planet")]
    [InlineData("space1", "stuff")]
    public void PauseAndMuteToggleOnlyAfterTheOpening(string scene, string moving)
    {
        // Inside the first 20 frames, pause, m and n change nothing.
        Open(scene, "20", "1 pause", "1 m", "1 n");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.3f, sound_controller.vol);

        // Once the opening has finished, the same pause press freezes time.
        Run("send warp start", "300", "1 pause");
        Assert.Equal(0, Time.timeScale);
        Transform world = GameObject.Find(moving).transform;
        Quaternion rotation = world.rotation;
        Vector3 position = world.position;
        Run("10");
        Assert.Equal(rotation, world.rotation);
        Assert.Equal(position, world.position);
        Run("1 pause", "10");
        Assert.Equal(1, Time.timeScale);
        // At least one of rotation or position must have moved after unpausing.
        Assert.True(!rotation.Equals(world.rotation) || !position.Equals(world.position));

        Run("1 m");
        Assert.Equal(0, Get<AudioSource>("menu song").volume);
        // A frame without m between the two presses makes the second press count as a new one,
        // restoring the music volume to 0.3.
        Run("1", "1 m");
        Assert.Equal(0.3f, Get<AudioSource>("menu song").volume);
        Run("1 n");
        Assert.Equal(0, sound_controller.vol_sfx);
        Run("1", "1 n");
        // n toggles the effects volume between 0 and 0.5.
        Assert.Equal(0.5f, sound_controller.vol_sfx);
    }
}
