// Unity's part: the game's scenes and prefabs, as the editor holds them. Each holds just the objects,
// names, tags, components and inspector fields that the scripts look up and use.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Prefabs built once in Register, before any scene is added, because the scene builders below
    /// copy them into inspector fields.
    /// </summary>
    static GameObject okWindow, advWindow, buyWindow, rateWindow, loadScreen, forRate, starLine, onGame, orc, gameOver, heroArrow;

    public static void Register()
    {
        okWindow = OkWindow();
        // Each window root carries its component and one label. The ADV window also gets two
        // localized pictures.
        advWindow = Window<ADV_window>("ADV_window", "Text_adv");
        Picture("background", advWindow, "adv_window");
        Picture("btn_yes", advWindow, "adv_yes");
        buyWindow = Window<Buy_window>("Buy_window", "txt_buy");
        rateWindow = RateWindow();
        // Made with no parent, so each of these stays a free root object.
        loadScreen = Make("Loadscreen", null, typeof(LoadSceneAsinc));
        forRate = Make("For_rate", null, typeof(For_rate));
        // Each of the three labels is named after, and localized by, the same key.
        foreach (var key in new[] { "yes", "no", "later" })
            Label(key, forRate, key);
        starLine = Make("StarLine", null, typeof(Image), typeof(FonMoving));
        // The StarLine prefab starts 600 units left of its anchor.
        starLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(-600, 0);
        onGame = Make("OnGame", null, typeof(Image), typeof(btnOnGame));
        orc = Orc("Orc");
        gameOver = GameOverPanel("GameOver", null).gameObject;
        // Hero reads this field when GameScreen builds its heroes, so it must be set here in
        // Register first.
        heroArrow = Arrow<arrow>("arrow");
        // Registered under a resource path as a prefab, not as a scene.
        EngineHost.AddPrefab("AppAcheAdsPrefabs/AppAcheAdsCanvas", AppAcheAdsCanvas());
        // Each scene is given as a function that builds its root objects. Initializer holds the
        // Initializer and an empty Canvas.
        EngineHost.AddScene("Initializer", () => new[] { Make("Initializer", null, typeof(Initializer)), Make("Canvas", null) });
        EngineHost.AddScene("StartScreen", StartScreen);
        EngineHost.AddScene("MapScreen", MapScreen);
        EngineHost.AddScene("GameScreen", GameScreen);
        EngineHost.AddScene("ShopScreen", ShopScreen);
        EngineHost.AddScene("Share_Screen", () => new[] { Make("Canvas", null) });
    }

    // A UI object under parent, or a root when parent is null.
    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        // Every object gets a RectTransform ahead of the requested components, so code setting
        // anchoredPosition finds one. For example, Register sets StarLine's position.
        var g = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        if (parent != null)
            g.transform.SetParent(parent.transform, false);
        return g;
    }

    static T Make<T>(string name, GameObject parent) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    static Text Label(string name, GameObject parent, string key = "")
    {
        var text = Make<Text>(name, parent);
        // With an empty key no LocalizedText is added, so the text stays whatever the scripts set.
        if (key != "")
            text.gameObject.AddComponent<LocalizedText>().key = key;
        return text;
    }

    static Image Picture(string name, GameObject parent, string key = "")
    {
        var image = Make<Image>(name, parent);
        if (key != "")
            image.gameObject.AddComponent<LocalizedSprite>().key = key;
        return image;
    }

    /// <summary>
    /// Only the Image component is disabled. The object stays active, so scripts can still find it
    /// by name and show it.
    /// </summary>
    static Image Hidden(Image image)
    {
        image.enabled = false;
        return image;
    }

    // Art that the editor assigns; a named blank stands in for it.
    static Sprite[] Art(params string[] names)
    {
        // Each sprite carries only its name, which is what Show prints.
        return names.Select(n => new Sprite { name = n }).ToArray();
    }

    static GameObject Window<T>(string name, string textName) where T : Component
    {
        var window = Make(name, null, typeof(T));
        Label(textName, window);
        return window;
    }

    static GameObject OkWindow()
    {
        var window = Window<ok_window>("ok_window", "text_ok");
        // The share image under the ok window starts hidden.
        window.GetComponent<ok_window>().share_ = Hidden(Make<Image>("share", window));
        return window;
    }

    static GameObject RateWindow()
    {
        var rate = Make<Rate_window>("Rate_window", null);
        var window = rate.gameObject;
        // Five stars, star_1 to star_5, in array order.
        rate.star = Enumerable.Range(1, 5).Select(i => Make("star_" + i, window, typeof(Image))).ToArray();
        // Index 0 is the empty star and index 1 the full one.
        rate.star_fase = Art("star_empty", "star_full");
        Label("rate_text", window, "rate_text");
        rate.send = Make("send", window, typeof(Animator));
        rate.close = Make("close", window);
        rate.rate_2 = Hidden(Make<Image>("rate_2", window)).gameObject;
        rate.InputField = Make("InputField", window);
        Label("comment", rate.InputField, "comment");
        // The input field starts inactive, and its comment label under it with it. GameObject.Find
        // sees neither until the field is activated.
        rate.InputField.SetActive(false);
        return window;
    }

    static GameObject AppAcheAdsCanvas()
    {
        var canvas = Make("AppAcheAdsCanvas", null, typeof(AppAcheAdsScheduler));
        // The ad canvas: Panel/BodyPanel holding an Image, Header/headerText, and GoBtn/Text,
        // which starts as "Download".
        var body = Make("BodyPanel", Make("Panel", canvas));
        Make<Image>("Image", body);
        Label("headerText", Make("Header", body));
        Label("Text", Make("GoBtn", body)).text = "Download";
        return canvas;
    }

    static GameObject Arrow<T>(string name) where T : Component
    {
        // The BoxCollider gives Hit an enabled Collider to check, and the tag Arrow marks it.
        var arrow = Make(name, null, typeof(T), typeof(Rigidbody), typeof(BoxCollider), typeof(Image));
        arrow.tag = "Arrow";
        return arrow;
    }

    static GameObject Orc(string name)
    {
        var orc = Make<Orc>(name, null);
        orc.gameObject.tag = "Orc";
        // Tag Orc and a BoxCollider on the root, so "hit" can name the Orc and pass the collider
        // check.
        orc.gameObject.AddComponent<BoxCollider>();
        orc.bow_hand = Make("bow_hand", orc.gameObject, typeof(Image), typeof(Animator));
        orc.right_hand = Make("right_hand", orc.gameObject, typeof(Image), typeof(Animator));
        orc.persona = Make("persona", orc.gameObject, typeof(Image), typeof(Animator));
        // arrow_point hangs under bow_hand, so it moves with that hand.
        orc.arrow_point = Make("arrow_point", orc.bow_hand);
        // Each Orc built here makes its own arrow prefab, so the Orc prefab and the Orc placed in
        // GameScreen each get one.
        orc.arrow_prefab = Arrow<arrow_orc>("arrow_orc");
        return orc.gameObject;
    }

    static GameObject Hero(int number, GameObject canvas)
    {
        var hero = Make<Hero>("Hero_" + number, canvas);
        var body = hero.gameObject;
        body.tag = "Hero";
        body.AddComponent<BoxCollider>();
        body.AddComponent<Animator>();
        hero.bow_point = Make("bow_point", body);
        // bow and arrow_point hang under bow_point. bow, like pricel below, starts hidden.
        hero.bow = Hidden(Make<Image>("bow", hero.bow_point));
        hero.arrow_point = Make("arrow_point", hero.bow_point);
        // All three heroes share the one heroArrow prefab made in Register.
        hero.arrow_prefab = heroArrow;
        hero.bow_hand = Make("bow_hand", body, typeof(Image), typeof(Animator));
        hero.right_hand = Make("right_hand", body, typeof(Image), typeof(Animator));
        hero.persona = Make("persona", body, typeof(Image), typeof(Animator));
        hero.pricel = Hidden(Make<Image>("pricel", body));
        // Heroes start inactive, so GameObject.Find can't see them until a script activates one.
        body.SetActive(false);
        return body;
    }

    // The level start panel in the scene and the game over prefab: one panel, which GameOver shows
    // as either.
    static GameOver GameOverPanel(string name, GameObject parent)
    {
        var panel = Make<GameOver>(name, parent);
        var g = panel.gameObject;
        // The prefab keeps no heroes. GameScreen fills Heroys only for the scene copy.
        panel.Heroys = new GameObject[0];
        // Four sprites each, indexed 0 to 3.
        panel.Bows = Art("bow_0", "bow_1", "bow_2", "bow_3");
        panel.Arrows = Art("arrow_0", "arrow_1", "arrow_2", "arrow_3");
        panel.Result = Label("txtResult", g);
        panel.Share = Make<Image>("share", g);
        panel.Resurect = Make<Image>("resurect", g);
        panel.Re_Start = Make<Image>("restart", g);
        panel.start_txt = Label("start_txt", g, "Start_Map");
        // start_txt is localized with the key Start_Map and starts hidden.
        panel.start_txt.enabled = false;
        panel.Arrow = Make("arrow", g, typeof(Image));
        return panel;
    }

    static GameObject[] StartScreen()
    {
        // ShopScreen finds this object by the name Dont_destroy and plays sound[0] from its
        // AudioSources, so the order of the seven added below matters.
        var keep = Make("Dont_destroy", null, typeof(ADS), typeof(dont_destroy), typeof(ToastMessageScript));
        // 0 click, 1 close, 2 yes, 3 menu music, 4 game music, 5 shot, 6 hit
        for (int i = 0; i < 7; i++)
            keep.AddComponent<AudioSource>();
        var ads = keep.GetComponent<ADS>();
        ads.FirstLoadBannerHidden = true;
        ads.UnityAdsId = "1000001";
        ads.BannerId = "ca-app-pub-0000000000000000/0000000001";
        ads.InterstitialId = "ca-app-pub-0000000000000000/0000000002";
        ads.AppacheId = "orc_archer";
        ads.Loadscreen = loadScreen;
        // AppAcheAdsIcon waits for an object of this name. Every scene built here has a root named
        // Canvas, so the icon can appear in any of them.
        ads.NameParentForIcon = "Canvas";
        // Top-right anchor, set in by 30 units on each axis. AppAcheAdsIcon takes these as the
        // icon's anchors and anchoredPosition.
        ads.AnchorMin = ads.AnchorMax = new Vector2(1, 1);
        ads.BannerPositionX = ads.BannerPositionY = -30;
        var prefabs = keep.GetComponent<dont_destroy>();
        prefabs.Prefab_ADV = advWindow;
        prefabs.Prefab_Rate = rateWindow;
        prefabs.Prefab_ok = okWindow;
        prefabs.Prefab_Buy = buyWindow;
        // The toast label lives under Dont_destroy and starts hidden until ToastMessageScript
        // shows it.
        keep.GetComponent<ToastMessageScript>().toast = Label("Toast", keep);
        keep.GetComponent<ToastMessageScript>().toast.enabled = false;
        var canvas = Make("Canvas", null);
        Picture("background", canvas, "start_back");
        Label("Start", canvas, "Start");
        return new[] { keep, canvas };
    }

    static GameObject[] MapScreen()
    {
        var canvas = Make("Canvas", null, typeof(MapScreen));
        var map = canvas.GetComponent<MapScreen>();
        Make("BG", canvas);
        var lvls = Make("LvLs", canvas);
        // Eleven level images, LvL_0 to LvL_10. Only the first ten get the tag maps, so LvL_10
        // stays untagged.
        map.lvl = Enumerable.Range(0, 11).Select(i => Make<Image>("LvL_" + i, lvls)).ToArray();
        for (int i = 0; i < 10; i++)
            map.lvl[i].gameObject.tag = "maps";
        // Ten hidden backgrounds, fon_1 to fon_10, held in no field; scripts can only reach them
        // by name.
        for (int i = 1; i <= 10; i++)
            Hidden(Make<Image>("fon_" + i, canvas));
        map.btnSound = Make<Image>("btnSound", canvas);
        // The sound button starts with the very Sprite object stored as music_on.
        map.music_on = map.btnSound.sprite = Art("music_on")[0];
        map.music_off = Art("music_off")[0];
        map.Next = onGame;
        map.tutorial = Make("tutorial", canvas, typeof(Image), typeof(Animator));
        map.tutorial_2 = Make("tutorial_2", canvas, typeof(Image));
        map.Prefab_ForRate = forRate;
        map.Prefab_StarLine = starLine;
        map.Prefab_Quest = okWindow;
        map.txt_coins = Label("txt_coins", canvas);
        return new[] { canvas };
    }

    static GameObject[] GameScreen()
    {
        var canvas = Make("Canvas", null, typeof(GameScreen));
        var game = canvas.GetComponent<GameScreen>();
        game.BG = Make<Image>("BG", canvas);
        var bg = game.BG.gameObject;
        // BG holds the stars, a StarLine, the ship under fon_ship and two asteroids.
        Make("stars", bg);
        Make("StarLine", bg, typeof(Image));
        game.fon_ship = Make("fon_ship", bg, typeof(Image));
        game.Ship = Make<Image>("ship", game.fon_ship);
        game.fon_objects = new[] { Make<Image>("asteroid_1", bg), Make<Image>("asteroid_2", bg) };
        // The win window reuses the ok window prefab.
        game.Prefab_GameOver = gameOver;
        game.Prefab_Win = okWindow;
        game.Prefab_Orc = orc;
        game.Prefab_StarLine = starLine;
        game.Tutorial = Make("Tutorial", canvas);
        game.tutorial = Make("tutorial", game.Tutorial, typeof(Animator));
        game.btn_PlayPause = Make<Image>("btn_PlayPause", canvas);
        game.Pause = Make("Pause", canvas);
        Label("pause", game.Pause, "pause");
        game.Pause.SetActive(false);
        game.txt_lives = Label("txt_lives", canvas);
        game.txt_mission = Label("txt_mission", canvas);
        game.txt_coins = Label("txt_coins", canvas);
        game.lifes = 2;
        // An Orc placed in the scene under Orcs, apart from the Orc prefab.
        Orc("Orc").transform.SetParent(Make("Orcs", canvas).transform, false);
        Make("Arrow_mass", canvas);
        var heroes = Enumerable.Range(1, 3).Select(n => Hero(n, canvas)).ToArray();
        // The scene copy of the panel is named GameOver(Clone), sits under GO and gets the three
        // heroes.
        GameOverPanel("GameOver(Clone)", Make("GO", canvas)).Heroys = heroes;
        return new[] { canvas };
    }

    static GameObject[] ShopScreen()
    {
        var canvas = Make("Canvas", null, typeof(ShopScreen));
        var shop = canvas.GetComponent<ShopScreen>();
        // For each kind, three objects kind_1 to kind_3, each with a child named lock. Array index
        // i matches ShopScreen's item number i+1.
        Image[] Locks(string kind) => Enumerable.Range(1, 3).Select(n => Make<Image>("lock", Make(kind + "_" + n, canvas, typeof(Image)))).ToArray();
        shop.lock_bow = Locks("bow");
        shop.lock_arrow = Locks("arrow");
        shop.lock_hero = Locks("hero");
        shop.txt_coins = Label("txt_coins", canvas);
        return new[] { canvas };
    }
}
