/*
 * Drives one gladiator. Initialize takes its stats from the Library by class and level, sets its
 * team material and, for a fighter, finds the spawn and sound masters that the other methods use.
 * Each Update, unless the gladiator is not fighting, dead or player-driven, gets a target from the
 * spawn master, and for Defend also a fighter to guard, walks toward one of them and tries Attack.
 * Attack rolls the foe's parry and its own crit, then calls the foe's TakeHit, which shows the
 * damage and, on death, asks the master for a respawn.
 */
using UnityEngine;
[System.Serializable]
public class AIScript : MonoBehaviour 
{
	public float Speed;
	public float AttackInterval;
	public float RespawnDelay;
	public GameObject DamageTextPfb;
	public Library MyLib;
	[HideInInspector]
	public string Class;
	[HideInInspector]
	public int Level;
	[HideInInspector]
	public int Melee;
	[HideInInspector]
	public string Clothes;
	[HideInInspector]
	public int Team;
	[HideInInspector]
	public int Id;
	[HideInInspector]
	public bool Fighting;
	[HideInInspector]
	public string Job;
	[HideInInspector]
	public int Obj;
	[HideInInspector]
	public int Health;
	[HideInInspector]
	public int Damage;
	[HideInInspector]
	public int Parry;
	[HideInInspector]
	public int Crit;
	[HideInInspector]
	public float RangeMax;
	[HideInInspector]
	public Transform Target;
	[HideInInspector]
	public bool PlayerControlled;
	private bool Dead;
	private float NextAttack;
	private SpawnMasterScript Master;
	private SoundScript Sounds;
	/// <summary>
	/// Scenes sets none of these, so a gladiator walks 3 units a second, attacks at most every 1.2
	/// s and is removed 3 s after dying.
	/// </summary>
	public AIScript ()
	{
		Speed = 3f;
		AttackInterval = 1.2f;
		RespawnDelay = 3f;
	}

	public virtual void Initialize (string clas, int lvl, int melee, string clothes, int team, int id, bool fighting, string job, int obj) 
	{
		Class = clas;
		Level = lvl;
		Melee = melee;
		Clothes = clothes;
		Team = team;
		Id = id;
		Fighting = fighting;
		Job = job;
		Obj = obj;
		int[] stats = MyLib.GetStats(clas, lvl);
		Health = stats[0];
		Damage = stats[1];
		Parry = stats[2];
		Crit = stats[3];
		RangeMax = float.Parse(MyLib.MeleeRanges(clas, lvl, 0)[1], System.Globalization.CultureInfo.InvariantCulture);
		(GetComponent(typeof(Renderer)) as Renderer).material = MyLib.TeamMaterials[team];
		if (fighting) {
			Master = FindObjectOfType(typeof(SpawnMasterScript)) as SpawnMasterScript;
			Sounds = GameObject.Find("SoundMaster").GetComponent(typeof(SoundScript)) as SoundScript;
		}
	}

	public virtual void GameOver () 
	{
		Fighting = false;
	}

	public virtual void Update () 
	{
		if (!Fighting || Dead || PlayerControlled) return;
		Transform guard = null;
		// Defend guards the fighter in slot Obj of its own team, unless that fighter is itself.
		if (Job == "Defend")
			guard = Master.RequestDefendTarget(Obj, Team);
		if (guard == transform)
			guard = null;
		if (Job == "Focus")
			Target = ClosestOfClass();
		else
			Target = Master.RequestClosestTarget(Id, Team);
		// A defender follows its fighter and only leaves it for foes that come near.
		Transform walkTo = Target;
		if (guard && (!Target || Vector3.Distance(Target.position, guard.position) > 4))
			walkTo = guard;
		// It stops 2 units from a guarded fighter or at RangeMax from a target; y is held level so
		// LookAt does not tilt it.
		if (walkTo && Vector3.Distance(transform.position, walkTo.position) > (walkTo == guard ? 2 : RangeMax)) {
			Vector3 goal = walkTo.position;
			goal.y = transform.position.y;
			transform.LookAt(goal);
			transform.position = transform.position + transform.forward * Speed * Time.deltaTime;
		}
		Attack();
	}

	// Focus 1 Ranged, 2 TwoHand, 3 OneHand, 4 Shield, as the Tactics screen labels them; else the closest foe.
	private Transform ClosestOfClass () 
	{
		string[] classes = new string[] {string.Empty, "Ranged", "TwoHand", "OneHand", "Shield"};
		Transform best = null;
		float dis = 1000;
		// A team never has more than 10 slots.
		for (int i = 0; i < 10 && Obj < classes.Length; i++) {
			Transform foe = Master.RequestDefendTarget(i, 3 - Team);
			if (foe && (foe.GetComponent(typeof(AIScript)) as AIScript).Class == classes[Obj] && Vector3.Distance(transform.position, foe.position) < dis) {
				dis = Vector3.Distance(transform.position, foe.position);
				best = foe;
			}
		}
		if (!best) best = Master.RequestClosestTarget(Id, Team);
		return best;
	}

	// Strikes the target when it is within reach and the attack interval has passed.
	public virtual void Attack () 
	{
		if (!Target || Time.time < NextAttack || Vector3.Distance(transform.position, Target.position) > RangeMax) return;
		// Set before the parry roll, so a parried blow still waits out the interval.
		NextAttack = Time.time + AttackInterval;
		AIScript foe = Target.GetComponent(typeof(AIScript)) as AIScript;
		bool ranged = Melee == 3 || Melee == 4;
		if (ranged) Sounds.RequestSound(3, transform.position);
		// Random.Range(0, 100) gives 0 to 99, so Parry 25 blocks a quarter of blows; the crit roll
		// below doubles damage the same way, turning 10 into 20.
		if (Random.Range(0, 100) < foe.Parry) {
			Sounds.RequestSound(ranged ? 2 : 0, Target.position);
			return;
		}
		int dmg = Damage;
		if (Random.Range(0, 100) < Crit) dmg *= 2;
		Sounds.RequestSound(ranged ? 4 : 1, Target.position);
		Sounds.RequestSound(5, Target.position);
		foe.TakeHit(dmg, this);
	}

	public virtual void TakeHit (int dmg, AIScript from) 
	{
		// Hits that land after death, within RespawnDelay, are ignored, so no second respawn is
		// requested.
		if (Dead) return;
		Health -= dmg;
		GameObject txt = (GameObject)Instantiate(DamageTextPfb, transform.position + Vector3.up * 2, transform.rotation);
		(txt.GetComponent(typeof(GUIText)) as GUIText).text = string.Empty + dmg;
		(txt.GetComponent(typeof(GuiTextScript)) as GuiTextScript).StartMoving();
		if (from.PlayerControlled) Master.UpdateStats("GivenDamage", dmg);
		if (PlayerControlled) Master.UpdateStats("TakenDamage", dmg);
		if (Health > 0) return;
		Dead = true;
		Fighting = false;
		if (from.PlayerControlled) Master.PlayerKilledMe();
		// Run on the master, so the coroutine goes on after this object is destroyed.
		Master.StartCoroutine(Master.RequestRespawn(Id, Team, RespawnDelay));
		if (PlayerControlled) {
			Master.UpdateStats("Died", 0);
			(GameObject.Find("PlayerGhost").GetComponent(typeof(PlayerScript)) as PlayerScript).ReleaseChar(true);
		}
		Destroy(gameObject, RespawnDelay);
	}
}
