/*
 * Runs a two-side gladiator match. SetSpawnMaster stores two rosters of "Class Level Order"
 * strings and the match settings, and each level load calls Initialize, which finds the spawn
 * points, creates a Library and fills the first MenPerTeam slots per side. Each on-field fighter
 * lives in a TeamInfo slot indexed by id; the target queries read these slots and record choices
 * back into them. When a fighter falls, RequestRespawn marks its slot dead, counts the side down,
 * ends the match at zero and, after a delay, refills the slot from the next roster entry. Update
 * and OnGUI drive ad objects, Escape pausing through Time.timeScale, and the score, pause, result
 * and stats screens.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class SpawnMasterScript : MonoBehaviour
{
	public GameObject GladiatorPfb;
	/// <summary>
	/// Holds the defaults until SetSpawnMaster replaces them; every entry starts null, and
	/// RequestGladiator spawns nothing for a null entry.
	/// </summary>
	private String[] CompleteTeam1;
	private String[] CompleteTeam2;
	private Transform Spawn1;
	private Transform Spawn2;
	/// <summary>
	/// Counts fighters spawned so far for side 1. It is also the roster index of the next respawn
	/// and, reduced by MenPerTeam, the sideways offset at the spawn point.
	/// </summary>
	private int NextTeam1;
	private int NextTeam2;
	/// <summary>
	/// One slot per fighter on the field; InitializeList resizes these arrays to MenPerTeam.
	/// </summary>
	private TeamInfo[] Team1Info;
	private TeamInfo[] Team2Info;
	/// <summary>
	/// Men a side can still lose before defeat, set in Initialize to the smaller of roster length
	/// and MaxMenSpawned.
	/// </summary>
	private int Team1Left;
	private int Team2Left;
	private int MenPerTeam;
	private int MaxMenSpawned;
	/// <summary>
	/// 0 while playing, 1 after side 2 is wiped out (won), 2 after side 1 is (lost).
	/// </summary>
	private int GameOver;
	public GameObject LibPfb;
	[HideInInspector]
	public Library MyLib;
	private GameObject Player;
	
	private String Difficulty;
	private int Reward;
	private int PersonalKills;
	private int MenFallen;
	private int MenKilled;
	private int DamageGiven;
	private int DamageTaken;
	private int TimesDied;
	private bool GamePaused;
	private bool ShowExit;
	private bool ShowStats;
	/// <summary>
	/// Until Time.time passes this value, the stats screen's return button is disabled, so the
	/// click that opened the screen cannot also press it.
	/// </summary>
	private float ShowStatsTime;
	
	public GameObject AdPfb;
	private Transform Commercial;
	private bool TriedToLoadAd;
	/// <summary>
	/// Time.timeScale from before the pause, restored on resume or exit.
	/// </summary>
	private float WasTimeScale;
	private bool ShowExitScreen;
	
	public SpawnMasterScript()
	{
		CompleteTeam1 = new String[10];
		CompleteTeam2 = new String[10];
		Team1Info = new TeamInfo[5];
		Team2Info = new TeamInfo[5];
		MenPerTeam = 5;
		MaxMenSpawned = 10;
		WasTimeScale = 1.0f;
	}
	
	public void OnLevelWasLoaded(int level)
	{
		Initialize();
	}
	
	/// <summary>
	/// Diff values other than 0, 1 or 2 leave Difficulty as it was, and such a difficulty earns no
	/// bonus in SaveWinnings.
	/// </summary>
	public void SetSpawnMaster( UnityScript.Lang.Array AllTeam1, UnityScript.Lang.Array AllTeam2, int MenAtTime, int MaxMen, int Diff )
	{
		CompleteTeam1 = (AllTeam1.ToBuiltin(typeof(String)) as String[]);
		CompleteTeam2 = (AllTeam2.ToBuiltin(typeof(String)) as String[]);
		MenPerTeam = MenAtTime;
		MaxMenSpawned = MaxMen;
		if ( Diff == 0 )
			Difficulty = "Easy";
		if ( Diff == 1 )
			Difficulty = "Normal";
		if ( Diff == 2 )
			Difficulty = "Hard";
	}
	
	/// <summary>
	/// Scenes without a "Spawn1" object are left alone; Spawn1 then stays unset, so Update and
	/// OnGUI return at once. InitializeList must run before SpawnInitialTeams, because
	/// RequestGladiator writes into the slots it creates.
	/// </summary>
	public void Initialize()
	{
		GameObject T1 = GameObject.Find("Spawn1");
		if( !T1 )
			return;
		
		MyLib = (((GameObject)Instantiate(LibPfb, transform.position, transform.rotation)).GetComponent(typeof(Library)) as Library);
		Spawn1 = GameObject.Find("Spawn1").transform;
		Spawn2 = GameObject.Find("Spawn2").transform;
		Player = GameObject.Find("PlayerGhost");
		InitializeList();
		SpawnInitialTeams();
		Team1Left = CompleteTeam1.Length;
		Team2Left = CompleteTeam2.Length;
		// Example: a 12-man roster with MaxMenSpawned 10 gives Team1Left 10, since respawns also
		// stop at NextTeam1 10.
		if ( Team1Left > MaxMenSpawned )
			Team1Left = MaxMenSpawned;
		if ( Team2Left > MaxMenSpawned )
			Team2Left = MaxMenSpawned;
	}
	
	public void InitializeList()
	{
		Team1Info = (new TeamInfo[MenPerTeam]);
		Team2Info = (new TeamInfo[MenPerTeam]);
		for( int i = 0; i < MenPerTeam; i++ )
		{
			Team1Info[i] = new TeamInfo();
			Team1Info[i].trans = null;
			Team1Info[i].Alive = false;
			Team1Info[i].Target = null;
			Team1Info[i].Class = String.Empty;
			Team1Info[i].Level = 0;
			Team2Info[i] = new TeamInfo();
			Team2Info[i].trans = null;
			Team2Info[i].Alive = false;
			Team2Info[i].Target = null;
			Team2Info[i].Class = String.Empty;
			Team2Info[i].Level = 0;
		}
	}
	
	/// <summary>
	/// Builds fighter "who" of the side's roster into slot "id". Side 2 uses only the class and
	/// level words, and its fighters get no order.
	/// </summary>
	public void RequestGladiator( int team, int id, int who )
	{
		if( ( team == 1 && string.IsNullOrEmpty(CompleteTeam1[who]) ) || ( team == 2 && string.IsNullOrEmpty(CompleteTeam2[who]) ) )
			return;
		
		if( team == 1 )
		{
			// Roster entries are "Class Level Order", separated by a single space. The second word must
			// parse as an int.
			String[] words = CompleteTeam1[who].Split(new char[]{' '});
			String clas = words[0];
			int lvl = int.Parse(words[1]);
			// The third word is the order from the Tactics screen: "Charge", "Focus1".."Focus4" or "Defend<index>".
			string job = words[2].TrimEnd("0123456789".ToCharArray());
			int obj = 0;
			if( job.Length < words[2].Length )
				obj = int.Parse(words[2].Substring(job.Length));
			Team1Info[id].trans = SpawnGladiator(clas,lvl,1,id,job,obj);
			Team1Info[id].trans.position = Spawn1.position;
			Team1Info[id].trans.rotation = Spawn1.rotation;
			
			// The loop subtracts MenPerTeam at most ten times, leaving the count modulo MenPerTeam
			// for small counts. Example: MenPerTeam 5 and NextTeam1 7 give 2, so this fighter
			// stands 2 units to the spawn's right.
			int whosleft = NextTeam1;
			for( int i = 0; i < 10; i++ )
			{
				if( whosleft >= MenPerTeam )
					whosleft -= MenPerTeam;
				else
					break;
			}
			Team1Info[id].trans.position += Spawn1.right * whosleft;
			
			Team1Info[id].Alive = true;
			Team1Info[id].Class = clas;
			Team1Info[id].Target = null;
			Team1Info[id].Level = lvl;
			// Increments for every spawn, initial or respawn, so NextTeam1 also tracks the next
			// unused roster entry.
			NextTeam1++;
		}
		else
		{
			String[] words = CompleteTeam2[who].Split(new char[]{' '});
			String clas = words[0];
			int lvl = int.Parse(words[1]);
			string job = string.Empty;
			int obj = 0;
			Team2Info[id].trans = SpawnGladiator(clas,lvl,2,id,job,obj);
			Team2Info[id].trans.position = Spawn2.position;
			Team2Info[id].trans.rotation = Spawn2.rotation;
			
			int whosleft = NextTeam2;
			for( int i = 0; i < 10; i++ )
			{
				if( whosleft >= MenPerTeam )
					whosleft -= MenPerTeam;
				else
					break;
			}
			Team2Info[id].trans.position += Spawn2.right * whosleft;
			
			Team2Info[id].Alive = true;
			Team2Info[id].Class = clas;
			Team2Info[id].Target = null;
			Team2Info[id].Level = lvl;
			NextTeam2++;
		}
		
	}
	
	/// <summary>
	/// Slot i takes roster entry i. After both sides are placed, the player's start mode is
	/// applied.
	/// </summary>
	public void SpawnInitialTeams()
	{
		for( int i = 0; i < Team1Info.Length && i < CompleteTeam1.Length; i++ )
		{
			// Spawning stops at the first empty name or the roster's end. Slots after it keep a null
			// trans and stay dead.
			if( CompleteTeam1[i] == string.Empty )
			{
				break;
			}
			RequestGladiator(1,i,i);
		}
		
		for( int i = 0; i < Team2Info.Length && i < CompleteTeam2.Length; i++ )
		{
			if( CompleteTeam2[i] == string.Empty )
			{
				break;
			}
			RequestGladiator(2,i,i);
		}
		
		PlayerStartInGlad();
		
	}
	
	/// <summary>
	/// PlayerPrefs "StartInGladiator": 0 starts as a spectator, 1 takes over the best side-1
	/// fighter after 0.3 seconds, 2 enters tactical mode; other values do nothing.
	/// </summary>
	public void PlayerStartInGlad()
	{
		int StartInGlad = PlayerPrefs.GetInt("StartInGladiator");
		if( StartInGlad == 0 )
			return;
		if( StartInGlad == 1 )
		{
			Transform Tar = BestTakeOverBet();
			if( Tar )
				StartCoroutine(TakeOver(Tar,0.3f));
		}
		if( StartInGlad == 2 )
		{
			PlayerScript MyPlayer = (Player.GetComponent(typeof(PlayerScript)) as PlayerScript);
			MyPlayer.TacticalMode();
		}
		
	}
	
	/// <summary>
	/// Scores each living side-1 fighter by level, plus 20 when its class matches the
	/// "StartInClass" preference, and keeps the first highest score. Example: a level 5 "TwoHand"
	/// scores 25 and beats a level 20 of another class. Returns null when no side-1 fighter is
	/// alive, and stores "TwoHand" as the preference when none is set.
	/// </summary>
	public Transform BestTakeOverBet()
	{
		Transform ret = null;
		string ClassLike = PlayerPrefs.GetString("StartInClass");
		int TopLevel = -1;
		if( ClassLike == string.Empty )
		{
			ClassLike = "TwoHand";
			PlayerPrefs.SetString("StartInClass",ClassLike);
		}
		for( int i = 0; i < Team1Info.Length; i++ )
		{
			if( Team1Info[i].Alive )
			{
				int MyLevel = Team1Info[i].Level;
				if( Team1Info[i].Class == ClassLike )
					MyLevel += 20;
				if( MyLevel > TopLevel )
				{
					TopLevel = MyLevel;
					ret = Team1Info[i].trans;
				}
			}
		}
		
		return ret;
	}
	
	public IEnumerator TakeOver(Transform tar, float delay)
	{
		// WaitForSeconds runs on scaled time, so while Time.timeScale is 0 the takeover waits.
		yield return new WaitForSeconds(delay);
		PlayerScript MyPlayer = (Player.GetComponent(typeof(PlayerScript)) as PlayerScript);
		MyPlayer.TakeOver(tar);
	}
	
	public void TakeOverBestBet()
	{
		Transform Tar = BestTakeOverBet();
		if( Tar )
			StartCoroutine(TakeOver(Tar,0));
	}
	
	public void Update()
	{
		
		// Spawn1 is set only by Initialize in an arena scene, so elsewhere this component does
		// nothing each frame.
		if( !Spawn1 )
			return;
		
		// Time.time counts from application start, not from this scene, so these ad steps depend
		// on total play time.
		if( Time.time < 20.0f )
		{
			GameObject MyAd = GameObject.Find("AdPfb");
			if( MyAd )
			{
				NJAdScript AdControl = ( MyAd.GetComponent(typeof(NJAdScript)) as NJAdScript);
				AdControl.DestroySmartBanner();
			}
			// Between 18 and 20 seconds the ad object is destroyed outright as well as having its
			// banner removed.
			if( Time.time > 18.0f && MyAd )
				Destroy(MyAd);
		}
		
		// Runs once per component: the interstitial object is created on demand and a load is
		// requested, to be shown later by the results screen.
		if( Time.time > 20.0f && !TriedToLoadAd )
		{
			if( !Commercial )
				Commercial = ((GameObject)Instantiate(AdPfb, transform.position, transform.rotation)).transform;
			NJAdScript AdControl2 = ( Commercial.GetComponent(typeof(NJAdScript)) as NJAdScript);
			AdControl2.RequestInterstitialLoad();
			TriedToLoadAd = true;
		}
		
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			if( GamePaused )
			{
				GamePaused = false;
				(Player.GetComponent(typeof(PlayerScript)) as PlayerScript).GamePaused = false;
				Time.timeScale = WasTimeScale;
			}
			else
			{
				// The pause flag is mirrored into PlayerScript so player input also stops while
				// Time.timeScale is zero.
				GamePaused = true;
		 		(Player.GetComponent(typeof(PlayerScript)) as PlayerScript).GamePaused = true;
				WasTimeScale = Time.timeScale;
				Time.timeScale = 0.0f;
			}
		}
	}
	
	/// <summary>
	/// Only "Died", "TakenDamage" and "GivenDamage" change counters; other keys are ignored, and
	/// "Died" ignores val.
	/// </summary>
	public void UpdateStats(string what, int val)
	{
		if ( what.Equals("Died") )
			TimesDied++;
		if ( what.Equals("TakenDamage") )
			DamageTaken += val;
		if ( what.Equals("GivenDamage") )
			DamageGiven += val;
	}
	
	/// <summary>
	/// Among living side-2 fighters within 100 units, an enemy under 3 units away and within 20
	/// degrees of the player's facing wins, the nearest such one. Otherwise the enemy with the
	/// smallest angle under 50 degrees wins. Example: A at 2 units and 15 degrees beats B at 10
	/// units and 5 degrees. Returns null if none qualify.
	/// </summary>
	public Transform PlayerWantsTarget( Transform player )
	{
		float Closest = 50.0f;
		Transform Ang = null;
		float Dis = 3.0f;
		Transform Near = null;
		
		for( int i = 0; i < Team2Info.Length; i++ )
		{
			if( Team2Info[i].Alive )
			{
				float ThisDis = Vector3.Distance(player.position,Team2Info[i].trans.position);
				if( ThisDis < 100 )
				{
					Vector3 Dir = Team2Info[i].trans.position - player.position;
					float ThisAng = Vector3.Angle(Dir,player.forward);
					if( ThisDis < Dis && ThisAng < 20.0f )
					{
						Dis = ThisDis;
						Near = Team2Info[i].trans;
					}
					if( ThisAng < Closest )
					{
						Closest = ThisAng;
						Ang = Team2Info[i].trans;
					}
				}
			}
		}
		
		if( Near )
			Ang = Near;
		
		// Records the choice on the side-1 slot whose fighter the player is driving, if any.
		for( int i = 0; i < Team1Info.Length; i++ )
		{
			if( Team1Info[i].trans == player )
			{
				Team1Info[i].Target = Ang;
				break;
			}
		}
		return Ang;
	}
	
	/// <summary>
	/// Returns the living fighter in the given slot; a dead slot, an id past the array end or a
	/// team other than 1 or 2 gives null.
	/// </summary>
	public Transform RequestDefendTarget( int id, int team )
	{
		if( team == 1 )
		{
			if( id < Team1Info.Length )
			{
				if( Team1Info[id] != null )
				{
					if( Team1Info[id].Alive )
					{
						return Team1Info[id].trans;
					}
				}
			}
			return null;
		}
		if( team == 2 )
		{
			if( id < Team2Info.Length )
			{
				if( Team2Info[id] != null )
				{
					if( Team2Info[id].Alive )
					{
						return Team2Info[id].trans;
					}
				}
			}
			return null;
		}
		return null;
	}
	
	/// <summary>
	/// Finds the nearest living opponent to the fighter in slot id, ignoring any farther than 1000
	/// units, and stores it as that slot's Target. Any team other than 2 is treated as side 1.
	/// </summary>
	public Transform RequestClosestTarget( int id, int team )
	{
		float Dis = 1000.0f;
		Transform Close = null;
		if( team == 2 )
		{
			for( int i = 0; i < Team1Info.Length; i++ )
			{
				if( Team1Info[i].Alive )
				{
					float ThisDis = Vector3.Distance(Team2Info[id].trans.position,Team1Info[i].trans.position);
					if( ThisDis < Dis )
					{
						Dis = ThisDis;
						Close = Team1Info[i].trans;
					}
				}
			}
			Team2Info[id].Target = Close;
		}
		else
		{
			for( int i = 0; i < Team2Info.Length; i++ )
			{
				if( Team2Info[i].Alive )
				{
					float ThisDis = Vector3.Distance(Team1Info[id].trans.position,Team2Info[i].trans.position);
					if( ThisDis < Dis )
					{
						Dis = ThisDis;
						Close = Team2Info[i].trans;
					}
				}
			}
			Team1Info[id].Target = Close;
		}
		return Close;
	}
	
	/// <summary>
	/// Called with the winning side, so each of its living fighters plays its game-over behaviour.
	/// </summary>
	public void GameOverAnim( int team )
	{
		if( team == 1 )
		{
			for( int i = 0; i < Team1Info.Length; i++ )
				if( Team1Info[i].Alive )
					(Team1Info[i].trans.GetComponent(typeof(AIScript)) as AIScript).GameOver();
		}
		else
		{
			for( int i = 0; i < Team2Info.Length; i++ )
				if( Team2Info[i].Alive )
					(Team2Info[i].trans.GetComponent(typeof(AIScript)) as AIScript).GameOver();
		}
		
	}
	
	/// <summary>
	/// Example: 10 team kills and 3 personal kills on Hard give 2000 + 300 = 2300, a bonus of 460
	/// and 2760 coins. The results screen in OnGUI repeats this formula for display, so a change
	/// here must be made there too.
	/// </summary>
	public void SaveWinnings()
	{
		int TeamKillMoney = MenKilled * 200;
		int PersonalKillMoney = PersonalKills * 100;
		int DifficultyBonus = 0;
		int Winnings = (TeamKillMoney + PersonalKillMoney);
		if( Difficulty == "Normal" )
			DifficultyBonus = (int)(Winnings * 0.1f);
		if( Difficulty == "Hard" )
			DifficultyBonus = (int)(Winnings * 0.2f);
		Winnings += DifficultyBonus;
		int CurrMon = PlayerPrefs.GetInt("Money");
		CurrMon += Winnings;
		PlayerPrefs.SetInt("Money",CurrMon);
	}
	
	public IEnumerator RequestRespawn(int id, int team, float delay)
	{
		// Everything before the yield runs as soon as the coroutine starts, so counts and the
		// game-over state update at the death, not after the delay.
		if( team == 1 )
		{
			Team1Left--;
			MenFallen++;
			if( Team1Left <= 0 )
			{
				Debug.Log("Game Over - Lost");
				GameOverAnim( 2 );
				GameOver = 2;
				// Restores normal speed for the results screen, since timeScale is global and
				// might be slowed.
				Time.timeScale = 1.0f;
				(Player.GetComponent(typeof(PlayerScript)) as PlayerScript).enabled = false;
			}
			Team1Info[id].Alive = false;
		}
		else
		{
			Team2Left--;
			MenKilled++;
			if( Team2Left <= 0 )
			{
				GameOverAnim( 1 );
				GameOver = 1;
				Time.timeScale = 1.0f;
				(Player.GetComponent(typeof(PlayerScript)) as PlayerScript).enabled = false;
				SaveWinnings();
			}
			Team2Info[id].Alive = false;
		}
		yield return new WaitForSeconds(delay);
		// Spawn1 is gone once the arena scene has been unloaded during the delay, and then no
		// respawn happens.
		if( !Spawn1 )
			yield break;
		if( team == 1 )
		{
			// The fallen fighter's slot id is reused for the next roster entry. Example: 8-man
			// roster, MenPerTeam 5: entries 5 to 7 refill slots, and the eighth death ends the
			// match.
			if( NextTeam1 < CompleteTeam1.Length && NextTeam1 < MaxMenSpawned )
				RequestGladiator(1,id,NextTeam1);
		}
		else
		{
			if( NextTeam2 < CompleteTeam2.Length && NextTeam2 < MaxMenSpawned )
				RequestGladiator(2,id,NextTeam2);
		}
	}
	
	public void PlayerKilledMe( )
	{
		PersonalKills++;
	}
	
	/// <summary>
	/// The Library gives a clothing string for the level and two strings from MeleeRanges: the
	/// first is appended to the clothing, the second must parse as the melee int. The fighter is
	/// created at this object's position and tagged "Team1" or "Team2"; RequestGladiator then moves
	/// it to the spawn.
	/// </summary>
	public Transform SpawnGladiator( String Class, int level, int team, int id, string job, int obj )
	{
		String clothes = MyLib.GetClothingSetup(level);
		string[] range = MyLib.MeleeRanges(Class,level,1);
		clothes += range[0];
		int melee = int.Parse(range[1]);
		
		Transform ret = ((GameObject)Instantiate(GladiatorPfb, transform.position, transform.rotation)).transform;
		string tag = "Team" + team.ToString();
		
		(ret.GetComponent(typeof(AIScript)) as AIScript).Initialize(Class,level,melee,clothes,team,id,true,job,obj);
		ret.tag = tag;
		return ret;
		
	}
	
	public void OnGUI()
	{
		
		if( !Spawn1 )
			return;
		// Font sizes follow screen width, 3 percent of it, to scale across resolutions.
		GUI.skin.button.fontSize = (int)(Screen.width * 0.03f);
		GUI.skin.label.fontSize = (int)(Screen.width * 0.03f);
		GUI.skin.box.fontSize = (int)(Screen.width * 0.03f);
		
		// Only one screen draws per call, in priority: loading, exit confirmation, pause menu,
		// then score or results.
		if ( ShowExitScreen )
		{
			GUI.Box(new Rect(0,0,Screen.width,Screen.height), string.Empty);
			GUI.Label(new Rect(Screen.width*0.3f,Screen.height*0.4f,Screen.width*0.4f,Screen.height*0.2f), "Loading main menu...");
			return;
		}
		
		if ( ShowExit )
		{
			GUI.Box(new Rect(Screen.width*0.35f,Screen.height*0.3f,Screen.width*0.3f,Screen.height*0.3f), string.Empty);
			GUI.Label(new Rect(Screen.width*0.36f,Screen.height*0.32f,Screen.width*0.28f,Screen.height*0.2f), "Are you sure you want to exit to menu?");
			if( GUI.Button(new Rect(Screen.width*0.36f,Screen.height*0.48f,Screen.width*0.13f,Screen.height*0.1f), "Yes") )
			{
				ShowExitScreen = true;
				// Time.timeScale persists across scene loads, so the pre-pause speed is restored
				// before going to scene 0.
				Time.timeScale = WasTimeScale;
				GameObject.Destroy(MyLib);
				GameObject.Destroy(gameObject, 0.1f);
				UnityEngine.SceneManagement.SceneManager.LoadScene(0);
			}
			if( GUI.Button(new Rect(Screen.width*0.51f,Screen.height*0.48f,Screen.width*0.13f,Screen.height*0.1f), "No") )
				ShowExit = false;
			return;
		}
		
		if( GamePaused )
		{
			GUI.Box(new Rect(Screen.width*0.34f,Screen.height*0.3f,Screen.width*0.32f,Screen.height*0.45f), string.Empty);
			GUI.Label(new Rect(Screen.width*0.35f,Screen.height*0.32f,Screen.width*0.3f,Screen.height*0.1f), "Menu");
			if( GUI.Button(new Rect(Screen.width*0.35f,Screen.height*0.41f,Screen.width*0.3f,Screen.height*0.1f), "Resume Game") )
			{
				Time.timeScale = WasTimeScale;
				(Player.GetComponent(typeof(PlayerScript)) as PlayerScript).GamePaused = false;
				GamePaused = false;
			}
			else
			{
				// Release Fighter is greyed out unless the player is currently driving a fighter.
				if( !(Player.GetComponent(typeof(PlayerScript)) as PlayerScript).OnChar )
					GUI.enabled = false;
				if( GUI.Button(new Rect(Screen.width*0.35f,Screen.height*0.52f,Screen.width*0.3f,Screen.height*0.1f), "Release Fighter") )
				{
					(Player.GetComponent(typeof(PlayerScript)) as PlayerScript).ReleaseChar(false);
					Time.timeScale = WasTimeScale;
					(Player.GetComponent(typeof(PlayerScript)) as PlayerScript).GamePaused = false;
					GamePaused = false;
				}
				else
				{
					GUI.enabled = true;
					if( GUI.Button(new Rect(Screen.width*0.35f,Screen.height*0.63f,Screen.width*0.3f,Screen.height*0.1f), "Exit To Menu") )
					{
						ShowExit = true;
					}
				}
			}
		}
		else
		{
			// During play only the remaining-men score of each side is drawn.
			if ( GameOver == 0 )
				GUI.Label(new Rect(Screen.width*0.7f,Screen.height*0.01f,Screen.width*0.3f,Screen.height*0.1f), Team1Left + " vs. " + Team2Left);
			else
			{
				GUI.Box(new Rect(0,0,Screen.width,Screen.height), string.Empty);
				if( !ShowStats )
				{
					String WonLose = "You Won!";
					if( GameOver == 2 )
						WonLose = "You Lost..";
					GUI.Label(new Rect(Screen.width*0.3f,Screen.height*0.15f,Screen.width*0.4f,Screen.height*0.1f), WonLose);
					GUI.Label(new Rect(Screen.width*0.05f,Screen.height*0.3f,Screen.width*0.3f,Screen.height*0.6f),
						"Men wounded:" + "\r\n" + "Team Kills:" + "\r\n" + "Personal Kills:" + "\r\n" + "Difficulty:");
					GUI.Label(new Rect(Screen.width*0.35f,Screen.height*0.3f,Screen.width*0.2f,Screen.height*0.6f),
						MenFallen + "\r\n" + MenKilled + "\r\n" + PersonalKills + "\r\n" + Difficulty);
					// Coins are shown only for a win, matching when SaveWinnings runs.
					if( GameOver == 1 )
					{
						int TeamKillMoney = MenKilled * 200;
						int PersonalKillMoney = PersonalKills * 100;
						int DifficultyBonus = 0;
						int Winnings = (TeamKillMoney + PersonalKillMoney);
						if( Difficulty == "Normal" )
							DifficultyBonus = (int)(Winnings * 0.1f);
						if( Difficulty == "Hard" )
							DifficultyBonus = (int)(Winnings * 0.2f);
						Winnings += DifficultyBonus;
						GUI.Label(new Rect(Screen.width*0.65f,Screen.height*0.3f,Screen.width*0.3f,Screen.height*0.4f),
							"" + "\r\n" + "+" + TeamKillMoney.ToString("n0") + "\r\n" + "+" + PersonalKillMoney.ToString("n0") + "\r\n" + "+" + DifficultyBonus.ToString("n0"));
						GUI.Label(new Rect(Screen.width*0.3f,Screen.height*0.75f,Screen.width*0.4f,Screen.height*0.1f),
							"Total Winnings: " + Winnings.ToString("n0") + " Coins!");
					}
					if( GUI.Button(new Rect(Screen.width*0.4f,Screen.height*0.85f,Screen.width*0.2f,Screen.height*0.1f), "Continue") )
					{
						// The interstitial is shown only if the earlier load request has finished.
						if( Commercial )
						{
							NJAdScript AdControl = ( Commercial.GetComponent(typeof(NJAdScript)) as NJAdScript);
							if( AdControl.InterstitialReady() )
								AdControl.RequestInterstitialShow();
						}
						ShowStats = true;
						ShowStatsTime = Time.time + 0.4f;
					}
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.3f,Screen.height*0.15f,Screen.width*0.4f,Screen.height*0.1f), "Stats");
					GUI.Label(new Rect(Screen.width*0.2f,Screen.height*0.3f,Screen.width*0.3f,Screen.height*0.6f),
						"Men Fallen:" + "\r\n" + "Team Kills:" + "\r\n" + "Personal Kills:" + "\r\n" + "Difficulty:" + "\r\n" + "\r\n" + "Total Damage Done:" + "\r\n" + "Total Damage Taken:" + "\r\n" + "Total Times Died:");
					GUI.Label(new Rect(Screen.width*0.5f,Screen.height*0.3f,Screen.width*0.2f,Screen.height*0.6f),
						MenFallen + "\r\n" + MenKilled + "\r\n" + PersonalKills + "\r\n" + Difficulty + "\r\n" + "\r\n" + DamageGiven.ToString("n0") + "\r\n" + DamageTaken.ToString("n0") + "\r\n" + TimesDied);
					// GUI.enabled is global to this GUI pass, so it is reset to true after the
					// button.
					if( Time.time < ShowStatsTime )
						GUI.enabled = false;
					if( GUI.Button(new Rect(Screen.width*0.4f,Screen.height*0.85f,Screen.width*0.2f,Screen.height*0.1f), "Return to Menu") )
					{
						GameOver = 0;
						GameObject.Destroy(MyLib);
						GameObject.Destroy(gameObject, 0.1f);
						UnityEngine.SceneManagement.SceneManager.LoadScene(0);
					}
					GUI.enabled = true;
				}
			}
		}
	}
	
}
