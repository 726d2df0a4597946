/*
 * Drives game levels frame by frame with Scenes.Start and Scenes.Run, then asserts on the scene
 * objects: door and pad, camera rig, dash bar, carried box, exit, restarts, enemy and trail. Each
 * test starts a level, holds named inputs for fixed frame counts, then reads state from found
 * components or tagged objects. The assertions depend on exact frame counts, so changes to speeds
 * or layouts change which ones hold.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Looked up by tag on every access, so after a level restart it returns the new player rather
    /// than the old one.
    /// </summary>
    static Transform Player => GameObject.FindGameObjectWithTag("Player").transform;
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>Level 1: picks up the box, carries it onto the pad and drops it there.</summary>
    static void BoxOntoPad()
    {
        // Both door tests build on the state these frame counts leave, with the box resting on the
        // pad.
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
        // Assert.Same checks for the exact ligado material object on the pad's second child, not
        // an equal copy.
        Assert.Same(receptor.ligado, receptor.transform.GetChild(1).GetComponent<Renderer>().material);
        Assert.Same(porta.semafaro_aberto, porta.semafaro.GetComponent<MeshRenderer>().material);
        // A leaf below y 0 means the door has dropped open.
        Assert.True(porta.porta_1.transform.position.y < 0);
        Assert.True(AudioManager.instance.sounds[1].source.isPlaying);
        Assert.Same(porta.normal, leaf.material);

        // Sixty more frames of forward input swap the leaf from the normal material to fade.
        Scenes.Run(60, "Vertical");
        Assert.Same(porta.fade, leaf.material);
    }

    [Fact]
    public void DoorClosesWhenThePadIsLeftOrThePlayerIsFar()
    {
        BoxOntoPad();
        var porta = Scenes.Find<Porta>();
        // Lifting the box off the pad drops the receptor count to 0, closes the signal and raises
        // the leaf above 2.5.
        Scenes.Run(1, "Pegar");
        Scenes.Run(40);
        Assert.Equal(0, porta.recptor[0].GetComponent<Receptor>().cont);
        Assert.Same(porta.semafaro_fechado, porta.semafaro.GetComponent<MeshRenderer>().material);
        Assert.True(porta.porta_1.transform.position.y > 2.5f);

        Scenes.Run(1, "Pegar");
        Scenes.Run(40);
        Assert.True(porta.porta_1.transform.position.y < 0);
        // The box is still on the pad here, so closing after sixty frames backward shows the
        // player's distance also matters.
        Scenes.Run(60, "Vertical=-1");
        Assert.True(porta.porta_1.transform.position.y > 2.5f);
    }

    [Fact]
    public void WalkingPushesThePlayerInTheCamerasFrameTurnsAndSquashesIt()
    {
        Scenes.Start(1);
        // Cam_e turns the camera first, so forward input then moves the player along +x, with z
        // near 0.
        Scenes.Run(45, "Cam_e");
        Scenes.Run(30, "Vertical");
        Assert.True(Player.position.x > 3);
        Assert.InRange(Player.position.z, -0.5f, 0.5f);
        // A yaw between 60 and 95 shows the turn, and a y scale below 0.95 shows the squash.
        Assert.InRange(Player.eulerAngles.y, 60, 95);
        Assert.True(Player.localScale.y < 0.95f);
    }

    [Fact]
    public void NoPushInTheAir()
    {
        Scenes.Start(1);
        // One frame lets the level settle before the player is lifted to y 5, where sideways input
        // must leave x exactly 0.
        Scenes.Run(1);
        Player.position = new Vector3(0, 5, 0);
        Scenes.Run(5, "Horizontal");
        Assert.Equal(0, Player.position.x);
    }

    [Fact]
    public void CameraRigFollowsAndTurnsUntilThePlayerFalls()
    {
        Scenes.Start(1);
        var rig = Scenes.Find<seguir_player>().transform;
        Scenes.Run(30, "Horizontal");
        // The rig lags, staying between x 0.5 and half a unit short of the player.
        Assert.InRange(rig.position.x, 0.5f, Player.position.x - 0.5f);
        Scenes.Run(10, "Cam_d");
        // Ten frames of Cam_d turn the rig to 340 degrees, compared to zero decimals.
        Assert.Equal(340, rig.eulerAngles.y, 0);

        // Forty more sideways frames take the player off the ground; soltar then freezes the rig
        // for the next five frames.
        Scenes.Run(40, "Horizontal");
        Assert.True(seguir_player.soltar);
        var stopped = rig.position;
        Scenes.Run(5);
        Assert.Equal(stopped, rig.position);
    }

    [Fact]
    public void DashPushesAlongTheLastDirectionAndDrainsThePowerBar()
    {
        Scenes.Start(14);
        // Five forward frames set the last direction and forty idle ones let the player stop
        // before dashing.
        Scenes.Run(5, "Vertical");
        Scenes.Run(40);
        float z = Player.position.z;
        Scenes.Run(1, "Dash");
        Assert.NotNull(Scenes.Find<Dust_Destroy>());
        var bar = Scenes.Find<Hud>().GetComponent<UnityEngine.UI.Image>();
        // Twenty-four frames on, z has grown by over five while the bar stays full; the next frame
        // removes the dust and empties it.
        Scenes.Run(24);
        Assert.True(Player.position.z > z + 5);
        Assert.Equal(1, bar.fillAmount);
        Scenes.Run(1);
        Assert.Null(Scenes.Find<Dust_Destroy>());
        Assert.Equal(0, bar.fillAmount);
        Scenes.Run(100);
        // After 100 frames the bar has refilled to 0.44 and is still gray; it turns white within
        // 125 more.
        Assert.Equal(0.22f * 2, bar.fillAmount, 3);
        Assert.Equal(Color.gray, bar.color);
        Scenes.Run(125);
        Assert.Equal(Color.white, bar.color);
    }

    [Fact]
    public void NoDashBelowLevelFourteen()
    {
        Scenes.Start(13);
        Scenes.Run(1);
        Scenes.Run(20, "Dash");
        Assert.Null(Scenes.Find<Dust_Destroy>());
        Assert.Equal(0, Player.position.z);
    }

    [Fact]
    public void PegarPicksUpTheOutlinedBoxWhichFollowsAndDropsIt()
    {
        Scenes.Start(1);
        Scenes.Run(1);
        var outline = GameObject.FindGameObjectWithTag("Contorno");
        var box = GameObject.FindGameObjectWithTag("Box").transform;
        // The outline shows from the first frame, with the box starting in reach.
        Assert.True(outline.GetComponent<MeshRenderer>().enabled);
        Scenes.Run(1, "Pegar");
        Scenes.Run(20, "Horizontal");
        Assert.True(Move.carregando);
        Assert.InRange(Vector3.Distance(box.position, Player.GetChild(0).position), 0, 1);
        Scenes.Run(30);
        Scenes.Run(1, "Pegar");
        Scenes.Run(30);
        Assert.False(Move.carregando);
        // After the drop and thirty frames of settling the box rests at y 0.75, checked to one
        // decimal.
        Assert.Equal(0.75f, box.position.y, 1);
        Scenes.Run(40, "Horizontal=-1");
        Assert.False(outline.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void PegarNeedsABoxInReachAndDropsNotFacingADoor()
    {
        Scenes.Start(1);
        Scenes.Run(30, "Vertical=-1");
        Scenes.Run(1, "Pegar");
        Assert.False(Move.carregando);

        // After carrying the box eighty frames forward, a second Pegar press leaves it held.
        Scenes.Start(1);
        Scenes.Run(1, "Pegar");
        Scenes.Run(80, "Vertical");
        Scenes.Run(1, "Pegar");
        Assert.True(Move.carregando);
    }

    [Fact]
    public void ExitSnapsThePlayerFadesAndLoadsTheNextLevel()
    {
        Scenes.Start(1);
        // Steps one frame at a time, at most 200, so the checks run on the first frame Move.next
        // is set.
        for (int i = 0; i < 200 && !Move.next; i++) Scenes.Run(1, "Vertical");
        var exit = GameObject.FindGameObjectWithTag("Next").transform.position;
        Assert.Equal((exit.x, exit.z), (Player.position.x, Player.position.z));
        // The scene stays 1 for 45 frames and becomes 2 within the next ten.
        Scenes.Run(45);
        Assert.Equal(1, Scene);
        Scenes.Run(10);
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void FallingRestartsTheLevel()
    {
        Scenes.Start(1);
        var move = Scenes.Find<Move>();
        // A restart keeps build index 1, so only a different Move instance shows that the level
        // was rebuilt.
        Scenes.Run(150, "Horizontal");
        Assert.Equal(1, Scene);
        Assert.NotSame(move, Scenes.Find<Move>());
    }

    [Fact]
    public void ABoxFarAboveOrBelowOrAnEnemysTouchRestartsTheLevel()
    {
        Scenes.Start(1);
        var move = Scenes.Find<Move>();
        Scenes.Run(1);
        GameObject.FindGameObjectWithTag("Box").transform.position = new Vector3(0, 20, 5);
        Scenes.Run(80);
        Assert.NotSame(move, Scenes.Find<Move>());

        Scenes.Start(16);
        Scenes.Run(1);
        move = Scenes.Find<Move>();
        // The enemy is placed one unit in front of the player; after contact, sideways input
        // leaves x at 0.
        Scenes.Find<Ia_Enemy>().transform.position = new Vector3(0, 0.5f, 1);
        Scenes.Run(1);
        Scenes.Run(20, "Horizontal");
        Assert.Equal(0, Player.position.x);
        Scenes.Run(60);
        Assert.NotSame(move, Scenes.Find<Move>());
    }

    [Fact]
    public void EnemyChasesThePlayerAndTurnsItsWheelsAndTrack()
    {
        Scenes.Start(16);
        Scenes.Run(1);
        var enemy = Scenes.Find<Ia_Enemy>();
        var wheel = GameObject.FindGameObjectWithTag("Roda_Enemy").transform;
        float away = Vector3.Distance(enemy.transform.position, Player.position);
        Scenes.Run(50);
        // Fifty frames close the gap by 570 * 0.02 = 11.4. The wheel and track checks use 51
        // frames, the earlier single frame plus these fifty: 360 - 153 = 207 degrees, and a track
        // offset of 51 * 0.1 * 0.02 = 0.102.
        Assert.Equal(away - 570 * 0.02f, Vector3.Distance(enemy.transform.position, Player.position), 0);
        Assert.Equal(360 - 51 * 3, wheel.eulerAngles.z, 0);
        Assert.Equal(51 * 0.1f * 0.02f, enemy.esteira.material.mainTextureOffset.y, 3);
    }

    [Fact]
    public void TrailFollowsThePlayerAndHidesTheSideOffTheGround()
    {
        Scenes.Start(1);
        var trail = Scenes.Find<Rastro>();
        Scenes.Run(20, "Horizontal");
        Assert.InRange(trail.transform.position.x, Player.position.x - 1, Player.position.x);
        Assert.Equal(Player.eulerAngles.y, trail.transform.eulerAngles.y);
        Scenes.Run(20, "Vertical=-1");
        Assert.True(trail.decal_d.GetComponent<MeshRenderer>().enabled);

        // At x 10.2, after fifteen frames, decal_d stays shown while decal_e is hidden.
        Player.position = new Vector3(10.2f, 0.5f, 0);
        Scenes.Run(15);
        Assert.True(trail.decal_d.GetComponent<MeshRenderer>().enabled);
        Assert.False(trail.decal_e.GetComponent<MeshRenderer>().enabled);
    }
}
