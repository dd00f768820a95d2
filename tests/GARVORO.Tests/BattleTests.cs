/*
 * Battle tests that drive the real game through GameHost. Each test starts a battle by pressing
 * keys and stepping frames on the game thread. It then reads Battle's private monster list and
 * message queues by reflection and checks HP, gold, experience and the scene that follows.
 * Battle's state number (battleNo) tells where the fight stands: the helpers wait for 37, the
 * command wait, before each choice.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using GARVORO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

/// <summary>
/// Every class in the "game" collection shares one GameHost, so each test first builds a fresh game
/// state with NewGame.
/// </summary>
[Collection("game")]
public class BattleTests
{
    private readonly GameHost host;

    public BattleTests(GameHost host)
    {
        this.host = host;
    }

    // The monsters on the field (Battle's private list), with their hit points.
    private static int[] MonsterHp()
    {
        // Returns an empty array once no monster is left, which the attack loop in the last test
        // uses as its stop test.
        return ((ArrayList)GameHost.Field(Game1.battle, "monsterArray")).Cast<object>().Select(m => (int)m.GetType().GetField("hp").GetValue(m)).ToArray();
    }

    private static void SetMonsterHp(int hp)
    {
        // Sets every monster at once, because the tests that use it fight a single monster or want
        // every one to fall to one hit.
        foreach (object m in (ArrayList)GameHost.Field(Game1.battle, "monsterArray")) m.GetType().GetField("hp").SetValue(m, hp);
    }

    private static string[] Messages()
    {
        // The queued lines come first, then the lines already in battleMes.
        return ((Queue)GameHost.Field(Game1.battle, "battleMes2")).Cast<string>().Concat(((ArrayList)GameHost.Field(Game1.battle, "battleMes")).Cast<string>()).ToArray();
    }

    // A new game in dungeon 1 fighting the given monsters, as #EV_BATTLE sets them, up to the first command.
    private void StartBattle(params int[] monsters)
    {
        host.NewGame();
        host.SetParty(1, 3);
        host.EnterDungeon(1);
        host.Do(() =>
        {
            // With battleNo reset to 0 and battleFlg set, the next frames run the battle from its
            // start against exactly these monster types.
            Game1.battle.MonCount = monsters.Length;
            monsters.CopyTo(Game1.battle.MonType, 0);
            Game1.battle.battleNo = 0;
            Game1.gameData.battleFlg = true;
        });
        Assert.True(host.Until(() => Game1.battle.battleNo == 37));
    }

    // Chooses the command (1 attack .. 5 escape) for the member whose turn it is.
    private void Command(int command)
    {
        Assert.True(host.Until(() => Game1.battle.battleNo == 37));
        // The cursor starts on attack, so command 4 (defend) takes three Down presses before
        // Space.
        for (int i = 1; i < command; i++) host.Press(Keys.Down);
        host.Press(Keys.Space);
    }

    // Attacks the first monster and stops the bar with the ATK cell at atk and the HIT cell at hit.
    private void Attack(int atk, int hit)
    {
        Command(1);
        // The second Space picks the target, the first monster; Battle must then be in state 42.
        host.Press(Keys.Space);
        Assert.Equal(42, host.Do(() => Game1.battle.battleNo));
        host.Do(() =>
        {
            var pc = (Pc)Game1.gameData.pcArray[Game1.battle.pcNo];
            // Writing the cell positions and jumping to state 47 acts as if the player stopped the
            // bar on these cells, so the next frame judges the hit.
            pc.imgATKCell_Left = atk;
            pc.imgHITCell_Left = hit;
            Game1.battle.battleNo = 47;
        });
        host.Frames(1);
    }

    [Fact]
    public void TheBarMissesOutsideTheHitWindowAndIsCriticalInsideTheCritWindow()
    {
        StartBattle(1);
        // ATK cell 448 with HIT cell 340 gives a miss that still sets kaishinFlg; the second
        // member then uses HIT 399, which hits and sets CriticalFlg.
        Attack(448, 340);
        host.Do(() =>
        {
            var pc = (Pc)Game1.gameData.pcArray[0];
            Assert.True(pc.MissFlg);
            Assert.True(pc.kaishinFlg);
        });
        Attack(448, 400 - 1);
        host.Do(() =>
        {
            var pc = (Pc)Game1.gameData.pcArray[1];
            Assert.False(pc.MissFlg);
            Assert.True(pc.CriticalFlg);
        });
        // By the next command wait, kaishinFlg has been cleared, and the monster's HP has dropped
        // below 120.
        Assert.True(host.Until(() => Game1.battle.battleNo == 37));
        host.Do(() =>
        {
            Assert.False(((Pc)Game1.gameData.pcArray[0]).kaishinFlg);
            Assert.True(MonsterHp().Single() < 120);
        });
    }

    [Fact]
    public void DefendingHalvesTheMonstersDamage()
    {
        StartBattle(1);
        // Both members defend, so whichever one the monster picks is defending.
        Command(4);
        Command(4);
        // By state 165 the monster's damage is in intLastTekiDam and irnd names the member it hit.
        Assert.True(host.Until(() => Game1.battle.battleNo == 165));
        host.Do(() =>
        {
            // a slime (Atk 50) deals 20..33 tenths to a member in no armor; halved by defending
            Assert.InRange(Game1.battle.intLastTekiDam, 10, 16);
            var pc = (Pc)Game1.gameData.pcArray[Game1.battle.irnd];
            // The member started at full HP, so the loss equals exactly the recorded damage.
            Assert.Equal(pc.MHp - Game1.battle.intLastTekiDam, pc.hp);
        });

        // the next round keeps the party's hit points from the start of the battle
        Assert.True(host.Until(() => Game1.battle.battleNo == 37));
        Assert.Equal(host.Do(() => Game1.gameData.pcArray.Cast<Pc>().Sum(p => p.MHp)), host.Do(() => Game1.BattleHpStart));
    }

    [Fact]
    public void AMonsterFasterThanThePartysAverageAgilityIsRatedTheFaster()
    {
        // a bat (すばやさ 6.0) against Larc and Iris (4.5 and 4.0)
        StartBattle(2);
        // Battle writes its agility comparison to the console, so output is captured here and
        // restored in finally even when an assert throws.
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            Command(4);
            Command(4);
            // The round goes on to state 60 or 130, depending on which side acts first.
            Assert.True(host.Until(() => Game1.battle.battleNo == 60 || Game1.battle.battleNo == 130));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("すばやさ敵", log.ToString());
    }

    [Fact]
    public void AMuchWeakerCasterGetsTheNarrowestMagicHitBar()
    {
        host.Do(() =>
        {
            var pc = new Pc();
            pc.Set(3);
            // Two targets with inte 5 and 2 points above the caster's are compared; the bar for
            // the larger gap must be the narrower one.
            Assert.True(pc.imgHIT_Width(pc.inte + 5, 2) < pc.imgHIT_Width(pc.inte + 2, 2));
        });
    }

    [Fact]
    public void EscapeIsRefusedAgainstABoss()
    {
        // Monster type 10 is the dungeon-1 boss, the same type the boss cell's event sets.
        StartBattle(10);
        Command(5);
        Command(5);
        // Escape is refused by state 810, within 300 frames.
        Assert.True(host.Until(() => Game1.battle.battleNo == 810, 300));
        Assert.Contains("しかしまわりこまれてしまった！！", host.Do(Messages));
        Assert.True(host.Until(() => Game1.battle.battleNo == 37, 600));
        // The battle goes on after the refusal: battleFlg stays set and a new command wait comes.
        Assert.True(host.Do(() => Game1.gameData.battleFlg));
    }

    [Fact]
    public void DefeatReturnsToTownWithAFifthOfTheGoldGone()
    {
        StartBattle(1);
        host.Do(() =>
        {
            Game1.gameData.TotalGold = 100;
            // The monster cannot be killed and each member has 1 HP, so the party loses after a
            // few monster attacks.
            SetMonsterHp(9999);
            foreach (Pc pc in Game1.gameData.pcArray) pc.hp = 1;
        });
        Assert.True(host.PushUntil(() => Game1.gameData.scene == Game1.Scene.fldMap, 300));
        host.Do(() =>
        {
            // A fifth of 100 is 20, leaving 80.
            Assert.Equal(80, Game1.gameData.TotalGold);
            Assert.All(Game1.gameData.pcArray.Cast<Pc>(), pc => Assert.Equal(pc.MHp, pc.hp));
        });
    }

    [Fact]
    public void ABossVictoryGivesExpGoldALevelAndTheNextDungeonAndALaterRandomWinStaysInTheDungeon()
    {
        host.NewGame();
        host.SetParty(1, 3);
        host.EnterDungeon(1);
        host.Do(() =>
        {
            // From cell (15,17) facing 270, one step forward reaches cell (16,17), the boss cell.
            Game1.gameData.position = new Vector3(15.5f, 0.5f, 17.5f);
            Game1.gameData.angle = 270;
        });
        host.Press(Keys.Up);
        Assert.True(host.PushUntil(() => Game1.battle.battleNo == 37));
        // One hit kills the boss at HP 1; HIT cell 398 sits inside the window, so the attack
        // lands.
        host.Do(() => SetMonsterHp(1));
        Attack(448, 398);
        // State 110 is the victory.
        Assert.True(host.PushUntil(() => Game1.battle.battleNo == 110, 100));
        host.Do(() =>
        {
            // The new game's 50 gold plus the boss's 100.
            Assert.Equal(50 + 100, Game1.gameData.TotalGold);
            var larc = (Pc)Game1.gameData.pcArray[0];
            Assert.Equal(60, larc.Exp);
            Assert.Equal(2, larc.lv);
            Assert.Equal(80 + 6, larc.str);
        });
        Assert.True(host.PushUntil(() => Game1.gameData.scene == Game1.Scene.fldMap));
        Assert.Equal(2, host.Do(() => Game1.gameData.DungeonLv));

        // a random encounter (Dungeon's own roll, made certain) after the boss ends back in the dungeon
        host.EnterDungeon(1);
        host.Do(() =>
        {
            Game1.gameData.position = new Vector3(2.5f, 0.5f, 1.5f);
            Game1.gameData.enemyOff = false;
            // The private eEncount field set to 1 makes the first step's encounter roll succeed.
            typeof(Dungeon).GetField("eEncount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Game1.gameData.dungeon, 1);
        });
        host.Press(Keys.Up);
        Assert.True(host.Until(() => Game1.battle.battleNo == 37));
        host.Do(() => SetMonsterHp(1));
        // Battle rolls one to three monsters: each member attacks on every turn until none is left
        for (int attacks = 0; attacks < 6 && host.Until(() => Game1.battle.battleNo == 37 || MonsterHp().Length == 0) && host.Do(() => MonsterHp().Length > 0); attacks++) Attack(448, 398);
        Assert.True(host.PushUntil(() => !Game1.gameData.battleFlg, 100));
        host.Frames(2);
        // After the last frames the scene is back in the dungeon rather than on the world map.
        Assert.Equal(Game1.Scene.Dungeon, host.Do(() => Game1.gameData.scene));
    }
}
