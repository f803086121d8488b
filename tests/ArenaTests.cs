/*
 * Drives whole battles through the menu with scripted commands, then checks spawning, the three
 * start modes, blows, orders, refills, player control, the pause menu and the arena bounds. Each
 * test builds a Game whose setup callback writes the saved preferences, then feeds it command
 * strings such as clicks, waits, key presses and held keys. Do returns screen text for the asserts
 * to search, while Screen and Log hold the current display and the recorded messages. Fighters are
 * reached by team and Id through Game.Fighters, and several tests call GameOver on a fighter
 * before placing it or hitting it by hand.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ArenaTests
{
    // Starts a battle from the menu: map 1 (1 vs. 1) for a small army, map 2 (5 vs. 5) for five or more.
    static Game Battle(string startIn, string[] army, string wait = "wait 0.5", bool secondMap = true)
    {
        Game g = new Game(() =>
        {
            PlayerPrefs.SetInt("FirstPlay", 1);
            PlayerPrefs.SetInt("Money", 5000);
            PlayerPrefsX.SetStringArray("AllChars", army);
            PlayerPrefs.SetInt("StartInGladiator", startIn == "Fighter" ? 1 : startIn == "Tactical" ? 2 : 0);
            PlayerPrefs.SetString("StartInClass", "Ranged");
            PlayerPrefs.SetInt("TakeOverOnDeath", 1);
        });
        g.Do("click Fight");
        if (army.Length >= 5 && secondMap) g.Do("click Next");
        g.Do("click Start Battle", wait);
        return g;
    }

    /// <summary>
    /// The second entry is the only Ranged one, so with StartInClass set to Ranged the Fighter
    /// start is expected to take over Id 1 of team 1.
    /// </summary>
    static readonly string[] Five = { "OneHand 9 Charge", "Ranged 0 Charge", "Shield 3 Charge", "TwoHand 5 Charge", "OneHand 2 Charge" };

    static AIScript ById(int team, int id) { return Game.Fighters(team).Find(f => f.Id == id); }

    [Fact]
    public void BothTeamsSpawnInRowsAndTheAdsFollowTheirTimes()
    {
        // With a wait of 0, the positions are read before any fighter has moved.
        Game g = Battle("View", Five, "wait 0");
        Assert.Contains("Label \"5 vs. 5\"", g.Screen);
        Assert.Contains("Ad: banner closed", g.Log);
        Transform spawn2 = GameObject.Find("Spawn2").transform;
        for (int i = 0; i < 5; i++)
        {
            // Team 1 stands in a row at z -20 with x equal to its Id; team 2 lies along Spawn2's
            // right axis one unit per Id, so Id 3 is at Spawn2.position + 3 * right.
            Assert.Equal(-20f, ById(1, i).transform.position.z, 0);
            Assert.Equal(i, ById(1, i).transform.position.x, 0);
            Assert.Equal((spawn2.position + spawn2.right * i).x, ById(2, i).transform.position.x, 0);
        }
        Assert.False(Game.Find<PlayerScript>("PlayerGhost").OnChar);
        // After 21 more seconds, exactly one interstitial load has been logged.
        g.Do("wait 21");
        Assert.Single(Regex.Matches(g.Log, "interstitial loaded"));
    }

    [Fact]
    public void AFighterStartTakesOverTheBestOfThePreferredClass()
    {
        Battle("Fighter", Five);
        PlayerScript player = Game.Find<PlayerScript>("PlayerGhost");
        Assert.True(player.OnChar);
        Assert.Equal("Ranged", Game.Find<SmoothFollow>("PlayerGhost").target.GetComponent<AIScript>().Class);
        Assert.True(ById(1, 1).PlayerControlled);
    }

    [Fact]
    public void TacticalStartShowsTheArenaFromAbove()
    {
        Battle("Tactical", Five);
        Transform ghost = GameObject.Find("PlayerGhost").transform;
        Assert.Equal(new Vector3(0, 30, 0), ghost.position);
        // An x angle of 90 looks straight down, and the precision of 1 absorbs rounding from the
        // quaternion conversion.
        Assert.Equal(90f, ghost.eulerAngles.x, 1);
        Assert.False(Game.Find<SmoothFollow>("PlayerGhost").enabled);
    }

    [Fact]
    public void ABattlePlaysOutToTheEndScreenAndPaysTheWinnings()
    {
        Game g = Battle("View", new[] { "TwoHand 13 Charge" });
        Vector3 start = ById(1, 0).transform.position;
        g.Do("wait 1");
        Assert.NotEqual(start, ById(1, 0).transform.position);
        // Waits up to 60 times 2 seconds (120 s) for an end screen containing "You "; if none
        // comes, the asserts below fail.
        for (int i = 0; i < 60 && !g.Screen.Contains("You "); i++) g.Do("wait 2");
        Assert.Contains("\"You Won!\"", g.Screen);
        Assert.Contains("\"Total Winnings: 200 Coins!\"", g.Screen);
        // The 5000 set in the setup plus the 200 shown as winnings.
        Assert.Equal(5200, PlayerPrefs.GetInt("Money"));
        Assert.Contains("Label \"Stats\"", g.Do("click Continue"));
        Assert.Contains("Ad: interstitial shown", g.Log);
        Assert.Contains("\"Organize Army\"", g.Do("wait 0.5", "click Return to Menu", "wait 0.1"));
    }

    [Fact]
    public void AParriedBlowDoesNoDamageACritDoublesAndHitsSoundAtTheStruck()
    {
        Game g = Battle("View", new[] { "OneHand 0 Charge" });
        AIScript me = ById(1, 0), foe = ById(2, 0);
        // Both fighters get GameOver before the foe is placed one unit in front, so the hits below
        // come only from the direct Attack calls.
        me.GameOver();
        foe.GameOver();
        foe.transform.position = me.transform.position + me.transform.forward;
        me.Target = foe.transform;
        int health = foe.Health;
        // A Parry of 100 makes this blow parried: health is unchanged, and one of the two parry
        // sounds stands at the foe.
        foe.Parry = 100;
        me.Attack();
        Assert.Equal(health, foe.Health);
        SoundScript sounds = Game.Find<SoundScript>("SoundMaster");
        Assert.True(sounds.ParrySound1.position == foe.transform.position || sounds.ParrySound2.position == foe.transform.position);
        foe.Parry = 0;
        me.Crit = 100;
        // The second attack comes 1.3 s after the first, with Crit at 100, and must take off twice
        // Damage.
        g.Do("wait 1.3");
        me.Attack();
        Assert.Equal(health - 2 * me.Damage, foe.Health);
        Assert.Equal(foe.transform.position, sounds.GruntSound.position);
        Assert.True(sounds.GruntSound.GetComponent<AudioSource>().isPlaying);
        // The damage number rises and fades, then goes.
        GameObject number = GameObject.Find("DamageTextPfb(Clone)");
        Assert.Equal("50", number.GetComponent<GUIText>().text);
        float y = number.transform.position.y;
        g.Do("wait 0.5");
        Assert.True(number.transform.position.y > y);
        Assert.True(number.GetComponent<GUIText>().material.color.a < 0.7f);
        g.Do("wait 1.2");
        // After 1.7 s in all, the number object reads as false, which in the stub means it was
        // destroyed.
        Assert.False(number);
    }

    [Fact]
    public void FocusAndDefendOrdersPickTheirTargets()
    {
        Game g = Battle("View", Five);
        AIScript focus = ById(1, 0), defend = ById(1, 1), guarded = ById(1, 3);
        // All foes become Shield except Id 4, which is made Ranged and moved 10 units along x and
        // z; Focus with Obj 1 is expected to pick that one fighter.
        foreach (AIScript f in Game.Fighters(2)) f.Class = "Shield";
        AIScript far = ById(2, 4);
        far.Class = "Ranged";
        far.transform.position = far.transform.position + new Vector3(10, 0, 10);
        focus.Job = "Focus";
        focus.Obj = 1;
        defend.Job = "Defend";
        defend.Obj = 3;
        guarded.GameOver();
        // The guarded Id 3 is sent far off to (-30, 0, -30), and Defend with Obj 3 must bring the
        // defender over one unit closer to it within 0.5 s while it targets a Shield foe.
        guarded.transform.position = new Vector3(-30, 0, -30);
        float before = Vector3.Distance(defend.transform.position, guarded.transform.position);
        g.Do("wait 0.5");
        Assert.Equal(far.transform, focus.Target);
        Assert.True(Vector3.Distance(defend.transform.position, guarded.transform.position) < before - 1);
        Assert.Equal("Shield", defend.Target.GetComponent<AIScript>().Class);
    }

    [Fact]
    public void ADeathRefillsTheSlotOnlyUpToTheMapsMaximum()
    {
        // Seven entries with secondMap false stay on map 1, one fighter per side.
        Game g = Battle("View", new[] { "OneHand 0 Charge", "OneHand 1 Charge", "OneHand 2 Charge", "OneHand 3 Charge",
            "OneHand 4 Charge", "OneHand 5 Charge", "OneHand 6 Charge" }, "wait 0.5", false);
        AIScript foe = ById(2, 0);
        foe.GameOver();
        // Each kill of Id 0 followed by 3.1 s brings a refill whose Level is i + 1, matching
        // entries 1 to 4; the fifth death leaves team 1 empty and the battle lost, though entries
        // 5 and 6 were never used.
        for (int i = 0; i < 4; i++)
        {
            ById(1, 0).TakeHit(10000, foe);
            g.Do("wait 3.1");
            Assert.Equal(i + 1, Game.Fighters(1).Find(f => f.Fighting).Level);
        }
        ById(1, 0).TakeHit(10000, foe);
        g.Do("wait 3.1");
        Assert.Empty(Game.Fighters(1));
        Assert.Contains("\"You Lost..\"", g.Screen);
    }

    [Fact]
    public void ThePlayerSteersStrikesTheWantedTargetAndScoresAPersonalKill()
    {
        Game g = Battle("Fighter", new[] { "Ranged 0 Charge" });
        AIScript me = ById(1, 0), foe = ById(2, 0);
        Vector3 start = me.transform.position;
        g.Do("hold W 1");
        // Holding W for 1 s moves this Ranged fighter 3 units.
        Assert.Equal(3f, Vector3.Distance(start, me.transform.position), 0);
        foe.GameOver();
        foe.transform.position = me.transform.position + me.transform.forward * 2;
        foe.Health = 1;
        foe.Parry = 0;
        // Space strikes: the target circle becomes a child of the foe, and its Health of 1 drops
        // to 0 or below.
        g.Do("key Space");
        GameObject circle = GameObject.Find("TargetCirclePfb(Clone)");
        Assert.Equal(foe.transform, circle.transform.parent);
        Assert.True(foe.Health <= 0);
        string s = g.Do("wait 1.6");
        Assert.False(circle);
        // The result line reads 0 / 1 / 1 / Easy, and winnings of 300 take Money from 5000 to
        // 5300.
        Assert.Contains("\"0 / 1 / 1 / Easy\"", s);
        Assert.Contains("\"Total Winnings: 300 Coins!\"", s);
        Assert.Equal(5300, PlayerPrefs.GetInt("Money"));
        // The sixth field of the stats line must be a positive whole number.
        Assert.Matches("\"0 / 1 / 1 / Easy /  / [1-9]\\d* / 0 / 0\"", g.Do("click Continue"));
    }

    [Fact]
    public void AfterTheSteeredFighterDiesThePlayerTakesOverTheNext()
    {
        Game g = Battle("Fighter", Five);
        AIScript first = ById(1, 1);
        // Killing the steered Id 1 hands control to Id 0 within 0.1 s, and Id 1 stops being player
        // controlled.
        first.TakeHit(10000, ById(2, 0));
        g.Do("wait 0.1");
        PlayerScript player = Game.Find<PlayerScript>("PlayerGhost");
        Assert.True(player.OnChar);
        Assert.Equal(ById(1, 0).transform, Game.Find<SmoothFollow>("PlayerGhost").target);
        Assert.False(first.PlayerControlled);
        // On map 1 no fighter is left at the death: the player takes over the refill when it comes.
        g = Battle("Fighter", new[] { "Ranged 0 Charge", "OneHand 1 Charge" });
        // On map 1 this death leaves team 1 with no fighter, so control goes to the OneHand refill
        // once it arrives after 3.1 s.
        ById(1, 0).TakeHit(10000, ById(2, 0));
        player = Game.Find<PlayerScript>("PlayerGhost");
        g.Do("wait 3.1");
        Assert.True(player.OnChar);
        Assert.Equal("OneHand", Game.Find<SmoothFollow>("PlayerGhost").target.GetComponent<AIScript>().Class);
    }

    [Fact]
    public void LeavingWhileARefillIsDueSpawnsNothingInTheMenu()
    {
        Game g = Battle("View", new[] { "Ranged 0 Charge", "OneHand 1 Charge" });
        ById(1, 0).TakeHit(10000, ById(2, 0));
        // 2.94 s is just under the 3.1 s the other tests wait for a refill, so the exit comes
        // before it spawns; 0.2 s later no AIScript exists.
        g.Do("wait 2.94", "key Escape", "click Exit To Menu", "click Yes");
        Assert.Contains("\"Organize Army\"", g.Do("wait 0.2"));
        Assert.Null(Object.FindObjectOfType(typeof(AIScript)));
    }

    [Fact]
    public void PauseMenuResumesReleasesAndExitsToTheMenu()
    {
        Game g = Battle("Fighter", Five);
        PlayerScript player = Game.Find<PlayerScript>("PlayerGhost");
        Assert.Contains("\"Resume Game\"", g.Do("key Escape"));
        // Pausing sets timeScale to 0, and Resume Game puts it back to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(player.GamePaused);
        Assert.Contains("\"5 vs. 5\"", g.Do("click Resume Game"));
        Assert.Equal(1f, Time.timeScale);
        g.Do("key Escape", "click Release Fighter");
        Assert.False(player.OnChar);
        // F takes over a fighter again, and T lifts the ghost to height 30, the same height as the
        // tactical start.
        g.Do("key F", "wait 0.1");
        Assert.True(player.OnChar);
        g.Do("key T");
        Assert.Equal(30f, GameObject.Find("PlayerGhost").transform.position.y);
        // No goes back to the pause menu; Yes shows the loading text, and the main menu appears
        // 0.2 s later.
        Assert.Contains("\"Resume Game\"", g.Do("key Escape", "click Exit To Menu", "click No"));
        Assert.Contains("\"Loading main menu...\"", g.Do("click Exit To Menu", "click Yes"));
        Assert.Contains("\"Organize Army\"", g.Do("wait 0.2"));
        Assert.Null(GameObject.Find("SpawnMasterPfb(Clone)"));
    }

    [Fact]
    public void BoundsPutAFighterBackInFrontOfItsSpawnAndTheFpsShows()
    {
        Game g = Battle("Fighter", new[] { "OneHand 0 Charge" });
        Transform me = ById(1, 0).transform;
        // Turned to the east side, the fighter crosses it after 13 units and goes on from the spawn.
        g.Do("hold D 0.75", "hold W 4.4");
        // The end point must lie within 0.5 of (0, 0, -11), in front of team 1's spawn row at z
        // -20.
        Assert.True(Vector3.Distance(new Vector3(0, 0, -11), me.position) < 0.5f);
        Assert.Contains("GUIText FPS: 50.00", g.Screen);
    }
}
