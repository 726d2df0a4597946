/*
 * Drives the main menu, level selector, credits, controls and pause menu through input frames,
 * then checks highlight styling, index limits and the build index each choice loads. Press holds
 * an input for one frame and releases it for one, so repeated presses arrive as separate steps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>Holds the input for one frame, then lets it go for one.</summary>
    static void Press(string input, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Scenes.Run(1, input);
            Scenes.Run(1);
        }
    }

    [Fact]
    public void MainMenuHighlightsTheChosenEntryAndOpensIt()
    {
        // Entry i of the main menu loads opens[i]. Entry 4, one past the array, quits instead.
        int[] opens = { 1, 22, 23, 21 };
        for (int entry = 0; entry < opens.Length; entry++)
        {
            Scenes.Start(0);
            Scenes.Run(1);
            Press("Vertical=-1", entry);
            var texts = Scenes.Find<Menu>().texto;
            for (int i = 0; i < texts.Length; i++)
            {
                // The chosen entry is drawn at size 100 in blue, every other at 70 in black.
                Assert.Equal(i == entry ? 100 : 70, texts[i].fontSize);
                Assert.Equal(i == entry ? Color.blue : Color.black, texts[i].color);
            }
            Scenes.Run(1, "Submit");
            Assert.Equal(opens[entry], Scene);
        }

        Scenes.Start(0);
        Press("Vertical=-1", 4);
        Scenes.Run(1, "Submit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MainMenuHighlightStaysWithinItsEntries()
    {
        Scenes.Start(0);
        Press("Vertical=1");
        Assert.Equal(0, Scenes.Find<Menu>().indice);
        // The index stays at 0 when moving up from 0, and six presses down stop at 4.
        Press("Vertical=-1", 6);
        Assert.Equal(4, Scenes.Find<Menu>().indice);
    }

    [Fact]
    public void SelectorShowsUnlockedLevelsAndLoadsOnlyThose()
    {
        Scenes.Start(22);
        // Max is set before the first frame runs, so icon 2 shows as unlocked and icon 3 as
        // locked.
        PlayerPrefs.SetInt("Max", 3);
        Scenes.Run(1);
        var icons = Scenes.Find<Menu_Selector>().icone;
        Assert.True(icons[2].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(icons[2].transform.GetChild(1).gameObject.activeSelf);
        Assert.False(icons[3].transform.GetChild(0).gameObject.activeSelf);

        Press("Horizontal", 3);
        // Three rights and one down reach index 11, so one row step moves eight icons. Locked icon
        // 11 is enlarged to 1.15 and outlined, but Submit stays on scene 22.
        Press("Vertical=-1");
        Assert.Equal(11, Scenes.Find<Menu_Selector>().indice);
        Assert.Equal(1.15f, icons[11].transform.localScale.x);
        Assert.True(icons[11].GetComponent<UnityEngine.UI.Outline>().enabled);
        Assert.False(icons[3].GetComponent<UnityEngine.UI.Outline>().enabled);
        Assert.Equal(1f, icons[3].transform.localScale.x);
        Scenes.Run(1, "Submit");
        Assert.Equal(22, Scene);

        Press("Vertical=1");
        // Icon 2 loads build index 3, so icon i opens level i + 1.
        Press("Horizontal=-1");
        Scenes.Run(1, "Submit");
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void SelectorStaysWithinItsGridAndItsLastIconLeadsToTheMainMenu()
    {
        Scenes.Start(22);
        Press("Horizontal=-1");
        Press("Vertical=1");
        Assert.Equal(0, Scenes.Find<Menu_Selector>().indice);
        // Moving past the grid's right and bottom stops at index 20, the last icon, whose Submit
        // returns to build index 0.
        Press("Horizontal", 12);
        Press("Vertical=-1", 2);
        Assert.Equal(20, Scenes.Find<Menu_Selector>().indice);
        Press("Horizontal");
        Assert.Equal(20, Scenes.Find<Menu_Selector>().indice);
        Scenes.Run(1, "Submit");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void CreditsAndControlsReturnToTheMainMenu()
    {
        foreach (int screen in new[] { 21, 23 })
        {
            Scenes.Start(screen);
            Scenes.Run(5, "Submit");
            Assert.Equal(0, Scene);
        }
    }

    [Fact]
    public void PauseStopsTimeAndItsMenuResumesOrLeaves()
    {
        Scenes.Start(1);
        // While time is stopped the menu still takes input.
        Press("Pause");
        var pause = Scenes.Find<Menu_Pause>();
        Assert.True(pause.menu_pause.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Two downs reach entry 1, drawn at 120 in white while the others go gray; two ups stop at
        // 0.
        Press("DownArrow", 2);
        Assert.Equal(120, pause.texto[1].fontSize);
        Assert.Equal(Color.white, pause.texto[1].color);
        Assert.Equal(Color.gray, pause.texto[0].color);
        Press("UpArrow", 2);
        Assert.Equal(0, pause.indice);
        Press("Return");
        Assert.False(pause.menu_pause.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // DownArrow is ignored while unpaused. Once paused, entry 1 with Return loads build index
        // 0.
        Press("DownArrow");
        Assert.Equal(0, pause.indice);
        Press("Pause");
        Press("DownArrow");
        Scenes.Run(1, "Return");
        Assert.Equal(0, Scene);
    }
}
