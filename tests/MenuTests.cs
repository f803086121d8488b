/*
 * Plays the menu through Game commands and checks the screen text, the saved PlayerPrefs and the
 * scene objects each action leaves, from first play and old-save conversion through buying,
 * upgrading, selling, colours, options, camera, map and difficulty choice and tactics to starting
 * a battle and exiting. Each test builds its own Game on a fresh prefs file, seeded by a callback
 * or by WithArmy with 5000 coins. Elements are matched by kind, quoted label and flags such as
 * [disabled] or [red].
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstPlayGrantsCoinsRequestsBannerAndOffersEightFighters()
    {
        // A fresh prefs file counts as first play: 1500 coins are granted, a banner ad is
        // requested and Fight stays disabled with no army.
        Game g = new Game();
        Assert.Contains("Button \"Fight\" [disabled]", g.Screen);
        Assert.Contains("Ad: banner requested", g.Log);
        Assert.Equal(1500, PlayerPrefs.GetInt("Money"));
        string sale = g.Do("click Organize Army", "click Buy New Fighters");
        // Eight lvl 1 offers are listed, and the regex needs OneHand, Shield, TwoHand and Ranged
        // in that order, each within one line break of the previous.
        Assert.Equal(8, Regex.Matches(sale, "Button \"\\w+ lvl 1\"").Count);
        Assert.Matches("\"OneHand lvl 1\".*\\s.*\"Shield lvl 1\".*\\s.*\"TwoHand lvl 1\".*\\s.*\"Ranged lvl 1\"", sale);
    }

    [Fact]
    public void SavedArmyColourAndDistanceAreLoaded()
    {
        Game g = new Game(() =>
        {
            PlayerPrefs.SetInt("FirstPlay", 1);
            PlayerPrefsX.SetStringArray("AllChars", new[] { "Shield 2 Charge" });
            PlayerPrefs.SetInt("TeamColor", 2);
            PlayerPrefs.SetFloat("CamDistance", 4f);
        });
        Assert.Contains("Button \"Fight\"\n", g.Screen.Replace("\r", ""));
        Assert.Equal("YellowOrange", g.Host.Scenes.PlayerTeamMat.mainTexture.name);
        Assert.Equal("GreyBlack", g.Host.Scenes.EnemyTeamMat.mainTexture.name);
        Assert.Equal(4f, PlayerPrefs.GetFloat("CamDistance"));
        // FirstPlay is already set and no Money was stored, so no grant is made and the balance
        // reads 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void OldSaveIsConvertedToCoinsWithTheNotice()
    {
        Game g = new Game(() =>
        {
            PlayerPrefs.SetInt("PlayerHasOfKind0", 2);
            PlayerPrefs.SetInt("PlayerHasOfKind3", 1);
            PlayerPrefs.SetInt("PlayerHasOfKind6", 1);
            PlayerPrefs.SetInt("PlayerMoney", 1001);
        });
        // 2 x 250 + 500 + 1000 + half of 1001
        Assert.Contains("awarded you with 2,500 coins", g.Screen);
        Assert.Equal(2500, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerHasOfKind6"));
        Assert.Contains("\"Organize Army\"", g.Do("click Continue"));
    }

    [Fact]
    public void BuyingAsksThenChargesAndTooFewCoinsGreysOut()
    {
        Game g = new Game();
        // The price equals the 1500 first-play coins, so one purchase leaves exactly 0; No closes
        // the prompt without buying.
        Assert.Contains("Fighter for 1,500 coins?", g.Do("click Organize Army", "click Buy New Fighters", "click Buy Fighter"));
        Assert.DoesNotContain("\"Yes\"", g.Do("click No"));
        string after = g.Do("click Buy Fighter", "click Yes");
        // A new fighter is saved as class, stored level 0 and order Charge; menus show the stored
        // level plus one.
        Assert.Equal(new[] { "OneHand 0 Charge" }, PlayerPrefsX.GetStringArray("AllChars"));
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        Assert.Contains("Label \"Price: 1,500\" [red]", after);
        Assert.Contains("Button \"Buy Fighter\" [disabled] [red]", after);
    }

    [Fact]
    public void OrganizeShowsStatsReordersAndDragRotatesThePreview()
    {
        Game g = Game.WithArmy("OneHand 0 Charge", "Ranged 3 Charge");
        // The stats row reads health, damage, parry, crit and maximum reach of the selected
        // fighter, the first in the army until another is clicked.
        Assert.Contains("\" / 200 / 25 / 30% / 10% / 1.2\"", g.Do("click Organize Army"));
        Assert.Contains("\" / 195 / 28 / 31% / 21% / 50\"", g.Do("click Ranged lvl 4"));
        g.Do("click Up");
        Assert.Equal(new[] { "Ranged 3 Charge", "OneHand 0 Charge" }, PlayerPrefsX.GetStringArray("AllChars"));
        Transform model = GameObject.Find("GladPfb(Clone)").transform;
        float before = model.eulerAngles.y;
        // A 100-unit leftward drag turns the preview about 40 degrees; Mathf.Repeat wraps the
        // difference into 0 to 360, so -320 also reads as 40.
        g.Do("drag 1000 300 900 300");
        Assert.Equal(40, Mathf.Repeat(model.eulerAngles.y - before, 360), 1);
    }

    [Fact]
    public void UpgradeCostsAThousandAndStopsAtLevelFourteen()
    {
        Game g = Game.WithArmy("TwoHand 12 Focus2");
        g.Do("click Organize Army", "click Upgrade Fighter");
        // Stored level 12 upgrades for 1000: 5000 - 1000 = 4000, the entry becomes 13, shown as
        // Level 14, and Upgrade is then disabled.
        Assert.Contains("for 1,000 coins?", g.Screen);
        string after = g.Do("click Yes");
        Assert.Equal(new[] { "TwoHand 13 Focus2" }, PlayerPrefsX.GetStringArray("AllChars"));
        Assert.Equal(4000, PlayerPrefs.GetInt("Money"));
        Assert.Contains("Button \"Upgrade Fighter\" [disabled]", after);
        Assert.Contains("\"TwoHand Level 14", after);
        // The upgraded fighter keeps its order, so Tactics still reads it.
        Assert.Contains("Button \"Focus On\"", g.Do("click Back", "click Fight", "click Tactics"));
    }

    [Fact]
    public void SellRefundsAndTheLastSaleLeavesTheEmptyArmyMarker()
    {
        Game g = Game.WithArmy("Shield 2 Charge", "OneHand 0 Charge");
        g.Do("click Organize Army", "click Sell Fighter");
        // Selling the stored-level-2 Shield refunds 4,500, so 5000 + 4500 = 9500.
        Assert.Contains("for 4,500 coins?", g.Screen);
        g.Do("click Yes");
        Assert.Equal(9500, PlayerPrefs.GetInt("Money"));
        Assert.Equal(new[] { "OneHand 0 Charge" }, PlayerPrefsX.GetStringArray("AllChars"));
        Assert.Contains("\"Shield lvl 3\"", g.Do("click Buy New Fighters"));
        g.Do("click Organize Your Fighters", "click Sell Fighter", "click Yes");
        // Selling the last fighter saves an array of one empty string, not an empty array, and a
        // new game built from that marker keeps Fight disabled.
        Assert.Equal(new[] { "" }, PlayerPrefsX.GetStringArray("AllChars"));
        Assert.Contains("Army Size : 0", g.Screen);
        Assert.Contains("Button \"Fight\" [disabled]", new Game(() => PlayerPrefsX.SetStringArray("AllChars", new[] { "" })).Screen);
    }

    [Fact]
    public void EscapeOnTheBuyScreenShowsAndUpgradesTheArmysFirstFighter()
    {
        Game g = Game.WithArmy("Shield 3 Charge");
        g.Do("click Organize Army", "click Buy New Fighters", "click #8");
        // Escape from the buy screen opens the army's first fighter, stored 3 shown as Level 4,
        // and upgrading it costs 1000 of 5000.
        Assert.Contains("\"Shield Level 4", g.Do("key Escape"));
        g.Do("click Upgrade Fighter", "click Yes");
        Assert.Equal(new[] { "Shield 4 Charge" }, PlayerPrefsX.GetStringArray("AllChars"));
        Assert.Equal(4000, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void TeamColourPicksOneOfThreeAndTheEnemyAnother()
    {
        Game g = Game.WithArmy("OneHand 0 Charge");
        g.Do("click Organize Army", "click Team Color", "click Yellow/Orange");
        Assert.Equal(2, PlayerPrefs.GetInt("TeamColor"));
        Assert.Equal("YellowOrange", g.Host.Scenes.PlayerTeamMat.mainTexture.name);
        Assert.Equal("GreyBlack", g.Host.Scenes.EnemyTeamMat.mainTexture.name);
        g.Do("click Grey/Black");
        Assert.Equal("YellowOrange", g.Host.Scenes.EnemyTeamMat.mainTexture.name);
        Assert.Contains("Button \"Grey/Black\" [disabled]", g.Screen);
    }

    [Fact]
    public void OptionsAreSavedInPrefs()
    {
        Game g = new Game();
        g.Do("click Options", "click Tactical Mode", "click #6", "click Ranged", "click #13");
        Assert.Equal(2, PlayerPrefs.GetInt("StartInGladiator"));
        Assert.Equal(1, PlayerPrefs.GetInt("TakeOverOnDeath"));
        Assert.Equal("Ranged", PlayerPrefs.GetString("StartInClass"));
        Assert.Equal(1, PlayerPrefs.GetInt("RelaseOnTactical"));
        Assert.Contains("Button \"CheckBoxYes\"", g.Screen);
        Assert.Contains("Button \"Tactical Mode\" [disabled]", g.Screen);
    }

    [Fact]
    public void CameraDistanceSliderDrivesTheFollowAndIsSavedOnBack()
    {
        Game g = new Game();
        Transform cam = GameObject.Find("Main Camera").transform;
        Vector3 start = cam.position;
        g.Do("click Options", "click Camera Options");
        SmoothFollow follow = Game.Find<SmoothFollow>("Main Camera");
        Assert.True(follow.enabled);
        // Clicking slider #2 sets 2.85, which goes straight into the follow distance; the camera's
        // distance to its target on the ground plane, ignoring height, must match to two decimals.
        Assert.Contains("Slider \"\" 2.85", g.Do("click #2"));
        Assert.Equal(2.85f, follow.distance, 3);
        Assert.Equal(2.85f, Vector3.Distance(new Vector3(cam.position.x, 0, cam.position.z), new Vector3(follow.target.position.x, 0, follow.target.position.z)), 2);
        g.Do("key Escape");
        Assert.Equal(2.85f, PlayerPrefs.GetFloat("CamDistance"), 3);
        Assert.False(follow.enabled);
        Assert.Equal(start, cam.position);
        Assert.Contains("\"Camera Options\"", g.Screen);
    }

    [Fact]
    public void PickFightBrowsesMapsAndMirrorsTheArmyByDifficulty()
    {
        Game g = Game.WithArmy("OneHand 1 Charge", "Shield 2 Charge", "Ranged 4 Charge");
        string s = g.Do("click Fight");
        // The first map is 1 vs. 1 with at most 5 fighters each; before any difficulty is clicked
        // Total men reads 2, and Medium raises it to 3.
        Assert.Contains("\"1 vs. 1 / Max 5 figthers each\"", s);
        Assert.Contains("Total men: 2", s);
        Assert.Contains("Total men: 3", g.Do("click Medium"));
        // Medium mirrors the army's shown levels: stored 1, 2 and 4 appear as lvl 2, 3 and 5 in
        // order.
        Assert.Matches("lvl 2\"\\s+#\\d+ Label \"\\w+ lvl 3\"\\s+#\\d+ Label \"\\w+ lvl 5\"", g.Screen);
        // Hard adds one fighter at the average stored level (1 + 2 + 4) / 3 = 2, shown as 3.
        s = g.Do("click Hard");
        Assert.Contains("Total men: 4", s);
        Assert.Matches("lvl 5\"\\s+#\\d+ Label \"\\w+ lvl 3\"", s);
        // On the 5 vs. 5 map a three-fighter army cannot start, so Start Battle is disabled with a
        // notice, and Next is disabled too; Prev returns to 1 vs. 1.
        s = g.Do("click Next");
        Assert.Contains("\"5 vs. 5 / Max 10 figthers each\"", s);
        Assert.Contains("Button \"Next\" [disabled]", s);
        Assert.Contains("Button \"Start Battle\" [disabled]", s);
        Assert.Contains("You need at least 5 figthers", s);
        Assert.Contains("\"1 vs. 1", g.Do("click Prev"));
    }

    [Fact]
    public void HardSpreadsLevelsOverEveryEnemyWhenTheMapIsFull()
    {
        // Five fighters already reach the map's maximum of 5, so Hard cannot add a man and keeps
        // 5; some enemy must read lvl 5, above the lvl 1 of the stored-0 fighter.
        Game g = Game.WithArmy("OneHand 13 Charge", "OneHand 13 Charge", "OneHand 13 Charge", "OneHand 13 Charge", "OneHand 0 Charge");
        string s = g.Do("click Fight", "click Hard");
        Assert.Contains("Total men: 5", s);
        Assert.Matches("Label \"\\w+ lvl 5\"", s);
    }

    [Fact]
    public void TacticsOrdersAreSavedAndReachTheFighters()
    {
        Game g = Game.WithArmy("OneHand 0 Charge", "Shield 1 Charge", "Ranged 2 Charge", "TwoHand 3 Charge", "OneHand 4 Charge");
        // Focus On, Archers, TwoHanders saves the first fighter as Focus2, an order name followed
        // by a target number.
        g.Do("click Fight", "click Tactics", "click Charge", "click Focus On", "click Archers", "click TwoHanders");
        Assert.Equal("OneHand 0 Focus2", PlayerPrefsX.GetStringArray("AllChars")[0]);
        g.Do("click Charge", "click Defend");
        Assert.Equal("Shield 1 Defend0", PlayerPrefsX.GetStringArray("AllChars")[1]);
        // Defend first saves Defend0; picking Figther 3 as the target then stores Defend2, one
        // below the label.
        g.Do("click Fighter 1", "click Figther 3");
        Assert.Equal("Shield 1 Defend2", PlayerPrefsX.GetStringArray("AllChars")[1]);
        // Moving the Ranged fighter up swaps it with the Shield, so index 1 now holds Ranged and
        // the Shield's Defend2 moves to index 2.
        g.Do("click Ranged lvl 3", "click Up");
        Assert.Equal("Ranged 2 Charge", PlayerPrefsX.GetStringArray("AllChars")[1]);
        Assert.Contains("\"Pick another enemy\"", g.Do("click Back"));
        Assert.Contains("\"Your men\"", g.Do("click Tactics"));
        // Escape leaves Tactics, Next picks the 5 vs. 5 map that five fighters allow, and a short
        // wait lets team 1 spawn in the arena.
        g.Do("key Escape", "click Next", "click Start Battle", "wait 0.1");
        AIScript[] byId = new AIScript[5];
        // Fighters are placed by Id, so the scene scan order does not matter; Focus2, Charge and
        // Defend2 become jobs Focus, Charge, Defend with targets 2, 0, 2.
        foreach (AIScript f in Game.Fighters(1)) byId[f.Id] = f;
        Assert.Equal(new[] { "Focus", "Charge", "Defend" }, new[] { byId[0].Job, byId[1].Job, byId[2].Job });
        Assert.Equal(new[] { 2, 0, 2 }, new[] { byId[0].Obj, byId[1].Obj, byId[2].Obj });
    }

    [Fact]
    public void BackOnTacticsWithAnOrderPickerOpenLeavesPickAFightsBackWorking()
    {
        Game g = Game.WithArmy("OneHand 0 Charge");
        // Back is pressed while the target picker is still open, yet must return to the fight
        // picker, and a second Back must reach the main menu.
        Assert.Contains("\"Pick another enemy\"", g.Do("click Fight", "click Tactics", "click Charge", "click Focus On", "click Archers", "click Back"));
        Assert.Contains("\"Exit Game\"", g.Do("click Back"));
    }

    [Fact]
    public void StartBattleShowsATipAndCarriesTheSpawnMasterAndAdIntoTheArena()
    {
        Game g = Game.WithArmy("OneHand 0 Charge");
        string s = g.Do("click Fight", "click Start Battle");
        Assert.Contains("\"Loading map..\"", s);
        Assert.Contains("Label \"Tip: ", s);
        g.Do("wait 0.1");
        Assert.Null(GameObject.Find("Main Camera"));
        Assert.NotNull(GameObject.Find("AdPfb"));
        Assert.NotNull(GameObject.Find("SpawnMasterPfb(Clone)"));
        Assert.Equal(-12f, GameObject.Find("Spawn1").transform.position.z);
    }

    [Fact]
    public void BackAndEscapeNavigateAndExitGoesThroughTheRateScreen()
    {
        Game g = Game.WithArmy("OneHand 0 Charge");
        Assert.Contains("\"Organize Your Fighters\"", g.Do("click Organize Army", "click Buy New Fighters"));
        Assert.Contains("\"Buy New Fighters\"", g.Do("key Escape"));
        Assert.Contains("\"Exit Game\"", g.Do("click Back"));
        Assert.Contains("\"Exit Game\"", g.Do("click Options", "key Escape"));
        // Exit Game first shows the rating screen; #5 opens the store link, and later #8 ticks
        // DontShowRateAgain.
        Assert.Contains("\"Rate your experience\"", g.Do("click Exit Game"));
        g.Do("click #5");
        Assert.Contains("OpenURL market://", g.Log);
        Assert.Contains("\"Fight\"", g.Do("key Escape"));
        g.Do("key Escape", "click #8");
        Assert.Equal(1, PlayerPrefs.GetInt("DontShowRateAgain"));
        Assert.Contains("Button \"CheckBoxYes\"", g.Screen);
        Assert.Contains("\"Fight\"", g.Do("click Cancel"));
        Assert.False(g.Host.Stopped);
        // Once DontShowRateAgain is set, Exit Game stops the host instead of showing the rating
        // screen.
        g.Do("click Exit Game");
        Assert.True(g.Host.Stopped);
    }
}
