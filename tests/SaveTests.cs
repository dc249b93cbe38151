// G1: the save file, through the game's own SaveManager made by the boot scene.
using System.IO;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void ANewPlayerIsSavedAndLoadsBackAndADamagedFileIsReplacedByDefaults()
    {
        Start("Level 2");
        // A fresh player's save file is written at once and holds these defaults.
        Assert.True(File.Exists(GLOBALS.PATH_SAVE_DATA));
        Assert.Equal(200, Save.currency.collectables);
        Assert.Equal(20, Save.currentLives);
        Assert.Equal(20, Save.currentMaxLives);
        Assert.True(Save.firstTimeOpen);
        Assert.True(Save.firstScreenWrap);

        Save.currency.coins = 7;
        Save.levelStars[3] = 2;
        SaveManager.instance.Save();
        // Clearing the in-memory data forces Load to rebuild it from the file, so the asserts
        // below prove the values reached the disk.
        SaveManager.instance.saveData = null;
        SaveManager.instance.Load();
        Assert.Equal(7, Save.currency.coins);
        Assert.Equal(2, Save.ValidateLevelStars(3));

        // Text that isn't a save sends Load down its failure path, which must log and fall back to
        // defaults: coins back to 0, collectables back to 200.
        File.WriteAllText(GLOBALS.PATH_SAVE_DATA, "not a save");
        SaveManager.instance.Load();
        Assert.Contains("Failed to load correctly, deleting data and reloading", Logs);
        Assert.Equal(0, Save.currency.coins);
        Assert.Equal(200, Save.currency.collectables);

        Save.currency.coins = 9;
        SaveManager.instance.DefaultReset();
        Assert.Equal(0, Save.currency.coins);
    }

    [Fact]
    public void StarsFollowTheBadgeValuesAndLevelsUnlockAndLock()
    {
        // Stored values 1, 3, 4 and 7 must count as 6 stars, not their sum of 15; index -5 reads
        // as 1 and the never-set index 9 as 0.
        SaveData save = new SaveData();
        save.levelStars[0] = 1;
        save.levelStars[1] = 3;
        save.levelStars[2] = 4;
        save.levelStars[3] = 7;
        Assert.Equal(6, save.GetTotalNumberOfStars());
        Assert.Equal(1, save.ValidateLevelStars(-5));
        Assert.Equal(0, save.ValidateLevelStars(9));

        // Unlocking 6 levels raises the total from 6 to 18, and LockAllLevels(8) must leave no
        // entries at all.
        save.UnlockAllLevels(6);
        Assert.Equal(18, save.GetTotalNumberOfStars());
        save.LockLevel(5);
        Assert.Equal(0, save.ValidateLevelStars(5));
        save.UnlockLevel(8);
        save.LockAllLevels(8);
        Assert.Empty(save.levelStars);
    }
}
