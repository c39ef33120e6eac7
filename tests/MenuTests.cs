/*
 * Drives the menu and map scenes through the example's commands and checks what the player sees
 * and what PlayerPrefs keep: the first start, the music and sound switches, the way to the map,
 * more games and the exit popup, and which stages the map lets start. Ad and audio calls are
 * checked through the lines their classes print to the captured console.
 */
using System.Linq;
using Rooster;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstStartUnlocksStageOneAndSwitchesMusicAndSoundOn()
    {
        Load("MenuScene");
        // The second load sees the preferences that the first start wrote, so the values checked
        // below must have survived a scene change.
        Load("MenuScene");

        Assert.Equal(1, GameSharePref.GetMaxLevel());
        Assert.True(SoundManager.Instance.IsSoundOn);
        Assert.True(Find<AudioSource>("rainforest").isPlaying);
        Assert.Equal("button_music", Find<UISprite>("Music").spriteName);
        Assert.Equal("button_sound", Find<UISprite>("Sound").spriteName);
        Assert.Contains("[ad] show banner", output.ToString());
    }

    [Fact]
    public void MusicButtonChoiceIsKeptAndSilencesTheMusic()
    {
        Load("MenuScene");
        Do("send Menu OnClickMusic");
        Assert.False(Find<AudioSource>("rainforest").isPlaying);

        Load("MenuScene");
        Assert.Equal("button_music_disable", Find<UISprite>("Music").spriteName);
        // With the music choice off, the reloaded menu must hold no active AudioSource at all.
        Assert.Empty(Object.FindObjectsOfType<AudioSource>());

        Do("send Menu OnClickMusic");
        Assert.Equal("button_music", Find<UISprite>("Music").spriteName);
        Assert.True(Find<AudioSource>("rainforest").isPlaying);
    }

    [Fact]
    public void SoundButtonSilencesEverySoundUntilSwitchedBackOn()
    {
        Load("MenuScene");
        Do("send Menu OnClickSound");
        SoundManager.Instance.PlaySound("victory");
        Assert.Equal("button_sound_disable", Find<UISprite>("Sound").spriteName);
        // The check leaves out the log prefix, so any line naming this sound fails it.
        Assert.DoesNotContain("play victory", output.ToString());

        Do("send Menu OnClickSound");
        SoundManager.Instance.PlaySound("victory");
        Assert.Equal("button_sound", Find<UISprite>("Sound").spriteName);
        Assert.Contains("[audio] play victory", output.ToString());
    }

    [Fact]
    public void MenuLeadsToTheMapMoreGamesAndTheExitPopup()
    {
        Load("MenuScene");
        Do("send Menu OnClickMoreGame");
        Do("key Escape");
        Assert.NotNull(MenuManager.Instance);
        // More games is expected only to log that its scene can't be loaded, which leaves the menu
        // up for Escape to open the exit popup.
        Assert.Contains("'MoreGamePotrait' couldn't be loaded", output.ToString());
        Assert.True(MenuManager.Instance.popupExit.gameObject.activeSelf);
        Assert.Contains("[ad] exit popup", output.ToString());

        Do("send Menu OnClickPlay");
        Assert.NotNull(Object.FindObjectOfType<MapManager>());
    }

    [Fact]
    public void MapUnlocksStagesUpToTheHighestAndStartsOnlyThose()
    {
        Load("MenuScene");
        Do("send Menu OnClickPlay");
        var items = Object.FindObjectsOfType<ItemLevel>();
        Assert.Equal(6, Object.FindObjectOfType<UIGrid>().transform.Cast<Transform>().Count());
        Assert.Equal(60, items.Length);
        Assert.Equal("1", items[0].txtLevel.text);
        Assert.All(items.Skip(1), item => Assert.Equal("level_item_disable", item.spriteMain.spriteName));

        // Item index i stands for stage i + 1: index 4 is locked and leaves the map in place for
        // Back, while index 0 below sets stage 1 and starts it.
        Do("send Item OnClick 4");
        Do("send Map OnClickBackMenu");
        Assert.NotNull(MenuManager.Instance);

        Do("send Menu OnClickPlay");
        Do("send Item OnClick 0");
        Assert.Equal(1, GameSharePref.GetCurrentStage());
        Assert.NotNull(SpawnerManager.Instance);
    }

    [Fact]
    public void MaxLevelRisesOnlyWhenTheCurrentStageIsTheHighest()
    {
        // Before any current stage is set, the max stays at 1; once the current stage 1 equals the
        // max, one call raises it to 2.
        GameSharePref.SetMaxLevel();
        GameSharePref.SetMaxLevel();
        Assert.Equal(1, GameSharePref.GetMaxLevel());

        GameSharePref.SetCurrentStage(1);
        GameSharePref.SetMaxLevel();
        Assert.Equal(2, GameSharePref.GetMaxLevel());
    }
}
