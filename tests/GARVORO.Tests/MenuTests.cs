/*
 * Menu tests: each opens the field menu from dungeon 1 with Escape, giving the party the listed
 * items first. They then move through entries with arrow keys and Space and check HP, MP,
 * equipment stats, stock counts and saved options. Reflection reads the windows' private fields,
 * such as the item cursor keys, the equipment list and the stat preview.
 */
using System.Collections;
using System.Linq;
using GARVORO;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("game")]
public class MenuTests
{
    private readonly GameHost host;

    public MenuTests(GameHost host)
    {
        this.host = host;
    }

    private static Pc Member(int i)
    {
        return (Pc)Game1.gameData.pcArray[i];
    }


    // Larc and Iris in dungeon 1 with the given items (type, no), the menu opened with cancel.
    private void MenuInDungeon(params (int type, int no)[] items)
    {
        host.NewGame();
        host.SetParty(1, 3);
        host.EnterDungeon(1);
        // Each pair is an item type and number; the same pair twice gives two of that item.
        host.Do(() => { foreach (var (type, no) in items) new Item().Add(type, no); });
        host.Press(Keys.Escape);
        Assert.Equal(Game1.Scene.MenuWindow, host.Do(() => Game1.gameData.scene));
    }

    // Moves the menu cursor to the entry (0 items .. 7 exit) and chooses it.
    private void Entry(int entry)
    {
        // The cursor starts on entry 0, so entry n takes n Down presses.
        for (int i = 0; i < entry; i++) host.Press(Keys.Down);
        host.Press(Keys.Space);
    }

    [Fact]
    public void AHealToolHealsTheChosenMemberAndIsUsedUpAndAnAllPartyToolHealsBoth()
    {
        // Two of tool (2,1) and one of tool (2,3).
        MenuInDungeon((2, 1), (2, 1), (2, 3));
        host.Do(() => { Member(0).hp = 100; Member(1).hp = 100; });
        // Opens the item list; the next two Spaces pick the first tool and its target, the leader.
        Entry(0);
        host.Press(Keys.Space);
        host.Press(Keys.Space);
        host.Do(() =>
        {
            Assert.Equal(200, Member(0).hp);
            Assert.Equal(100, Member(1).hp);
            // One of the two (2,1) tools is left.
            Assert.Equal(1, GameHost.Owned(2, 1));
        });
        host.Frames(2);
        // Right moves to tool (2,3), which heals both members: 200 to 300 and 100 to 240.
        host.Press(Keys.Right);
        host.Press(Keys.Space);
        host.Press(Keys.Space);
        host.Do(() =>
        {
            Assert.Equal(300, Member(0).hp);
            Assert.Equal(240, Member(1).hp);
            Assert.Equal(0, GameHost.Owned(2, 3));
        });

        // with the leader at full HP, the all-party tool still heals the hurt partner and is used up
        host.Do(() => { Member(1).hp = 100; new Item().Add(2, 3); });
        host.Frames(2);
        host.Press(Keys.Right);
        host.Press(Keys.Space);
        host.Press(Keys.Space);
        host.Do(() =>
        {
            Assert.Equal(300, Member(0).hp);
            Assert.Equal(240, Member(1).hp);
            Assert.Equal(0, GameHost.Owned(2, 3));
        });
        host.Press(Keys.Escape);
        host.Press(Keys.Escape);
        Assert.Equal(Game1.Scene.Dungeon, host.Do(() => Game1.gameData.scene));
    }

    [Fact]
    public void UsingTheLastWarpToolInTheListLeavesTheCursorOnTheItemItSelects()
    {
        // The warp tool (2,4) is last in the list and is reached with Right.
        MenuInDungeon((2, 1), (2, 4));
        Entry(0);
        host.Press(Keys.Right);
        host.Press(Keys.Space);
        host.Press(Keys.Space);
        host.Do(() =>
        {
            Assert.Equal(Game1.Scene.Script, Game1.gameData.scene);
            var keyNo = (int[])GameHost.Field(Game1.itemWindow, "KeyNo");
            // After the warp is used, these five cursor keys are back at 0.
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { keyNo[1], keyNo[2], keyNo[3], keyNo[5], keyNo[6] });
        });
    }

    [Fact]
    public void AHealSpellSpendsItsMpAndHealsTheTarget()
    {
        MenuInDungeon();
        host.Do(() => { Member(0).hp = 50; });
        // Entry 1 is magic; the second spell is the heal, cast here on the leader by the partner.
        Entry(1);
        host.Press(Keys.Down);
        host.Press(Keys.Space);
        host.Frames(2);
        host.Press(Keys.Space);
        host.Press(Keys.Space);
        host.Do(() =>
        {
            // The leader goes from 50 to 170 HP, and the partner's 160 MP drops by the spell's 30.
            Assert.Equal(170, Member(0).hp);
            Assert.Equal(160 - 30, Member(1).mp);
        });
    }

    // Equips the first item the slot (0 weapon, 1 shield, 2 head, 3 body) lists for the leader.
    private void Equip(int slot)
    {
        host.Press(Keys.Space);
        // Three Up presses put the cursor on the weapon slot from any starting row, and slot Downs
        // then choose the slot.
        for (int i = 0; i < 3; i++) host.Press(Keys.Up);
        for (int i = 0; i < slot; i++) host.Press(Keys.Down);
        host.Press(Keys.Space);
        host.Frames(2);
        host.Press(Keys.Space);
        host.Press(Keys.Escape);
    }

    [Fact]
    public void EquippingChangesTheStatsAndATwoHandedWeaponAndAShieldTakeEachOtherOff()
    {
        // Sword (1,2), two-handed great sword (1,5) and shield (3,3).
        MenuInDungeon((1, 2), (1, 5), (3, 3));
        Entry(2);
        Equip(0);
        host.Do(() =>
        {
            Assert.Equal("ブロードソード", Member(0).BukiName);
            // 80 + 45 + 8*8 = 189: the sword raises Atk by 45 over the unarmed value.
            Assert.Equal(80 + 45 + 8 * 8, Member(0).Atk);
        });
        Equip(1);
        Assert.Equal(20, host.Do(() => Member(0).def));

        // the great sword (両手, すばやさ -1.0) takes the shield off; the shield takes the sword off again
        Equip(0);
        host.Do(() =>
        {
            Assert.Equal("グレートソード", Member(0).BukiName);
            Assert.Equal(0, Member(0).def);
            // The great sword lowers Agi from 45 to 35.
            Assert.Equal(45 - 10, Member(0).Agi);
            Assert.Equal(1, GameHost.Owned(3, 3));
            Assert.Equal(1, GameHost.Owned(1, 2));
        });
        Equip(1);
        host.Do(() =>
        {
            Assert.Equal("", Member(0).BukiName);
            Assert.Equal(20, Member(0).def);
            Assert.Equal(45, Member(0).Agi);
            // With no weapon, Atk falls to 80 + 8*8 = 144.
            Assert.Equal(80 + 8 * 8, Member(0).Atk);
            Assert.Equal(1, GameHost.Owned(1, 5));
        });
    }

    [Fact]
    public void ThePreviewShowsAWeaponsBonusOverALowStatAndAMemberWithNoJobIsOfferedNoArmor()
    {
        MenuInDungeon((1, 1), (3, 1));
        // With Dex lowered to 5, the preview for weapon (1,1) shows a bonus of 10 in
        // PcBukiPlus2[0].
        host.Do(() => { Member(0).Dex = 5; });
        Entry(2);
        host.Press(Keys.Space);
        host.Press(Keys.Space);
        Assert.Equal(10, host.Do(() => ((int[])GameHost.Field(Game1.menuWindow, "PcBukiPlus2"))[0]));

        host.Press(Keys.Escape);
        // With job set to 0, the armor list for the leader comes back empty.
        host.Do(() => { Member(0).job = 0; });
        host.Press(Keys.Down);
        host.Press(Keys.Down);
        host.Press(Keys.Space);
        Assert.Empty(host.Do(() => (ArrayList)GameHost.Field(Game1.menuWindow, "arrayItemEq")));
    }

    [Fact]
    public void CancelOnAMembersStatusGoesBackToChoosingTheMember()
    {
        MenuInDungeon();
        Entry(3);
        host.Press(Keys.Space);
        // prim 80 is the member's status page and 70 is choosing a member, so Escape steps back
        // only one level.
        Assert.Equal(80, host.Do(() => Game1.menuWindow.prim));
        host.Press(Keys.Escape);
        Assert.Equal(70, host.Do(() => Game1.menuWindow.prim));
    }

    [Fact]
    public void OptionBarsStepTheVolumeBetweenZeroAndTwentyAndAreSavedOnReturn()
    {
        MenuInDungeon();
        Entry(6);
        Assert.Equal(Game1.Scene.Option, host.Do(() => Game1.gameData.scene));
        // Three Up presses reach the top row and one Down selects the BGM bar.
        for (int i = 0; i < 3; i++) host.Press(Keys.Up);
        host.Press(Keys.Down);
        host.Do(() => { Game1.systemDataOption.optBGM = 18; Game1.systemDataOption.volumeBgm = 1.8f; });
        // Four Right presses from 18 stop at 20 (volume 2.0), so the bar cannot go past 20.
        for (int i = 0; i < 4; i++) host.Press(Keys.Right);
        host.Do(() =>
        {
            Assert.Equal(20, Game1.systemDataOption.optBGM);
            Assert.Equal(2.0f, Game1.systemDataOption.volumeBgm, 3);
        });
        // Twenty-two Left presses from 20 stop at 0.
        for (int i = 0; i < 22; i++) host.Press(Keys.Left);
        host.Do(() =>
        {
            Assert.Equal(0, Game1.systemDataOption.optBGM);
            Assert.Equal(0f, Game1.systemDataOption.volumeBgm, 3);
        });
        host.Press(Keys.Down);
        // The SE bar is moved too, so the reload can check that both values were saved.
        host.Press(Keys.Right);
        host.Press(Keys.Escape);
        host.Do(() =>
        {
            Assert.Equal(Game1.Scene.MenuWindow, Game1.gameData.scene);
            int se = Game1.systemDataOption.optSE;
            // A fresh SystemDataOption reloaded from storage must show the values saved when the
            // option screen closed.
            Game1.systemDataOption = new SystemDataOption();
            StorageControl.SystemLoadOption();
            Assert.Equal(0, Game1.systemDataOption.optBGM);
            Assert.Equal(se, Game1.systemDataOption.optSE);
        });
    }

    [Fact]
    public void ExitAsksFirstANoGoesBackToTheWalkAndAYesShowsThePartnersFarewell()
    {
        MenuInDungeon();
        Entry(7);
        // Exit first shows a yes/no message; Space on the first choice (no) returns to the menu.
        Assert.True(host.Do(() => Game1.mes.MesFlg));
        host.Press(Keys.Space);
        Assert.Equal(Game1.Scene.MenuWindow, host.Do(() => Game1.gameData.scene));
        host.Press(Keys.Escape);
        host.Frames(10);
        host.Do(() =>
        {
            Assert.Equal(Game1.Scene.Dungeon, Game1.gameData.scene);
            Assert.False(Game1.gameData.scriptFlg);
        });
        host.Press(Keys.Escape);
        Entry(7);
        // Down then Space answers yes, which leads to Exit2 and the partner's farewell voice
        // ("ir24").
        host.Press(Keys.Down);
        host.Press(Keys.Space);
        host.Frames(2);
        host.Do(() =>
        {
            Assert.Equal(Game1.Scene.Exit2, Game1.gameData.scene);
            Assert.Equal("ir24", Game1.voice.Name);
        });
        // The scene is set to Title2 after the checks.
        host.Do(() => { Game1.gameData.scene = Game1.Scene.Title2; });
    }
}
