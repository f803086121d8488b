/*
 * Lets the player drive one gladiator from a camera ghost. TakeOver marks a fighter
 * PlayerControlled, which stops its AI, and points SmoothFollow at it; ReleaseChar undoes both and
 * is also called by AIScript when that fighter dies. While on a fighter, Update moves and turns it
 * with W, S, A and D, and Space asks the spawn master for a target and attacks. T switches to the
 * overhead tactical view, and F has the master pick a fighter to take over.
 */
using UnityEngine;
[System.Serializable]
public class PlayerScript : MonoBehaviour 
{
	public float WalkSpeed;
	public float TurnSpeed;
	public float TacticalHeight;
	public GameObject TargetCirclePfb;
	[HideInInspector]
	public bool GamePaused;
	[HideInInspector]
	public bool OnChar;
	private Transform MyChar;
	private SpawnMasterScript Master;
	private bool TakeOverNext;
	public PlayerScript ()
	{
		WalkSpeed = 3f;
		TurnSpeed = 120f;
		TacticalHeight = 30f;
	}

	public virtual void Start () 
	{
		Master = FindObjectOfType(typeof(SpawnMasterScript)) as SpawnMasterScript;
	}

	public virtual void TakeOver (Transform tar) 
	{
		if (OnChar) ReleaseChar(false);
		MyChar = tar;
		(MyChar.GetComponent(typeof(AIScript)) as AIScript).PlayerControlled = true;
		OnChar = true;
		SmoothFollow follow = GetComponent(typeof(SmoothFollow)) as SmoothFollow;
		follow.target = MyChar;
		// An unset CamDistance reads as 0.
		follow.distance = PlayerPrefs.GetFloat("CamDistance");
		follow.enabled = true;
	}

	public virtual void ReleaseChar (bool died) 
	{
		if (MyChar) (MyChar.GetComponent(typeof(AIScript)) as AIScript).PlayerControlled = false;
		MyChar = null;
		OnChar = false;
		(GetComponent(typeof(SmoothFollow)) as SmoothFollow).target = null;
		// With the option on, the next fighter is taken over as soon as one is alive (on a 1 vs. 1 map, its refill).
		TakeOverNext = died && PlayerPrefs.GetInt("TakeOverOnDeath") == 1;
	}

	public virtual void TacticalMode () 
	{
		if (OnChar && PlayerPrefs.GetInt("RelaseOnTactical") == 1) ReleaseChar(false);
		(GetComponent(typeof(SmoothFollow)) as SmoothFollow).enabled = false;
		Vector3 middle = (GameObject.Find("Spawn1").transform.position + GameObject.Find("Spawn2").transform.position) * 0.5f;
		// Straight above the midpoint of the spawns, which is (0, 30, 0) for either arena, looking
		// down.
		transform.position = middle + Vector3.up * TacticalHeight;
		transform.eulerAngles = new Vector3(90, 0, 0);
	}

	public virtual void Update () 
	{
		if (GamePaused) return;
		if (Input.GetKeyDown(KeyCode.T)) TacticalMode();
		if (!OnChar) {
			// After a death with the option on, this retries each frame until BestTakeOverBet
			// holds.
			if (Input.GetKeyDown(KeyCode.F) || (TakeOverNext && Master.BestTakeOverBet())) {
				TakeOverNext = false;
				Master.TakeOverBestBet();
			}
			return;
		}
		if (Input.GetKey(KeyCode.W)) MyChar.position = MyChar.position + MyChar.forward * WalkSpeed * Time.deltaTime;
		if (Input.GetKey(KeyCode.S)) MyChar.position = MyChar.position - MyChar.forward * WalkSpeed * Time.deltaTime;
		if (Input.GetKey(KeyCode.A)) MyChar.Rotate(Vector3.up * -TurnSpeed * Time.deltaTime);
		if (Input.GetKey(KeyCode.D)) MyChar.Rotate(Vector3.up * TurnSpeed * Time.deltaTime);
		if (Input.GetKeyDown(KeyCode.Space)) {
			AIScript me = MyChar.GetComponent(typeof(AIScript)) as AIScript;
			me.Target = Master.PlayerWantsTarget(MyChar);
			if (!me.Target) return;
			Transform circle = ((GameObject)Instantiate(TargetCirclePfb, me.Target.position, Quaternion.identity)).transform;
			// Parented to the target so the circle moves with it.
			circle.parent = me.Target;
			me.Attack();
		}
	}
}
