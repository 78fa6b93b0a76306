/*
 * Scripted runs of the space levels: the opening, jetpack thrust and bounce, death, the end warp
 * and the asteroids, driven through the Play helpers with frame and input commands. Each case
 * checks scroll velocity, player and jetpack placement, particle emission, sound volumes and the
 * scene loaded afterwards.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Space levels: the opening, flight, death, the warp out, and the asteroids.</summary>
public class SpaceTests
{
    [Fact]
    public void OpeningEasesTheScrollAndSlidesTheRunnerToStartWithTheJetpack()
    {
        Open("space1", "10", "send warp start", "1");
        // One frame after the warp starts, the scroll is at −0.35 and the runner has moved 0.004
        // from −6.
        Assert.Equal(-0.35f, Get<Rigidbody2D>("stuff").velocity.x, 4);
        Assert.Equal(-6 + 0.004f, Pos("player").x, 4);
        Assert.True(Get<Renderer>("jetpack").enabled);

        Run("300");
        // After 300 more frames the scroll has settled at −0.2 and the runner at x −5.
        Assert.Equal(-0.2f, Get<Rigidbody2D>("stuff").velocity.x);
        Assert.Equal(-5, Pos("player").x);
        Assert.False(Get<game_controller_space>("game controller").starting);
        Assert.Equal("player_jetpack", Anim("player"));
        // The jetpack follows the runner, 0.36 to its left and at depth 1.
        Assert.Equal(new Vector3(-5.36f, Pos("player").y, 1), Pos("jetpack"));
    }

    [Fact]
    public void ThrustPushesUpAndDownWithItsJetAndSoundAndBounceMirrorsTheFall()
    {
        Opened("space1");
        Run("30 Vertical=1");
        Assert.True(Get<Rigidbody2D>("player").velocity.y > 0);
        Assert.True(Get<ParticleSystem>("jetdown").enableEmission);
        Assert.False(Get<ParticleSystem>("jetup").enableEmission);
        // Upward thrust fires the downward jet and sets the jetpack sound to a third of 0.5.
        Assert.Equal(0.5f / 3, sound_controller.jetpack.volume);
        Run("60 Vertical=-1");
        Assert.True(Get<Rigidbody2D>("player").velocity.y < 0);
        Assert.True(Get<ParticleSystem>("jetup").enableEmission);
        Assert.False(Get<ParticleSystem>("jetdown").enableEmission);
        // A frame with no input stops both jets and silences the jetpack.
        Run("1");
        Assert.False(Get<ParticleSystem>("jetup").enableEmission);
        Assert.Equal(0, sound_controller.jetpack.volume);
        // While paused, holding thrust keeps the jetpack silent.
        Run("1 pause Vertical=1");
        Assert.Equal(0, sound_controller.jetpack.volume);
        Run("1", "1 pause");

        GameObject player = GameObject.Find("player");
        // A falling velocity of (3, −6) is set so the bounce can be seen mirroring it.
        player.rigidbody2D.velocity = new Vector2(3, -6);
        float y = player.transform.position.y;
        Run("trigger player bounce");
        // The bounce drops horizontal speed, flips the vertical sign and lifts the runner 0.2.
        Assert.Equal(new Vector2(0, 6), player.rigidbody2D.velocity);
        Assert.Equal(y + 0.2f, player.transform.position.y, 4);
        Assert.True(Playing("footstep"));
    }

    [Theory]
    [InlineData("collide asteroidpart player")]
    [InlineData("trigger player deadbox")]
    public void HitKillsTheRunnerFlingsTheJetpackAndReloads(string hit)
    {
        Opened("space1");
        Run("30 Vertical=1", hit);
        player_space player = Get<player_space>("player");
        Assert.True(player.dead);
        Assert.Equal("dead", Anim("player"));
        Assert.False(Get<Collider2D>("player").enabled);
        // On death the jetpack is flung left at 10, with collider and sound off.
        Assert.Equal(-10, Get<Rigidbody2D>("jetpack").velocity.x);
        Assert.Equal(0, sound_controller.jetpack.volume);
        // The death sound plays only for an asteroid collision, not for the deadbox.
        Assert.Equal(hit.StartsWith("collide"), Playing("diesound"));
        Run("2");
        Assert.Equal("dead", Get<transition_fade>("fade").gamestate);

        Run("60");
        Assert.Equal("space1", Program.scene);
        Assert.NotSame(player, Get<player_space>("player"));
        Assert.False(Get<player_space>("player").dead);
    }

    [Theory]
    [InlineData(false, "intro1", "menu song")]
    [InlineData(true, "levelselect", "credits")]
    public void WarpEndStopsTheScrollClosesTheGateAndLoadsTheNextScene(bool gameDone, string next, string song)
    {
        Opened("space1");
        sound_controller.game_done = gameDone;
        Run("trigger player warpend");
        Assert.True(Get<player_space>("player").ending);
        // Reaching the end warp stops the scroll at once.
        Assert.Equal(0, Get<Rigidbody2D>("stuff").velocity.x);
        Assert.Equal("warpclose", Anim("warpend"));
        Assert.Equal("ending", Get<transition_fade>("fade").gamestate);
        Run("140");
        Assert.Equal(next, Program.scene);
        Assert.True(Playing(song));
        Assert.Equal(0.3f, Get<AudioSource>(song).volume);
    }

    [Fact]
    public void AsteroidsDriftSpinAndLeaveUnlessGiantAndHitsOnScreenPitchBySize()
    {
        Open("space1", "60");
        GameObject asteroid = GameObject.Find("asteroid");
        // After 60 frames the asteroid sits near x 11, turned 20 degrees about z.
        Assert.Equal(11, asteroid.transform.position.x, 3);
        Assert.Equal(Quaternion.Euler(0, 0, 20).z, asteroid.transform.rotation.z, 3);

        // Off screen at x 25, a hit plays no sound. Moved to x 0, the same hit plays at pitch 2.
        asteroid.transform.position = new Vector3(25, 0, 0);
        Run("collide asteroid stuff");
        Assert.False(Playing("asteroihit"));
        asteroid.transform.position = new Vector3(0, 0, 0);
        Run("collide asteroid stuff");
        Assert.True(Playing("asteroihit"));
        Assert.Equal(2, sound_controller.asteroidhit.pitch);

        asteroid.GetComponent<asteroid>().giant = true;
        // At x −36 a giant asteroid is kept, while an ordinary one is removed on the next frame.
        asteroid.transform.position = new Vector3(-36, 0, 0);
        Run("1");
        Assert.NotNull(GameObject.Find("asteroid"));
        asteroid.GetComponent<asteroid>().giant = false;
        Run("1");
        Assert.Null(GameObject.Find("asteroid"));
    }
}
