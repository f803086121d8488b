/*
 * Holds static per-class balance tables and turns a class name and level into combat stats, a
 * clothing setup string, and either a weapon range pair or a pair of weapon id strings. GetStats,
 * GetClothingSetup and MeleeRanges are independent lookups. MeleeRanges picks its tier by level
 * thresholds and its output kind by the want flag. An unknown class name gives all-zero stats or a
 * null MeleeRanges result.
 */
using UnityEngine;
[System.Serializable]
public class Library : MonoBehaviour 
{
	/// <summary>
	/// GetClothingSetup indexes this array directly by level, so it covers levels 0 to 13, and each
	/// entry is a five-character string.
	/// </summary>
	[System.NonSerialized]
	public static string[] ClothingSetupPerLevel = new string[] {"00000", "00001", "00011", "00111", "01111", "01112", "01122", "01222", "02222", "02223", "02233", "02333", "03333", "13333"};
	[System.NonSerialized]
	public static int OneHandBaseHealth = 200;
	[System.NonSerialized]
	public static int TwoHandBaseHealth = 210;
	[System.NonSerialized]
	public static int ShieldBaseHealth = 220;
	[System.NonSerialized]
	public static int RangedBaseHealth = 180;
	[System.NonSerialized]
	public static int OneHandHealthPerLvl = 10;
	[System.NonSerialized]
	public static int TwoHandHealthPerLvl = 15;
	[System.NonSerialized]
	public static int ShieldHealthPerLvl = 20;
	[System.NonSerialized]
	public static int RangedHealthPerLvl = 5;
	[System.NonSerialized]
	public static int OneHandBaseDmg = 25;
	[System.NonSerialized]
	public static int TwoHandBaseDmg = 30;
	[System.NonSerialized]
	public static int ShieldBaseDmg = 20;
	[System.NonSerialized]
	public static int RangedBaseDmg = 25;
	[System.NonSerialized]
	public static int OneHandParry = 30;
	[System.NonSerialized]
	public static int TwoHandParry = 20;
	[System.NonSerialized]
	public static int ShieldParry = 40;
	[System.NonSerialized]
	public static int RangedParry = 25;
	[System.NonSerialized]
	public static int OneHandCrit = 10;
	[System.NonSerialized]
	public static int TwoHandCrit = 20;
	[System.NonSerialized]
	public static int ShieldCrit = 5;
	[System.NonSerialized]
	public static int RangedCrit = 15;
	[System.NonSerialized]
	public static float RangeAxeMin = 1f;
	[System.NonSerialized]
	public static float RangeAxeMax = 1.2f;
	[System.NonSerialized]
	public static float Range1HSwordMin = 1f;
	[System.NonSerialized]
	public static float Range1HSwordMax = 1.35f;
	[System.NonSerialized]
	public static float Range1HFalcataMin = 0.8f;
	[System.NonSerialized]
	public static float Range1HFalcataMax = 1.45f;
	[System.NonSerialized]
	public static float Range1HPolearmMin = 1f;
	[System.NonSerialized]
	public static float Range1HPolearmMax = 1.7f;
	[System.NonSerialized]
	public static float Range2HAxeMin = 1f;
	[System.NonSerialized]
	public static float Range2HAxeMax = 1.7f;
	[System.NonSerialized]
	public static float Range2HSwordMin = 1f;
	[System.NonSerialized]
	public static float Range2HSwordMax = 1.8f;
	[System.NonSerialized]
	public static float RangeRangedJavelinMin = 1f;
	[System.NonSerialized]
	public static float RangeRangedJavelinMax = 50f;
	[System.NonSerialized]
	public static float RangeRangedBowMin = 1f;
	[System.NonSerialized]
	public static float RangeRangedBowMax = 100f;
	public Material[] TeamMaterials;
	/// <summary>
	/// Returns health, damage, parry and crit in slots 0 to 3. Damage growth uses integer division
	/// evaluated left to right: OneHand at level 5 gives 25 + 25/14*5 = 25 + 1*5 = 30, while
	/// TwoHand gains 30/14 = 2 per level.
	/// </summary>
	public virtual int[] GetStats (string clas, int lvl) 
	{
		int[] stats = new int[4];
		if (clas == "OneHand") {
			stats[0] = OneHandBaseHealth+(OneHandHealthPerLvl*lvl);
			stats[1] = OneHandBaseDmg+(OneHandBaseDmg/14*lvl);
			// Parry and crit both grow by 2 per level for every class.
			stats[2] = OneHandParry+lvl*2;
			stats[3] = OneHandCrit+lvl*2;
		}
		if (clas == "TwoHand") {
			stats[0] = TwoHandBaseHealth+(TwoHandHealthPerLvl*lvl);
			stats[1] = TwoHandBaseDmg+(TwoHandBaseDmg/14*lvl);
			stats[2] = TwoHandParry+lvl*2;
			stats[3] = TwoHandCrit+lvl*2;
		}
		if (clas == "Shield") {
			stats[0] = ShieldBaseHealth+(ShieldHealthPerLvl*lvl);
			stats[1] = ShieldBaseDmg+(ShieldBaseDmg/14*lvl);
			stats[2] = ShieldParry+lvl*2;
			stats[3] = ShieldCrit+lvl*2;
		}
		if (clas == "Ranged") {
			stats[0] = RangedBaseHealth+(RangedHealthPerLvl*lvl);
			stats[1] = RangedBaseDmg+(RangedBaseDmg/14*lvl);
			stats[2] = RangedParry+lvl*2;
			stats[3] = RangedCrit+lvl*2;
		}
		// An unmatched class string leaves all four slots at zero.
		return stats;
	}

	/// <summary>
	/// Levels outside 0 to 13 throw IndexOutOfRangeException.
	/// </summary>
	public virtual string GetClothingSetup (int lvl) 
	{
		return ClothingSetupPerLevel[lvl];
	}

	/// <summary>
	/// With want 0 it returns the minimum and maximum range as strings made from the float fields,
	/// and any other want returns two weapon id strings. Level thresholds differ by class: OneHand
	/// and Shield change tier at 6 and 12, while TwoHand and Ranged change at 8.
	/// </summary>
	public virtual string[] MeleeRanges (string clas, int lvl, int want) 
	{
		string[] ranges = new string[2];
		string[] weaponIds = new string[2];
		string[] ret;
		if (clas == "OneHand") {
			if (lvl<6) {
				if (want == 0) {
					// Concatenating with string.Empty formats the float using the current culture,
					// so 1.2f becomes "1.2" only where the decimal separator is a dot.
					ranges[0] = string.Empty+RangeAxeMin;
					ranges[1] = string.Empty+RangeAxeMax;
					ret = ranges;
				}
				else {
					weaponIds[0] = "090";
					weaponIds[1] = "0";
					ret = weaponIds;
				}
			}
			else if (lvl<12) {
				if (want == 0) {
					ranges[0] = string.Empty+Range1HSwordMin;
					ranges[1] = string.Empty+Range1HSwordMax;
					ret = ranges;
				}
				else {
					weaponIds[0] = "190";
					weaponIds[1] = "0";
					ret = weaponIds;
				}
			}
			else if (want == 0) {
				ranges[0] = string.Empty+Range1HFalcataMin;
				ranges[1] = string.Empty+Range1HFalcataMax;
				ret = ranges;
			}
			else {
				weaponIds[0] = "290";
				weaponIds[1] = "0";
				ret = weaponIds;
			}
		}
		else if (clas == "Shield") {
			// Shield returns its ranges early and builds only the first id character here, so the
			// suffix added after these branches follows its own level threshold.
			if (lvl<6) {
				if (want == 0) {
					ranges[0] = string.Empty+RangeAxeMin;
					ranges[1] = string.Empty+RangeAxeMax;
					return ranges;
				}
				else {
					weaponIds[0] = "0";
					weaponIds[1] = "1";
				}
			}
			else if (lvl<12) {
				if (want == 0) {
					ranges[0] = string.Empty+Range1HSwordMin;
					ranges[1] = string.Empty+Range1HSwordMax;
					return ranges;
				}
				else {
					weaponIds[0] = "1";
					weaponIds[1] = "1";
				}
			}
			else {
				if (want == 0) {
					ranges[0] = string.Empty+Range1HPolearmMin;
					ranges[1] = string.Empty+Range1HPolearmMax;
					return ranges;
				}
				else {
					weaponIds[0] = "3";
					weaponIds[1] = "1";
				}
			}
			// The suffix uses a second threshold at 8: level 9 in the sword tier gives "1" + "10"
			// = "110", and level 7 gives "100".
			if (lvl<8) weaponIds[0] = weaponIds[0]+"00";
			else weaponIds[0] = weaponIds[0]+"10";
			ret = weaponIds;
		}
		else if (clas == "TwoHand") {
			// TwoHand has two tiers, split at level 8.
			if (lvl<8) {
				if (want == 0) {
					ranges[0] = string.Empty+Range2HAxeMin;
					ranges[1] = string.Empty+Range2HAxeMax;
					ret = ranges;
				}
				else {
					weaponIds[0] = "490";
					weaponIds[1] = "2";
					ret = weaponIds;
				}
			}
			else if (want == 0) {
				ranges[0] = string.Empty+Range2HSwordMin;
				ranges[1] = string.Empty+Range2HSwordMax;
				ret = ranges;
			}
			else {
				weaponIds[0] = "590";
				weaponIds[1] = "2";
				ret = weaponIds;
			}
		}
		else if (clas == "Ranged") {
			// Ranged uses the same split at 8, moving from javelin to bow ranges.
			if (lvl<8) {
				if (want == 0) {
					ranges[0] = string.Empty+RangeRangedJavelinMin;
					ranges[1] = string.Empty+RangeRangedJavelinMax;
					ret = ranges;
				}
				else {
					weaponIds[0] = "991";
					weaponIds[1] = "3";
					ret = weaponIds;
				}
			}
			else if (want == 0) {
				ranges[0] = string.Empty+RangeRangedBowMin;
				ranges[1] = string.Empty+RangeRangedBowMax;
				ret = ranges;
			}
			else {
				weaponIds[0] = "922";
				weaponIds[1] = "4";
				ret = weaponIds;
			}
		}
		else ret = null;
		// ret is null for any class string not matched above.
		return ret;
	}
}
