// The three scenes that the engine would load from the project, built in code with their prefabs:
// 0 boot, 1 menu, 2 track. Every clip and sprite is a named blank placeholder, every GUI rect lies inside
// 800x480.
using UnityEngine;

public static class Scenes
{
    const int RoadLayer = 8;

    public static void Register()
    {
        Engine.Scenes[0] = Boot;
        Engine.Scenes[1] = Menu;
        Engine.Scenes[2] = Track;
    }

    static void Boot()
    {
        GameObject manager = Make("GameManager");
        manager.AddComponent<DeviceInfo>();
        GameManager game = manager.AddComponent<GameManager>();
        game.cbAppKey = "chartboost app key";
        game.cbSecret = "chartboost app secret";

        GameObject audio = Make("Audio");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioManager>().gameMusic = Clip("music");
        game.audioObject = Engine.Prefab(audio);

        game.loadingObject = Engine.Prefab(Make("Loading").AddComponent<Loading>().gameObject);

        GamePause pause = Make("GamePause").AddComponent<GamePause>();
        pause.buttonSound = Clip("click");
        pause.posLblDistance = new Rect(200, 100, 200, 40);
        pause.posDistance = new Rect(400, 100, 200, 40);
        pause.posLblBestRun = new Rect(200, 150, 200, 40);
        pause.posBestScore = new Rect(400, 150, 200, 40);
        pause.posBtnFreeGame = new Rect(50, 400, 200, 50);
        pause.posbtnMainMenu = new Rect(300, 400, 200, 50);
        pause.posbtnReplay = new Rect(550, 400, 200, 50);
        game.pauseObject = Engine.Prefab(pause.gameObject);

        GameOver over = Make("GameOver").AddComponent<GameOver>();
        over.buttonSound = Clip("click");
        over.posLevelCleared = new Rect(300, 40, 200, 40);
        over.posLblDistance = new Rect(200, 100, 200, 40);
        over.posDistance = new Rect(400, 100, 200, 40);
        over.posLblBestRun = new Rect(200, 150, 200, 40);
        over.posBestScore = new Rect(400, 150, 200, 40);
        over.posBtnFreeGame = new Rect(50, 400, 200, 50);
        over.posbtnMainMenu = new Rect(300, 400, 200, 50);
        over.posbtnReplay = new Rect(550, 400, 200, 50);
        game.gameOverObject = Engine.Prefab(over.gameObject);
    }

    static void Menu()
    {
        Make("Main Camera").AddComponent<Camera>();
        Make("Background").AddComponent<SpriteRenderer>().sprite = Picture("menu background");
        Make("Title", 0, 3).AddComponent<SpriteRenderer>().sprite = Picture("title");
        for (int i = 0; i < 3; i++)
        {
            GameObject man = Make("StickMan", -9 - 3 * i, 0);
            man.AddComponent<SpriteRenderer>().sprite = Picture("stick man");
            man.AddComponent<StickMan>();
        }

        MenuScreen menu = Make("Menu").AddComponent<MenuScreen>();
        menu.buttonClickSound = Clip("click");
        menu.posPlayBtn = new Rect(300, 170, 200, 50);
        menu.posOptionBtn = new Rect(300, 230, 200, 50);
        menu.posTutorialBtn = new Rect(300, 290, 200, 50);
        menu.posMoreGamesBtn = new Rect(300, 350, 200, 50);

        PlayScreen play = Make("PlayScreen").AddComponent<PlayScreen>();
        play.buttonClickSound = Clip("click");
        play.posLevelSelectArea = new Rect(150, 60, 500, 80);
        play.posPlayBtn = new Rect(300, 410, 200, 50);
        for (int i = 0; i < play.levels.Length; i++)
        {
            LevelDetail level = Make("Track " + (i + 1)).AddComponent<LevelDetail>();
            level.LevelID = i + 1;
            level.LevelName = "Track " + (i + 1);
            level.speed = 5 + i;
            level.powerTime = Mathf.Clamp(5 - 0.5f * i, 2f, 5f);
            play.levels[i] = level;
            Engine.Prefab(level.gameObject);
        }
        menu.objPlay = Engine.Prefab(play.gameObject);

        OptionScreen option = Make("OptionScreen").AddComponent<OptionScreen>();
        option.buttonClickSound = Clip("click");
        option.posSoundArea = new Rect(150, 40, 500, 60);
        option.posMusicArea = new Rect(150, 105, 500, 60);
        option.posBackBtn = new Rect(300, 410, 200, 50);
        menu.objOption = Engine.Prefab(option.gameObject);

        Tutorial tutorial = Make("Tutorial").AddComponent<Tutorial>();
        tutorial.buttonClickSound = Clip("click");
        tutorial.posBackBtn = new Rect(580, 410, 200, 50);
        tutorial.img = new[] { Picture("tutorial page 1"), Picture("tutorial page 2") };
        menu.objTutorial = Engine.Prefab(tutorial.gameObject);
    }

    static void Track()
    {
        Make("Main Camera").AddComponent<Camera>();
        GameObject road = Road(-1, -1, 20);
        road.AddComponent<Mover>();

        // The runner starts a little above the first road and falls onto it; its feet are the ground check.
        GameObject player = Make("Player", -2.62f, 0.5f, 0.6f, 1);
        GameObject feet = Make("GroundCheck", -2.62f, 0);
        feet.transform.parent = player.transform;
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Collider2D>();
        PlayerController runner = player.AddComponent<PlayerController>();
        runner.jump = Clip("jump");
        runner.hit = Clip("hit");
        runner.dead = Clip("dead");
        runner.slide = Clip("slide");
        runner.transGroundCheck = feet.transform;
        runner.groundLayers = 1 << RoadLayer;

        GameObject ground = Make("Base", 0, -6.5f, 60, 1);
        ground.tag = "Base";
        ground.AddComponent<Collider2D>();

        RoadGenerator generator = Make("RoadGenerator", 9, 0).AddComponent<RoadGenerator>();
        generator.objRoad = Engine.Prefab(Road(0, 0, 1));
        generator.lastPlatform = road.transform;
        generator.guard = Engine.Prefab(Guard());

        GameObject clouds = Make("Clouds", 0, 4);
        clouds.AddComponent<ParticleSystem>();
        clouds.AddComponent<Cloud>();
    }

    static GameObject Road(float x, float y, float length)
    {
        GameObject road = Make("Road", x, y, length, 0.5f);
        road.tag = "Platform";
        road.layer = RoadLayer;
        road.AddComponent<Collider2D>();
        return road;
    }

    /// <summary>
    /// Starts left of the view; its plane is out of reach but by a jump, its car lies under the platforms
    /// and over the base.
    /// </summary>
    static GameObject Guard()
    {
        GameObject guard = Make("Guard", -12.05f, 0);
        AudioSource sound = guard.AddComponent<AudioSource>();
        sound.clip = Clip("guard");
        guard.AddComponent<Obstacles>().aus = sound;
        foreach ((string part, float y) in new[] { ("Plane", 6.5f), ("Car", -4.5f) })
        {
            GameObject vehicle = Make(part, -12.05f, y, 3, 0.5f);
            vehicle.tag = part;
            vehicle.AddComponent<Collider2D>();
            vehicle.transform.parent = guard.transform;
        }
        return guard;
    }

    static GameObject Make(string name, float x = 0, float y = 0, float width = 1, float height = 1)
    {
        GameObject o = new GameObject();
        o.name = name;
        o.transform.position = new Vector3(x, y, 0);
        o.transform.localScale = new Vector3(width, height, 1);
        return o;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static Sprite Picture(string name)
    {
        return new Sprite { name = name };
    }
}
