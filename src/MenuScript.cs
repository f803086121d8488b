/*
 * Runs a game's main menu: each frame it draws the current screen with the immediate-mode GUI,
 * keeps the player's army, coins and settings in PlayerPrefs, and starts battles. Each army entry
 * is a string such as "Shield 3 Charge" (class, zero-based level, order), stored under "AllChars"
 * through PlayerPrefsX and copied in memory in AllTeamArrayClasses. Every method that changes the
 * army updates both copies, so the two must stay in the same order. The Showing string picks the
 * screen: OnGUI sends each frame to one GUIxxx method, and Update handles Escape and dragging to
 * turn the preview model. Start must run before anything else, because it creates the Library
 * instance that LoadStats and ChangeModel use and loads the army, coins and sale list.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityScript.Lang;

[System.Serializable()]
public class MenuScript : MonoBehaviour
{
	public Texture2D ThisGameText = null;
	public Texture2D FiveStars = null;
	/// <summary>
	/// Textures used for team colors, indexed by TeamColor; the enemy always gets index 2, or index
	/// 1 when the player has chosen 2.
	/// </summary>
	public Texture2D[] TeamColors = new Texture2D[3];
	/// <summary>
	/// Saved under "TeamColor"; the pick-color screen sets it to 0, 1 or 2.
	/// </summary>
	int TeamColor = 0;
	public Material PlayerTeamMat = null;
	public Material EnemyTeamMat = null;
	/// <summary>
	/// MapPics, MapSizes and MapMaxes are parallel arrays indexed by CurrentMap; map i loads scene
	/// i + 1.
	/// </summary>
	public Texture2D[] MapPics = new Texture2D[2];
	/// <summary>
	/// Fewest fighters the player needs to enter each map; also shown as the "N vs. N" count.
	/// </summary>
	public int[] MapSizes = new int[2];
	/// <summary>
	/// Most fighters each side may bring to each map; GetNewEnemy copies at most this many.
	/// </summary>
	public int[] MapMaxes = new int[2];
	int CurrentMap = 0;
	/// <summary>
	/// On the loading screen one tip is picked at random with Random.Range(0, AllTips.Length).
	/// </summary>
	public string[] AllTips = new string[5];
	int ShowTip = 0;
	/// <summary>
	/// Once set by Start Battle, OnGUI shows only the loading text; nothing here sets it back,
	/// since a new scene loads.
	/// </summary>
	bool LoadScreen = false;
	public Texture2D CheckBoxYes = null;
	public Texture2D BackButton = null;
	public Texture2D NextText = null;
	public Texture2D PrevText = null;
	public Texture2D UpText = null;
	public Texture2D DownText = null;
	/// <summary>
	/// Names the screen shown: MainMenu, PickFight, Tactics, OrganizeUpgrade, OrganizeBuy, Options,
	/// CameraOptions, HowTo or PickColor.
	/// </summary>
	string Showing = "MainMenu";
	/// <summary>
	/// Opens a modal box; while it is true the screens set GUI.enabled false for their other
	/// buttons. On the tactics screen it means the order picker is open.
	/// </summary>
	bool ShowYesNo = false;
	string YesNoText = string.Empty;
	/// <summary>
	/// Selected row index, shared by the army list, the sale list and the tactics list; each screen
	/// change resets it to 0.
	/// </summary>
	int ShownCharOrganize = 0;
	string ShownStatsClass = null;
	int ShownStatsLevel = 0;
	/// <summary>
	/// Zero means "no stats loaded": the organize screens then load stats for the selected row on
	/// the next frame, so code sets this to 0 to force a reload.
	/// </summary>
	int ShownStatsHealth = 0;
	int ShownStatsDmg = 0;
	int ShownStatsParry = 0;
	int ShownStatsCrit = 0;
	float ShownStatsRangeMin = 0;
	float ShownStatsRangeMax = 0;
	/// <summary>
	/// Buy price of the shown fighter, (level + 1) * 1500.
	/// </summary>
	int ShownStatsCost = 0;
	Vector2 ScrollPosition;
	Vector2 ScrollPosition2;
	/// <summary>
	/// Enemy entries of the form "Class level", with no order part.
	/// </summary>
	UnityScript.Lang.Array ShownEnemyArmy = new UnityScript.Lang.Array();
	string ShownEnemyTactic = "None";
	Vector2 ScrollPosition3;
	/// <summary>
	/// Chooses what a Yes in the organize screen's confirm box does: 1 upgrades, 2 sells.
	/// </summary>
	int YesNoShow = 0;
	/// <summary>
	/// The sale entry that a confirmed purchase adds.
	/// </summary>
	string tobuy = null;
	/// <summary>
	/// Count of fighters the player owns; the Fight button and map entry checks use it.
	/// </summary>
	int ArmySize = 0;
	int Money = 0;
	/// <summary>
	/// StartInGladiator, StartInClass, TakeOverOnDeath and RelaseOnTactical copy PlayerPrefs values
	/// of the same names; the options screen loads and saves them.
	/// </summary>
	int StartInGladiator = 0;
	string StartInClass = "OneHand";
	int TakeOverOnDeath = 0;
	int RelaseOnTactical = 0;
	/// <summary>
	/// In-memory copy of the saved army, in the same order as "AllChars"; tactics and ChangeOrder
	/// index both by the same position.
	/// </summary>
	UnityScript.Lang.Array AllTeamArrayClasses = new UnityScript.Lang.Array();
	/// <summary>
	/// Offers of the form "Class level"; a sold fighter's full entry goes back in here.
	/// </summary>
	UnityScript.Lang.Array RandomForSale = new UnityScript.Lang.Array();
	public GameObject SpawnMasterPfb = null;
	public GameObject LibPfb = null;
	[HideInInspector]
	public Library MyLib = null;
	public GameObject GladPfb = null;
	Transform MyModel = null;
	public Transform BackgroundBlur = null;
	/// <summary>
	/// 0 is Easy, 1 is Medium and 2 is Hard; GetNewEnemy reads it and it is passed to the spawn
	/// master.
	/// </summary>
	int WantedEnemyDifficulty = 0;
	/// <summary>
	/// Vector2.zero means no drag is in progress; the first dragged frame seeds it so that frame
	/// turns the model by zero.
	/// </summary>
	Vector2 LastMousePos = default(Vector2);
	/// <summary>
	/// TactShowClass and TactShowChars open the Focus target picker and the Defend target picker on
	/// the tactics screen.
	/// </summary>
	bool TactShowClass = false;
	bool TactShowChars = false;
	bool ShowUpdateNotice = false;
	int CoinsGiven = 0;
	/// <summary>
	/// Follow distance for the battle camera, kept between 0.7 and 5 by Start and the camera
	/// slider.
	/// </summary>
	float CamDistance = 0;
	/// <summary>
	/// Camera pose saved at start and restored when the camera options screen is left.
	/// </summary>
	Vector3 MainCamStartPos = default(Vector3);
	Vector3 MainCamStartRot = default(Vector3);
	Transform Commercial = null;
	bool ExitScreen = false;
	/// <summary>
	/// Mirrors the "DontShowRateAgain" pref: 1 skips the rating screen on exit.
	/// </summary>
	int ClickedDontShowAgain = 0;
	public string VerCode = null;
	public virtual void Start()
	{
		// A timeout of -1 is SleepTimeout.NeverSleep, so the screen does not dim while the menu is
		// open.
		Screen.sleepTimeout = -1;
		// Expects a scene object named "AdPfb" that carries NJAdScript, and asks it for a banner.
		Commercial = GameObject.Find("AdPfb").transform;
		((NJAdScript)Commercial.GetComponent(typeof(NJAdScript))).RequestSmartBanner();
		MainCamStartPos = transform.position;
		MainCamStartRot = transform.eulerAngles;
		// A missing key reads as 0, which fails the 0.7 check, so a new player gets 2.8. The value
		// is written back so later reads in the options screen get a valid distance.
		CamDistance = PlayerPrefs.GetFloat("CamDistance");
		if(!(CamDistance >= 0.7f))
		{
			CamDistance = 2.8f;
		}
		PlayerPrefs.SetFloat("CamDistance",CamDistance);
		// Runs before Money is read, because a converted old save overwrites "Money".
		CheckForOldSave();
		// MyLib must exist before LoadStats or ChangeModel is called.
		MyLib = (Library)((GameObject)UnityEngine.Object.Instantiate(LibPfb,transform.position,transform.rotation)).GetComponent(typeof(Library));
		// A first run grants 1500 coins. CheckForOldSave sets "FirstPlay" to 1 when it gives
		// coins, so a converted save does not also get this grant.
		int FirstP = PlayerPrefs.GetInt("FirstPlay");
		if(FirstP == 0)
		{
			PlayerPrefs.SetInt("Money",1500);
			PlayerPrefs.SetInt("FirstPlay",1);
		}
		// An empty army is saved as a one-element array holding "", as SellChar writes it. The
		// loop stops on that so ArmySize stays 0; otherwise ArmySize ends as the count of entries
		// copied.
		string[] newarm = PlayerPrefsX.GetStringArray("AllChars");
		int j = 0;
		while(j < newarm.Length)
		{
			if(j == 0 && newarm[0] == string.Empty)
			{
				break;
			}
			AllTeamArrayClasses.Add(newarm[j]);
			ArmySize = j + 1;
			j++;
		}
		TeamColor = PlayerPrefs.GetInt("TeamColor");
		PlayerTeamMat.mainTexture = TeamColors[TeamColor];
		// The enemy takes color 2 unless the player holds it; then it takes 1. For example, team 2
		// gives enemy 1, and team 0 gives enemy 2.
		int enemycol = 2;
		if(enemycol == TeamColor)
		{
			enemycol = 1;
		}
		EnemyTeamMat.mainTexture = TeamColors[enemycol];
		Money = PlayerPrefs.GetInt("Money");
		// Called after ArmySize is known, because sale levels depend on it.
		GetRandomSale();
	}
	/// <summary>
	/// Converts a save from before "UpdateVersion" 2 into coins, once, and sets a flag that makes
	/// OnGUI show a notice.
	/// </summary>
	public virtual void CheckForOldSave()
	{
		float oldversion = PlayerPrefs.GetFloat("UpdateVersion");
		if(!(oldversion >= 2f))
		{
			// The version is marked first, so the conversion runs only once even if it grants
			// nothing.
			PlayerPrefs.SetFloat("UpdateVersion",2f);
			int MoneyGain = 0;
			int i = 0;
			int looptohere = 7;
			// Old counts "PlayerHasOfKind0" to "PlayerHasOfKind6" are paid per fighter: kinds 0–1
			// give 250, 2–3 give 500, 4–5 give 750, and 6 gives 1000. For example, two of kind 0
			// and one of kind 6 give 500 + 1000 = 1500.
			while(i < looptohere)
			{
				int howmanyinarmy = PlayerPrefs.GetInt("PlayerHasOfKind" + i);
				if(howmanyinarmy > 0)
				{
					PlayerPrefs.SetInt("PlayerHasOfKind" + i,0);
					if(i == 0 || i == 1)
					{
						MoneyGain += 250 * howmanyinarmy;
					}
					if(i == 2 || i == 3)
					{
						MoneyGain += 500 * howmanyinarmy;
					}
					if(i == 4 || i == 5)
					{
						MoneyGain += 750 * howmanyinarmy;
					}
					if(i == 6)
					{
						MoneyGain += 1000 * howmanyinarmy;
					}
				}
				i++;
			}
			int oldwallet = PlayerPrefs.GetInt("PlayerMoney");
			if(oldwallet > 0)
			{
				// Half of the old wallet is added and the result truncated. For example, 1500 plus
				// a wallet of 301 gives 1500 + 150.5, which becomes 1650.
				MoneyGain = (int)(MoneyGain + oldwallet * 0.5f);
				PlayerPrefs.SetInt("PlayerMoney",0);
			}
			if(MoneyGain > 0)
			{
				CoinsGiven = MoneyGain;
				ShowUpdateNotice = true;
				// The new "Money" is set to the grant, not added to any existing balance.
				PlayerPrefs.SetInt("Money",MoneyGain);
				PlayerPrefs.SetInt("FirstPlay",1);
			}
		}
	}
	/// <summary>
	/// Fills the Shown* fields for a class and a zero-based level from the library, then shows that
	/// fighter as the preview model.
	/// </summary>
	public virtual void LoadStats(string clas, int lvl)
	{
		// The library returns health, damage, parry and crit at indices 0 to 3.
		int[] stats = MyLib.GetStats(clas,lvl);
		ShownStatsHealth = stats[0];
		ShownStatsDmg = stats[1];
		ShownStatsParry = stats[2];
		ShownStatsCrit = stats[3];
		// Third argument 0 returns the range bounds as strings; they are parsed with the invariant
		// culture so a decimal point reads the same in every locale.
		string[] range = MyLib.MeleeRanges(clas,lvl,0);
		ShownStatsRangeMin = float.Parse(range[0],System.Globalization.CultureInfo.InvariantCulture);
		ShownStatsRangeMax = float.Parse(range[1],System.Globalization.CultureInfo.InvariantCulture);
		// Levels are stored zero-based and shown one-based.
		ShownStatsLevel = lvl + 1;
		ShownStatsClass = clas;
		// For example, stored level 0 costs 1500 and stored level 3 costs 6000, which is the same
		// formula as the confirm text in GUIOrganizeBuy.
		ShownStatsCost = (lvl + 1) * 1500;
		ChangeModel(clas,lvl);
	}
	/// <summary>
	/// Replaces the preview fighter with a new one of the given class and level, placed in front of
	/// and to the right of the menu camera.
	/// </summary>
	public virtual void ChangeModel(string clas, int lvl)
	{
		// Only one preview exists at a time; the old one is destroyed first.
		if(MyModel)
		{
			UnityEngine.Object.Destroy(MyModel.gameObject);
			MyModel = null;
		}
		// Spawn point: 3 units ahead of the camera, 0.8 units down and 1 unit right, turned to a
		// 230-degree yaw.
		Vector3 spawnhere = transform.position;
		spawnhere += transform.forward * 3;
		spawnhere.y = spawnhere.y - 0.8f;
		spawnhere += transform.right * 1;
		MyModel = ((GameObject)UnityEngine.Object.Instantiate(GladPfb,spawnhere,transform.rotation)).transform;
		MyModel.eulerAngles = new Vector3(0,230,0);
		string clothes = MyLib.GetClothingSetup(lvl);
		// With third argument 1, MeleeRanges returns a string that is added to the clothing setup
		// and a number passed to Initialize as an int.
		string[] Atks = MyLib.MeleeRanges(clas,lvl,1);
		clothes = clothes + Atks[0];
		int meleeInt = int.Parse(Atks[1]);
		((AIScript)MyModel.GetComponent(typeof(AIScript))).Initialize(clas,lvl,meleeInt,clothes,0,0,false,string.Empty,0);
	}
	/// <summary>
	/// Removes the selected fighter from the save and memory copies, puts its entry back on sale,
	/// and pays 1500 plus 1500 per stored level.
	/// </summary>
	public virtual void SellChar()
	{
		string[] namesarray = PlayerPrefsX.GetStringArray("AllChars");
		int cost = 1500;
		UnityScript.Lang.Array newarr = new UnityScript.Lang.Array();
		{
			int i = 0;
			// The saved array is walked rather than the memory list; the two must hold the same
			// order for ShownCharOrganize to pick the same fighter.
			while(i < namesarray.Length)
			{
				if(i == ShownCharOrganize)
				{
					// The entry is re-offered with its order part, for example "Shield 3 Charge";
					// sale code reads only the first two words.
					RandomForSale.Add(namesarray[i]);
					string[] splitname = namesarray[i].Split(' ');
					int lvl = int.Parse(splitname[1]);
					// For example, stored level 3 pays 1500 + 4500 = 6000, matching the figure in
					// the sell confirm text.
					cost += 1500 * lvl;
				}
				else
				{
					newarr.Add(namesarray[i]);
				}
				i++;
			}
		}
		// Selection moves up one row, clamped at 0, so it still points at a row after the list
		// shrinks.
		ShownCharOrganize--;
		if(ShownCharOrganize < 0)
		{
			ShownCharOrganize = 0;
		}
		if(newarr.length == 0)
		{
			Debug.Log("its zeererero!");
			// An empty army is saved as a single "" entry, the form that Start and AddCharToSave
			// treat as empty.
			PlayerPrefsX.SetStringArray("AllChars",new string[]{string.Empty});
			AllTeamArrayClasses = new UnityScript.Lang.Array();
			ArmySize = 0;
		}
		else
		{
			string[] buitarr = newarr.ToBuiltin(typeof(string)) as string[];
			PlayerPrefsX.SetStringArray("AllChars",buitarr);
			AllTeamArrayClasses = new UnityScript.Lang.Array(buitarr);
			ArmySize = buitarr.Length;
		}
		Money += cost;
		PlayerPrefs.SetInt("Money",Money);
	}
	/// <summary>
	/// Raises the selected fighter's stored level by one in both copies and shows the new model.
	/// The caller blocks this at shown level 14, stored 13, and charges 1000.
	/// </summary>
	public virtual void UpgradeCharLvl()
	{
		string[] namesarray = PlayerPrefsX.GetStringArray("AllChars");
		int i = 0;
		while(i < namesarray.Length)
		{
			if(i == ShownCharOrganize)
			{
				string[] splitname = namesarray[i].Split(' ');
				int lvl = int.Parse(splitname[1]) + 1;
				// The order part is kept; for example, "TwoHand 4 Focus2" becomes "TwoHand 5
				// Focus2".
				string newname = splitname[0] + " " + lvl + " " + splitname[2];
				namesarray[i] = newname;
				AllTeamArrayClasses[i] = newname;
				ChangeModel(splitname[0],lvl);
				break;
			}
			i++;
		}
		PlayerPrefsX.SetStringArray("AllChars",namesarray);
	}
	/// <summary>
	/// Appends an entry to the saved army and updates ArmySize; the caller adds the same entry to
	/// AllTeamArrayClasses itself.
	/// </summary>
	public virtual void AddCharToSave(string str)
	{
		string[] namesarray = PlayerPrefsX.GetStringArray("AllChars");
		UnityScript.Lang.Array newarr = new UnityScript.Lang.Array();
		{
			int i = 0;
			while(i < namesarray.Length)
			{
				newarr.Add(namesarray[i]);
				i++;
			}
		}
		// The "" placeholder of an empty save is replaced rather than appended to, so no empty
		// entry is left in front.
		if(newarr.length == 0 || Equals(newarr[0],string.Empty))
		{
			Debug.Log("sætter objarr[0] til " + str);
			newarr[0] = str;
		}
		else
		{
			Debug.Log("Adder " + str);
			newarr.Add(str);
		}
		string[] buitarr = newarr.ToBuiltin(typeof(string)) as string[];
		PlayerPrefsX.SetStringArray("AllChars",buitarr);
		ArmySize = buitarr.Length;
	}
	/// <summary>
	/// Maps 0 to 3 to OneHand, Shield, TwoHand and Ranged; 9 picks one of those four at random, and
	/// any other value gives OneHand.
	/// </summary>
	public virtual string GetClass(int i)
	{
		if(i == 9)
		{
			// The integer Random.Range excludes its upper bound, so this yields 0 to 3.
			i = UnityEngine.Random.Range(0,4);
		}
		string tryclass = "OneHand";
		if(i == 1)
		{
			tryclass = "Shield";
		}
		if(i == 2)
		{
			tryclass = "TwoHand";
		}
		if(i == 3)
		{
			tryclass = "Ranged";
		}
		return tryclass;
	}
	/// <summary>
	/// Builds eight new offers, replacing the old list.
	/// </summary>
	public virtual void GetRandomSale()
	{
		RandomForSale = new UnityScript.Lang.Array();
		int i = 0;
		while(i < 8)
		{
			// The level bound grows with army size and stops at 14. Random.Range on floats is
			// truncated to an int, so with 3 fighters most levels fall from 0 to 3.
			float lvlhigh = ArmySize + 1;
			if(!(lvlhigh <= 14))
			{
				lvlhigh = 14;
			}
			int lvldif = (int)UnityEngine.Random.Range(0,lvlhigh);
			// With no army, every offer is level 0 and the first four are one of each class, in
			// GetClass order; the last four are random.
			if(ArmySize == 0)
			{
				lvldif = 0;
			}
			int whatclass = 9;
			if(ArmySize == 0 && i < 4)
			{
				whatclass = i;
			}
			string tryclass = GetClass(whatclass);
			RandomForSale.Add(tryclass + " " + lvldif);
			i++;
		}
	}
	/// <summary>
	/// Spends a budget of extra levels on enemy entries in list order, raising each one to at most
	/// stored level 13 before moving on.
	/// </summary>
	public virtual void EnemyChangeLevels(int levelChange)
	{
		int i = 0;
		while(i < ShownEnemyArmy.length)
		{
			string[] splitcurrent = ShownEnemyArmy[i].ToString().Split(' ');
			int lvl = int.Parse(splitcurrent[1]);
			// Stops as soon as the budget is used up, so later entries keep their levels.
			if(levelChange <= 0)
			{
				return;
			}
			// For example, levels 11 and 5 with a budget of 4: the first entry gains 2 and becomes
			// 13, and the second gains the remaining 2 and becomes 7.
			int lvldif = 13 - lvl;
			if(lvldif > levelChange)
			{
				lvldif = levelChange;
			}
			ShownEnemyArmy[i] = splitcurrent[0] + " " + (lvl + lvldif);
			levelChange -= lvldif;
			i++;
		}
	}
	/// <summary>
	/// Builds the enemy army from the player's: one random-class enemy per player fighter at the
	/// same level, up to the map's maximum, then adjusted by difficulty. Medium (1) keeps the copy
	/// as it is.
	/// </summary>
	public virtual void GetNewEnemy()
	{
		ShownEnemyTactic = "None";
		string[] armfc = AllTeamArrayClasses.ToBuiltin(typeof(string)) as string[];
		ShownEnemyArmy = new UnityScript.Lang.Array();
		int averagelvl = 0;
		int i = 0;
		while(i < armfc.Length)
		{
			string[] splitstart = armfc[i].Split(' ');
			int managelvl = int.Parse(splitstart[1]);
			string clasz = GetClass(9) + " " + managelvl;
			ShownEnemyArmy.Add(clasz);
			averagelvl += managelvl;
			// Stops after MapMaxes entries have been copied; for example, a maximum of 8 copies
			// indices 0 to 7.
			if(i >= MapMaxes[CurrentMap] - 1)
			{
				break;
			}
			i++;
		}
		// The whole-number average level of the fighters copied, e.g. levels 2, 3, 5 give 10 / 3 = 3.
		averagelvl /= ShownEnemyArmy.length;
		// The adjustment size is 30 percent of the copied count, truncated, and at least 1. For
		// example, 7 enemies give 2 and 3 enemies give 1.
		int howmanylvls = (int)(ShownEnemyArmy.length * 0.3f);
		if(howmanylvls < 1)
		{
			howmanylvls = 1;
		}
		// Easy drops up to that many enemies from the end, but never below the map's minimum size.
		if(WantedEnemyDifficulty == 0)
		{
			int j = 0;
			while(j < howmanylvls)
			{
				if(ShownEnemyArmy.length > MapSizes[CurrentMap])
				{
					ShownEnemyArmy.RemoveAt(ShownEnemyArmy.length - 1);
				}
				j++;
			}
		}
		// Hard adds that many enemies at the average level while there is room under the map's
		// maximum.
		if(WantedEnemyDifficulty == 2)
		{
			int j = 0;
			while(j < howmanylvls)
			{
				if(ShownEnemyArmy.length < MapMaxes[CurrentMap])
				{
					string clasz = GetClass(9) + " " + averagelvl;
					ShownEnemyArmy.Add(clasz);
				}
				else
				{
					// Once the army is full, each addition left over becomes 4 extra levels. For
					// example, 7 copied with a maximum of 8 and 2 additions: one enemy is added,
					// then 4 levels are spread.
					int levelsavailable = (howmanylvls - j) * 4;
					EnemyChangeLevels(levelsavailable);
					break;
				}
				j++;
			}
		}
	}
	/// <summary>
	/// Sets the order word of the fighter at index val in both copies. "Focus" becomes "Focus1" and
	/// "Defend" becomes "Defend0", so a new Focus targets code 1 and a new Defend guards the
	/// fighter at position 0.
	/// </summary>
	public virtual void ChangeOrders(int val, string order)
	{
		string[] armfc = PlayerPrefsX.GetStringArray("AllChars");
		if(order == "Focus")
		{
			order = order + "1";
		}
		if(order == "Defend")
		{
			order = order + "0";
		}
		string[] splitone = armfc[val].Split(' ');
		string setcommand = splitone[0] + " " + splitone[1] + " " + order;
		armfc[val] = setcommand;
		AllTeamArrayClasses[val] = setcommand;
		PlayerPrefsX.SetStringArray("AllChars",armfc);
	}
	/// <summary>
	/// Sets a Defend order with a target position; for example, (2, 0) turns entry 2 into "Class
	/// lvl Defend0", which the tactics screen shows as "Fighter 1".
	/// </summary>
	public virtual void ChangeDefend(int val, int val2)
	{
		string[] armfc = PlayerPrefsX.GetStringArray("AllChars");
		string pickwhere = "Defend" + val2;
		string[] splitone = armfc[val].Split(' ');
		string setcommand = splitone[0] + " " + splitone[1] + " " + pickwhere;
		armfc[val] = setcommand;
		AllTeamArrayClasses[val] = setcommand;
		PlayerPrefsX.SetStringArray("AllChars",armfc);
	}
	/// <summary>
	/// Sets a Focus order with a target class code from 1 to 4, as listed on the tactics screen.
	/// </summary>
	public virtual void ChangeFocus(int val, int val2)
	{
		string[] armfc = PlayerPrefsX.GetStringArray("AllChars");
		string pickwhere = "Focus" + val2;
		string[] splitone = armfc[val].Split(' ');
		string setcommand = splitone[0] + " " + splitone[1] + " " + pickwhere;
		armfc[val] = setcommand;
		AllTeamArrayClasses[val] = setcommand;
		PlayerPrefsX.SetStringArray("AllChars",armfc);
	}
	/// <summary>
	/// Swaps the fighter at val with its neighbour at val + other, where other is -1 or 1, rebuilds
	/// the memory list and saves. The callers disable the buttons at the list ends, and after the
	/// call they move the selection with the fighter.
	/// </summary>
	public virtual void ChangeOrder(int val, int other)
	{
		string[] armfc = AllTeamArrayClasses.ToBuiltin(typeof(string)) as string[];
		string temp = armfc[val];
		armfc[val] = armfc[val + other];
		armfc[val + other] = temp;
		AllTeamArrayClasses = new UnityScript.Lang.Array();
		int j = 0;
		while(j < armfc.Length)
		{
			AllTeamArrayClasses.Add(armfc[j]);
			j++;
		}
		PlayerPrefsX.SetStringArray("AllChars",armfc);
	}
	public virtual void Update()
	{
		// Input.mousePosition has its origin at the bottom left, so this rectangle is measured
		// from the bottom of the screen. A click in the middle area of the rating screen opens the
		// store page.
		if(ExitScreen && Input.GetMouseButtonDown(0))
		{
			if(new Rect(Screen.width * 0.05f, Screen.height * 0.21f, Screen.width * 0.9f, Screen.height * 0.68f).Contains(Input.mousePosition))
			{
				Debug.Log("Rate Click");
				Application.OpenURL("market://details?id=com.example.arenagame");
			}
		}
		// Escape first closes the rating screen, then any open popup, then exits from the main
		// menu, and otherwise steps back one screen.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(ExitScreen)
			{
				ExitScreen = false;
				return;
			}
			else
			{
				if(ShowYesNo || TactShowChars || TactShowClass)
				{
					Debug.Log("Pik");
					ShowYesNo = false;
					TactShowChars = false;
					TactShowClass = false;
					return;
				}
				else
				{
					if(Showing == "MainMenu")
					{
						DoExit();
						return;
					}
					else
					{
						// These tests are not chained with else. Each target screen is tested
						// before the screen that leads to it, so one Escape moves back exactly one
						// step.
						if(Showing == "PickFight")
						{
							Showing = "MainMenu";
						}
						if(Showing == "Tactics")
						{
							Showing = "PickFight";
						}
						if(Showing == "OrganizeUpgrade")
						{
							Showing = "MainMenu";
						}
						if(Showing == "OrganizeBuy")
						{
							ShownCharOrganize = 0;
							ShownStatsHealth = 0;
							Showing = "OrganizeUpgrade";
						}
						if(Showing == "Options")
						{
							Showing = "MainMenu";
						}
						if(Showing == "HowTo")
						{
							Showing = "MainMenu";
						}
						if(Showing == "PickColor")
						{
							Showing = "OrganizeUpgrade";
						}
						// Leaving camera options undoes what the Camera Options button set up:
						// following stops, the start pose returns, the distance is saved and the
						// preview is removed.
						if(Showing == "CameraOptions")
						{
							Showing = "Options";
							((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).enabled = false;
							transform.position = MainCamStartPos;
							transform.eulerAngles = MainCamStartRot;
							PlayerPrefs.SetFloat("CamDistance",CamDistance);
							UnityEngine.Object.Destroy(MyModel.gameObject);
						}
					}
				}
			}
		}

		// On screens with a preview model, dragging in the right half of the screen turns the
		// model about its vertical axis.
		if(Showing == "OrganizeUpgrade" || Showing == "OrganizeBuy" || Showing == "PickColor")
		{
			if(!MyModel)
			{
				return;
			}
			if(Input.GetMouseButton(0))
			{
				Rect fullscreen = new Rect(Screen.width * 0.5f, Screen.height * 0.2f, Screen.width * 0.5f, Screen.height * 0.6f);
				if(fullscreen.Contains(Input.mousePosition))
				{
					if(LastMousePos == Vector2.zero)
					{
						LastMousePos = Input.mousePosition;
					}
					// The horizontal mouse movement since the last frame turns the model at -20
					// degrees per pixel per second, so dragging right turns it left.
					Vector2 thismove = Input.mousePosition - (Vector3)LastMousePos;
					LastMousePos = Input.mousePosition;
					MyModel.Rotate(Vector3.up * Time.deltaTime * thismove.x * -20);
				}
			}
			if(Input.GetMouseButtonUp(0))
			{
				LastMousePos = Vector2.zero;
			}
		}
	}
	public virtual void OnGUI()
	{
		// Font and scrollbar sizes are set again every frame from the screen width, so the layout
		// follows resolution changes.
		GUI.skin.button.fontSize = (int)(Screen.width * 0.03f);
		GUI.skin.label.fontSize = (int)(Screen.width * 0.03f);
		GUI.skin.box.fontSize = (int)(Screen.width * 0.03f);
		GUI.skin.verticalScrollbar.fixedWidth = Screen.width * 0.04f;
		GUI.skin.verticalScrollbarThumb.fixedWidth = Screen.width * 0.04f;
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		Color NormalColor = GUI.color;
		// Drawing order is: rating screen, then save-conversion notice, then loading screen, then
		// the current menu screen; each one hides everything after it.
		if(ExitScreen)
		{
			// The full-screen box is drawn twice so that its background layers over the menu.
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),string.Empty);
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),string.Empty);
			GUI.skin.label.fontSize = (int)(Screen.width * 0.04f);
			GUI.Label(new Rect(Screen.width * 0.1f,Screen.height * 0.12f,Screen.width * 0.8f,Screen.height * 0.2f),"Rate your experience");
			GUI.skin.label.fontSize = (int)(Screen.width * 0.03f);
			GUI.DrawTexture(new Rect(Screen.width * 0.1f,Screen.height * 0.27f,Screen.width * 0.25f,Screen.width * 0.25f),ThisGameText);
			GUI.Label(new Rect(Screen.width * 0.35f,Screen.height * 0.29f,Screen.width * 0.55f,Screen.height * 0.3f),"Enjoyed the game?");
			GUI.Label(new Rect(Screen.width * 0.35f,Screen.height * 0.39f,Screen.width * 0.55f,Screen.height * 0.3f),"Good ratings from you help us provide often and free updates!");
			GUI.DrawTexture(new Rect(Screen.width * 0.4f,Screen.height * 0.57f,Screen.width * 0.5f,Screen.width * 0.1f),FiveStars);
			Texture showtext = null;

			// With no texture the button appears empty; CheckBoxYes shows the box as ticked.
			if(ClickedDontShowAgain == 1)
			{
				showtext = CheckBoxYes;
			}
			if(GUI.Button(new Rect(Screen.width * 0.017f,Screen.height * 0.8f,Screen.height * 0.08f,Screen.height * 0.08f),showtext))
			{
				if(ClickedDontShowAgain == 0)
				{
					ClickedDontShowAgain = 1;
				}
				else
				{
					ClickedDontShowAgain = 0;
				}
				// Saved at once; DoExit reads this key on the next exit.
				PlayerPrefs.SetInt("DontShowRateAgain",ClickedDontShowAgain);
			}
			GUI.Label(new Rect(Screen.width * 0.05f,Screen.height * 0.8f,Screen.width * 0.4f,Screen.height * 0.1f),"Dont show this again");
			if(GUI.Button(new Rect(0,Screen.height * 0.9f,Screen.width * 0.5f,Screen.height * 0.1f),"Cancel"))
			{
				ExitScreen = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.5f,Screen.height * 0.9f,Screen.width * 0.5f,Screen.height * 0.1f),"Exit Game"))
			{
				Application.Quit();
			}
		}
		else
		{
			if(ShowUpdateNotice)
			{
				GUI.Box(new Rect(0,0,Screen.width,Screen.height),string.Empty);
				GUI.Label(new Rect(Screen.width * 0.01f,Screen.height * 0.15f,Screen.width * 0.98f,Screen.height * 0.1f),"Invalid Save Notice");
				GUI.Label(new Rect(Screen.width * 0.01f,Screen.height * 0.3f,Screen.width * 0.98f,Screen.height * 0.8f),"As a result of the update to version 2.0 your old save is no longer useable. But dont worry, we remember how far you got, and have awarded you with " + CoinsGiven.ToString("n0") + " coins to buy a new army!" + "\r\n" + "\r\n" + "We hope you like this new version, even more than the old one!");
				if(GUI.Button(new Rect(Screen.width * 0.35f,Screen.height * 0.88f,Screen.width * 0.3f,Screen.height * 0.1f),"Continue"))
				{
					ShowUpdateNotice = false;
				}
			}
			else
			{
				if(LoadScreen)
				{
					GUI.Box(new Rect(0,0,Screen.width,Screen.height),string.Empty);
					GUI.Label(new Rect(Screen.width * 0.2f,Screen.height * 0.4f,Screen.width * 0.6f,Screen.height * 0.1f),"Loading map..");
					GUI.Label(new Rect(Screen.width * 0.05f,Screen.height * 0.8f,Screen.width * 0.9f,Screen.height * 0.2f),"Tip: " + AllTips[ShowTip]);
				}
				else
				{
					if(Showing == "MainMenu")
					{
						GUIMainMenu();
					}
					else
					{
						if(Showing == "PickFight")
						{
							GUIPickFight();
						}
						if(Showing == "Tactics")
						{
							GUITactics();
						}
						if(Showing == "OrganizeUpgrade")
						{
							GUIOrganizeUpgrade();
						}
						if(Showing == "OrganizeBuy")
						{
							GUIOrganizeBuy();
						}
						if(Showing == "Options")
						{
							GUIOptions();
						}
						if(Showing == "CameraOptions")
						{
							GUICameraOptions();
						}
						if(Showing == "HowTo")
						{
							GUIHowTo();
						}
						if(Showing == "PickColor")
						{
							GUIPickColor();
						}
						// Screen methods may leave GUI.enabled off or the color changed, so both
						// are reset before the shared back button is drawn.
						GUI.enabled = true;
						GUI.color = NormalColor;
						// The back button appears on every screen except the main menu and behaves
						// like Escape. Tactics also closes its pickers, and from OrganizeBuy it
						// returns to OrganizeUpgrade.
						if(GUI.Button(new Rect(Screen.width * 0.01f,Screen.height * 0.1f,Screen.height * 0.1f,Screen.height * 0.1f),BackButton))
						{
							if(Showing == "CameraOptions")
							{
								((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).enabled = false;
								transform.position = MainCamStartPos;
								transform.eulerAngles = MainCamStartRot;
								PlayerPrefs.SetFloat("CamDistance",CamDistance);
								UnityEngine.Object.Destroy(MyModel.gameObject);
								Showing = "Options";
							}
							else
							{
								if(Showing == "Tactics")
								{
									ShowYesNo = false;
									TactShowChars = false;
									TactShowClass = false;
									Showing = "PickFight";
								}
								else
								{
									if(Showing == "PickColor")
									{
										Showing = "OrganizeUpgrade";
									}
									else
									{
										if(ShowYesNo || TactShowChars || TactShowClass)
										{
											ShowYesNo = false;
											TactShowChars = false;
											TactShowClass = false;
										}
										else
										{
											if(Showing != "OrganizeBuy")
											{
												if(MyModel)
												{
													UnityEngine.Object.Destroy(MyModel.gameObject);
												}
												Showing = "MainMenu";
												// The blur is turned on by the main menu buttons and
												// turned off only on this return path.
												BackgroundBlur.gameObject.SetActive(false);
											}
											else
											{
												ShownCharOrganize = 0;
												ShownStatsHealth = 0;
												Showing = "OrganizeUpgrade";
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	public virtual void GUIMainMenu()
	{
		GUI.Label(new Rect(Screen.width * 0.8f,Screen.height * 0.9f,Screen.width * 0.2f,Screen.height * 0.1f),"Ver. " + VerCode);
		// Fight stays disabled until the player owns at least one fighter, because GetNewEnemy
		// copies the player's army.
		if(ArmySize < 1)
		{
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.3f,Screen.height * 0.2f,Screen.width * 0.4f,Screen.height * 0.1f),"Fight"))
		{
			Showing = "PickFight";
			GetNewEnemy();
			BackgroundBlur.gameObject.SetActive(true);
		}
		GUI.enabled = true;
		if(GUI.Button(new Rect(Screen.width * 0.3f,Screen.height * 0.35f,Screen.width * 0.4f,Screen.height * 0.1f),"Organize Army"))
		{
			Showing = "OrganizeUpgrade";
			BackgroundBlur.gameObject.SetActive(true);
			ShownCharOrganize = 0;
			ShownStatsHealth = 0;
		}
		if(GUI.Button(new Rect(Screen.width * 0.3f,Screen.height * 0.5f,Screen.width * 0.4f,Screen.height * 0.1f),"Options"))
		{
			Showing = "Options";
			// Options shows the saved settings; a missing class pref reads as "" and falls back to
			// TwoHand.
			StartInGladiator = PlayerPrefs.GetInt("StartInGladiator");
			StartInClass = PlayerPrefs.GetString("StartInClass");
			if(StartInClass == string.Empty)
			{
				StartInClass = "TwoHand";
			}
			TakeOverOnDeath = PlayerPrefs.GetInt("TakeOverOnDeath");
			RelaseOnTactical = PlayerPrefs.GetInt("RelaseOnTactical");
			BackgroundBlur.gameObject.SetActive(true);
		}
		if(GUI.Button(new Rect(Screen.width * 0.3f,Screen.height * 0.8f,Screen.width * 0.4f,Screen.height * 0.1f),"Exit Game"))
		{
			DoExit();
		}
	}
	/// <summary>
	/// Quits at once if the player ticked "don't show again"; otherwise it opens the rating screen,
	/// whose buttons quit or cancel.
	/// </summary>
	public virtual void DoExit()
	{
		ClickedDontShowAgain = PlayerPrefs.GetInt("DontShowRateAgain");
		if(ClickedDontShowAgain == 1)
		{
			Application.Quit();
		}
		else
		{
			ExitScreen = true;
		}
	}
	/// <summary>
	/// Shows the map choice, the enemy army and the difficulty buttons. Every change of map or
	/// difficulty builds a new enemy army.
	/// </summary>
	public virtual void GUIPickFight()
	{
		GUI.Box(new Rect(0,Screen.height * 0.94f,Screen.width,Screen.height * 0.06f),"Coins: " + Money.ToString("n0") + "    Army Size : " + ArmySize);
		GUI.Label(new Rect(Screen.width * 0.15f,Screen.height * 0.1f,Screen.width * 0.3f,Screen.height * 0.1f),"Battlefield:");
		GUI.DrawTexture(new Rect(Screen.width * 0.05f,Screen.height * 0.2f,Screen.width * 0.45f,Screen.width * 0.3f),MapPics[CurrentMap]);
		// A map the army is too small for is dimmed, and Start Battle is disabled below it.
		if(ArmySize < MapSizes[CurrentMap])
		{
			GUI.Box(new Rect(Screen.width * 0.05f,Screen.height * 0.2f,Screen.width * 0.45f,Screen.width * 0.3f),string.Empty);
		}
		if(CurrentMap < 1)
		{
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.01f,Screen.height * 0.5f,Screen.width * 0.1f,Screen.width * 0.1f),PrevText))
		{
			CurrentMap--;
			GetNewEnemy();
		}
		GUI.enabled = true;
		// Next is disabled on the last map.
		if(CurrentMap >= MapSizes.Length - 1)
		{
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.44f,Screen.height * 0.5f,Screen.width * 0.1f,Screen.width * 0.1f),NextText))
		{
			CurrentMap++;
			GetNewEnemy();
		}
		GUI.enabled = true;
		GUI.Label(new Rect(Screen.width * 0.05f,Screen.height * 0.7f,Screen.width * 0.45f,Screen.height * 0.2f),MapSizes[CurrentMap] + " vs. " + MapSizes[CurrentMap] + "\r\n" + "Max " + MapMaxes[CurrentMap] + " figthers each");
		if(ArmySize < MapSizes[CurrentMap])
		{
			GUI.Label(new Rect(Screen.width * 0.05f,Screen.height * 0.25f,Screen.width * 0.45f,Screen.width * 0.45f),"You need at least " + MapSizes[CurrentMap] + " figthers to enter this battleground");
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.1f,Screen.height * 0.82f,Screen.width * 0.35f,Screen.height * 0.1f),"Start Battle"))
		{
			// Starting a battle shows the loading screen, keeps the ad object across the scene
			// load with its banner removed, and hands both armies to a spawn master that also
			// survives the load.
			LoadScreen = true;
			ShowTip = UnityEngine.Random.Range(0,AllTips.Length);
			UnityEngine.Object.DontDestroyOnLoad(Commercial.gameObject);
			((NJAdScript)Commercial.GetComponent(typeof(NJAdScript))).DestroySmartBanner();
			GameObject spwnm = (GameObject)UnityEngine.Object.Instantiate(SpawnMasterPfb,transform.position,transform.rotation);
			string[] namesarray = AllTeamArrayClasses.ToBuiltin(typeof(string)) as string[];
			string[] enemyarr = ShownEnemyArmy.ToBuiltin(typeof(string)) as string[];
			((SpawnMasterScript)spwnm.GetComponent(typeof(SpawnMasterScript))).SetSpawnMaster(new UnityScript.Lang.Array(namesarray),new UnityScript.Lang.Array(enemyarr),MapSizes[CurrentMap],MapMaxes[CurrentMap],WantedEnemyDifficulty);
			UnityEngine.Object.DontDestroyOnLoad(spwnm);
			// Map index i loads build scene i + 1.
			SceneManager.LoadScene(CurrentMap + 1);
		}
		GUI.enabled = true;
		if(GUI.Button(new Rect(Screen.width * 0.55f,Screen.height * 0.85f,Screen.width * 0.4f,Screen.height * 0.08f),"Tactics"))
		{
			Showing = "Tactics";
			ShownCharOrganize = 0;
		}
		GUI.Label(new Rect(Screen.width * 0.55f,Screen.height * 0.1f,Screen.width * 0.4f,Screen.height * 0.1f),"Enemy:");
		if(GUI.Button(new Rect(Screen.width * 0.55f,Screen.height * 0.2f,Screen.width * 0.4f,Screen.height * 0.1f),"Pick another enemy"))
		{
			GetNewEnemy();
		}
		// The button for the current difficulty is disabled, so only a real change regenerates the
		// enemy.
		if(WantedEnemyDifficulty == 0)
		{
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.55f,Screen.height * 0.3f,Screen.width * 0.133f,Screen.height * 0.1f),"Easy"))
		{
			WantedEnemyDifficulty = 0;
			GetNewEnemy();
		}
		GUI.enabled = true;
		if(WantedEnemyDifficulty == 1)
		{
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.68333f,Screen.height * 0.3f,Screen.width * 0.133f,Screen.height * 0.1f),"Medium"))
		{
			WantedEnemyDifficulty = 1;
			GetNewEnemy();
		}
		GUI.enabled = true;
		if(WantedEnemyDifficulty == 2)
		{
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.81666f,Screen.height * 0.3f,Screen.width * 0.133f,Screen.height * 0.1f),"Hard"))
		{
			WantedEnemyDifficulty = 2;
			GetNewEnemy();
		}
		GUI.enabled = true;
		string[] printarm = ShownEnemyArmy.ToBuiltin(typeof(string)) as string[];
		GUI.Box(new Rect(Screen.width * 0.55f,Screen.height * 0.4f,Screen.width * 0.4f,Screen.height * 0.4f),string.Empty);
		GUI.Label(new Rect(Screen.width * 0.55f,Screen.height * 0.8f,Screen.width * 0.4f,Screen.height * 0.1f),"Total men: " + printarm.Length);
		// Scroll content is 7 percent of the screen height per row, and never shorter than the 40
		// percent tall view, so short lists do not scroll.
		float viewheight = Screen.height * 0.07f * printarm.Length;
		if(!(viewheight >= Screen.height * 0.4f))
		{
			viewheight = Screen.height * 0.4f;
		}
		ScrollPosition3 = GUI.BeginScrollView(new Rect(Screen.width * 0.6f,Screen.height * 0.4f,Screen.width * 0.35f,Screen.height * 0.4f),ScrollPosition3,new Rect(0,0,Screen.width * 0.3f,viewheight),false,true);
		float tempY = 0;
		int k = 0;
		while(k < printarm.Length)
		{
			string[] splitclass = printarm[k].Split(' ');
			string clasname = splitclass[0];
			int clasvl = int.Parse(splitclass[1]);
			GUI.Label(new Rect(0,tempY,Screen.width * 0.3f,Screen.height * 0.07f),clasname + " lvl " + (clasvl + 1));
			tempY += Screen.height * 0.07f;
			k++;
		}
		GUI.EndScrollView();
	}
	/// <summary>
	/// Lists the army with each fighter's order and target. It also draws up to three popups: the
	/// order picker (ShowYesNo), the Focus class picker and the Defend fighter picker.
	/// </summary>
	public virtual void GUITactics()
	{
		// While a target picker is open, ShowYesNo is forced true so the list below is disabled.
		// It is cleared again before the order picker would be drawn, and the next frame sets it
		// again.
		if(TactShowClass || TactShowChars)
		{
			ShowYesNo = true;
		}
		if(ShowYesNo)
		{
			GUI.enabled = false;
		}
		string[] armfc = AllTeamArrayClasses.ToBuiltin(typeof(string)) as string[];
		GUI.Label(new Rect(Screen.width * 0.1f,Screen.height * 0.1f,Screen.width * 0.05f,Screen.height * 0.1f),"#");
		GUI.Label(new Rect(Screen.width * 0.15f,Screen.height * 0.1f,Screen.width * 0.25f,Screen.height * 0.1f),"Your men");
		GUI.Label(new Rect(Screen.width * 0.41f,Screen.height * 0.1f,Screen.width * 0.25f,Screen.height * 0.1f),"Orders");
		GUI.Label(new Rect(Screen.width * 0.67f,Screen.height * 0.1f,Screen.width * 0.25f,Screen.height * 0.1f),"Extra");
		float viewheight = Screen.height * 0.1f * armfc.Length;
		if(!(viewheight >= Screen.height * 0.75f))
		{
			viewheight = Screen.height * 0.75f;
		}
		ScrollPosition = GUI.BeginScrollView(new Rect(Screen.width * 0.1f,Screen.height * 0.2f,Screen.width * 0.89f,Screen.height * 0.75f),ScrollPosition,new Rect(0,0,Screen.width * 0.3f,viewheight),false,true);
		float tempY = 0;
		{
			int j = 0;
			while(j < armfc.Length)
			{
				GUI.Label(new Rect(0,tempY,Screen.width * 0.05f,Screen.height * 0.1f),(j + 1).ToString());
				string[] splitclass = armfc[j].Split(' ');
				string clasname = splitclass[0];
				int clasvl = int.Parse(splitclass[1]);
				// The selected row's name button is disabled to mark it; the other buttons in the
				// row are enabled again unless a popup is open.
				if(j == ShownCharOrganize)
				{
					GUI.enabled = false;
				}
				if(GUI.Button(new Rect(Screen.width * 0.05f,tempY,Screen.width * 0.25f,Screen.height * 0.1f),clasname + " lvl " + (clasvl + 1)))
				{
					ShownCharOrganize = j;
				}
				if(!ShowYesNo)
				{
					GUI.enabled = true;
				}
				// The third word is the order: "Charge", "Focus" plus a class code, or "Defend"
				// plus a zero-based fighter position.
				string orderz = splitclass[2];
				string buttontext = orderz;
				if(buttontext.StartsWith("Focus"))
				{
					buttontext = "Focus On";
				}
				if(buttontext.StartsWith("Defend"))
				{
					buttontext = "Defend";
				}
				if(GUI.Button(new Rect(Screen.width * 0.31f,tempY,Screen.width * 0.25f,Screen.height * 0.1f),buttontext))
				{
					ShowYesNo = true;
					ShownCharOrganize = j;
				}
				if(orderz != "Charge")
				{
					if(orderz.StartsWith("Focus"))
					{
						// Text after "Focus" is the target class code: 1 is archers, 2
						// two-handers, 3 one-handers and 4 shields.
						string focus = orderz.Substring(5,orderz.Length - 5);
						if(focus == "1")
						{
							buttontext = "Archers";
						}
						if(focus == "2")
						{
							buttontext = "TwoHanders";
						}
						if(focus == "3")
						{
							buttontext = "OneHanders";
						}
						if(focus == "4")
						{
							buttontext = "Shields";
						}
					}
					if(orderz.StartsWith("Defend"))
					{
						// Text after "Defend" is a zero-based position in this list, shown
						// one-based. For example, "Defend2" reads "Fighter 3". The target is a
						// position, so reordering rows changes which fighter it names.
						string defend = orderz.Substring(6,orderz.Length - 6);
						int fighter = int.Parse(defend) + 1;
						buttontext = "Fighter " + fighter;
					}
					// Charge has no target, so this third button is drawn only for Focus and
					// Defend.
					if(GUI.Button(new Rect(Screen.width * 0.57f,tempY,Screen.width * 0.25f,Screen.height * 0.1f),buttontext))
					{
						ShownCharOrganize = j;
						if(orderz.StartsWith("Focus"))
						{
							TactShowClass = true;
						}
						if(orderz.StartsWith("Defend"))
						{
							TactShowChars = true;
						}
					}
				}
				tempY += Screen.height * 0.1f;
				j++;
			}
		}
		GUI.EndScrollView();
		// Up and down move the selected fighter by one row, and the selection follows it; the
		// buttons are disabled at the top and bottom rows.
		if(ShownCharOrganize < 1)
		{
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.01f,Screen.height * 0.3f,Screen.width * 0.08f,Screen.width * 0.08f),UpText))
		{
			ChangeOrder(ShownCharOrganize,-1);
			ShownCharOrganize--;
		}
		if(!ShowYesNo)
		{
			GUI.enabled = true;
		}
		if(ShownCharOrganize >= armfc.Length - 1)
		{
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.01f,Screen.height * 0.45f,Screen.width * 0.08f,Screen.width * 0.08f),DownText))
		{
			ChangeOrder(ShownCharOrganize,1);
			ShownCharOrganize++;
		}
		// Enabled again so the popups drawn below can be clicked while the list stays disabled.
		GUI.enabled = true;
		if(TactShowClass)
		{
			string[] splitclass = armfc[ShownCharOrganize].Split(' ');
			// The current focus code is read so that its button is disabled in the picker.
			int Focus = int.Parse(splitclass[2].Substring(5,splitclass[2].Length - 5));
			GUI.Box(new Rect(Screen.width * 0.34f,Screen.height * 0.3f,Screen.width * 0.32f,Screen.height * 0.44f),string.Empty);
			if(Focus == 1)
			{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.35f,Screen.height * 0.32f,Screen.width * 0.3f,Screen.height * 0.1f),"Archers"))
			{
				ChangeFocus(ShownCharOrganize,1);
				TactShowClass = false;
				ShowYesNo = false;
			}
			GUI.enabled = true;
			if(Focus == 2)
			{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.35f,Screen.height * 0.42f,Screen.width * 0.3f,Screen.height * 0.1f),"TwoHanders"))
			{
				ChangeFocus(ShownCharOrganize,2);
				TactShowClass = false;
				ShowYesNo = false;
			}
			GUI.enabled = true;
			if(Focus == 3)
			{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.35f,Screen.height * 0.52f,Screen.width * 0.3f,Screen.height * 0.1f),"OneHanders"))
			{
				ChangeFocus(ShownCharOrganize,3);
				TactShowClass = false;
				ShowYesNo = false;
			}
			GUI.enabled = true;
			if(Focus == 4)
			{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.35f,Screen.height * 0.62f,Screen.width * 0.3f,Screen.height * 0.1f),"Shields"))
			{
				ChangeFocus(ShownCharOrganize,4);
				TactShowClass = false;
				ShowYesNo = false;
			}
			GUI.enabled = true;
		}
		if(TactShowChars)
		{
			GUI.Box(new Rect(Screen.width * 0.3f,Screen.height * 0.2f,Screen.width * 0.4f,Screen.height * 0.5f),string.Empty);
			// The Defend picker offers one button per fighter, including the fighter being given
			// the order.
			viewheight = Screen.height * 0.1f * armfc.Length;
			if(!(viewheight >= Screen.height * 0.5f))
			{
				viewheight = Screen.height * 0.5f;
			}
			ScrollPosition2 = GUI.BeginScrollView(new Rect(Screen.width * 0.3f,Screen.height * 0.2f,Screen.width * 0.4f,Screen.height * 0.5f),ScrollPosition2,new Rect(0,0,Screen.width * 0.3f,viewheight),false,true);
			tempY = 0;
			int k = 0;
			while(k < armfc.Length)
			{
				if(GUI.Button(new Rect(0,tempY,Screen.width * 0.3f,Screen.height * 0.1f),"Figther " + (k + 1)))
				{
					ChangeDefend(ShownCharOrganize,k);
					TactShowChars = false;
					ShowYesNo = false;
				}
				tempY += Screen.height * 0.1f;
				k++;
			}
			GUI.EndScrollView();
		}
		if(TactShowClass || TactShowChars)
		{
			ShowYesNo = false;
		}
		// The order picker disables the current order; choosing Focus or Defend sets a default
		// target, which the third button can then change.
		if(ShowYesNo)
		{
			string[] splitclass = armfc[ShownCharOrganize].Split(' ');
			string orderz = splitclass[2];
			GUI.Box(new Rect(Screen.width * 0.34f,Screen.height * 0.3f,Screen.width * 0.32f,Screen.height * 0.34f),string.Empty);
			if(orderz.StartsWith("Charge"))
			{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.35f,Screen.height * 0.32f,Screen.width * 0.3f,Screen.height * 0.1f),"Charge"))
			{
				ChangeOrders(ShownCharOrganize,"Charge");
				ShowYesNo = false;
			}
			GUI.enabled = true;
			if(orderz.StartsWith("Focus"))
			{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.35f,Screen.height * 0.42f,Screen.width * 0.3f,Screen.height * 0.1f),"Focus On"))
			{
				ChangeOrders(ShownCharOrganize,"Focus");
				ShowYesNo = false;
			}
			GUI.enabled = true;
			if(orderz.StartsWith("Defend"))
			{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.35f,Screen.height * 0.52f,Screen.width * 0.3f,Screen.height * 0.1f),"Defend"))
			{
				ChangeOrders(ShownCharOrganize,"Defend");
				ShowYesNo = false;
			}
			GUI.enabled = true;
		}
	}
	/// <summary>
	/// Sale screen: picking an offer loads its stats and preview, and the Buy button opens a
	/// confirm box.
	/// </summary>
	public virtual void GUIOrganizeBuy()
	{
		if(ShowYesNo)
		{
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.6f,Screen.height * 0.1f,Screen.width * 0.3f,Screen.height * 0.1f),"Organize Your Fighters"))
		{
			ShownCharOrganize = 0;
			ShownStatsHealth = 0;
			Showing = "OrganizeUpgrade";
		}
		else
		{
			GUI.Label(new Rect(Screen.width * 0.11f,Screen.height * 0.1f,Screen.height * 0.5f,Screen.height * 0.1f),"Figthers For Sale");
			// Content is 10 percent of the screen height per offer; with fewer than four offers it
			// stays at the view height.
			float viewheight = Screen.height * 0.1f * RandomForSale.length;
			if(RandomForSale.length < 4)
			{
				viewheight = Screen.height * 0.4f;
			}
			ScrollPosition2 = GUI.BeginScrollView(new Rect(Screen.width * 0.1f,Screen.height * 0.2f,Screen.width * 0.35f,Screen.height * 0.4f),ScrollPosition2,new Rect(0,0,Screen.width * 0.3f,viewheight),false,true);
			float tempY = 0;
			string[] forsal = RandomForSale.ToBuiltin(typeof(string)) as string[];
			int j = 0;
			while(j < RandomForSale.length)
			{
				string[] splitclass = forsal[j].Split(' ');
				string clasname = splitclass[0];
				int clasvl = int.Parse(splitclass[1]);
				if(j == ShownCharOrganize)
				{
					GUI.enabled = false;
				}
				if(GUI.Button(new Rect(0,tempY,Screen.width * 0.3f,Screen.height * 0.1f),clasname + " lvl " + (clasvl + 1)))
				{
					ShownCharOrganize = j;
					LoadStats(clasname,clasvl);
					// Selecting an offer also sets the confirm text and tobuy, so the confirm box
					// always refers to the selected offer.
					YesNoText = "Are you sure you want to buy this level " + (clasvl + 1) + " " + clasname + " Fighter for " + ((clasvl + 1) * 1500).ToString("n0") + " coins?";
					tobuy = forsal[j];
				}
				if(!ShowYesNo)
				{
					GUI.enabled = true;
				}
				tempY += Screen.height * 0.1f;
				j++;
			}
			GUI.EndScrollView();
			// With no stats loaded, as on entry or after a purchase, the offer at the selected
			// index is loaded automatically.
			if(ShownStatsHealth != 0)
			{
				GUI.Label(new Rect(Screen.width * 0.55f,Screen.height * 0.55f,Screen.width * 0.3f,Screen.height * 0.45f),ShownStatsClass + " Level " + ShownStatsLevel + "\r\n" + "Health:" + "\r\n" + "Damage:" + "\r\n" + "Parry Chance:" + "\r\n" + "Crit Chance:" + "\r\n" + "Range:");
				GUI.Label(new Rect(Screen.width * 0.8f,Screen.height * 0.55f,Screen.width * 0.3f,Screen.height * 0.45f),string.Empty + "\r\n" + ShownStatsHealth + "\r\n" + ShownStatsDmg + "\r\n" + ShownStatsParry + "%" + "\r\n" + ShownStatsCrit + "%" + "\r\n" + ShownStatsRangeMax);
				Color savec = GUI.color;
				if(Money < ShownStatsCost)
				{
					GUI.color = Color.red;
				}
				GUI.Label(new Rect(Screen.width * 0.15f,Screen.height * 0.75f,Screen.width * 0.3f,Screen.height * 0.1f),"Price: " + ShownStatsCost.ToString("n0"));
				GUI.color = savec;
			}
			else
			{
				if(forsal.Length > 0 && !string.IsNullOrEmpty(forsal[ShownCharOrganize]))
				{
					string[] splitclass = forsal[ShownCharOrganize].Split(' ');
					LoadStats(splitclass[0],int.Parse(splitclass[1]));
					YesNoText = "Are you sure you want to buy this level " + ShownStatsLevel + " " + ShownStatsClass + " Fighter for " + ShownStatsCost.ToString("n0") + " coins?";
					tobuy = forsal[ShownCharOrganize];
				}
				// With nothing on sale the old preview is removed and the Buy button is disabled.
				if(forsal.Length == 0)
				{
					GUI.Label(new Rect(Screen.width * 0.1f,Screen.height * 0.2f,Screen.width * 0.32f,Screen.height * 0.3f),"No Fighters for sale at the moment");
					if(MyModel)
					{
						UnityEngine.Object.Destroy(MyModel.gameObject);
					}
				}
			}
			GUI.Box(new Rect(0,Screen.height * 0.94f,Screen.width,Screen.height * 0.06f),"Coins: " + Money.ToString("n0") + "    Army Size : " + ArmySize);
			// Buy is disabled when the player cannot afford the shown price, and the button turns
			// red.
			if(forsal.Length == 0 || Money < ShownStatsCost)
			{
				GUI.enabled = false;
			}
			Color SaveColor = GUI.color;
			if(Money < ShownStatsCost)
			{
				GUI.color = Color.red;
			}
			if(GUI.Button(new Rect(Screen.width * 0.1f,Screen.height * 0.82f,Screen.width * 0.3f,Screen.height * 0.1f),"Buy Fighter"))
			{
				ShowYesNo = true;
			}
			GUI.color = SaveColor;
			if(!ShowYesNo)
			{
				GUI.enabled = true;
			}
			if(ShowYesNo)
			{
				int ShowRes = GUIYesNoBox();
				// A Yes adds the offer with a "Charge" order. For example, "Ranged 2" becomes
				// "Ranged 2 Charge" and costs 4500.
				if(ShowRes == 2)
				{
					string newclass = tobuy + " Charge";
					Debug.Log("Bought : " + newclass);
					AllTeamArrayClasses.Add(newclass);
					RandomForSale.Remove(tobuy);
					Debug.Log("Army size 1 = " + ArmySize);
					// AddCharToSave is called after the memory list gets the entry, and it sets
					// ArmySize from the saved array.
					AddCharToSave(newclass);
					Debug.Log("Army size 2 = " + ArmySize);
					// The selection and stats are reset, so the next frame loads the offer now at
					// index 0.
					ShownCharOrganize = 0;
					ShownStatsHealth = 0;
					ShowYesNo = false;
					Money -= ShownStatsCost;
					PlayerPrefs.SetInt("Money",Money);
				}
				if(ShowRes == 1)
				{
					ShowYesNo = false;
				}
			}
		}
	}
	/// <summary>
	/// Army screen: select, reorder, sell or upgrade fighters, and open the team color picker.
	/// </summary>
	public virtual void GUIOrganizeUpgrade()
	{
		if(ShowYesNo)
		{
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.6f,Screen.height * 0.1f,Screen.width * 0.3f,Screen.height * 0.1f),"Buy New Fighters"))
		{
			ShownCharOrganize = 0;
			ShownStatsHealth = 0;
			Showing = "OrganizeBuy";
		}
		else
		{
			string[] armfc = AllTeamArrayClasses.ToBuiltin(typeof(string)) as string[];
			GUI.Label(new Rect(Screen.width * 0.11f,Screen.height * 0.1f,Screen.height * 0.5f,Screen.height * 0.1f),"Organize Army");
			float viewheight = Screen.height * 0.1f * armfc.Length;
			if(!(viewheight >= Screen.height * 0.4f))
			{
				viewheight = Screen.height * 0.4f;
			}
			ScrollPosition = GUI.BeginScrollView(new Rect(Screen.width * 0.1f,Screen.height * 0.2f,Screen.width * 0.35f,Screen.height * 0.4f),ScrollPosition,new Rect(0,0,Screen.width * 0.3f,viewheight),false,true);
			if(ArmySize == 0)
			{
				GUI.Label(new Rect(0,0,Screen.width * 0.3f,Screen.height * 0.38f),"You do not have any men. Click the Buy New Fighters button to buy your first fighter!");
			}
			float tempY = 0;
			{
				int j = 0;
				while(j < armfc.Length)
				{
					string[] splitclass = armfc[j].Split(' ');
					string clasname = splitclass[0];
					// An entry with no level part, such as the "" placeholder, ends the list.
					if(splitclass.Length < 2)
					{
						break;
					}
					int clasvl = int.Parse(splitclass[1]);
					if(j == ShownCharOrganize)
					{
						GUI.enabled = false;
					}
					if(GUI.Button(new Rect(0,tempY,Screen.width * 0.3f,Screen.height * 0.1f),clasname + " lvl " + (clasvl + 1)))
					{
						LoadStats(clasname,clasvl);
						ShownCharOrganize = j;
					}
					if(!ShowYesNo)
					{
						GUI.enabled = true;
					}
					tempY += Screen.height * 0.1f;
					j++;
				}
			}
			GUI.EndScrollView();
			if(ShownCharOrganize < 1)
			{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.01f,Screen.height * 0.3f,Screen.width * 0.08f,Screen.width * 0.08f),UpText))
			{
				ChangeOrder(ShownCharOrganize,-1);
				ShownCharOrganize--;
			}
			if(!ShowYesNo)
			{
				GUI.enabled = true;
			}
			if(ShownCharOrganize >= armfc.Length - 1)
			{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.01f,Screen.height * 0.45f,Screen.width * 0.08f,Screen.width * 0.08f),DownText))
			{
				ChangeOrder(ShownCharOrganize,1);
				ShownCharOrganize++;
			}
			if(!ShowYesNo)
			{
				GUI.enabled = true;
			}
			if(ShownStatsHealth != 0)
			{
				GUI.Label(new Rect(Screen.width * 0.55f,Screen.height * 0.55f,Screen.width * 0.3f,Screen.height * 0.45f),ShownStatsClass + " Level " + ShownStatsLevel + "\r\n" + "Health:" + "\r\n" + "Damage:" + "\r\n" + "Parry Chance:" + "\r\n" + "Crit Chance:" + "\r\n" + "Range:");
				GUI.Label(new Rect(Screen.width * 0.8f,Screen.height * 0.55f,Screen.width * 0.3f,Screen.height * 0.45f),string.Empty + "\r\n" + ShownStatsHealth + "\r\n" + ShownStatsDmg + "\r\n" + ShownStatsParry + "%" + "\r\n" + ShownStatsCrit + "%" + "\r\n" + ShownStatsRangeMax);
			}
			else
			{
				// With no stats loaded, the selected fighter is loaded, unless the army is empty.
				if(armfc.Length != 0 && armfc[ShownCharOrganize] != string.Empty)
				{
					string[] splitclass = armfc[ShownCharOrganize].Split(' ');
					LoadStats(splitclass[0],int.Parse(splitclass[1]));
				}
			}
			GUI.Box(new Rect(0,Screen.height * 0.94f,Screen.width,Screen.height * 0.06f),"Coins: " + Money.ToString("n0") + "    Army Size : " + ArmySize);
			if(ShownStatsHealth == 0)
			{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.05f,Screen.height * 0.7f,Screen.width * 0.3f,Screen.height * 0.1f),"Sell Fighter"))
			{
				string[] splitclass = armfc[ShownCharOrganize].Split(' ');
				int level = int.Parse(splitclass[1]);
				// Sale value shown here, 1500 times stored level plus 1500, is the same as
				// SellChar pays. For example, stored level 2 gives 4500.
				level = level * 1500 + 1500;
				YesNoShow = 2;
				ShowYesNo = true;
				YesNoText = "Are you sure you want to sell this fighter, for " + level.ToString("n0") + " coins?";
			}
			Color SaveColor = GUI.color;
			// Upgrading is disabled at shown level 14, with no fighter loaded, or when the player
			// has fewer than 1000 coins.
			if(ShownStatsLevel >= 14 || ShownStatsHealth == 0 || Money < 1000)
			{
				GUI.enabled = false;
			}
			if(Money < 1000)
			{
				GUI.color = Color.red;
			}
			if(GUI.Button(new Rect(Screen.width * 0.05f,Screen.height * 0.82f,Screen.width * 0.3f,Screen.height * 0.1f),"Upgrade Fighter"))
			{
				YesNoShow = 1;
				ShowYesNo = true;
				YesNoText = "Are you sure you want to upgrade this fighter, for 1,000 coins?";
			}
			GUI.color = SaveColor;
			if(!ShowYesNo)
			{
				GUI.enabled = true;
			}
			if(GUI.Button(new Rect(Screen.width * 0.38f,Screen.height * 0.82f,Screen.width * 0.18f,Screen.height * 0.1f),"Team Color"))
			{
				Showing = "PickColor";
			}
			if(ShowYesNo)
			{
				// GUIYesNoBox returns 0 until a button is clicked; YesNoShow chooses whether a Yes
				// upgrades or sells.
				int ShowRes = GUIYesNoBox();
				if(YesNoShow == 1)
				{
					if(ShowRes == 2)
					{
						UpgradeCharLvl();
						// Clearing the health stat makes the next frame reload stats at the new
						// level.
						ShownStatsHealth = 0;
						ShowYesNo = false;
						Money -= 1000;
						PlayerPrefs.SetInt("Money",Money);
					}
					if(ShowRes == 1)
					{
						ShowYesNo = false;
					}
				}
				if(YesNoShow == 2)
				{
					if(ShowRes == 2)
					{
						SellChar();
						ShownStatsHealth = 0;
						ShowYesNo = false;
					}
					if(ShowRes == 1)
					{
						ShowYesNo = false;
					}
				}
			}
		}
	}
	/// <summary>
	/// The settings are chained with else, so a click on one of the view mode buttons skips drawing
	/// the rest of the screen for that frame.
	/// </summary>
	public virtual void GUIOptions()
	{
		GUI.Label(new Rect(Screen.width * 0.1f,Screen.height * 0.135f,Screen.width * 0.28f,Screen.height * 0.1f),"Start Battles In");
		// View modes are 0 for watching, 1 for controlling a fighter and 2 for tactical; the
		// current mode's button is disabled.
		if(StartInGladiator == 0)
		{
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.38f,Screen.height * 0.125f,Screen.width * 0.2f,Screen.height * 0.1f),"View Mode"))
		{
			StartInGladiator = 0;
			PlayerPrefs.SetInt("StartInGladiator",0);
		}
		else
		{
			GUI.enabled = true;
			if(StartInGladiator == 1)
			{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.58f,Screen.height * 0.125f,Screen.width * 0.2f,Screen.height * 0.1f),"A Figther"))
			{
				StartInGladiator = 1;
				PlayerPrefs.SetInt("StartInGladiator",1);
			}
			else
			{
				GUI.enabled = true;
				if(StartInGladiator == 2)
				{
					GUI.enabled = false;
				}
				if(GUI.Button(new Rect(Screen.width * 0.78f,Screen.height * 0.125f,Screen.width * 0.2f,Screen.height * 0.1f),"Tactical Mode"))
				{
					StartInGladiator = 2;
					PlayerPrefs.SetInt("StartInGladiator",2);
				}
				else
				{
					GUI.enabled = true;
					GUI.Label(new Rect(Screen.width * 0.1f,Screen.height * 0.285f,Screen.width * 0.7f,Screen.height * 0.1f),"Automatically take over new Fighter on death");
					Texture showtext = null;

					if(TakeOverOnDeath == 1)
					{
						showtext = CheckBoxYes;
					}
					if(GUI.Button(new Rect(Screen.width * 0.8f,Screen.height * 0.275f,Screen.height * 0.1f,Screen.height * 0.1f),showtext))
					{
						if(TakeOverOnDeath == 1)
						{
							TakeOverOnDeath = 0;
							PlayerPrefs.SetInt("TakeOverOnDeath",TakeOverOnDeath);
						}
						else
						{
							TakeOverOnDeath = 1;
							PlayerPrefs.SetInt("TakeOverOnDeath",TakeOverOnDeath);
						}
					}
					GUI.Label(new Rect(Screen.width * 0.1f,Screen.height * 0.435f,Screen.width * 0.28f,Screen.height * 0.1f),"Prefered Class");
					if(StartInClass == "OneHand")
					{
						GUI.enabled = false;
					}
					if(GUI.Button(new Rect(Screen.width * 0.38f,Screen.height * 0.425f,Screen.width * 0.15f,Screen.height * 0.1f),"OneHand"))
					{
						StartInClass = "OneHand";
						PlayerPrefs.SetString("StartInClass",StartInClass);
					}
					GUI.enabled = true;
					if(StartInClass == "Shield")
					{
						GUI.enabled = false;
					}
					if(GUI.Button(new Rect(Screen.width * 0.53f,Screen.height * 0.425f,Screen.width * 0.15f,Screen.height * 0.1f),"Shield"))
					{
						StartInClass = "Shield";
						PlayerPrefs.SetString("StartInClass",StartInClass);
					}
					GUI.enabled = true;
					if(StartInClass == "TwoHand")
					{
						GUI.enabled = false;
					}
					if(GUI.Button(new Rect(Screen.width * 0.68f,Screen.height * 0.425f,Screen.width * 0.15f,Screen.height * 0.1f),"TwoHand"))
					{
						StartInClass = "TwoHand";
						PlayerPrefs.SetString("StartInClass",StartInClass);
					}
					GUI.enabled = true;
					if(StartInClass == "Ranged")
					{
						GUI.enabled = false;
					}
					if(GUI.Button(new Rect(Screen.width * 0.83f,Screen.height * 0.425f,Screen.width * 0.15f,Screen.height * 0.1f),"Ranged"))
					{
						StartInClass = "Ranged";
						PlayerPrefs.SetString("StartInClass",StartInClass);
					}
					GUI.enabled = true;
					GUI.Label(new Rect(Screen.width * 0.1f,Screen.height * 0.585f,Screen.width * 0.7f,Screen.height * 0.1f),"Release figther when entering Tactical Mode");
					showtext = null;
					if(RelaseOnTactical == 1)
					{
						showtext = CheckBoxYes;
					}
					if(GUI.Button(new Rect(Screen.width * 0.8f,Screen.height * 0.575f,Screen.height * 0.1f,Screen.height * 0.1f),showtext))
					{
						if(RelaseOnTactical == 1)
						{
							RelaseOnTactical = 0;
							PlayerPrefs.SetInt("RelaseOnTactical",RelaseOnTactical);
						}
						else
						{
							RelaseOnTactical = 1;
							PlayerPrefs.SetInt("RelaseOnTactical",RelaseOnTactical);
						}
					}
					// Camera options spawns a TwoHand preview at stored level 9 and points the
					// camera's SmoothFollow at it; leaving that screen undoes both.
					if(GUI.Button(new Rect(Screen.width * 0.15f,Screen.height * 0.8f,Screen.width * 0.3f,Screen.height * 0.1f),"Camera Options"))
					{
						Showing = "CameraOptions";
						CamDistance = PlayerPrefs.GetFloat("CamDistance");
						ChangeModel("TwoHand",9);
						MyModel.eulerAngles = new Vector3(0,0,0);
						((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).enabled = true;
						((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).target = MyModel;
					}
				}
			}
		}
	}
	/// <summary>
	/// The slider's 0.7 to 5 range matches the lower bound Start enforces. The follow distance
	/// changes live and is saved only when the screen is left.
	/// </summary>
	public virtual void GUICameraOptions()
	{
		GUI.skin.horizontalSlider.fixedHeight = Screen.height * 0.05f;
		GUI.skin.horizontalSliderThumb.fixedHeight = Screen.height * 0.05f;
		GUI.Label(new Rect(Screen.width * 0.1f,Screen.height * 0.125f,Screen.width * 0.3f,Screen.height * 0.1f),"Camera Distance");
		CamDistance = GUI.HorizontalSlider(new Rect(Screen.width * 0.1f,Screen.height * 0.25f,Screen.width * 0.3f,Screen.height * 0.1f),CamDistance,0.7f,5f);
		((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance = CamDistance;
	}
	public virtual void GUIHowTo()
	{
	}
	/// <summary>
	/// Draws the confirm box and returns 2 for Yes, 1 for No, or 0 if neither was clicked this
	/// frame. It enables the GUI first so its buttons work while the screen behind stays disabled.
	/// </summary>
	public virtual int GUIYesNoBox()
	{
		GUI.enabled = true;
		GUI.Box(new Rect(Screen.width * 0.3f,Screen.height * 0.4f,Screen.width * 0.4f,Screen.height * 0.3f),string.Empty);
		GUI.Label(new Rect(Screen.width * 0.31f,Screen.height * 0.42f,Screen.width * 0.4f,Screen.height * 0.3f),YesNoText);
		if(GUI.Button(new Rect(Screen.width * 0.3f,Screen.height * 0.6f,Screen.width * 0.2f,Screen.height * 0.1f),"Yes"))
		{
			return 2;
		}
		if(GUI.Button(new Rect(Screen.width * 0.5f,Screen.height * 0.6f,Screen.width * 0.2f,Screen.height * 0.1f),"No"))
		{
			return 1;
		}
		return 0;
	}
	/// <summary>
	/// Each choice saves the team color and sets both team textures at once. For example, picking
	/// Yellow/Orange (2) gives the enemy Grey/Black (1).
	/// </summary>
	public virtual void GUIPickColor()
	{
		if(TeamColor == 0)
		{
			GUI.enabled = false;
		}
		int enemycol = 0;
		if(GUI.Button(new Rect(Screen.width * 0.1f,Screen.height * 0.2f,Screen.width * 0.3f,Screen.height * 0.1f),"Blue/Purple"))
		{
			TeamColor = 0;
			PlayerPrefs.SetInt("TeamColor",TeamColor);
			PlayerTeamMat.mainTexture = TeamColors[TeamColor];
			enemycol = 2;
			if(enemycol == TeamColor)
			{
				enemycol = 1;
			}
			EnemyTeamMat.mainTexture = TeamColors[enemycol];
		}
		GUI.enabled = true;
		if(TeamColor == 1)
		{
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.1f,Screen.height * 0.4f,Screen.width * 0.3f,Screen.height * 0.1f),"Grey/Black"))
		{
			TeamColor = 1;
			PlayerPrefs.SetInt("TeamColor",TeamColor);
			PlayerTeamMat.mainTexture = TeamColors[TeamColor];
			enemycol = 2;
			if(enemycol == TeamColor)
			{
				enemycol = 1;
			}
			EnemyTeamMat.mainTexture = TeamColors[enemycol];
		}
		GUI.enabled = true;
		if(TeamColor == 2)
		{
			GUI.enabled = false;
		}
		if(GUI.Button(new Rect(Screen.width * 0.1f,Screen.height * 0.6f,Screen.width * 0.3f,Screen.height * 0.1f),"Yellow/Orange"))
		{
			TeamColor = 2;
			PlayerPrefs.SetInt("TeamColor",TeamColor);
			PlayerTeamMat.mainTexture = TeamColors[TeamColor];
			enemycol = 2;
			if(enemycol == TeamColor)
			{
				enemycol = 1;
			}
			EnemyTeamMat.mainTexture = TeamColors[enemycol];
		}
		GUI.enabled = true;
		// Returns to the army screen, as the shared back button does.
		if(GUI.Button(new Rect(Screen.width * 0.6f,Screen.height * 0.85f,Screen.width * 0.3f,Screen.height * 0.1f),"Back"))
		{
			Showing = "OrganizeUpgrade";
		}
	}
}
