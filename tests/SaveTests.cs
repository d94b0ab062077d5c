/*
 * Checks how SingletonScript keeps cash and counters in the integer table variable_wardrobe, and
 * how UnitScript saves and reloads that table together with variable_bouquet. Each test changes
 * slots, saves, calls Play.Restart and launches again to see what comes back. The local copy comes
 * from the WARDROBELOCAL preference, and the cloud copy is a file of 200 pipe-joined integers
 * whose use depends on sign-in.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class SaveTests
{
    /// <summary>
    /// Runs one engine frame after adding UnitScript, so its first-launch setup or its load has
    /// happened before the asserts read the tables.
    /// </summary>
    private static UnitScript Launch()
    {
        UnitScript unit = new GameObject("manager").AddComponent<UnitScript>();
        Engine.Frame();
        return unit;
    }

    [Fact]
    public void CashIsScaledByTheFactorAndSpentOnlyWhenCovered()
    {
        Play.Fresh();
        // Slot 156 is the factor, so AddCash(10) puts 10 in slot 150 and 10 × 3 = 30 in the
        // spendable slot 151.
        SingletonScript.variable_wardrobe[156] = 3;

        SingletonScript.AddCash(10);
        Assert.Equal(10, SingletonScript.variable_wardrobe[150]);
        Assert.Equal(30, SingletonScript.variable_wardrobe[151]);

        // The price is scaled too: 11 × 3 = 33 exceeds 30 and nothing is taken, while 10 × 3 = 30
        // is covered and leaves 0.
        Assert.False(SingletonScript.CheckCash(11));
        Assert.Equal(30, SingletonScript.variable_wardrobe[151]);
        Assert.True(SingletonScript.CheckCash(10));
        Assert.Equal(0, SingletonScript.variable_wardrobe[151]);

        // CheckCount fails while the count is zero and uses up one count when it succeeds.
        Assert.False(SingletonScript.CheckCount());
        SingletonScript.AddCount(1);
        Assert.True(SingletonScript.CheckCount());
        Assert.Equal(0, SingletonScript.variable_wardrobe[152]);

        SingletonScript.variable_wardrobe[154] = 50;
        Assert.False(SingletonScript.CheckF());
        SingletonScript.variable_wardrobe[154] = 51;
        Assert.True(SingletonScript.CheckF());
    }

    [Fact]
    public void SaveThenLoadRestoresBothTablesFromHexText()
    {
        Play.Fresh();
        Launch();
        // A first launch picks a factor from 3 to 9, scales the starting 600 by it into slot 151
        // and sets every guide flag to 1.
        int factor = SingletonScript.variable_wardrobe[156];
        Assert.InRange(factor, 3, 9);
        Assert.Equal(600 * factor, SingletonScript.variable_wardrobe[151]);
        Assert.Equal(240, SingletonScript.variable_bouquet[130]);
        Assert.Equal(40, SingletonScript.variable_bouquet[8]);
        Assert.All(SingletonScript.guide_value, flag => Assert.Equal(1, flag));

        SingletonScript.variable_bouquet[130] = 99;
        SingletonScript.AddCash(7);
        UnitScript.Instance.Save();
        Assert.Matches("^[0-9A-F]+$", PlayerPrefs.GetString("WARDROBELOCAL"));

        Play.Restart();
        Launch();
        Assert.Equal(99, SingletonScript.variable_bouquet[130]);
        Assert.Equal(7, SingletonScript.variable_wardrobe[150]);
        Assert.Equal(factor, SingletonScript.variable_wardrobe[156]);
        Assert.All(SingletonScript.guide_value, flag => Assert.Equal(0, flag));
    }

    [Theory]
    [InlineData(8, false)]
    [InlineData(9, true)]
    public void CloudCopyWinsOnlyWithALargerSlot150(int cloud_slot_150, bool cloud_wins)
    {
        string folder = Play.Fresh();
        Launch();
        SingletonScript.variable_wardrobe[150] = 8;
        SingletonScript.variable_wardrobe[157] = 55;
        UnitScript.Instance.Save();

        // Only slots 150 and 151 are set in the cloud copy. A cloud 9 beats the local 8 and
        // replaces the whole table, which zeroes slot 157, while a tie at 8 keeps the local table.
        int[] cloud = new int[200];
        cloud[150] = cloud_slot_150;
        cloud[151] = 12;
        File.WriteAllText(Path.Combine(folder, "savedgames", "WARDROBECLOUD"), string.Join("|", cloud), Encoding.ASCII);

        Play.Restart();
        UnitScript unit = Launch();
        Assert.True(unit.is_completed);
        Assert.Equal(cloud_wins ? 0 : 55, SingletonScript.variable_wardrobe[157]);
        Assert.Equal(cloud_wins ? 12 : 600 * SingletonScript.variable_wardrobe[156], SingletonScript.variable_wardrobe[151]);
        Assert.Equal(cloud_slot_150 > 8 ? cloud_slot_150 : 8, SingletonScript.variable_wardrobe[150]);
    }

    [Fact]
    public void FailedSignInKeepsTheLocalSaveAndWritesNoCloudCopy()
    {
        string folder = Play.Fresh();
        GooglePlayGames.PlayGamesPlatform.sign_in_fails = true;
        UnitScript unit = Launch();
        Assert.True(unit.is_completed);
        // When sign-in fails, Save still stores the local copy but never creates the savedgames
        // folder.
        SingletonScript.variable_wardrobe[150] = 8;
        unit.Save();
        Assert.False(Directory.Exists(Path.Combine(folder, "savedgames")));

        Directory.CreateDirectory(Path.Combine(folder, "savedgames"));
        // With sign-in failing, the cloud file of 9s is never read, so slot 150 keeps its local 8.
        File.WriteAllText(Path.Combine(folder, "savedgames", "WARDROBECLOUD"), string.Join("|", Enumerable.Repeat(9, 200)), Encoding.ASCII);
        Play.Restart();
        GooglePlayGames.PlayGamesPlatform.sign_in_fails = true;
        Launch();
        Assert.Equal(8, SingletonScript.variable_wardrobe[150]);
    }

    [Fact]
    public void LocalSaveOnASceneChangeAfterTenMinutesAndOnPause()
    {
        Play.Garage();
        Play.Road();
        Assert.False(PlayerPrefs.HasKey("WARDROBELOCAL"));
        // A local save needs 600 seconds to pass and then a scene load; pausing also saves, which
        // keeps the 5 below.
        Play.Do("wait 600", "UnderlyingScript.Sceneload Road_1");
        Assert.True(PlayerPrefs.HasKey("WARDROBELOCAL"));

        SingletonScript.AddCash(5);
        Play.Do("pause");
        Play.Restart();
        Launch();
        Assert.Equal(5, SingletonScript.variable_wardrobe[150]);
    }
}
