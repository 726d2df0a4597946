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
        int[] opens = { 1, 22, 23, 21 };
        for (int entry = 0; entry < opens.Length; entry++)
        {
            Scenes.Start(0);
            Scenes.Run(1);
            Press("Vertical=-1", entry);
            var texts = Scenes.Find<Menu>().texto;
            for (int i = 0; i < texts.Length; i++)
            {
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
}
