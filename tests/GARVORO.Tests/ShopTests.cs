/*
 * Checks buying, selling, gold limits, the 99-per-item cap and the buy lists of the shops. Each
 * test enters a shop scene directly with a chosen party and drives it by key presses. The shown
 * message and the buy list are private, so Message and BuyList read Mes's mess field and Shop's
 * arrayItemKindShop by reflection; renaming either field breaks these helpers only at run time.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using GARVORO;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("game")]
public class ShopTests
{
    private readonly GameHost host;

    public ShopTests(GameHost host)
    {
        this.host = host;
    }

    private void EnterShop(Game1.Scene shop, params int[] party)
    {
        host.NewGame();
        host.SetParty(party);
        host.Do(() => { Game1.gameData.scene = shop; });
        // One frame lets the shop scene set itself up before any key arrives.
        host.Frames(1);
    }

    // Buys the n-th row of the buy list (1 = first item) and closes the message.
    private void BuyRow(int n)
    {
        host.Press(Keys.Space);
        // The cursor starts above the first row, so n Downs reach row n.
        for (int i = 0; i < n; i++) host.Press(Keys.Down);
        host.Press(Keys.Space);
        host.Frames(2);
    }

    private string Message()
    {
        return host.Do(() => (string)typeof(Mes).GetField("mess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game1.mes));
    }

    private string[] BuyList()
    {
        return host.Do(() => ((ArrayList)typeof(Shop).GetField("arrayItemKindShop", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(host.Game.objShop)).Cast<Item>().Select(i => i.wName).ToArray());
    }


    [Fact]
    public void BuyingAWeaponPaysItsPriceAndSellingItGivesItsSellPrice()
    {
        EnterShop(Game1.Scene.weapon, 1, 3);
        BuyRow(1);
        Assert.Equal("購入しました。", Message());
        host.Do(() =>
        {
            // New-game gold is 50; the first weapon costs 20, leaving 30, and selling it adds 10,
            // for 40.
            Assert.Equal(50 - 20, Game1.gameData.TotalGold);
            Assert.Equal(1, GameHost.Owned(1, 1));
        });
        host.Press(Keys.Space);
        host.Press(Keys.Escape);

        // Right switches to selling, and Space, Down, Space sells the first held row.
        host.Press(Keys.Right);
        host.Press(Keys.Space);
        host.Press(Keys.Down);
        host.Press(Keys.Space);
        host.Frames(2);
        Assert.Equal("売却しました。", Message());
        host.Do(() =>
        {
            Assert.Equal(30 + 10, Game1.gameData.TotalGold);
            Assert.Equal(0, GameHost.Owned(1, 1));
        });
    }

    [Fact]
    public void TooLittleGoldBuysNothing()
    {
        EnterShop(Game1.Scene.weapon, 1, 3);
        // Row 5 costs more than the 50 gold held, so neither the gold nor the items change.
        BuyRow(5);
        Assert.Equal("お金が足りません。", Message());
        host.Do(() =>
        {
            Assert.Equal(50, Game1.gameData.TotalGold);
            Assert.Empty(Game1.gameData.arrayItem);
        });
    }

    [Fact]
    public void NinetyNineOfAKindIsTheMost()
    {
        EnterShop(Game1.Scene.item, 1, 3);
        BuyRow(1);
        host.Press(Keys.Space);
        host.Do(() =>
        {
            // The first item costs 8 here (50 - 8 = 42).
            Assert.Equal(42, Game1.gameData.TotalGold);
            Game1.gameData.arrayItem.Cast<Item>().Single().Amount = 99;
        });
        // The cursor still rests on the same row, so this Space buys that item again and is
        // refused at 99, with no gold taken.
        host.Press(Keys.Space);
        host.Frames(2);
        Assert.Equal("数量は最大９９個までです。", Message());
        host.Do(() =>
        {
            Assert.Equal(42, Game1.gameData.TotalGold);
            Assert.Equal(99, GameHost.Owned(2, 1));
            Assert.Equal(1, new Item().Add(2, 2));
        });
    }

    [Fact]
    public void EachShopListsItsKindThatSomeoneInThePartyCanEquip()
    {
        EnterShop(Game1.Scene.weapon, 1);
        host.Press(Keys.Space);
        // The list follows the party: party 1 alone sees four weapons, party 3 alone sees two.
        Assert.Equal(new[] { "ダガー", "ブロードソード", "チェーンウィップ", "グレートソード" }, BuyList());

        EnterShop(Game1.Scene.weapon, 3);
        host.Press(Keys.Space);
        Assert.Equal(new[] { "ダガー", "ウッドロッド" }, BuyList());

        EnterShop(Game1.Scene.armor, 3);
        host.Press(Keys.Space);
        Assert.Equal(new[] { "レザーキャップ", "ローブ" }, BuyList());

        EnterShop(Game1.Scene.item, 3);
        host.Press(Keys.Space);
        Assert.Equal(new[] { "やくそう", "ポーション", "いやしの香", "帰還の羽" }, BuyList());

        // a party with no job (job 0) can equip no armor
        EnterShop(Game1.Scene.armor, 1, 3);
        // Jobs are changed after entry but before Space opens the list, so the list is built when
        // it is opened.
        host.Do(() => { foreach (Pc pc in Game1.gameData.pcArray) pc.job = 0; });
        host.Press(Keys.Space);
        Assert.Empty(BuyList());
    }
}
