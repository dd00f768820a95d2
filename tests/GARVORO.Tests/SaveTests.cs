/*
 * Checks that a game saved through the in-game menu comes back intact after a simulated restart,
 * that the slot list records each slot's summary, and that corrupt data files do not block later
 * saves. PlayAndSaveToSlot2 builds a known state inside a dungeon and drives the menu with key
 * presses to write slot 2. Restart then rebuilds the slot list from disk alone and opens the load
 * screen with the cursor on slot 1, so a test presses Down to pick slot 2. The tests share one
 * GameHost through the "game" collection, so xUnit runs them one at a time, and each test resets
 * the game before it starts.
 */
using System;
using System.IO;
using System.Linq;
using GARVORO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("game")]
public class SaveTests
{
    /// <summary>
    /// Shared with every class in the "game" collection, so any state a test leaves in Game1 can
    /// reach the next test unless that test resets it.
    /// </summary>
    private readonly GameHost host;

    public SaveTests(GameHost host)
    {
        this.host = host;
    }

    // A game in dungeon 1 beside the treasure, with a weapon bought, a flag and a week on, saved from the menu to slot 2.
    private void PlayAndSaveToSlot2()
    {
        host.NewGame();
        host.SetParty(1, 3);
        host.EnterDungeon(1);
        host.Do(() =>
        {
            new Item().Add(1, 2);
            Game1.gameData.TotalGold = 123;
            Game1.gameData.flag_No[10] = true;
            Game1.gameData.DayCount = 3;
            Game1.gameData.position = new Vector3(2.5f, 0.5f, 8.5f);
            Game1.gameData.angle = 90;
            ((Pc)Game1.gameData.pcArray[0]).Exp = 25;
        });
        host.Press(Keys.Escape);
        // Escape opened the menu, and these five Downs bring the cursor to the save entry that
        // Space then opens.
        for (int i = 0; i < 5; i++) host.Press(Keys.Down);
        host.Press(Keys.Space);
        // The cursor is set directly, so the single Down always lands on index 1, slot 2, wherever
        // an earlier test left it.
        host.Do(() => { Game1.systemData.DataSelect = 0; });
        host.Press(Keys.Down);
        host.Press(Keys.Space);
        // An open message shows that the save went through, and the last Space closes it.
        Assert.True(host.Do(() => Game1.mes.MesFlg));
        host.Press(Keys.Space);
    }

    // What the program does at its next start: a new game's state and the slot list read back, then the title's
    // load with its cursor on slot 1.
    private void Restart()
    {
        host.NewGame();
        host.Do(() =>
        {
            // A fresh SystemData means the slot list comes only from what SystemLoad reads from
            // disk, not from the copy in memory that the save updated.
            Game1.systemData = new SystemData();
            StorageControl.SystemLoad();
            Game1.systemData.DataSelect = 0;
            Game1.gameData.scene = Game1.Scene.Load;
        });
    }

    [Fact]
    public void ASavedGameLoadsBackWhereItWasAndWalksOn()
    {
        PlayAndSaveToSlot2();
        Restart();
        host.Press(Keys.Down);
        host.Press(Keys.Space);
        host.Do(() =>
        {
            // The game was saved with the menu open, so it resumes in MenuWindow, not in Dungeon.
            Assert.Equal(Game1.Scene.MenuWindow, Game1.gameData.scene);
            Assert.Equal(123, Game1.gameData.TotalGold);
            Assert.True(Game1.gameData.flag_No[10]);
            Assert.Equal(3, Game1.gameData.DayCount);
            Assert.Equal("map1-1", Game1.gameData.dungeonTxt);
            Assert.Equal(new Vector3(2.5f, 0.5f, 8.5f), Game1.gameData.position);
            Assert.Equal(new[] { "ラルク", "アイリス" }, Game1.gameData.pcArray.Cast<Pc>().Select(p => p.name));
            Assert.Equal(25, ((Pc)Game1.gameData.pcArray[0]).Exp);
            Assert.Equal(144, ((Pc)Game1.gameData.pcArray[0]).Atk);
            Assert.Equal(new[] { "ブロードソード" }, Game1.gameData.arrayItem.Cast<Item>().Select(i => i.wName));
        });

        // walking on takes the treasure: its event switches the cell off in the maps the save brought back
        host.Press(Keys.Escape);
        // Escape closes the restored menu and returns to the dungeon.
        Assert.Equal(Game1.Scene.Dungeon, host.Do(() => Game1.gameData.scene));
        host.Press(Keys.Up);
        // The frames let the step finish, and PushUntil then presses through the treasure event
        // until Dungeon is the scene again.
        host.Frames(25);
        Assert.True(host.PushUntil(() => Game1.gameData.scene == Game1.Scene.Dungeon));
        host.Do(() =>
        {
            Assert.Equal(new Vector3(1.5f, 0.5f, 8.5f), Game1.gameData.position);
            // The entered cell is row 8, column 1 of a 20-wide map, so 8*20+1 = 161; both the live
            // map and the first saved map array must now hold 1 there.
            Assert.Equal(1, Game1.gameData.map[8 * 20 + 1]);
            Assert.Equal(1, ((int[])Game1.gameData.dungeon.mapArrayList[0])[8 * 20 + 1]);
            Assert.Contains("ポーション", Game1.gameData.arrayItem.Cast<Item>().Select(i => i.wName));
        });
    }

    [Fact]
    public void ACorruptOptionSlotListOrSaveFileIsClosedSoItCanBeSavedOver()
    {
        host.NewGame();
        host.SetParty(1, 3);
        string folder = Path.Combine(host.SaveRoot, "GARVORO", "GARVOROData");
        // Each file is cut to a lone "<", which no XML reader can parse.
        foreach (string file in new[] { "systemdataOption.xml", "systemdata.xml", "savedata1.xml" }) File.WriteAllText(Path.Combine(folder, file), "<");
        host.Do(() =>
        {
            StorageControl.SystemLoadOption();
            // A failed option read leaves the default of 10, the same default StartTests checks
            // with no file present.
            Assert.Equal(10, Game1.systemDataOption.optBGM);
            // Each save right after a failed load writes the same file back; this only works if
            // the failed read did not leave the file open.
            StorageControl.SystemSaveOption();
            StorageControl.SystemLoad();
            StorageControl.SystemSave();
            // Slot 1 is marked used and the Load screen is opened on it, so the next push tries to
            // read the corrupt savedata1.xml.
            Game1.systemData.DataSelect = 0;
            Game1.systemData.DataNo[0] = true;
            Game1.gameData.scene = Game1.Scene.Load;
        });
        host.Hold(Keys.Space);
        // The failed load is expected to throw out of the frames it runs in; Hold() with no keys
        // then releases Space.
        Assert.ThrowsAny<Exception>(() => host.Frames(2));
        host.Hold();
        host.Do(() =>
        {
            // Writing over the corrupt slot file checks that the load closed it, and the in-memory
            // used flag is cleared afterwards.
            StorageControl.DataSave();
            Game1.systemData.DataNo[0] = false;
        });
    }

    [Fact]
    public void TheSlotListRecordsLevelPartnerAndGoldAndAnEmptySlotIsRefused()
    {
        PlayAndSaveToSlot2();
        Restart();
        host.Do(() =>
        {
            // Slot 1 is still empty and slot 2 is used; index 1 holds slot 2's level, partner
            // number and gold.
            Assert.Equal(new[] { false, true }, Game1.systemData.DataNo.Take(2));
            Assert.Equal(1, Game1.systemData.Lv[1]);
            Assert.Equal(2, Game1.systemData.CharaNo[1]);
            Assert.Equal(123, Game1.systemData.TotalGold[1]);
        });
        // Space on empty slot 1 is refused: the scene stays Load and gold keeps a new game's 50
        // instead of the saved 123.
        host.Press(Keys.Space);
        host.Do(() =>
        {
            Assert.Equal(Game1.Scene.Load, Game1.gameData.scene);
            Assert.Equal(50, Game1.gameData.TotalGold);
        });
    }
}
