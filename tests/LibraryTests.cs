/*
 * Checks Library lookups against fixed tables: four stats per class and level, the reach and
 * weapon pairs that change at level tiers, clothing strings by level, and a null weapon pair for
 * an unknown class.
 */
using Xunit;

public class LibraryTests
{
    static readonly Library Lib = new Library();

    [Theory]
    [InlineData("OneHand", 10, 300, 35, 50, 30)]
    [InlineData("TwoHand", 0, 210, 30, 20, 20)]
    [InlineData("Shield", 13, 480, 33, 66, 31)]
    [InlineData("Ranged", 7, 215, 32, 39, 29)]
    [InlineData("Wizard", 5, 0, 0, 0, 0)]
    public void StatsGrowByClassAndLevel(string clas, int lvl, int health, int dmg, int parry, int crit)
    {
        // Stats come back as health, damage, parry and crit, and the unknown Wizard class expects
        // all zeros.
        Assert.Equal(new[] { health, dmg, parry, crit }, Lib.GetStats(clas, lvl));
    }

    [Theory]
    [InlineData("OneHand", 5, "1", "1.2", "090", "0")]
    [InlineData("OneHand", 6, "1", "1.35", "190", "0")]
    [InlineData("OneHand", 12, "0.8", "1.45", "290", "0")]
    [InlineData("Shield", 7, "1", "1.35", "100", "1")]
    [InlineData("Shield", 8, "1", "1.35", "110", "1")]
    [InlineData("Shield", 12, "1", "1.7", "310", "1")]
    [InlineData("Shield", 0, "1", "1.2", "000", "1")]
    [InlineData("TwoHand", 7, "1", "1.7", "490", "2")]
    [InlineData("TwoHand", 8, "1", "1.8", "590", "2")]
    [InlineData("Ranged", 7, "1", "50", "991", "3")]
    [InlineData("Ranged", 8, "1", "100", "922", "4")]
    public void ReachAndWeaponChangeAtTheLevelTiers(string clas, int lvl, string min, string max, string weapon, string melee)
    {
        // Mode 0 returns minimum and maximum reach as strings; for OneHand the maximum steps from
        // 1.2 at level 5 to 1.35 at level 6, and Ranged jumps from 50 at 7 to 100 at 8.
        Assert.Equal(new[] { min, max }, Lib.MeleeRanges(clas, lvl, 0));
        Assert.Equal(new[] { weapon, melee }, Lib.MeleeRanges(clas, lvl, 1));
    }

    [Fact]
    public void ClothingFollowsTheLevelAndAnUnknownClassHasNoWeapon()
    {
        Assert.Equal("00000", Lib.GetClothingSetup(0));
        Assert.Equal("01122", Lib.GetClothingSetup(6));
        Assert.Equal("13333", Lib.GetClothingSetup(13));
        Assert.Null(Lib.MeleeRanges("Wizard", 3, 1));
    }
}
