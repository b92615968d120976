/*
 * Builds the scene the scripts expect (../shared/scene.md) in code, as the engine would load it:
 * the objects they find by name, their components, the prefab templates and placeholder clips
 * wired into the public fields as the inspector would. No art, no layout beyond that.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills Engine's scene in one call to Build. Add and Image make live objects whose behaviours
/// register with Engine and get Awake and Start on the next Engine.Frame, so every field set here
/// is already in place when the scripts start. Prefab and Ball make templates through
/// Engine.Prefab: GameObject.Find misses them and they get no messages, yet Object.Instantiate
/// copies them with all their components.
/// </summary>
public static class Scene
{
    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static Image Image(string name, bool enabled = true, float alpha = 1)
    {
        Image image = Add<Image>(name);
        image.enabled = enabled;
        image.color = new Color(1, 1, 1, alpha);
        return image;
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>
    /// The template's position becomes each clone's starting position, because Engine.Copy copies
    /// localPosition. For example, a clone of JP_Red_Ball_2 starts at (8.5, 0, 0).
    /// </summary>
    static GameObject Prefab(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.transform.position = new Vector3(x, y, z);
        return prefab;
    }

    /// <summary>
    /// Components on a template are copied onto every clone. Each instantiated ball therefore gets
    /// its own ball_push and a Rigidbody with the template's velocity, which is zero here.
    /// </summary>
    static GameObject Ball(string name, float x, float y)
    {
        GameObject ball = Prefab(name, x, y);
        ball.AddComponent<ball_push>();
        ball.AddComponent<Rigidbody>();
        return ball;
    }

    /// <summary>Drops whatever scene there was and builds this one; the frames start it.</summary>
    public static void Build()
    {
        // Reset comes first: it empties any earlier scene and host state, and sets the platform
        // back to LinuxPlayer and the language to English.
        Engine.Reset();

        // Camera.main looks the camera up by the name "Main Camera". ScreenToWorldPoint turns
        // click points through this position and 30° tilt.
        Camera camera = Add<Camera>("Main Camera");
        camera.transform.position = new Vector3(0, 3, -9);
        camera.transform.eulerAngles = new Vector3(30, 0, 0);
        Add<DataControl>("DataManager");
        new GameObject("GameStart");
        foreach (string name in new[] { "soundtext", "TimeDisp", "CoinDisp", "PayoutDisp", "SJPDisp", "RedDisp", "BlueDisp" })
            Add<Text>(name);
        foreach (string name in new[] { "Panel", "Mask", "jc_mark" })
            Image(name);
        for (int i = 1; i <= 3; i++)
        {
            // No parent is set, so localPosition is the world position. Each reel's two images sit
            // at y 65 and 169, which is 104 apart.
            Image("reel" + i + "-1").transform.localPosition = new Vector3(0, 65, 0);
            Image("reel" + i + "-2").transform.localPosition = new Vector3(0, 65 + 104, 0);
        }
        for (int i = 1; i <= 5; i++)
            Image("slot-" + i, false);
        foreach (string name in new[] { "RedBall-disp-", "BlueBall-disp-" })
            for (int i = 1; i <= 3; i++)
                Image(name + i, false);
        foreach (string name in new[] { "RedBall-Blank-", "BlueBall-Blank-" })
            for (int i = 1; i <= 3; i++)
                Image(name + i);
        Add<BallDispFlash>("RedBallDisp").mode = 0;
        Add<BallDispFlash>("BlueBallDisp").mode = 1;
        for (int i = 1; i <= 3; i++)
        {
            catmove cat = Image("cat-" + i, true, 0).gameObject.AddComponent<catmove>();
            cat.start_x = -200;
            cat.end_x = -60;
        }
        // Both objects get hit_flash, but only the second is kept. It is handed to
        // MainGame.hit_flash below as a live object, not a template.
        Image("Panel-light-1", false).gameObject.AddComponent<hit_flash>();
        GameObject hitFlash = Image("hit_flash", false).gameObject;
        hitFlash.AddComponent<hit_flash>();
        Image("jpc_menu", true, 0).gameObject.AddComponent<menu_contorol>();
        Text jpcText = Add<Text>("jpc_text");
        jpcText.color = new Color(1, 1, 1, 0);
        jpcText.gameObject.AddComponent<menu_text_contorol>();
        // The six JP ball templates sit 1.5 units from this point along x or y: at (8.5 or 11.5,
        // 0) and at (10, ±1.5).
        Add<ChallengeBase>("challenge_core").transform.position = new Vector3(10, 0, 0);
        Add<ChallengeBase>("challenge_base");

        jpchallenge_controll jp = Add<jpchallenge_controll>("JackpotChallenge");
        jp.gameObject.AddComponent<AudioSource>();
        jp.JP_Red_Ball_1 = Ball("JP_Red_Ball_1", 11.5f, 0);
        jp.JP_Red_Ball_2 = Ball("JP_Red_Ball_2", 8.5f, 0);
        jp.JP_Blue_Ball_1 = Ball("JP_Blue_Ball_1", 11.5f, 0);
        jp.JP_Blue_Ball_2 = Ball("JP_Blue_Ball_2", 8.5f, 0);
        jp.JP_Blue_Ball_3 = Ball("JP_Blue_Ball_3", 10, 1.5f);
        jp.JP_Blue_Ball_4 = Ball("JP_Blue_Ball_4", 10, -1.5f);
        jp.red_light = Prefab("red_light");
        jp.blue_light_1 = Prefab("blue_light_1");
        jp.blue_light_2 = Prefab("blue_light_2");
        jp.audioClip1 = Clip("jp_win");

        sjp_controll sjp = Add<sjp_controll>("sjp_base");
        sjp.gameObject.AddComponent<AudioSource>();
        sjp.gameObject.AddComponent<AudioSource>();
        sjp.ball = Prefab("sjp_ball");
        sjp.ball.AddComponent<sjp_ball_move>();
        sjp.ball.AddComponent<Rigidbody>();
        sjp.audioClip1 = Clip("sjp_jackpot");
        sjp.audioClip2 = Clip("sjp_pocket");

        Add<inbox>("inbox");
        ballcatch catcher = Add<ballcatch>("ballcatch");
        catcher.gameObject.AddComponent<AudioSource>();
        catcher.gameObject.AddComponent<AudioSource>();
        catcher.audioClip1 = Clip("ball_catch");
        catcher.audioClip2 = Clip("coin_catch");
        Add<OutArea>("OutArea");
        // Objects that share a name are told apart by creation order. In the host's commands,
        // HitArea#3 is the one with number 3, while sjp_hit#0 has number 1.
        for (int i = 0; i < 8; i++)
            Add<HitArea_check>("HitArea").number = i;
        for (int i = 1; i <= 4; i++)
            Add<sjp_hit>("sjp_hit").number = i;

        MovePusher pusher = Add<MovePusher>("pusher");
        pusher.isMove = true;
        pusher.gameObject.AddComponent<Rigidbody>();
        pusher.transform.position = new Vector3(0, 0, -5.5f);
        MoveBox box = Add<MoveBox>("MoveBox");
        box.StartPointX = -0.5f;
        // The chained assignments make start and end equal on y and z, so the box's two end points
        // differ only in x, from -0.5 to 0.5.
        box.StartPointY = box.EndPointY = 0.5f;
        box.StartPointZ = box.EndPointZ = -4;
        box.EndPointX = 0.5f;
        box.MoveTime = 3;
        box.isMove = true;

        MainGame game = Add<MainGame>("MainGame");
        game.gameObject.AddComponent<AudioSource>();
        game.coin = Prefab("coin 1");
        game.coin_drop = Prefab("coin_drop");
        game.red_ball = Prefab("ball_red");
        game.blue_ball = Prefab("ball_blue");
        game.start_text = Prefab("start_text");
        // Renderer.Copy gives each clone its own Material. Recolouring one start_text clone
        // therefore leaves the template and the other clones unchanged.
        game.start_text.AddComponent<Renderer>();
        game.start_text.AddComponent<Start_Text_Contorol>();
        game.kakuhen = Prefab("kakuhen");
        game.hit_flash = hitFlash;
        game.audioClip1 = Clip("slot_hit");
    }
}
