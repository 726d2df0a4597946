// The example plays Unity's part, nothing more. Its scenes are plain stand-ins for the game's scene files,
// which are not part of the sources: the objects the scripts look up and the inspector fields they read.
// It loads scene 0, then reads lines "FRAMES [Name[=value]]..." from standard input, holds those inputs
// for that many frames and prints a status line.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands in for the game's scene files and host: Build fills each loaded scene with objects, and
/// Main runs the frames each input line asks for, then prints Status.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Level turns these into masks with 1 &lt;&lt; layer: ground 256, door 512.
    /// </summary>
    const int GroundLayer = 8, DoorLayer = 9;

    public static void Main()
    {
        Start(0);
        // Stops at end of input or once Application.Quit sets Engine.quit; a blank line runs one
        // frame with nothing held.
        for (string line; !Engine.quit && (line = System.Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            // A leading integer is the frame count, else one frame runs and every word is an
            // input: "30 Jump" holds Jump for 30 frames; "0" or a negative count only changes what
            // is held.
            bool counted = words.Length > 0 && int.TryParse(words[0], out _);
            Run(counted ? int.Parse(words[0]) : 1, words.Skip(counted ? 1 : 0).ToArray());
            System.Console.WriteLine(Status());
        }
    }

    /// <summary>A fresh engine with the given scene loaded; its objects wake on the next frame.</summary>
    public static void Start(int scene)
    {
        // LoadScene only records the index and this Frame's end is what calls Build, so
        // sceneBuilder must be set first.
        Engine.Reset();
        Engine.sceneBuilder = Build;
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static void Run(int frames, params string[] inputs)
    {
        // The inputs replace what was held and stay held each frame; a button reads down only on
        // the first, as each frame records the held names for the next.
        Engine.Hold(inputs);
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
    }

    /// <summary>
    /// Null when no active object carries a T; Status relies on that to tell scenes apart.
    /// </summary>
    public static T Find<T>() where T : Component => GameObject.FindObjectOfType<T>();

    static string Status()
    {
        string status = $"frame {Engine.frame} scene {SceneManager.GetActiveScene().buildIndex} Max {PlayerPrefs.GetInt("Max")}";
        var menu = Find<Menu>();
        var selector = Find<Menu_Selector>();
        var move = Find<Move>();
        // First hit wins; Level builds Porta, Menu_Pause and Hud alongside Move, so they are
        // assumed present. Credits and controls get the bare line.
        if (menu != null) return status + " entry " + menu.texto[menu.indice].gameObject.name;
        if (selector != null)
            return status + $" icon {selector.indice} " + (selector.icone[selector.indice].transform.GetChild(0).gameObject.activeSelf ? "unlocked" : "locked");
        if (move == null) return status;
        var porta = Find<Porta>();
        var pause = Find<Menu_Pause>();
        // The leaf starts at the closed marker, 5.5 above the open one, and counts as open within
        // 1 unit of the open marker.
        bool open = Vector3.Distance(porta.porta_1.transform.position, porta.p1_pos_a.position) < 1;
        return status + $" player {move.transform.position} carrying {Move.carregando}" +
            $" pads {porta.recptor.Count(pad => pad.GetComponent<Receptor>().cont > 0)}/{porta.recptor.Length}" +
            $" door {(open ? "open" : "closed")} power {Find<Hud>().GetComponent<Image>().fillAmount:0.00}" +
            $" paused {(pause.ativar_Menu ? pause.texto[pause.indice].gameObject.name : "no")}";
    }

    /// <summary>
    /// The three service objects come in every scene; then 0 is the main menu, 1 to 20 levels, 21
    /// credits, 22 the level selector and any other index above 20 controls.
    /// </summary>
    static void Build(int scene)
    {
        new GameObject("GameController").AddComponent<GameController>();
        new GameObject("AudioManager").AddComponent<AudioManager>().sounds = new[] { Sound("Background", true), Sound("Porta", false) };
        new GameObject("SteamAchievements").AddComponent<SteamAchievements>();
        if (scene == 0)
            new GameObject("menu").AddComponent<Menu>().texto =
                new[] { "continue", "levels", "controls", "credits", "quit" }.Select(n => new GameObject(n).AddComponent<Text>()).ToArray();
        else if (scene == 22)
            new GameObject("selector").AddComponent<Menu_Selector>().icone = Enumerable.Range(0, 21).Select(Icon).ToArray();
        else if (scene > 20)
            new GameObject(scene == 21 ? "credits" : "controls").AddComponent<Menu_Credits>();
        else
            Level(scene);
    }

    static Sound Sound(string name, bool loop) => new Sound { name = name, loop = loop, clip = new AudioClip { name = name } };

    static GameObject Icon(int i)
    {
        var icon = new GameObject("icon " + i);
        icon.AddComponent<Outline>();
        Go("unlocked", icon.transform).SetActive(false);
        Go("locked", icon.transform);
        return icon;
    }

    /// <summary>One plain layout for levels 1 to 20, along +z: box, pad, door, exit; edges at x = +-10.</summary>
    static void Level(int level)
    {
        // Top at y 0, spanning x -10 to 10 and z -70 to 30, under the start, the enemy at z -60
        // and the exit at z 28.
        Solid(Go("ground", null, 0, -0.5f, -20, layer: GroundLayer), 20, 1, 100);

        // Centre y 0.5 with height 1 puts the player's bottom, like the feet point below, on the
        // ground top.
        var player = Go("player", null, 0, 0.5f, 0, "Player");
        Solid(player, 1.5f, 1, 1.5f);
        // Drag 5 scales velocity by 1 - 5 x 0.02 = 0.9 each physics step, after gravity is added.
        player.AddComponent<Rigidbody>().drag = 5;
        var move = player.AddComponent<Move>();
        Go("carry point", player.transform, 0, 2, 2.5f);
        var model = Go("model", player.transform);
        move.esteira = model.AddComponent<MeshRenderer>();
        move.feet_pos = Go("feet", player.transform, 0, -0.5f, 0).transform;
        Go("wheel", model.transform, 0.8f, 0, 0, "Roda");
        move.ground = 1 << GroundLayer;
        move.porta = 1 << DoorLayer;
        var dust = Go("dust");
        var shrink = dust.AddComponent<Dust_Destroy>();
        shrink.scale_dust = 0.05f;
        shrink.stop = 0.1f;
        // Components go on before Prefab, which drops the object's components from the engine
        // list; one added afterwards would be live and get messages.
        Engine.Prefab(dust);
        move.dash_particle = dust;

        var hud = Go("power", tag: "Power");
        hud.AddComponent<Image>();
        hud.AddComponent<Hud>();

        var box = Go("box", null, 0, 0.75f, 5, "Box");
        Solid(box, 1.5f, 1.5f, 1.5f);
        box.AddComponent<Rigidbody>().drag = 5;
        box.AddComponent<Box>();
        Go("outline", tag: "Contorno").AddComponent<MeshRenderer>();

        var pad = Go("pad", null, 0, 0, 12);
        Solid(pad, 3, 1, 3).isTrigger = true;
        var receptor = pad.AddComponent<Receptor>();
        receptor.desligado = new Material { name = "off" };
        receptor.ligado = new Material { name = "lit" };
        Go("base", pad.transform);
        Go("light", pad.transform, 0, 0.5f, 0).AddComponent<MeshRenderer>();

        var porta = Go("door", null, 0, 0, 20).AddComponent<Porta>();
        // Leaf world position (0, 3, 20) matches the closed marker; its layer is the one
        // move.porta masks.
        porta.porta_1 = Go("leaf", porta.transform, 0, 3, 0, layer: DoorLayer);
        Solid(porta.porta_1, 8, 6, 1);
        porta.porta_1.AddComponent<MeshRenderer>();
        porta.semafaro = Go("semaphore", porta.transform, 5, 4, 0);
        porta.semafaro.AddComponent<MeshRenderer>();
        porta.p1_pos_f = Go("closed", null, 0, 3, 20).transform;
        porta.p1_pos_a = Go("open", null, 0, -2.5f, 20).transform;
        porta.fade = new Material { name = "fade" };
        porta.normal = new Material { name = "normal" };
        porta.semafaro_fechado = new Material { name = "red" };
        porta.semafaro_aberto = new Material { name = "green" };
        porta.recptor = new[] { pad };
        Solid(Go("exit", null, 0, 1, 28, "Next"), 2, 2, 2).isTrigger = true;

        var rig = Go("camera rig", null, 0, 0.5f, 0).AddComponent<seguir_player>();
        rig.player = player.transform;
        var camera = Go("camera", rig.transform, 0, 8, -12, "MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.localEulerAngles = new Vector3(30, 0, 0);

        var trail = Go("trail", null, 0, 0.05f, 0).AddComponent<Rastro>();
        trail.player = player.transform;
        trail.ground = 1 << GroundLayer;
        trail.decal_d = Go("right decal", trail.transform, 0.8f, 0, 0);
        trail.decal_e = Go("left decal", trail.transform, -0.8f, 0, 0);
        trail.check_D = trail.decal_d.transform;
        trail.check_E = trail.decal_e.transform;
        trail.decal_d.AddComponent<MeshRenderer>();
        trail.decal_e.AddComponent<MeshRenderer>();

        var pause = Go("pause").AddComponent<Menu_Pause>();
        pause.menu_pause = Go("panel");
        pause.texto = new[] { "resume", "main menu" }.Select(n => Go(n, pause.menu_pause.transform).AddComponent<Text>()).ToArray();

        var loader = Go("loader").AddComponent<Loader>();
        loader.transitions = loader.gameObject.AddComponent<Animator>();

        if (level < 16) return;
        var enemy = Go("enemy", null, 0, 0.5f, -60, "Enemy");
        Solid(enemy, 2, 1, 2).isTrigger = true;
        // The agent's speed stays 0 here, so the frame loop moves it only once a speed is set.
        enemy.AddComponent<NavMeshAgent>();
        var ia = enemy.AddComponent<Ia_Enemy>();
        ia.target = player.transform;
        ia.esteira = enemy.AddComponent<MeshRenderer>();
        Go("enemy wheel", enemy.transform, 1, 0, 0, "Roda_Enemy");
    }

    /// <summary>
    /// Parenting comes before localPosition, so x, y and z are relative to the parent when one is
    /// given and world coordinates otherwise.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", int layer = 0)
    {
        var g = new GameObject(name) { tag = tag, layer = layer };
        if (parent != null) g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Size is the full box, not half extents; the collider is returned so a caller can mark it a
    /// trigger.
    /// </summary>
    static Collider Solid(GameObject g, float x, float y, float z)
    {
        var collider = g.AddComponent<Collider>();
        collider.size = new Vector3(x, y, z);
        return collider;
    }
}
