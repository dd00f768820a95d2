/*
 * Dungeon tests: each one starts a new game, enters dungeon 1 through the world map and places the
 * party on a chosen cell and facing. It then steps one cell with the Up key and checks the
 * position, the map arrays or the event script that the step starts. Map arrays are 20 cells wide
 * and indexed z*20+x. An event cell's script file is "map1-1" plus its x and z as two digits each.
 */
using System.Linq;
using GARVORO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("game")]
public class DungeonTests
{
    private readonly GameHost host;

    public DungeonTests(GameHost host)
    {
        this.host = host;
    }

    private void EnterDungeon1()
    {
        host.NewGame();
        host.SetParty(1, 3);
        host.EnterDungeon(1);
    }

    private void Stand(int x, int z, float angle)
    {
        host.Do(() =>
        {
            // Positions are cell centres: cell (x, z) is at x+0.5, z+0.5.
            Game1.gameData.position = new Vector3(x + 0.5f, 0.5f, z + 0.5f);
            Game1.gameData.angle = angle;
        });
    }

    private void Step()
    {
        host.Press(Keys.Up);
        // 25 frames let the step's movement finish before the position is read.
        host.Frames(25);
    }

    private static Vector3 Position()
    {
        return Game1.gameData.position;
    }

    [Fact]
    public void EnteringPutsThePartyOnTheStartCellAndWallsStopAStep()
    {
        EnterDungeon1();
        host.Do(() =>
        {
            Assert.Equal("map1-1", Game1.gameData.dungeonTxt);
            Assert.Equal(new Vector3(2.5f, 0.5f, 1.5f), Position());
            Assert.Equal(270f, Game1.gameData.angle);
        });
        Step();
        // Facing 270 moves one cell toward +x, from (2,1) to (3,1).
        Assert.Equal(new Vector3(3.5f, 0.5f, 1.5f), host.Do(Position));
        Stand(3, 1, 0);
        // From (3,1) facing 0 the step is blocked, so the position stays the same.
        Step();
        Assert.Equal(new Vector3(3.5f, 0.5f, 1.5f), host.Do(Position));
        Assert.Equal(1, host.Do(() => Game1.gameData.mapProp[1 * 20 + 3]));
    }

    [Fact]
    public void ATreasureEventGivesItsItemOnceAndTurnsIntoFloor()
    {
        EnterDungeon1();
        Stand(2, 8, 90);
        Step();
        // Facing 90 steps toward -x, onto cell (1,8), so the file is "map1-1" + "01" + "08".
        Assert.Equal("map1-10108", host.Do(() => Game1.gameData.stScriptFile));
        Assert.True(host.PushUntil(() => Game1.gameData.scene == Game1.Scene.Dungeon));
        host.Do(() =>
        {
            // The chest cell (1,8) now reads 1, so a second step onto it starts no event.
            Assert.Equal(1, Game1.gameData.map[8 * 20 + 1]);
            Assert.Equal(1, Game1.gameData.arrayItem.Cast<Item>().Single(i => i.Type3 == 2 && i.wNo == 2).Amount);
        });
        Stand(2, 8, 90);
        Step();
        // Five frames are enough for an event to start, yet the scene stays Dungeon.
        host.Frames(5);
        Assert.Equal(Game1.Scene.Dungeon, host.Do(() => Game1.gameData.scene));
    }

    [Fact]
    public void TheBossCellStartsItsEventAndDungeonLvupOpensTheNextDungeon()
    {
        EnterDungeon1();
        Stand(15, 17, 270);
        Step();
        // From (15,17) facing 270 the step reaches (16,17), giving "map1-11617".
        Assert.Equal("map1-11617", host.Do(() => Game1.gameData.stScriptFile));
        Assert.True(host.PushUntil(() => Game1.gameData.battleFlg));
        Assert.Equal(new[] { 10 }, host.Do(() => Game1.battle.MonType.Take(Game1.battle.MonCount).ToArray()));

        // the battle's victory hands the scene back to the script (Battle state 110)
        host.Do(() =>
        {
            Game1.gameData.battleFlg = false;
            Game1.gameData.scene = Game1.Scene.Script;
        });
        Assert.True(host.PushUntil(() => Game1.gameData.stArrayData2 == "*DUN_CLEAR1"));
        Assert.Equal(2, host.Do(() => Game1.gameData.DungeonLv));
        Assert.True(host.PushUntil(() => Game1.gameData.scene == Game1.Scene.fldMap));
        // The stored map of dungeon 1 now has 1 at the boss cell (16,17).
        Assert.Equal(1, host.Do(() => Game1.gameData.dungeon.mapArrayList[0] is int[] map ? map[17 * 20 + 16] : -1));
    }

    [Fact]
    public void TheDownCellsMenuAndTheExitLeaveForTheWorldMapWithThePartyHealed()
    {
        EnterDungeon1();
        host.Do(() => { ((Pc)Game1.gameData.pcArray[0]).hp = 1; });
        // Stepping toward -x from (2,3) lands on cell (1,3), which opens a menu.
        Stand(2, 3, 90);
        Step();
        host.Do(() =>
        {
            Assert.True(Game1.mes.MesFlg);
            Assert.Equal(1, Game1.mes.No);
        });
        // Down then Space picks the menu's second choice.
        host.Press(Keys.Down);
        host.Press(Keys.Space);
        Assert.True(host.PushUntil(() => Game1.gameData.scene == Game1.Scene.fldMap));
        // The leader, set to 1 HP before the step, is back at 300 HP.
        Assert.Equal(300, host.Do(() => ((Pc)Game1.gameData.pcArray[0]).hp));

        EnterDungeon1();
        host.Do(() => { ((Pc)Game1.gameData.pcArray[1]).mp = 0; });
        // From (2,1) toward -x the party reaches (1,1), the exit cell; the partner's MP then
        // returns to 160.
        Stand(2, 1, 90);
        Step();
        Assert.True(host.PushUntil(() => Game1.gameData.scene == Game1.Scene.fldMap));
        Assert.Equal(160, host.Do(() => ((Pc)Game1.gameData.pcArray[1]).mp));
    }

    [Fact]
    public void TheFifthClearPlaysTheEndingClip()
    {
        host.NewGame();
        host.Do(() =>
        {
            Game1.gameData.scene = Game1.Scene.Script;
            Game1.gameData.stScriptFile = "common1";
            Game1.gameData.stArrayData2 = "*DUN_CLEAR5";
            Game1.gameData.script.Goto("tAdv");
        });
        Assert.True(host.PushUntil(() => Game1.gameData.scene == Game1.Scene.Ending3));
    }
}
