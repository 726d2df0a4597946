/*
 * Checks the objects that outlive a scene. GameController keeps the highest level under Max in
 * PlayerPrefs, AudioManager sets up and plays sounds, and SteamAchievements stores achievements
 * through SteamUserStats. Each test loads further scenes and confirms the same instance survives
 * with no duplicate.
 */
using System.IO;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void OneControllerKeepsTheHighestLevelReached()
    {
        Scenes.Start(5);
        Scenes.Run(1);
        var controller = GameController.gameController;
        Assert.Equal(5, PlayerPrefs.GetInt("Max"));
        // Starting at level 5 records 5, and loading lower levels or menus afterwards never lowers
        // it.
        Assert.Equal(5, GameController.save_Level);

        foreach (int scene in new[] { 3, 0, 21 })
        {
            SceneManager.LoadScene(scene);
            Scenes.Run(2);
            Assert.Equal(5, PlayerPrefs.GetInt("Max"));
        }
        Assert.Same(controller, Scenes.Find<GameController>());
        // After four scene loads exactly one GameController exists, and it is the first one.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.GetComponent<GameController>() != null);
    }

    [Fact]
    public void SavedLevelBelowOneIsRaisedToOne()
    {
        Scenes.Start(0);
        // Written before the first frame, so the controller reads -2 and raises it to 1.
        PlayerPrefs.SetInt("Max", -2);
        Scenes.Run(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Max"));
    }

    [Fact]
    public void OneAudioManagerGivesEachSoundItsSourceAndPlaysTheBackground()
    {
        Scenes.Start(0);
        Scenes.Run(1);
        var manager = AudioManager.instance;
        SceneManager.LoadScene(1);
        Scenes.Run(2);
        Assert.Same(manager, Scenes.Find<AudioManager>());
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.GetComponent<AudioManager>() != null);
        foreach (var sound in manager.sounds)
        {
            Assert.Same(sound.clip, sound.source.clip);
            // Each source takes its sound's clip, volume, pitch and loop. Only sounds[0] plays
            // after loading.
            Assert.Equal((sound.volume, sound.pitch, sound.loop), (sound.source.volume, sound.source.pitch, sound.source.loop));
        }
        Assert.True(manager.sounds[0].source.isPlaying);
        Assert.False(manager.sounds[1].source.isPlaying);
    }

    [Fact]
    public void UnknownSoundWarnsAndPlaysNothing()
    {
        Scenes.Start(0);
        Scenes.Run(1);
        // Console output is captured to read the warning, then restored before asserting so later
        // output reaches the console again.
        var console = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetOut(output);
        AudioManager.instance.Play("Buzina");
        System.Console.SetOut(console);
        Assert.Equal("warning: Sound: Buzina not found!", output.ToString().Trim());
        Assert.False(AudioManager.instance.sounds[1].source.isPlaying);
    }

    [Fact]
    public void TheSavedLevelsAchievementIsStored()
    {
        Scenes.Start(2);
        Scenes.Run(1);
        Assert.Contains("firstLevel", SteamUserStats.stored);
        var achievements = SteamAchievements.steamAchievements;
        SceneManager.LoadScene(0);
        Scenes.Run(2);
        Assert.Same(achievements, Scenes.Find<SteamAchievements>());
    }

    [Fact]
    public void LeavingTheLastLevelStoresProAndOpensTheCredits()
    {
        Scenes.Start(20);
        // Sixty idle frames on level 20 store nothing; walking forward stores pro and loads build
        // index 21.
        Scenes.Run(60);
        Assert.DoesNotContain("pro", SteamUserStats.stored);
        Scenes.Run(200, "Vertical");
        Assert.Contains("pro", SteamUserStats.stored);
        Assert.Equal(21, SceneManager.GetActiveScene().buildIndex);
    }
}
