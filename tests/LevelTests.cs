using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    static Transform Player => GameObject.FindGameObjectWithTag("Player").transform;

    /// <summary>Level 1: picks up the box, carries it onto the pad and drops it there.</summary>
    static void BoxOntoPad()
    {
        Scenes.Start(1);
        Scenes.Run(1, "Pegar");
        Scenes.Run(35, "Vertical");
        Scenes.Run(25);
        Scenes.Run(1, "Pegar");
        Scenes.Run(40);
    }

    [Fact]
    public void BoxOnThePadOpensTheDoorWhichSoundsAndFadesBetweenCameraAndPlayer()
    {
        BoxOntoPad();
        var porta = Scenes.Find<Porta>();
        var receptor = porta.recptor[0].GetComponent<Receptor>();
        var leaf = porta.porta_1.GetComponent<MeshRenderer>();
        Assert.Same(receptor.ligado, receptor.transform.GetChild(1).GetComponent<Renderer>().material);
        Assert.Same(porta.semafaro_aberto, porta.semafaro.GetComponent<MeshRenderer>().material);
        Assert.True(porta.porta_1.transform.position.y < 0);
        Assert.True(AudioManager.instance.sounds[1].source.isPlaying);
        Assert.Same(porta.normal, leaf.material);

        Scenes.Run(60, "Vertical");
        Assert.Same(porta.fade, leaf.material);
    }
}
