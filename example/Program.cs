/*
 * The start: does the engine's part on the stand-ins. It opens the page stand-in, builds the menu
 * (build index 0) and a level (build indices 1 to 10) in code as the engine would load them from
 * their scene files, runs frames at 60 a second, and reads the player's commands (README.md).
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static bool quit;

    public static void Main()
    {
        Page.Open(typeof(YYGSDK).Assembly);
        Engine.Scene(0, Menu);
        for (int i = 1; i <= 10; i++)
        {
            Engine.Scene(i, Level);
        }
        Application.quitting += () => quit = true;
        SceneManager.LoadScene(0);
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!quit && !lines.IsCompleted)
        {
            Engine.Frame();
            while (!quit && lines.TryTake(out string line))
            {
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            Thread.Sleep(1000 / 60);
        }
    }

    static void Command(string[] words)
    {
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        GameObject other = words.Length > 2 ? GameObject.Find(words[2]) : null;
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "click" when target?.GetComponent<Button>() is Button button:
                if (button.enabled && button.interactable)
                {
                    button.onClick.Invoke();
                }
                else
                {
                    Console.WriteLine(words[1] + " can't be clicked now");
                }
                return;
            case "hit" when target != null && other?.GetComponent<Collider>() is Collider collider:
                var own = target.GetComponent<Collider>();
                if (collider.enabled && (own == null || own.enabled))
                {
                    target.SendMessage("OnTriggerEnter", collider);
                }
                else
                {
                    Console.WriteLine(words[1] + " and " + words[2] + " can't touch: a collider is off");
                }
                return;
            case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds):
                Engine.Run(seconds);
                return;
            case "page" when words.Length == 2 && (words[1] == "hidden" || words[1] == "visible"):
                Page.Visibility(words[1]);
                return;
            case "show":
                Show();
                return;
            case "quit":
                quit = true;
                return;
        }
        Console.WriteLine("unknown command or name: " + string.Join(" ", words));
    }

    static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}, time scale {Time.timeScale}");
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            var shown = new[]
            {
                t.GetComponent<Text>() is Text text ? $"text \"{text.text}\" {text.color}" : null,
                t.GetComponent<Image>() is Image image && image.enabled ? "image" + (image.sprite == null ? "" : " " + (image.sprite.name ?? "sprite"))
                    + (image.fillAmount < 1 ? $" fill {image.fillAmount:0.##}" : "") + (image.color.Equals(Color.white) ? "" : " " + image.color) : null,
                t.GetComponent<Button>() is Button button ? "button " + (button.enabled && button.interactable ? "on" : "off") : null,
                t.GetComponent<Animator>() is Animator animator && animator.ToString() != "" ? "animator " + animator : null,
            };
            Console.WriteLine("  " + t.gameObject.name + " " + string.Join(", ", shown.Where(s => s != null)));
        }
    }

    static GameObject Go(string name, Transform parent = null, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent);
        return go;
    }

    static GameObject Button(string name, Transform parent, params UnityAction[] onClick)
    {
        var go = Go(name, parent, typeof(Button), typeof(Image));
        foreach (var call in onClick)
        {
            go.GetComponent<Button>().onClick.AddListener(call);
        }
        return go;
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void Menu()
    {
        var sdk = Go("YYGSDK", null, typeof(YYGSDK), typeof(BrowserListening)).GetComponent<YYGSDK>();
        Go("Canvas", sdk.transform);
        Go("Logo", Go("Black", Go("Overlay", sdk.transform).transform, typeof(Image)).transform);
        sdk._adNotTip = Go("AdNotTip", sdk.transform);
        sdk._adFailedTip = Go("AdFailedTip", sdk.transform);
        Button("TipOk", sdk._adNotTip.transform, sdk.TipsBtnOk);
        sdk._adNotTip.SetActive(false);
        sdk._adFailedTip.SetActive(false);
        Go("Global", null, typeof(quanju), typeof(AudioSource)).GetComponent<AudioSource>().clip = new AudioClip { name = "music" };

        var ui = Go("UI", null, typeof(UIMa)).GetComponent<UIMa>();
        ui._BJ = Go("Background");
        ui._mainPanel = Go("MainPanel");
        ui.PlayBtn = Button("PlayBtn", ui._mainPanel.transform, ui.SelectLevelBtn);
        Button("MoreBtn", ui._mainPanel.transform, ui.MoreGame);
        var sound = Button("SoundBtn", ui._mainPanel.transform).AddComponent<Sound>();
        sound.SoundOff = sound.GetComponent<Image>();
        sound.on = new Sprite { name = "sound-on" };
        sound.off = new Sprite { name = "sound-off" };
        sound.GetComponent<Button>().onClick.AddListener(sound.SoundBtn);
        var links = Go("Links", ui._mainPanel.transform, typeof(LogoUICtrl)).GetComponent<LogoUICtrl>();
        links._sceneName = "Menu";
        links._nameID = "boomerang";
        Button("LogoBtn", links.transform, links.Logo);
        Button("MoreGamesBtn", links.transform, links.More);
        var tile = Button("OtherGame", Go("OtherGames", ui._mainPanel.transform).transform).AddComponent<OtherGameCtrl>();
        tile.GetComponent<Button>().onClick.AddListener(tile.MoreGameClick);
        var loading = Go("Loading", ui._mainPanel.transform, typeof(Loadding));
        for (int i = 0; i < 3; i++)
        {
            Go("Dot" + (i + 1), loading.transform, typeof(RectTransform), typeof(Image));
        }
        ui.YinsiBtn = new[] { Button("YinsiBtn", ui._mainPanel.transform, ui.yinsiShow) };
        ui.mask = Go("Mask");

        ui._SelectLevelBJ = Go("SelectLevelBackground");
        ui._SelectLevel = Go("SelectLevel");
        ui.Grid = Go("Grid", ui._SelectLevel.transform);
        var colors = ui._SelectLevel.AddComponent<ColorHUAN>();
        var locks = ui._SelectLevel.AddComponent<JIESUO>();
        var fields = typeof(ColorHUAN).GetFields().Where(f => f.FieldType == typeof(Text)).ToArray();
        var choices = new UnityAction[] { colors.One, colors.Two, colors.Three, colors.Four, colors.Five, colors.Six, colors.Seven, colors.Eight, colors.Nine, colors.Ten };
        locks.Imagenum = new GameObject[fields.Length];
        for (int i = 0; i < fields.Length; i++)
        {
            var label = Button("Level" + (i + 1), ui.Grid.transform, choices[i]);
            fields[i].SetValue(colors, label.AddComponent<Text>());
            label.GetComponent<Text>().text = (i + 1).ToString();
            locks.Imagenum[i] = Go("Lock" + (i + 1), label.transform, typeof(Image));
        }
        var go = Button("Go", ui._SelectLevel.transform, ui.StartBtn);
        go.GetComponent<Button>().onClick.AddListener(go.AddComponent<LoadCurrentLevel>().LoadLeven);

        ui.yinsi = Go("Yinsi", null, typeof(Text));
        ui.yinsi.GetComponent<Text>().text = "Privacy policy";
        ui.Agree = Button("Agree", ui.yinsi.transform, ui.AgreeThis);
        Button("NoAgree", ui.Agree.transform, ui.NoAgreeThis);
        ui.CloseBtn = Button("CloseBtn", ui.yinsi.transform, ui.YinsiClose, () => ui.yinsi.SetActive(false));
    }

    static void Level()
    {
        var manager = Go("LevelManager", null, typeof(LevelManager)).GetComponent<LevelManager>();
        var buttons = Go("UIManager", null, typeof(UIManager)).GetComponent<UIManager>();
        manager._victoryBackgroundAnimator = Go("VictoryBackground", null, typeof(Animator)).GetComponent<Animator>();
        manager._victoryTextAnimator = Go("VictoryText", null, typeof(Animator), typeof(Text)).GetComponent<Animator>();
        manager._lossTextAnimator = Go("LossText", null, typeof(Animator), typeof(Text)).GetComponent<Animator>();
        manager._nextButtonAnimator = Button("Next", null, buttons.NextButton).AddComponent<Animator>();
        manager._retryButtonAnimator = Button("Retry", null, buttons.ReplayButton).AddComponent<Animator>();
        manager._homeButtonAnimator = Button("HomeLoss", null, buttons.HomeButton).AddComponent<Animator>();
        manager._homeButtonAnimator1 = Button("HomeWin", null, buttons.Home).AddComponent<Animator>();
        manager.skip = Button("Skip", null, buttons.SKIP);
        manager.home = Button("Home", null, buttons.HomeButton);
        manager.refresh = Button("Refresh", null, buttons.ReplayButton);
        for (int i = 1; i <= 10; i++)
        {
            var item = Go("LevelItem" + i, manager.transform, typeof(LevelItem), typeof(Button));
            Go("Number" + i, item.transform, typeof(Text));
            var stars = Go("Stars" + i, item.transform);
            for (int s = 1; s <= 3; s++)
            {
                Go("Star" + i + "." + s, stars.transform, typeof(Image));
            }
        }
        Go("LevelText", null, typeof(Text), typeof(levelText));
        var icon = Go("Icon", null, typeof(Image), typeof(IconFilling), typeof(IconFillingAnimation)).GetComponent<IconFillingAnimation>();
        Set(icon, "_animationTimer", 1f);
        Set(icon, "_animationTimer2", 1f);
        Set(icon, "_intermediateTimer", 1f);
        Set(Go("SlowMotion", null, typeof(SlowMotionEffect)).GetComponent<SlowMotionEffect>(), "_slowMotionTimer", 1f);

        var boomerang = Go("Boomerang", null, typeof(BoxCollider));
        boomerang.tag = "Boomerang";
        for (int i = 1; i <= 3; i++)
        {
            var cube = Go("Cube" + i, null, typeof(ImageCube), typeof(AudioSource), typeof(BoxCollider));
            cube.transform.position = new Vector3(i * 2, 0, 5);
            cube.GetComponent<AudioSource>().clip = new AudioClip { name = "cube-hit" };
        }
        var enemy = Go("Enemy", null, typeof(Enemy), typeof(Animator), typeof(CapsuleCollider)).GetComponent<Enemy>();
        enemy._boomerang = Go("EnemyBoomerang", enemy.transform);
        var sidestep = Go("Sidestep", null, typeof(Enemy_sidestep), typeof(Animator), typeof(CapsuleCollider)).GetComponent<Enemy_sidestep>();
        sidestep._boomerang = Go("SidestepBoomerang", sidestep.transform);
        var jump = Go("JumpBox", null, typeof(EnemyJumpCollider), typeof(BoxCollider));
        jump.GetComponent<EnemyJumpCollider>()._enemyCollider = sidestep.GetComponent<CapsuleCollider>();
        sidestep._jumpCollider = jump.GetComponent<BoxCollider>();
        var barrel = Go("Barrel", null, typeof(ExplosionBarrel), typeof(MeshRenderer), typeof(AudioSource), typeof(BoxCollider)).GetComponent<ExplosionBarrel>();
        barrel.GetComponent<AudioSource>().clip = new AudioClip { name = "explosion" };
        Set(barrel, "_explosionRadius", 3f);
        var blast = Go("Blast", barrel.transform, typeof(SphereCollider));
        blast.tag = "ExpBarrel";
        barrel._explosion = blast.GetComponent<SphereCollider>();
        var blastForEnemies = Go("BlastForEnemies", barrel.transform, typeof(BoxCollider));
        blastForEnemies.tag = "ExpBarrelCollider";
        barrel._explosionForEnemies = blastForEnemies.GetComponent<BoxCollider>();
        barrel._explosionFX = Go("Explosion", barrel.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();

        var camera = Go("Camera", null, typeof(SmoothFollow)).GetComponent<SmoothFollow>();
        camera.target = boomerang.transform;
        Go("Propeller", null, typeof(Propeller));
        var colors = Go("Particles", null, typeof(particleColorChanger)).GetComponent<particleColorChanger>();
        colors.colorChangeList = new[]
        {
            new particleColorChanger.colorChange { Name = "smoke", colored_ParticleSystem = new[] { Go("Smoke", colors.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>() }, customer_Gradient = new Gradient() },
        };
        Go("Hint", Go("HintPanel").transform, typeof(Text), typeof(TextSet)).GetComponent<Text>().text = "Throw the boomerang at the cubes";
        Go("Tutorial", null, typeof(TimeToOff), typeof(Text)).GetComponent<Text>().text = "Tap to throw";
        Go("Debris", null, typeof(destroyMe));
    }
}
