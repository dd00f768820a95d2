/*
 * Drives the script interpreter through the shipped start script, which branches on a choice, and
 * through small scripts that RunScript writes into content2/tAdv and starts at a label. After each
 * script reaches the field map, the tests check the party, flags, items and day count. Other tests
 * cover the level set by LvMax, the message shown for an unknown command, and the field map's
 * dungeon cursor and town shops.
 */
using System.IO;
using System.Linq;
using GARVORO;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("game")]
public class ScriptTests
{
    private readonly GameHost host;

    public ScriptTests(GameHost host)
    {
        this.host = host;
    }

    // Starts the shipped start script as the title menu's "start" does, answers the choice, and plays to the field map.
    private void PlayStart(int choice)
    {
        host.NewGame();
        host.Do(() => { Game1.gameData.scene = Game1.Scene.Script; });
        // The script pauses at #SELECTA1, and the 40 frames let the choice appear before the
        // cursor moves.
        Assert.True(host.PushUntil(() => Script.ScriptBk == "#SELECTA1"));
        host.Frames(40);
        // Choice n needs n-1 Down presses: none for choice 1, one for choice 2.
        for (int i = 1; i < choice; i++) host.Press(Keys.Down);
        Assert.True(host.PushUntil(() => Game1.gameData.scene == Game1.Scene.fldMap));
    }


    [Fact]
    public void FirstChoiceTakesIrisSetsTheFlagAndItsIfGivesASecondHerb()
    {
        PlayStart(1);
        host.Do(() =>
        {
            Assert.Equal(new[] { "ラルク", "アイリス" }, Game1.gameData.pcArray.Cast<Pc>().Select(p => p.name));
            Assert.True(Game1.gameData.flag_No[10]);
            // The first choice holds two of item (2, 1) while the second choice holds one, which
            // shows that the flag-guarded #IF block ran only here.
            Assert.Equal(2, GameHost.Owned(2, 1));
            Assert.Equal(1, Game1.gameData.DayCount);
            Assert.Equal(1, Game1.gameData.DungeonLv);
        });
    }

    [Fact]
    public void SecondChoiceTakesLeinAndTheIfSkipsToItsEndif()
    {
        PlayStart(2);
        host.Do(() =>
        {
            Assert.Equal(new[] { "ラルク", "レイン" }, Game1.gameData.pcArray.Cast<Pc>().Select(p => p.name));
            Assert.False(Game1.gameData.flag_No[10]);
            Assert.Equal(1, GameHost.Owned(2, 1));
            Assert.Equal(1, Game1.gameData.DayCount);
        });
    }

    [Fact]
    public void LvMaxStartsThePartyAtLevel30()
    {
        host.NewGame();
        host.Do(() =>
        {
            Game1.gameData.LvMax = true;
            var pc = new Pc();
            pc.Set(1);
            Assert.Equal(30, pc.lv);
            // Worked: level 30 is 29 levels above 1, so MHp = 300 + 29*30 = 1170 and Exp =
            // 10*29*30 = 8700.
            Assert.Equal(300 + 29 * 30, pc.MHp);
            Assert.Equal(10 * 29 * 30, pc.Exp);
        });
    }

    // Runs a script of the test's own from its label, as Game1 runs common1's labels.
    private void RunScript(string label, string text)
    {
        // The script file sits next to the test binaries, is overwritten on each call and uses
        // \r\n line breaks, as the script texts below show.
        File.WriteAllText(Path.Combine(System.AppContext.BaseDirectory, "content2", "tAdv", "scripttest"), text);
        host.Do(() =>
        {
            Game1.gameData.scene = Game1.Scene.Script;
            // The file and the label must be set before Goto, which starts the script from them.
            Game1.gameData.stScriptFile = "scripttest";
            Game1.gameData.stArrayData2 = label;
            Game1.gameData.script.Goto("tAdv");
        });
    }

    [Fact]
    public void GotoJumpsToALabelInAnotherFile()
    {
        host.NewGame();
        RunScript("*TEST", "*TEST\r\n#GOTO common1 *DUN_CLEAR1\r\n");
        // Reaching fldMap shows the #GOTO ran common1's label, since the test script itself has
        // nothing after the jump.
        Assert.True(host.PushUntil(() => Game1.gameData.scene == Game1.Scene.fldMap));
        Assert.Equal(1, host.Do(() => Game1.gameData.DayCount));
    }

    [Fact]
    public void AWeekDownIfPastItsWeekSkipsToEndIfWeek()
    {
        host.NewGame();
        host.Do(() => { Game1.gameData.DayCount = 2; });
        // With DayCount 2, past week 1, the block up to #END_IF_WEEK is skipped, so flag 20 stays
        // off while flag 21 after it is set.
        RunScript("*TEST", "*TEST\r\n#IF_WEEK_DOWN 1\r\n#FLAG_SET 20 ON\r\n#END_IF_WEEK\r\n#FLAG_SET 21 ON\r\n#FLDMAP\r\n");
        Assert.True(host.PushUntil(() => Game1.gameData.scene == Game1.Scene.fldMap));
        host.Do(() =>
        {
            Assert.False(Game1.gameData.flag_No[20]);
            Assert.True(Game1.gameData.flag_No[21]);
        });
    }

    [Fact]
    public void AnUnknownCommandShowsTheScriptError()
    {
        host.NewGame();
        RunScript("*TEST", "*TEST\r\n#NO_SUCH_COMMAND 1\r\n");
        host.Do(() =>
        {
            Assert.True(Game1.mes.MesFlg);
            Assert.Equal(3, Game1.mes.No);
            // A new Mes drops the open error message so that it cannot catch the next test's key
            // presses.
            Game1.mes = new Mes();
        });
    }

    [Fact]
    public void TheFieldMapOffersOnlyOpenedDungeonsAndTheTownLeadsToEachShop()
    {
        host.NewGame();
        host.Do(() =>
        {
            Game1.gameData.DungeonLv = 1;
            Game1.gameData.scene = Game1.Scene.fldMap;
        });
        // With DungeonLv 1 the cursor runs 0 to 1 and wraps back to 0; at level 3, Up from 0 wraps
        // to 3.
        host.Press(Keys.Down);
        Assert.Equal(1, host.Do(() => Game1.oIns.InsNo[0]));
        host.Press(Keys.Down);
        Assert.Equal(0, host.Do(() => Game1.oIns.InsNo[0]));
        host.Do(() => { Game1.gameData.DungeonLv = 3; });
        host.Press(Keys.Up);
        Assert.Equal(3, host.Do(() => Game1.oIns.InsNo[0]));
        host.Press(Keys.Down);
        Assert.Equal(0, host.Do(() => Game1.oIns.InsNo[0]));
        // Entry 0 is the town, which leads to fldMap2.
        host.Press(Keys.Space);
        Assert.Equal(Game1.Scene.fldMap2, host.Do(() => Game1.gameData.scene));

        // From the town menu, each Down and Space opens the next shop in this order, and Escape
        // returns with the cursor still on that shop.
        foreach (var shop in new[] { Game1.Scene.weapon, Game1.Scene.item, Game1.Scene.armor })
        {
            host.Press(Keys.Down);
            host.Press(Keys.Space);
            Assert.Equal(shop, host.Do(() => Game1.gameData.scene));
            host.Press(Keys.Escape);
            Assert.Equal(Game1.Scene.fldMap2, host.Do(() => Game1.gameData.scene));
        }
        host.Press(Keys.Down);
        // The entry after the armor shop leaves the town for the field map.
        host.Press(Keys.Space);
        Assert.Equal(Game1.Scene.fldMap, host.Do(() => Game1.gameData.scene));
    }
}
