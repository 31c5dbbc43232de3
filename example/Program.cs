using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static System.FormattableString;

Host.Register();
Engine.Load("Title");
for (string line; (line = Console.ReadLine()) != null;)
{
    var status = Host.Play(line);
    if (status != null)
        Console.WriteLine(status);
}

/// <summary>
/// The host's part that the engine's scenes would do: builds the scenes in code and wires the
/// scripts, holds typed keys for frames and tells what is on screen.
/// </summary>
public static class Host
{
    public const float RestY = -3.575f;
    public static Player player;
    public static Camera cam;
    static HashSet<string> shown = new();

    static readonly Dictionary<string, KeyCode> Keys = new()
    {
        ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["up"] = KeyCode.UpArrow,
        ["down"] = KeyCode.DownArrow, ["space"] = KeyCode.Space, ["e"] = KeyCode.E,
    };

    public static void Register()
    {
        Engine.AddScene("Title", () => Make("Title").AddComponent<Main>());
        Engine.AddScene("InGame", InGame);
        Engine.AddScene("Ending", () =>
        {
            var ending = Make("Ending");
            ending.AddComponent<Ending>().cuts =
                Enumerable.Range(0, 4).Select(i => Make($"cut{i}", parent: ending, active: false)).ToList();
        });
    }

    /// <summary>
    /// One typed line: keys joined by '+' or wait, then a count of frames (1 if left out). The keys
    /// go down in the first frame and stay held for the rest; then one status line.
    /// </summary>
    public static string Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return null;
        var keys = new List<KeyCode>();
        foreach (var word in words[0] == "wait" ? Array.Empty<string>() : words[0].Split('+'))
        {
            if (!Keys.TryGetValue(word, out var key))
                return $"unknown key '{word}': use left, right, up, down, space or e, joined by '+', or wait";
            keys.Add(key);
        }
        var frames = 1;
        if (words.Length > 1 && !int.TryParse(words[1], out frames))
            return $"'{words[1]}' is not a count of frames";
        Engine.Hold(keys.ToArray());
        for (var i = 0; i < frames; i++)
            Engine.Frame();
        return Status();
    }

    // Game time, scene, what the scene shows of itself, then the objects shown and hidden since the
    // line before.
    static string Status()
    {
        var now = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.name).ToHashSet();
        var changes = now.Except(shown).Select(n => " +" + n).Concat(shown.Except(now).Select(n => " -" + n));
        shown = now;
        var scene = Engine.scene switch
        {
            "Title" => Invariant($" screen {Screen.width}x{Screen.height}{(Screen.fullScreen ? " fullscreen" : "")}"),
            "InGame" => Invariant($" player {Pair(player.transform.position)} v {Pair(player.playerRigid.velocity)} camera {Pair(cam.transform.position)}"),
            _ => "",
        };
        return Invariant($"{Engine.time:0.00}s {Engine.scene}{scene}{string.Concat(changes)}");
    }

    static string Pair(Vector2 v) => Invariant($"({v.x:0.00}, {v.y:0.00})");

    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    static BoxCollider2D Box(GameObject o, float width, float height, bool trigger, float offsetY = 0)
    {
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(0, offsetY);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Ground(string name, float x, float y, float width, float height, bool active = true)
    {
        var ground = Make(name, x, y, active: active);
        ground.tag = "Ground";
        Box(ground, width, height, false);
        return ground;
    }

    // An interactive object: a 2 by 2 trigger box around the player's height with the script.
    static T Thing<T>(string name, float x, float y = RestY, bool active = true) where T : MonoBehaviour, new()
    {
        var thing = Make(name, x, y, active: active);
        Box(thing, 2, 2, true);
        return thing.AddComponent<T>();
    }

    static GameObject Icon(Component owner, string suffix = "Icon") =>
        Make(owner.gameObject.name + suffix, owner.transform.position.x, owner.transform.position.y + 1.5f, owner.gameObject, false);

    static void InGame()
    {
        var body = Make("Player", -20.3f, RestY);
        body.tag = "Player";
        player = body.AddComponent<Player>();
        player.playerRigid = body.AddComponent<Rigidbody2D>();
        player.playerRigid.gravityScale = 5;
        Box(body, 1, 1, false);
        player.groundTouchCheck = Box(body, 0.8f, 0.2f, true, -0.5f);
        player.playerAnim = body.AddComponent<Animator>();
        player.playerSpriteRend = body.AddComponent<SpriteRenderer>();
        player.itemsound = body.AddComponent<AudioSource>();
        (player.msgTime, player.playerSpeed, player.jumpHeight) = (2, 5, 15);
        player.jumpun = Make("jumpun");
        player.djun = Make("djun");
        player.hoo = Make("hoo", active: false);
        player.prot = Make("prot");
        player.tip = Make("tip");
        player.start = Make("start");
        player.start2 = Make("start2", active: false);
        player.getWatert = Make("getWatert", active: false);

        cam = Make("Camera").AddComponent<Camera>();
        cam.playerTransform = body.transform;
        cam.camHeight = 1;

        var box = Make("TextBox");
        var tbc = player.tbc = box.AddComponent<TextBoxControl>();
        tbc.player = player;
        tbc.textBox = Make("textBox", parent: box).AddComponent<Image>();
        tbc.ccman = Make("ccmanPortrait", parent: box, active: false).AddComponent<Image>();
        tbc.flowerMan = Make("flowerManPortrait", parent: box, active: false).AddComponent<Image>();
        tbc.boss = Make("bossPortrait", parent: box, active: false).AddComponent<Image>();
        tbc.stories = Enumerable.Range(0, 10)
            .Select(i => Make($"page{i}", parent: box, active: false).AddComponent<TMP_Text>()).ToList();

        // The ground's top is at RestY - 0.5, with one pit from x = -8 to -6 and a Die trigger under
        // the whole level.
        Ground("groundA", -16.5f, RestY - 1, 17, 1);
        Ground("groundB", 47, RestY - 1, 106, 1);
        var die = Make("die", 37.5f, -40);
        die.tag = "Die";
        Box(die, 125, 4, true);

        var meal = Thing<jumpMeal>("jumpMeal", -16);
        (meal.player, meal.ContactIcon) = (player, Icon(meal));
        var npc = Thing<NPCScript>("npc", -12);
        (npc.player, npc.ContactIcon) = (player, Icon(npc));
        var bird = Thing<SleepingBird>("sleepingBird", -2);
        (bird.player, bird.ContactIcon) = (player, Icon(bird));
        // The way is a ledge three units up, reached with a double jump, where the protein lies.
        var flowerMan = Thing<FlowerMan>("flowerMan", 10);
        (flowerMan.player, flowerMan.ContactIcon, flowerMan.ContactIcon2) = (player, Icon(flowerMan), Icon(flowerMan, "Icon2"));
        flowerMan.way = Ground("way", 5, RestY + 2.25f, 4, 0.5f, active: false);
        var protein = Thing<Protein>("protein", 5, RestY + 3);
        (protein.player, protein.ContactIcon) = (player, Icon(protein));
        var boss = Thing<BossScript>("boss", 25);
        (boss.player, boss.ContactIcon) = (player, Icon(boss));
        tbc.bossScript = boss;
        var quest = Thing<ccman>("ccman", 32, active: false);
        (quest.player, quest.ContactIcon, quest.fm, quest.q1) = (player, Icon(quest), flowerMan, Make("q1", active: false));
        boss.ccman = quest.gameObject;
        var hoopoe = Thing<Hoopoe>("hoopoe", 38);
        (hoopoe.player, hoopoe.ContactIcon) = (player, Icon(hoopoe));
        var item = Thing<QItem>("questItem", 45);
        (item.player, item.ContactIcon, item.cman) = (player, Icon(item), quest);
    }
}
