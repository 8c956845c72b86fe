// One test a job of shared/JOBS.md, played as the player plays it.
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Plays the game through GameTest's helpers, one test per job: each test boots fresh, sends taps,
/// frame waits, releases, scripted hits and keys through Game.Do, then checks scenes, texts,
/// sprites, time scale, saved PlayerPrefs and the statics of Initializer and the level's
/// GameScreen. Steps run in order because each command acts on what the earlier ones left open,
/// such as a cloned window that a later tap answers. The last test boots nothing and drives the
/// SimpleJSON parser directly.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void Boot_reads_the_saved_state_in_the_system_language()
    {
        // The callback runs after Boot has reset the statics and set English, but before
        // Game.Start, so the Russian language and the stored coins and tutorial flag are what the
        // boot reads; setting them after Boot would come too late.
        Boot(() =>
        {
            Application.systemLanguage = SystemLanguage.Russian;
            PlayerPrefs.SetInt("coins", 7);
            PlayerPrefs.SetString("tutorial", "True");
        });
        Assert.Equal("StartScreen", Scene);
        Assert.Equal("СТАРТ", TextOf("Canvas/Start"));
        Assert.Equal(7, Initializer.coins);
        Assert.True(Initializer.tutorial);
        // unlock_hero_1 was not stored beforehand, so the value 1 can only have been written by
        // the boot itself.
        Assert.Equal(1, PlayerPrefs.GetInt("unlock_hero_1"));
    }

    [Fact]
    public void Start_button_shows_the_loading_screen_then_the_map()
    {
        Boot();
        // The loading screen is looked for right after the tap, before any wait; the scene is
        // checked only after a wait has let it change.
        Do("tap ADS.Show MapScreen");
        Assert.NotNull(Find("Canvas/Loadscreen(Clone)"));
        Do("wait 0.1");
        Assert.Equal("MapScreen", Scene);
    }

    [Fact]
    public void Map_screen_opens_maps_up_to_the_unlocked_one()
    {
        // With map_unlocked at 2, map 2 shows its selected sprite and map 3 has none, so the
        // unlocked value is the last map drawn as open.
        Boot(() => PlayerPrefs.SetInt("map_unlocked", 2));
        ToMap();
        Assert.Equal("0", TextOf("txt_coins"));
        Assert.Equal("selectedScreen/object2_2", SpriteOf("LvL_2"));
        Assert.Null(SpriteOf("LvL_3"));
        Do("tap MapScreen.choose_map 2");
        Assert.NotNull(Find("LvLs/LvL_2/OnGame(Clone)"));
        Assert.Equal(1.2f, Find("LvL_2").transform.localScale.x);
        // Map 3 is past the unlocked 2, so the tap opens the ok_window with the locked text
        // instead; after OK closes it, choosen_map still reads 2, so a refused choice does not
        // replace the last accepted one.
        Do("tap MapScreen.choose_map 3");
        Assert.Equal("To access, go through the previous level", TextOf("text_ok"));
        Do("tap ok_window.OK");
        Assert.Null(Find("ok_window(Clone)"));
        Assert.Equal(2, Initializer.choosen_map);
    }

    [Fact]
    public void Starting_a_level_shows_the_banner_that_the_map_hides()
    {
        Boot();
        ToMap();
        Do("tap MapScreen.choose_map 0", "tap btnOnGame.OnGame", "wait 0.1");
        Assert.Equal("GameScreen", Scene);
        // LastIndexOf finds the latest line of each kind, so the banner must have been shown after
        // the most recent hide; if no hide was logged the right side is -1 and any shown line
        // passes.
        Assert.True(output.ToString().LastIndexOf("banner shown") > output.ToString().LastIndexOf("banner hidden"));
    }

    [Fact]
    public void Start_panel_shows_the_chosen_gear_and_stops_time_until_start()
    {
        Boot();
        // Set after Boot, whose reset of the statics would otherwise undo them, and before the map
        // opens, so the start panel reads hero 2 and bow 3.
        Initializer.choosen_hero = 2;
        Initializer.choosen_bow = 3;
        ToMap();
        Do("tap MapScreen.choose_map 0", "tap btnOnGame.OnGame", "wait 1");
        Assert.True(Find("Canvas/Hero_2").activeSelf);
        Assert.Null(Find("Canvas/Hero_1"));
        Assert.Equal("bow_3", Find("Hero_2/bow_point/bow").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // The start panel holds time at 0 until start_restart sets it back to 1; the panel is
        // checked gone only after a further wait.
        Assert.Equal(0, Time.timeScale);
        Do("tap GameOver.start_restart");
        Assert.Equal(1, Time.timeScale);
        Do("wait 0.1");
        Assert.Null(Find("GameOver(Clone)"));
    }

    [Fact]
    public void A_shot_kills_an_orc_and_another_comes()
    {
        Boot();
        StartLevel(1);
        // After the 0.2 s wait the drawn arrow clone is expected under arrow_point, before the
        // release and the scripted hit on the orc named Orc.
        Do("tap Hero.ready_shot", "wait 0.2");
        Assert.NotNull(Find("Hero_1/bow_point/arrow_point/arrow(Clone)"));
        Do("release", "hit arrow(Clone) Orc");
        // One kill lowers mission_target by one, from 10 to 9, and the ship's scale is compared to
        // 3 decimal places because it is a float result.
        Assert.Equal(9, Level.mission_target);
        Assert.Equal(0.15f, Find("fon_ship").transform.localScale.x, 3);
        Do("wait 2");
        // Two seconds after the kill the orc named Orc is gone and a clone stands in its place.
        Assert.Null(Find("Orcs/Orc"));
        // The new orc sways a degree each frame; a single sample can fall on 0.
        var sway = Find("Orcs/Orc(Clone)/bow_hand").transform.eulerAngles.z;
        Do("wait 0.02");
        Assert.NotEqual(sway, Find("Orcs/Orc(Clone)/bow_hand").transform.eulerAngles.z);
        // With two orcs, each one nocks its own next arrow after its shot.
        Do("tap GameScreen.add_orc", "wait 0.5");
        var orcs = GameObject.FindGameObjectsWithTag("Orc").Select(o => o.GetComponent<Orc>()).ToArray();
        var nocked = new int[orcs.Length];
        // 40 samples 0.05 s apart span two seconds; each sample adds 1 for every orc arrow
        // parented to that orc's arrow_point, so a count stays 0 only if that orc never had an
        // arrow nocked in the whole span.
        for (int i = 0; i < 40; i++)
        {
            Do("wait 0.05");
            for (int o = 0; o < orcs.Length; o++)
                nocked[o] += Object.FindObjectsOfType<arrow_orc>().Count(a => a.transform.parent == orcs[o].arrow_point.transform);
        }
        // The orc count is checked after the loop; the loop only read the array captured before
        // it.
        Assert.Equal(2, orcs.Length);
        Assert.All(nocked, n => Assert.NotEqual(0, n));
    }

    [Fact]
    public void Winning_pays_unlocks_the_next_map_and_goes_to_the_map_or_share()
    {
        Boot();
        StartLevel(1);
        // With the target lowered to 1, the single Kill wins at once: coins go from 0 to 5, and
        // map_unlocked, set to 1 by StartLevel, becomes 2.
        Level.mission_target = 1;
        Kill();
        Assert.Equal("Congratulations. You passed the level!", TextOf("text_ok"));
        Assert.True(Find("ok_window(Clone)/share").GetComponent<UnityEngine.UI.Image>().enabled);
        Assert.Equal(5, PlayerPrefs.GetInt("coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("map_unlocked"));
        Do("tap ok_window.share", "wait 0.1");
        Assert.Equal("Share_Screen", Scene);
    }

    [Fact]
    public void Losing_every_life_ends_the_level_with_the_kills()
    {
        Boot();
        StartLevel(1);
        Kill();
        // Each scripted orc arrow hit costs a life, 2 becomes 1 here; after the second hit the
        // game over panel reports the one kill, and start_restart gives back 2 lives and a target
        // of 10.
        Do("hit arrow_orc(Clone) Hero_1");
        Assert.Equal(1, Level.lifes);
        Do("wait 1.1", "hit arrow_orc(Clone) Hero_1", "wait 0.1");
        Assert.Equal("Number of killed orcs: 1", TextOf("txtResult"));
        Do("tap GameOver.start_restart");
        Assert.Equal(2, Level.lifes);
        Assert.Equal(10, Level.mission_target);
    }

    [Fact]
    public void Pause_stops_time_and_shows_the_panel_until_pressed_again()
    {
        Boot();
        StartLevel(1);
        // The same button toggles: the first tap stops time and shows the PAUSE panel, the second
        // restores time 1 and removes the panel.
        Do("tap GameScreen.play_pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("PAUSE", TextOf("Pause/pause"));
        Do("tap GameScreen.play_pause");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("Pause"));
    }

    [Fact]
    public void Coins_buy_a_life_or_else_open_the_ad_offer()
    {
        Boot(() => PlayerPrefs.SetInt("coins", 5));
        StartLevel(1);
        // Five coins pay for exactly one life: lives go 2 to 3 and coins 5 to 0, so the second buy
        // falls through to the ad offer's text.
        Do("tap GameScreen.addLives", "tap Buy_window.buy_yes");
        Assert.Equal(3, Level.lifes);
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Do("tap GameScreen.addLives", "tap Buy_window.buy_yes");
        Assert.Equal("Not enought coins. View ads to add coins?", TextOf("Text_adv"));
        // After the offer is declined a third addLives holds time at 0 while the buy window is
        // open; buy_no restores 1 and removes the window.
        Do("tap ADV_window.no_adv", "tap GameScreen.addLives");
        Assert.Equal(0, Time.timeScale);
        Do("tap Buy_window.buy_no");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("Buy_window(Clone)"));
    }

    [Fact]
    public void A_finished_video_pays_12_coins_up_to_5_a_run()
    {
        Boot();
        ToMap();
        // Five finished videos at 12 coins each give 60; the sixth is refused with the limit
        // toast, coins stay 60, and the toast's Text is disabled again two seconds later.
        for (int i = 0; i < 5; i++)
            Do("tap MapScreen.buy_coins", "tap ADV_window.yes_adv");
        Assert.Equal(60, PlayerPrefs.GetInt("coins"));
        Do("tap MapScreen.buy_coins", "tap ADV_window.yes_adv");
        Assert.Equal("View limit reached, check back later", TextOf("Toast"));
        Do("wait 2");
        Assert.False(Find("Toast").GetComponent<UnityEngine.UI.Text>().enabled);
        Assert.Equal(60, Initializer.coins);
    }

    [Fact]
    public void After_the_tutorial_an_interstitial_shows_before_leaving_the_map()
    {
        Boot();
        // Map 0 is the tutorial map with a target of 3, so three Kills win it and save tutorial as
        // True.
        StartLevel(0);
        Kill();
        Kill();
        Kill();
        Assert.Equal("True", PlayerPrefs.GetString("tutorial"));
        Do("tap ok_window.OK", "wait 0.1");
        // Returning to the map logs no interstitial; only the next trip from the map into a level
        // logs it, together with an analytics line naming the two scenes.
        Assert.DoesNotContain("interstitial", output.ToString());
        Do("tap MapScreen.choose_map 1", "tap btnOnGame.OnGame", "wait 0.1");
        Assert.Contains("[AdMob] interstitial shown", output.ToString());
        Assert.Contains("[analytics] Межстраничка Показ=MapScreen_GameScreen", output.ToString());
        Assert.Equal("GameScreen", Scene);
    }

    [Fact]
    public void The_AppAche_ad_loads_in_the_system_language_and_its_download_opens_the_game()
    {
        Boot(() => Application.systemLanguage = SystemLanguage.Russian);
        Assert.True(AppAcheAds.IsLoaded);
        ToMap();
        AppAcheAds.Show();
        Do("wait 0.1");
        Assert.Equal("Хранитель башни", TextOf("Header/headerText"));
        Assert.Equal("Скачать", TextOf("GoBtn/Text"));
        // Clicks is read before the tap, so SpinUntil waits up to 5000 ms for exactly one more
        // click on the server.
        int clicks = AppAcheServer.Server.Clicks;
        Do("tap AppAcheAdsScheduler.onDownload", "wait 0.1");
        Assert.Contains("[browser] opens https://play.google.com/store/apps/details?id=com.example.towerkeeper", output.ToString());
        // The click goes to the server over real HTTP, which may take longer than the frames did.
        Assert.True(System.Threading.SpinWait.SpinUntil(() => AppAcheServer.Server.Clicks == clicks + 1, 5000));
        Assert.Null(Find("AppAcheAdsCanvas(Clone)"));
    }

    [Fact]
    public void The_AppAche_icon_stands_where_ADS_says_and_opens_the_game()
    {
        Boot();
        var icon = Find("Canvas/AppAcheAdsIcon").GetComponent<RectTransform>();
        var ads = Find("Dont_destroy").GetComponent<ADS>();
        // The icon's anchor, position and width come from the ADS component on Dont_destroy, and
        // its image is the ad's loaded sprite.
        Assert.Equal(ads.AnchorMin, icon.anchorMin);
        Assert.Equal(new Vector2(ads.BannerPositionX, ads.BannerPositionY), icon.anchoredPosition);
        Assert.Equal(ads.SizeIcon, icon.sizeDelta.x);
        Assert.Equal(AppAcheAd.sprite, icon.GetComponent<UnityEngine.UI.Image>().sprite);
        int clicks = AppAcheServer.Server.Clicks;
        Do("tap AppAcheAdsIcon.onClick", "wait 0.1");
        Assert.Contains("[browser] opens https://play.google.com/store/apps/details?id=com.example.towerkeeper", output.ToString());
        // The click goes to the server over real HTTP, which may take longer than the frames did.
        Assert.True(System.Threading.SpinWait.SpinUntil(() => AppAcheServer.Server.Clicks == clicks + 1, 5000));
    }

    [Fact]
    public void The_map_asks_for_a_rating_after_map_1_and_a_low_one_is_sent_as_a_comment()
    {
        Boot();
        // choosen_map is set to 1 before the map opens; two stars bring up the comment field,
        // sending it thanks the player, and choosen_map is back at 0 afterwards.
        Initializer.choosen_map = 1;
        ToMap();
        Do("tap For_rate.yes", "wait 0.1", "tap Rate_window.star_2");
        Assert.True(Find("Rate_window(Clone)/InputField").activeSelf);
        Do("tap Rate_window.btnSend");
        Assert.Equal("Thanks for your feedback!", TextOf("text_ok"));
        Assert.Equal(0, Initializer.choosen_map);
    }

    [Fact]
    public void The_shop_buys_an_item_that_can_then_be_chosen()
    {
        Boot(() => PlayerPrefs.SetInt("coins", 10));
        ToMap();
        // Ten coins buy bow 2 exactly, leaving 0, so the later hero 3 purchase falls through to
        // the ad offer; Escape after declining leaves the shop for the map.
        Do("tap MapScreen.go_shop", "wait 0.1", "tap ShopScreen.choose_bow 2");
        Assert.Equal("Buy a bow for 10 coins?", TextOf("txt_buy"));
        Do("tap Buy_window.buy_yes");
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlock_bow_2"));
        Assert.False(Find("bow_2/lock").GetComponent<UnityEngine.UI.Image>().enabled);
        Do("tap ShopScreen.choose_bow 2");
        Assert.Equal(2, Initializer.choosen_bow);
        Do("tap ShopScreen.choose_hero 3", "tap Buy_window.buy_yes");
        Assert.Equal("Not enought coins. View ads to add coins?", TextOf("Text_adv"));
        Do("tap ADV_window.no_adv", "key Escape", "wait 0.1");
        Assert.Equal("MapScreen", Scene);
    }

    [Fact]
    public void Texts_and_pictures_follow_the_language_and_a_missing_key_gives_nothing()
    {
        Boot(() => Application.systemLanguage = SystemLanguage.Russian);
        ToMap();
        Do("tap MapScreen.buy_coins", "wait 0.1");
        Assert.Equal("Sprites/Selected/window_ads_2", SpriteOf("ADV_window(Clone)/background"));
        // An unknown key gives an empty string for text but null for a sprite.
        Assert.Equal("", Localizator.GetTextValue("nothing"));
        Assert.Null(Localizator.GetSpriteValue("nothing"));
    }

    [Fact]
    public void SimpleJSON_reads_an_AppAche_answer_and_arrays_behave_as_documented()
    {
        // The escaped quotes and the escaped slash come back unescaped when cast to string.
        var json = SimpleJSON.JSON.Parse("{\"caption\": \"Tower \\\"Keeper\\\"\", \"image\": \"http://h/i.png\", \"url\": \"https://x\\/y\", \"n\": [1, true, null]}");
        Assert.Equal("Tower \"Keeper\"", (string)json["caption"]);
        Assert.Equal("http://h/i.png", (string)json["image"]);
        Assert.Equal("https://x/y", (string)json["url"]);
        var array = (SimpleJSON.JSONArray)json["n"];
        // Index 7 of a three-item array reads as an empty string, and assigning index 7 appends
        // instead of filling a gap, so the array has four items.
        Assert.Equal("", (string)array[7]);
        array[7] = new SimpleJSON.JSONData("x", true);
        Assert.Equal("[ 1, true, null, \"x\" ]", array.ToString());
        // Remove past the end gives null; Remove(0) returns the first item and leaves three.
        Assert.Null(array.Remove(9));
        Assert.Equal("1", (string)array.Remove(0));
        Assert.Equal(3, array.Count);
    }
}
