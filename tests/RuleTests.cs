// The rules and branches that the jobs rest on.
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Checks the rules behind the jobs, each from a fresh boot through GameTest's helpers: ad loading
/// and the turn of interstitials, video results, map hints, Escape and music, rating prompts, the
/// star line, resurrection, bow aiming, the tutorial map's target and each map's background. Some
/// tests change saved preferences or statics between trips to the map to see the next entry react.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Appends one word per callback in call order, so the exact string shows which callbacks ran
    /// and how often.
    /// </summary>
    class Listener : IAppAcheAdsListener
    {
        public string said = "";
        public void onClose() => said += "close ";
        public void onFail() => said += "fail ";
        public void onLoad() => said += "load ";
    }

    [Fact]
    public void AppAche_serves_English_by_default_and_an_unknown_game_fails()
    {
        Boot();
        Assert.Equal("Tower Keeper", AppAcheAd.Name);
        var listener = new Listener();
        AppAcheAds.Listener = listener;
        AppAcheAds.LoadAd("no_such_game", Find("Dont_destroy").GetComponent<ADS>());
        Do("wait 0.2");
        // The unknown game id gives only onFail within 0.2 s, with no onLoad before it.
        Assert.Equal("fail ", listener.said);
    }

    // Three plain changes, then leaving the map shows AdMob, the next time AppAche, whose close
    // goes on to the scene asked for. The tutorial was won, which saved the coins too.
    [Fact]
    public void ShowBack_takes_AdMob_and_AppAche_in_turn()
    {
        Boot(() =>
        {
            PlayerPrefs.SetString("tutorial", "True");
            PlayerPrefs.SetInt("coins", 0);
        });
        // Each turn leaves the map twice, once to the shop and once back to the start screen.
        for (int turn = 0; turn < 2; turn++)
        {
            ToMap();
            Do("tap MapScreen.go_shop", "wait 0.1", "tap ShopScreen.onBack", "wait 0.1", "tap MapScreen.onBack", "wait 0.1");
        }
        // Single counts exactly one interstitial line over both turns, and the scene still reads
        // MapScreen until onClose lets the requested change go on.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output.ToString(), "interstitial shown"));
        Assert.Equal("MapScreen", Scene);
        Do("tap AppAcheAdsScheduler.onClose", "wait 0.1");
        Assert.Equal("StartScreen", Scene);
    }

    [Fact]
    public void A_skipped_video_pays_nothing_but_lets_the_level_run_and_without_a_video_the_player_is_told()
    {
        Boot();
        StartLevel(1);
        // A skipped video pays nothing yet restores time 1; with Ready false the tap only shows
        // the loading toast.
        Advertisement.Result = ShowResult.Skipped;
        Do("tap GameScreen.buy_coins", "tap ADV_window.yes_adv");
        Assert.Equal(0, Initializer.coins);
        Assert.Equal(1, Time.timeScale);
        Advertisement.Ready = false;
        Do("tap GameScreen.buy_coins", "tap ADV_window.yes_adv");
        Assert.Equal("Advertising is loading...", TextOf("Toast"));
    }

    [Fact]
    public void Map_hints_follow_the_saved_progress()
    {
        Boot();
        ToMap();
        Assert.NotNull(Find("Canvas/tutorial"));
        Assert.Null(Find("Canvas/tutorial_2"));
        // The map reads map_unlocked on each entry, so changing it here and entering again swaps
        // the first hint for the second.
        PlayerPrefs.SetInt("map_unlocked", 2);
        Do("tap MapScreen.onBack", "wait 0.1");
        ToMap();
        Assert.Null(Find("Canvas/tutorial"));
        Assert.NotNull(Find("Canvas/tutorial_2"));
        Do("tap MapScreen.go_shop");
        Assert.Equal(1, PlayerPrefs.GetInt("tut_shop"));
    }

    [Fact]
    public void Escape_on_the_map_closes_the_offer_before_it_leaves_and_music_turns_off()
    {
        Boot();
        ToMap();
        Do("tap MapScreen.click_Music");
        Assert.Equal("music_off", SpriteOf("btnSound"));
        // Index 3 is the fourth AudioSource on Dont_destroy, the one the music button stops.
        Assert.False(Find("Dont_destroy").GetComponents<AudioSource>()[3].isPlaying);
        Do("tap MapScreen.buy_coins");
        Assert.Equal("View ads to add coins?", TextOf("Text_adv"));
        // The first Escape closes only the open offer; the second leaves the map for the start
        // screen.
        Do("key Escape", "wait 0.1");
        Assert.Equal("MapScreen", Scene);
        Assert.Null(Find("ADV_window(Clone)"));
        Do("key Escape", "wait 0.1");
        Assert.Equal("StartScreen", Scene);
    }

    [Fact]
    public void Rating_no_stops_the_asking_later_does_not_and_high_stars_open_the_store()
    {
        Boot();
        Initializer.choosen_map = 1;
        ToMap();
        // Later only closes the prompt, so it shows again on the next entry.
        Do("tap For_rate.later", "tap MapScreen.onBack", "wait 0.1");
        ToMap();
        Do("tap For_rate.yes", "wait 0.1", "tap Rate_window.star_5");
        Assert.Contains("[browser] opens https://play.google.com/store/apps/details?id=", output.ToString());
        // GetInt's default of 1 separates a stored 0 from a missing key, so five stars must have
        // written 0.
        Assert.Equal(0, PlayerPrefs.GetInt("rate_on", 1));
        PlayerPrefs.SetInt("rate_on", 1);
        Initializer.choosen_map = 4;
        Do("tap MapScreen.onBack", "wait 0.1");
        ToMap();
        // After a no, no prompt appears on the next entry even with choosen_map at 7.
        Do("tap For_rate.no", "tap MapScreen.onBack", "wait 0.1");
        Initializer.choosen_map = 7;
        ToMap();
        Assert.Null(Find("For_rate(Clone)"));
    }

    [Fact]
    public void The_star_line_moves_and_asks_for_the_next_past_the_middle()
    {
        Boot();
        ToMap();
        var line = Find("BG/StarLine(Clone)").GetComponent<RectTransform>();
        Do("wait 5");
        // After five seconds the line has moved right of 0 and a second FonMoving exists.
        Assert.True(line.anchoredPosition.x > 0);
        Assert.Equal(2, GameObject.FindObjectsOfType<FonMoving>().Length);
    }

    [Fact]
    public void Resurrection_costs_10_coins_and_brings_the_hero_back_with_1_life()
    {
        Boot(() => PlayerPrefs.SetInt("coins", 10));
        StartLevel(1);
        // Two hits 1.1 s apart take both lives, and the hero's bow hand image is disabled.
        Do("hit arrow_orc(Clone) Hero_1", "wait 1.1", "hit arrow_orc(Clone) Hero_1", "wait 0.1");
        Assert.False(Find("Hero_1/bow_hand").GetComponent<UnityEngine.UI.Image>().enabled);
        // Ten coins pay the resurrection exactly, leaving 0, and the hero returns with 1 life and
        // no game over panel.
        Do("tap GameOver.continueGame", "tap Buy_window.buy_yes", "wait 0.1");
        Assert.Equal(1, Level.lifes);
        Assert.Equal(0, Initializer.coins);
        Assert.True(Find("Hero_1/bow_hand").GetComponent<UnityEngine.UI.Image>().enabled);
        Assert.Null(Find("GameOver(Clone)"));
    }

    // The finger 20 degrees above straight left of the bow hand turns the drawn bow up by 20;
    // more than 30 degrees off turns nothing.
    [Fact]
    public void A_drawn_bow_turns_toward_the_finger_within_30_degrees_of_left()
    {
        Boot();
        StartLevel(1);
        var hand = Find("Hero_1/bow_hand").transform.position;
        // Offsets of -94 and +34 point atan(34/94), about 19.9 degrees, above straight left;
        // turning up reads as 340 because eulerAngles wraps into 0 to 360.
        Do("tap Hero.ready_shot", "move " + (hand.x - 94) + " " + (hand.y + 34), "wait 0.1");
        Assert.InRange(Find("Hero_1/bow_point").transform.eulerAngles.z, 339.5f, 340.5f);
        Assert.InRange(Find("Hero_1/right_hand").transform.eulerAngles.z, 339.5f, 340.5f);
        // -50 and -50 point 45 degrees below left, past the 30 degree limit, so the angle stays at
        // 340.
        Do("move " + (hand.x - 50) + " " + (hand.y - 50), "wait 0.1");
        Assert.InRange(Find("Hero_1/bow_point").transform.eulerAngles.z, 339.5f, 340.5f);
    }

    [Fact]
    public void Losing_the_tutorial_map_counts_kills_from_its_target_of_3_and_a_restart_sets_3_again()
    {
        Boot();
        StartLevel(0);
        Kill();
        // One kill then two hits end the tutorial map; the result counts the one kill, and the
        // restart sets the target back to 3.
        Do("hit arrow_orc(Clone) Hero_1", "wait 1.1", "hit arrow_orc(Clone) Hero_1", "wait 0.1");
        Assert.Equal("Number of killed orcs: 1", TextOf("txtResult"));
        Do("tap GameOver.start_restart");
        Assert.Equal(3, Level.mission_target);
    }

    [Theory]
    [InlineData(2, "BG/fon_1", "BG/castle1", 0.5f)]
    [InlineData(3, "BG/fon_1_2", null, 0)]
    [InlineData(5, "BG/fon_2", "BG/castle2", 0.5f)]
    [InlineData(6, "BG/fon_2_2", null, 0)]
    [InlineData(7, "BG/fon_3", "BG/castle3", 0.1f)]
    [InlineData(9, "BG/fon_3_2", null, 0)]
    public void Each_map_has_its_background_set(int map, string fon, string castle, float ship)
    {
        Boot();
        StartLevel(map);
        // Maps with a castle have a fon_ship whose ship sprite is the castle and whose scale is
        // the row's value; maps without a castle have no fon_ship at all.
        Assert.Equal(fon, SpriteOf("Canvas/BG"));
        Assert.Equal(castle, castle == null ? null : SpriteOf("fon_ship/ship"));
        Assert.Equal(castle == null, Find("fon_ship") == null);
        if (castle != null)
            Assert.Equal(ship, Find("fon_ship").transform.localScale.x);
    }
}
