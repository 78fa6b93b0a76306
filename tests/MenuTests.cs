/*
 * Drives whole scenes through the host's commands and checks the results: the cutscenes' fade and
 * the jump into the next level, the level select's movement from slot to slot, and the sound hub's
 * song changes. Each test opens a scene, runs frames with held input, and reads objects back by
 * name, such as the fade copy, the player's position and animation, and each source's volume and
 * playing flag.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Cutscenes, the level select and the sound hub.</summary>
public class MenuTests
{
    /// <summary>
    /// The intro cutscene leads to level1 with "ice", while intro4 returns to the level select with
    /// the menu song.
    /// </summary>
    [Theory]
    [InlineData("intro", "planetsfade", "level1", "ice")]
    [InlineData("intro4", "planet4", "levelselect", "menu song")]
    public void CutsceneFadesInThenJumpLoadsTheNextLevelWithItsSong(string scene, string animation, string next, string song)
    {
        Open(scene, "2");
        Assert.Equal(animation, Anim("planets"));
        Assert.InRange(Get<SpriteRenderer>("fade").color.a, 0.98f, 0.999f);
        Run("250");
        Assert.Null(GameObject.Find("fade"));

        Run("2 Jump");
        Assert.True(Playing("deathsound"));
        Assert.InRange(Get<SpriteRenderer>("fade").color.a, 0.001f, 0.02f);
        Run("210");
        Assert.Equal(next, Program.scene);
        Assert.True(Playing(song));
        Assert.Equal(0.3f, Get<AudioSource>(song).volume);
        // Only the intro case switches away from the menu song; after intro4 the menu song keeps
        // playing.
        Assert.Equal(scene == "intro", !Playing("menu song"));
    }

    [Fact]
    public void LevelSelectMovesOneSlotPerPressAndLoadsTheSlotsLevel()
    {
        Open("levelselect", "1");
        Assert.True(sound_controller.game_done);
        Assert.Equal(-9, Pos("player").x);
        Assert.Equal("run", Anim("player"));

        Run("5 Horizontal=-1", "1");
        Assert.Equal(-9, Pos("player").x);
        Assert.True(Playing("footstep"));
        for (int i = 0; i < 7; i++) Run("3 Horizontal=1", "1");
        // The slots are 3 apart, from -9 to 9. Six presses reach 9 from -9, and the seventh is
        // held at the edge, just as the left press at -9 was.
        Assert.Equal(9, Pos("player").x);
        Assert.Equal("run", Anim("player"));
        Run("1 Horizontal=-1");
        Assert.Equal(6, Pos("player").x);
        Assert.Equal("jetpack", Anim("player"));

        // Alternating an empty frame with a press makes each Horizontal a fresh press. Four steps
        // left from 6 reach -6, the slot that loads space1.
        for (int i = 0; i < 4; i++) Run("1", "1 Horizontal=-1");
        Run("1", "1 Jump", "5 Jump Horizontal=1");
        Assert.Equal(-6, Pos("player").x);
        Run("200");
        Assert.Equal("space1", Program.scene);
        Assert.True(Playing("space"));
        Assert.False(Playing("menu song"));
    }

    [Fact]
    public void SoundHubCrossfadesSongsAndSwitchesAtOnceWhileMuted()
    {
        Open("intro", "1");
        Assert.True(Playing("menu song"));
        Assert.Equal(0.3f, Get<AudioSource>("menu song").volume);
        foreach (string song in Scenes.Music)
            Assert.Equal(song == "menu song", Playing(song));

        sound_controller.changeSong("ice", 0.01f);
        Run("1");
        // With a rate of 0.01 per frame, one frame raises ice to 0.01 and lowers the menu song to
        // 0.29. Thirty more frames bring ice to 0.3 and stop the menu song.
        Assert.Equal(0.01f, Get<AudioSource>("ice").volume, 4);
        Assert.Equal(0.29f, Get<AudioSource>("menu song").volume, 4);
        Run("30");
        Assert.False(Playing("menu song"));
        Assert.Equal(0.3f, Get<AudioSource>("ice").volume);

        // Unknown names are ignored without throwing, and changing to the song already playing
        // leaves it at 0.3.
        sound_controller.changeSong("no such song", 2);
        sound_controller.playSound("no such sound");
        sound_controller.changeSong("ice", 2);
        Run("30");
        Assert.True(Playing("ice"));
        Assert.Equal(0.3f, Get<AudioSource>("ice").volume);
        foreach (string song in Scenes.Music)
            Assert.Equal(song == "ice", Playing(song));

        sound_controller.muteMusic();
        sound_controller.changeSong("space", 2);
        Run("1");
        Assert.False(Playing("ice"));
        Assert.True(Playing("space"));
        // While muted, the switch is immediate and the new song starts at volume 0.
        Assert.Equal(0, Get<AudioSource>("space").volume);

        Application.LoadLevel("levelselect");
        Run("1");
        Assert.True(Playing("space"));
    }
}
