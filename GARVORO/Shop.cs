/*
 * Runs a shop screen where the party buys and sells items of one category, chosen by the Type
 * value passed to update and matched against each item's Type3. update advances a state machine
 * kept in Game1.oIns.sta and fills the two private lists. Cursor positions are shared through
 * Game1.oIns.InsNo, and the buy-list scroll offset is kept in StartNo. draw renders the background
 * for the stored Type, the buy/sell/exit menu in state 0, the buy list through wList in state 2
 * and the sell list through wList2 in state 15, then the gold total. draw relies on the Type and
 * lists stored by update, so update has to have run first.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GARVORO
{
    /// <summary>
    /// Holds the buy and sell lists and the scroll offset between frames, while the state number
    /// and cursors live in Game1.oIns so update and the drawing methods read the same values.
    /// </summary>
    public class Shop
    {
        /// <summary>
        /// Handles one frame of shop input. Type 1 lists weapons that some party member's class may
        /// equip, Type 2 lists every catalogue entry of that category, and Type 3 lists protectors
        /// with a similar class filter; any other value builds an empty buy list. States 3, 10 and
        /// 20 do their work and move on within the same call, while the others wait for input.
        /// </summary>
        public void update(int Type)
        {
            // Stored so that draw, wList and wList2, which take no arguments, use the same
            // category.
            this.Type = Type;
            // Current input is read once, and Game1.keyInput gets it together with the previous
            // frame's states, which are saved at the end of this method.
            KeyboardState keyState = Keyboard.GetState();
            MouseState mouseState = Mouse.GetState();

            // States: 0 is the top menu, 2 browses the buy list, 3 buys the selected entry, 10
            // rebuilds the sell list, 15 browses the sell list and 20 sells the selected entry.
            switch (Game1.oIns.sta)
            {
                // InsNo[3] is the horizontal menu cursor, kept within 0..2 by the guards below;
                // draw places the cursor at x = 25 + 150 * InsNo[3].
                case 0:
                    if (Game1.keyInput("right", keyState, Game1.oldState, mouseState, Game1.mouseOldState) && Game1.oIns.InsNo[3] < 2)
                    {
                        Game1.oIns.InsNo[3]++;
                    }
                    if (Game1.keyInput("left", keyState, Game1.oldState, mouseState, Game1.mouseOldState) && Game1.oIns.InsNo[3] > 0)
                    {
                        Game1.oIns.InsNo[3]--;
                    }
                    // Cancel is checked before push, and the else makes them exclusive, so a frame
                    // reporting both leaves the shop.
                    if (Game1.keyInput("cancel", keyState, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        Game1.SePlay("A1_18278");
                        // Both menu cursors are cleared before switching to the field map scene,
                        // so the menu cursor is 0 when state 0 is next used.
                        Game1.oIns.InsNo[2] = 0;
                        Game1.oIns.InsNo[3] = 0;
                        Game1.gameData.scene = Game1.Scene.fldMap2;
                    }
                    else if (Game1.keyInput("push", keyState, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        // Option 0 builds the buy list and opens it, option 1 opens the sell side
                        // through state 10, and option 2 leaves like cancel but without the sound.
                        switch (Game1.oIns.InsNo[3])
                        {
                            case 0:
                                // The list is rebuilt on every entry, so it follows the party's
                                // jobs at that moment.
                                this.arrayItemKindShop.Clear();

                                foreach (Item item in Game1.arrayItemKind)
                                {
                                    // Only catalogue entries whose Type3 equals the shop's
                                    // category are considered.
                                    if (item.Type3 == Type)
                                    {
                                        // classNo holds one class slot per party member, indexed
                                        // by pcIndex, which counts the members checked so far.
                                        // canEquip turns true at the first member able to use the
                                        // item.
                                        int[] classNo = new int[2];
                                        bool canEquip = false;
                                        int pcIndex = 0;
                                        switch (Type)
                                        {
                                            // Weapon jobs map to class slots as follows: job 0
                                            // goes to 99, which matches no flag; job 1 goes to 0;
                                            // job 2 goes to 2; jobs 3 to 5 go to 1. A job outside
                                            // 0–5 leaves its entry at the default 0.
                                            case 1:
                                                foreach (Pc pc in Game1.gameData.pcArray)
                                                {
                                                    switch (pc.job)
                                                    {
                                                        case 0:
                                                            classNo[pcIndex] = 99;
                                                            break;
                                                        case 1:
                                                            classNo[pcIndex] = 0;
                                                            break;
                                                        case 2:
                                                            classNo[pcIndex] = 2;
                                                            break;
                                                        case 3:
                                                            classNo[pcIndex] = 1;
                                                            break;
                                                        case 4:
                                                            classNo[pcIndex] = 1;
                                                            break;
                                                        case 5:
                                                            classNo[pcIndex] = 1;
                                                            break;
                                                    }
                                                    // An item is usable when its wClassNo flag at the
                                                    // member's slot is set. Example: a job 4 member gets
                                                    // slot 1, so a weapon with wClassNo[1] true is
                                                    // listed even if no other member can use it.
                                                    if ((item.weapon.wClassNo[0] && classNo[pcIndex] == 0) || (item.weapon.wClassNo[1] && classNo[pcIndex] == 1) || (item.weapon.wClassNo[2] && classNo[pcIndex] == 2))
                                                    {
                                                        canEquip = true;
                                                        // Breaks at the first member who can equip, so the
                                                        // remaining members are not checked.
                                                        break;
                                                    }
                                                    pcIndex++;
                                                }
                                                if (canEquip)
                                                {
                                                    this.arrayItemKindShop.Add(item);
                                                }
                                                break;
                                            // Category 2 has no class restriction, so every
                                            // matching catalogue entry is listed.
                                            case 2:
                                                this.arrayItemKindShop.Add(item);
                                                break;
                                            case 3:
                                                // Protectors use a separate five-slot mapping: job 0
                                                // goes to 99, 1 to 0, 2 to 4, 3 to 1, 4 to 2 and 5
                                                // to 3.
                                                foreach (Pc pc2 in Game1.gameData.pcArray)
                                                {
                                                    switch (pc2.job)
                                                    {
                                                        case 0:
                                                            classNo[pcIndex] = 99;
                                                            break;
                                                        case 1:
                                                            classNo[pcIndex] = 0;
                                                            break;
                                                        case 2:
                                                            classNo[pcIndex] = 4;
                                                            break;
                                                        case 3:
                                                            classNo[pcIndex] = 1;
                                                            break;
                                                        case 4:
                                                            classNo[pcIndex] = 2;
                                                            break;
                                                        case 5:
                                                            classNo[pcIndex] = 3;
                                                            break;
                                                    }
                                                    // The same rule as for weapons, across flags 0 to 4.
                                                    // Example: a job 2 member has slot 4, so any
                                                    // protector with wClassNo[4] set appears.
                                                    if ((item.protector.wClassNo[0] && classNo[pcIndex] == 0) || (item.protector.wClassNo[1] && classNo[pcIndex] == 1) || (item.protector.wClassNo[2] && classNo[pcIndex] == 2) || (item.protector.wClassNo[3] && classNo[pcIndex] == 3) || (item.protector.wClassNo[4] && classNo[pcIndex] == 4))
                                                    {
                                                        canEquip = true;
                                                        break;
                                                    }
                                                    pcIndex++;
                                                }
                                                if (canEquip)
                                                {
                                                    this.arrayItemKindShop.Add(item);
                                                }
                                                break;
                                        }
                                    }
                                }

                                // Opens the buy list with InsNo[4], InsNo[5] and StartNo as they
                                // are; the cancel paths of states 2 and 15 set the list cursors to
                                // 0.
                                Game1.oIns.sta = 2;
                                break;
                            case 1:
                                // State 10 rebuilds the sell list once and then hands over to
                                // state 15.
                                Game1.oIns.sta = 10;
                                break;
                            case 2:
                                Game1.oIns.InsNo[2] = 0;
                                Game1.oIns.InsNo[3] = 0;
                                Game1.gameData.scene = Game1.Scene.fldMap2;
                                break;
                        }
                    }
                    break;
                // InsNo[4] is the position in the whole list: 0 is a back row above the items, and
                // n selects arrayItemKindShop[n - 1]. InsNo[5] is the cursor's on-screen row (0 to
                // 15), and StartNo is the first item index shown.
                case 2:
                    if (Game1.keyInput("up", keyState, Game1.oldState, mouseState, Game1.mouseOldState) && Game1.oIns.InsNo[4] > 0)
                    {
                        // Going up from screen row 1 while scrolled shifts the window instead of
                        // the cursor. Both branches here and below keep InsNo[4] minus InsNo[5]
                        // equal to StartNo, so the cursor row and the selected entry stay in step.
                        if (Game1.oIns.InsNo[5] == 1 && this.StartNo != 0)
                        {
                            this.StartNo--;
                        }
                        else
                        {
                            Game1.oIns.InsNo[5] -= 1;
                        }
                        Game1.oIns.InsNo[4]--;
                    }
                    // The upper bound is Count, not Count - 1, because position 0 is the back row.
                    if (Game1.keyInput("down", keyState, Game1.oldState, mouseState, Game1.mouseOldState) && Game1.oIns.InsNo[4] < this.arrayItemKindShop.Count)
                    {
                        // At row 15 the window scrolls instead. Example: with 20 items and the
                        // cursor on row 15 (item 15), down sets StartNo to 1 and InsNo[4] to 16.
                        // The cursor stays on row 15, and wList now shows items 2 to 16.
                        if (Game1.oIns.InsNo[5] == 15)
                        {
                            this.StartNo++;
                        }
                        else
                        {
                            Game1.oIns.InsNo[5] += 1;
                        }
                        Game1.oIns.InsNo[4]++;
                    }
                    // Cancel returns to the menu and clears both list cursors and the scroll
                    // offset, so the next opening starts at the top.
                    if (Game1.keyInput("cancel", keyState, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        Game1.SePlay("A1_18278");
                        Game1.oIns.sta = 0;
                        Game1.oIns.InsNo[5] = 0;
                        Game1.oIns.InsNo[4] = 0;
                        this.StartNo = 0;
                    }
                    else if (Game1.keyInput("push", keyState, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        // Push on the back row returns to the menu; any other position starts a
                        // purchase in state 3.
                        if (Game1.oIns.InsNo[4] == 0)
                        {
                            Game1.oIns.sta = 0;
                        }
                        else
                        {
                            Game1.oIns.sta = 3;
                        }
                    }
                    break;
                case 3:
                    {
                        // Runs once, buying the entry at InsNo[4] - 1, and returns to state 2 on
                        // every path.
                        int count = 0;
                        int wBuyG = 0;
                        int wNo = 0;
                        Item buyItem = null;
                        buyItem = (this.arrayItemKindShop[Game1.oIns.InsNo[4] - 1] as Item);
                        wBuyG = buyItem.wBuyG;
                        wNo = buyItem.wNo;
                        // A price equal to the gold total is enough. Example: 300 gold and a price
                        // of 300 buys and leaves 0.
                        if (wBuyG <= Game1.gameData.TotalGold)
                        {
                            // Item.Add is called on a new instance with the category and catalogue
                            // number, and its return value is treated as the resulting quantity
                            // held.
                            Item newItem = new Item();
                            count = newItem.Add(Type, wNo);
                            // Gold is taken only when that quantity is at most 99; above that, the
                            // cap message is shown and the gold stays.
                            if (count <= 99)
                            {
                                Game1.gameData.TotalGold -= wBuyG;
                                // The three messages on this screen read "Purchased", "Quantity is
                                // limited to 99" and "Not enough money".
                                Game1.mes.No = 5;
                                Game1.mes.ini("購入しました。");
                            }
                            else
                            {
                                Game1.mes.No = 5;
                                Game1.mes.ini("数量は最大９９個までです。");
                            }
                        }
                        else
                        {
                            Game1.mes.No = 5;
                            Game1.mes.ini("お金が足りません。");
                        }
                        // Back to the list with the cursor unchanged, so the same entry can be
                        // bought again straight away.
                        Game1.oIns.sta = 2;
                        break;
                    }

                case 10:
                    {
                        // Rebuilt from the party's current items of this category, so entries and
                        // amounts follow any change made by the last sale.
                        this.arrayItemShopSell.Clear();
                        foreach (Item ownedItem in Game1.gameData.arrayItem)
                        {
                            if (ownedItem.Type3 == Type)
                            {
                                this.arrayItemShopSell.Add(ownedItem);
                            }
                        }
                        // Keeps the sell cursor inside the list after it shrinks. Example: with
                        // three entries and the cursor on 3, a sale that leaves two entries gives
                        // 2 < 3, which moves the cursor to 2. Only one step is taken per rebuild.
                        if (this.arrayItemShopSell.Count < Game1.oIns.InsNo[5])
                        {
                            Game1.oIns.InsNo[5] -= 1;
                        }
                        Game1.oIns.sta = 15;
                        break;
                    }

                case 15:
                    // The sell list has no scrolling, so InsNo[5] is both the row and the
                    // position: 0 is the back row, and n selects arrayItemShopSell[n - 1].
                    if (Game1.keyInput("up", keyState, Game1.oldState, mouseState, Game1.mouseOldState) && Game1.oIns.InsNo[5] > 0)
                    {
                        Game1.oIns.InsNo[5] -= 1;
                    }
                    if (Game1.keyInput("down", keyState, Game1.oldState, mouseState, Game1.mouseOldState) && Game1.oIns.InsNo[5] < this.arrayItemShopSell.Count)
                    {
                        Game1.oIns.InsNo[5] += 1;
                    }
                    // Cancel clears both cursors before returning to the menu.
                    if (Game1.keyInput("cancel", keyState, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        Game1.SePlay("A1_18278");
                        Game1.oIns.InsNo[5] = 0;
                        Game1.oIns.InsNo[4] = 0;
                        Game1.oIns.sta = 0;
                    }
                    else if (Game1.keyInput("push", keyState, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        // Push on the back row returns to the menu; any other row starts a sale in
                        // state 20.
                        if (Game1.oIns.InsNo[5] == 0)
                        {
                            Game1.oIns.sta = 0;
                        }
                        else
                        {
                            Game1.oIns.sta = 20;
                        }
                    }
                    break;
                case 20:
                    {
                        // Sells the selected owned entry, adds its wSellG to the gold and shows
                        // the "Sold" message. It then goes to state 10 so the list and cursor are
                        // refreshed before the next input.
                        Item sellItem = this.arrayItemShopSell[Game1.oIns.InsNo[5] - 1] as Item;
                        // Del is called on the owned item itself with the category and catalogue
                        // number; wSellG is read afterwards from the same object.
                        sellItem.Del(Type, sellItem.wNo);
                        Game1.gameData.TotalGold += sellItem.wSellG;
                        Game1.mes.No = 5;
                        Game1.mes.ini("売却しました。");
                        Game1.oIns.sta = 10;
                        break;
                    }
            }
            // Saved last, so every keyInput call in this frame saw the previous frame's states and
            // the next call sees this frame's.
            Game1.oldState = keyState;
            Game1.mouseOldState = mouseState;
        }

        /// <summary>
        /// Draws the buy list for state 2: fifteen visible rows from StartNo plus scroll markers.
        /// When an entry is selected, it also draws the owned count, a per-member stat comparison
        /// and the entry's explanation.
        /// </summary>
        public void wList()
        {
            int posY = 80;
            Game1.spriteBatch.Draw(Game1.str[1], new Vector2(50f, 50f), null, Color.White, 0f, new Vector2(0f, 0f), new Vector2(1.0f), SpriteEffects.None, 0f);
            int row = 0;
            // endNo is one past the last visible index; for example, StartNo 3 shows indices 3 to
            // 17.
            int endNo = this.StartNo + 15;
            // The up marker appears only when entries are hidden above; the flipped marker at y
            // 530 appears only when entries remain past endNo.
            if (this.StartNo > 0)
            {
                Game1.spriteBatch.Draw(Game1.Pointer, new Vector2(30f, 55f), null, Color.White, 0f, new Vector2(0f, 0f), new Vector2(1.0f), SpriteEffects.None, 0f);
            }
            if (endNo < this.arrayItemKindShop.Count)
            {
                Game1.spriteBatch.Draw(Game1.Pointer, new Vector2(30f, 530f), null, Color.White, 0f, new Vector2(0f, 0f), new Vector2(1.0f), SpriteEffects.FlipVertically, 0f);
            }
            for (int i = this.StartNo; i < endNo; i++)
            {
                // Stops early when fewer than fifteen entries remain.
                if (this.arrayItemKindShop.Count <= i)
                {
                    break;
                }
                Item item = this.arrayItemKindShop[i] as Item;
                // Index 0 colours are opaque; index 1 uses alpha 50 to dim entries the party
                // cannot afford, drawn under the NonPremultiplied blend that draw sets.
                Color[] shadowColors = new Color[2];
                Color[] textColors = new Color[2];
                shadowColors[0] = new Color(0, 0, 0, 255);
                shadowColors[1] = new Color(0, 0, 0, 50);
                textColors[0] = new Color(255, 255, 255, 255);
                textColors[1] = new Color(255, 255, 255, 50);
                int colorNo = 0;
                // Example: 120 gold against a price of 150 picks index 1, so the name and price
                // appear faint.
                if (Game1.gameData.TotalGold >= item.wBuyG)
                {
                    colorNo = 0;
                }
                else
                {
                    colorNo = 1;
                }
                // Each text is drawn twice: a shadow one pixel right and down, then the text
                // itself on top.
                Game1.spriteBatch.DrawString(Game1.font, item.wName, new Vector2(51f, posY + 1), shadowColors[colorNo]);
                Game1.spriteBatch.DrawString(Game1.font, item.wName, new Vector2(50f, posY), textColors[colorNo]);
                // The price is right-aligned in five characters with a G suffix, so 80 becomes "
                // 80G".
                Game1.spriteBatch.DrawString(Game1.font, item.wBuyG.ToString().PadLeft(5) + "G", new Vector2(301f, posY + 1), shadowColors[colorNo]);
                Game1.spriteBatch.DrawString(Game1.font, item.wBuyG.ToString().PadLeft(5) + "G", new Vector2(300f, posY), textColors[colorNo]);
                posY += 30;
                row++;
            }
            int ownedAmount = 0;
            // Details appear only when the cursor is on an entry, not on the back row.
            if (Game1.oIns.InsNo[4] != 0)
            {
                Item selected = this.arrayItemKindShop[Game1.oIns.InsNo[4] - 1] as Item;
                // The owned count comes from the first owned item with the same wNo and Type3; it
                // is 0 when none matches.
                foreach (Item ownedItem in Game1.gameData.arrayItem)
                {
                    if (ownedItem.wNo == selected.wNo && ownedItem.Type3 == selected.Type3)
                    {
                        ownedAmount = ownedItem.Amount;
                        break;
                    }
                }
                // 所持数 labels the owned count.
                Game1.spriteBatch.DrawString(Game1.font, "所持数  " + ownedAmount.ToString().PadLeft(5), new Vector2(401f, 61f), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font, "所持数  " + ownedAmount.ToString().PadLeft(5), new Vector2(400f, 60f), Color.White);
                // typeLabel stays empty unless some member can equip the entry, since it is only
                // set in the equip branch. The last value set is the one that prefixes the
                // explanation.
                string typeLabel = "";
                // The equipment comparison applies to categories 1 and 3 only.
                if (Type == 1 || Type == 3)
                {
                    posY = 110;
                    // The first member's block starts at y 110, and posY is set to 350 after each
                    // member, so later blocks start there.
                    foreach (Pc pc in Game1.gameData.pcArray)
                    {
                        string statName = "";
                        int classNo = 99;
                        Game1.spriteBatch.DrawString(Game1.font, pc.name, new Vector2(401f, posY + 1), Color.Black);
                        Game1.spriteBatch.DrawString(Game1.font, pc.name, new Vector2(400f, posY), Color.White);
                        bool canEquip = false;
                        posY += 30;
                        // Class slots use the same job mappings as the filter in update.
                        switch (Type)
                        {
                            case 1:
                                switch (pc.job)
                                {
                                    case 0:
                                        classNo = 99;
                                        break;
                                    case 1:
                                        classNo = 0;
                                        break;
                                    case 2:
                                        classNo = 2;
                                        break;
                                    case 3:
                                        classNo = 1;
                                        break;
                                    case 4:
                                        classNo = 1;
                                        break;
                                    case 5:
                                        classNo = 1;
                                        break;
                                }
                                if ((selected.weapon.wClassNo[0] && classNo == 0) || (selected.weapon.wClassNo[1] && classNo == 1) || (selected.weapon.wClassNo[2] && classNo == 2))
                                {
                                    canEquip = true;
                                }
                                break;
                            case 3:
                                // Job 0 has no case here and keeps the initial 99, which matches
                                // no flag, as in update.
                                switch (pc.job)
                                {
                                    case 1:
                                        classNo = 0;
                                        break;
                                    case 2:
                                        classNo = 4;
                                        break;
                                    case 3:
                                        classNo = 1;
                                        break;
                                    case 4:
                                        classNo = 2;
                                        break;
                                    case 5:
                                        classNo = 3;
                                        break;
                                }
                                if ((selected.protector.wClassNo[0] && classNo == 0) || (selected.protector.wClassNo[1] && classNo == 1) || (selected.protector.wClassNo[2] && classNo == 2) || (selected.protector.wClassNo[3] && classNo == 3) || (selected.protector.wClassNo[4] && classNo == 4))
                                {
                                    canEquip = true;
                                }
                                break;
                        }
                        // cur* values are what the member has now, and new* values what they would
                        // have with the entry equipped. Stats the entry does not affect stay 0 on
                        // both sides and so are not drawn.
                        if (canEquip)
                        {
                            Color[] statColors = new Color[7];
                            int curAtk = 0;
                            int newAtk = 0;
                            int curDef = 0;
                            int newDef = 0;
                            int curHit = 0;
                            int newHit = 0;
                            int curCri = 0;
                            int newCri = 0;
                            int[] curPlus = new int[3];
                            int[] newPlus = new int[3];
                            // The weapon type labels read one-handed, dagger, whip, staff, claw,
                            // two-handed and special.
                            if (Type == 1)
                            {
                                switch (selected.weapon.wType)
                                {
                                    case 0:
                                        typeLabel = "【片手】";
                                        break;
                                    case 1:
                                        typeLabel = "【短剣】";
                                        break;
                                    case 2:
                                        typeLabel = "【ムチ】";
                                        break;
                                    case 3:
                                        typeLabel = "【杖】";
                                        break;
                                    case 4:
                                        typeLabel = "【爪】";
                                        break;
                                    case 5:
                                        typeLabel = "【両手】";
                                        break;
                                    case 6:
                                        typeLabel = "【特殊】";
                                        break;
                                }
                                // Weapon attack, hit, critical and the three plus stats are
                                // compared directly against the member's current weapon values.
                                curAtk = pc.BukiAtk;
                                newAtk = selected.weapon.wAtk;
                                curDef = pc.ProtectorDef[0] + pc.ProtectorDef[1] + pc.ProtectorDef[2];
                                curHit = pc.BukiHit;
                                newHit = selected.weapon.Hit;
                                curCri = pc.BukiCri;
                                newCri = selected.weapon.Critical;
                                // A wType 5 weapon drops ProtectorDef[2] from the new defence, the
                                // slot that a wType 2 protector (labelled shield) replaces below.
                                // Example: defences 10, 20 and 5 give 35 now and 30 with that
                                // weapon.
                                if (selected.weapon.wType == 5)
                                {
                                    newDef = pc.ProtectorDef[0] + pc.ProtectorDef[1];
                                }
                                else
                                {
                                    newDef = pc.ProtectorDef[0] + pc.ProtectorDef[1] + pc.ProtectorDef[2];
                                }
                                curPlus[0] = pc.BukiPlus[0];
                                newPlus[0] = selected.weapon.wPlus[0];
                                curPlus[1] = pc.BukiPlus[1];
                                newPlus[1] = selected.weapon.wPlus[1];
                                curPlus[2] = pc.BukiPlus[2];
                                newPlus[2] = selected.weapon.wPlus[2];
                            }
                            // For protectors, the new defence swaps out the slot the protector
                            // fills: wType 0 (head) replaces ProtectorDef[0], 1 (body) replaces
                            // [1], and 2 (shield) replaces [2].
                            if (Type == 3)
                            {
                                curDef = pc.ProtectorDef[0] + pc.ProtectorDef[1] + pc.ProtectorDef[2];
                                switch (selected.protector.wType)
                                {
                                    case 0:
                                        newDef = pc.ProtectorDef[1] + pc.ProtectorDef[2];
                                        typeLabel = "【あたま】";
                                        break;
                                    case 1:
                                        newDef = pc.ProtectorDef[0] + pc.ProtectorDef[2];
                                        typeLabel = "【からだ】";
                                        break;
                                    case 2:
                                        newDef = pc.ProtectorDef[0] + pc.ProtectorDef[1];
                                        typeLabel = "【たて】";
                                        break;
                                }
                                // Example: defences 10, 20 and 5 with a body protector of wDef 30
                                // give 35 now and 10 + 5 + 30 = 45 after.
                                newDef += selected.protector.wDef;
                                curAtk = pc.BukiAtk;
                                // A shield for a member whose BukiType is 5 zeroes every new
                                // weapon stat, showing the loss of the current weapon. Otherwise
                                // attack carries over unchanged and the other weapon stats stay 0
                                // on both sides, so only defence can differ.
                                if (selected.protector.wType == 2 && pc.BukiType == 5)
                                {
                                    newAtk = 0;
                                    newHit = 0;
                                    newCri = 0;
                                    newPlus[0] = 0;
                                    newPlus[1] = 0;
                                    newPlus[2] = 0;
                                    curPlus[0] = pc.BukiPlus[0];
                                    curPlus[1] = pc.BukiPlus[1];
                                    curPlus[2] = pc.BukiPlus[2];
                                    curHit = pc.BukiHit;
                                    curCri = pc.BukiCri;
                                }
                                else
                                {
                                    newAtk = pc.BukiAtk;
                                }
                            }
                            // Colours for attack, defence, hit and critical go into statColors 0
                            // to 3: blue for a rise, red for a drop, white when equal.
                            for (int j = 0; j < 4; j++)
                            {
                                int currentValue = 0;
                                int nextValue = 0;
                                switch (j)
                                {
                                    case 0:
                                        currentValue = curAtk;
                                        nextValue = newAtk;
                                        break;
                                    case 1:
                                        currentValue = curDef;
                                        nextValue = newDef;
                                        break;
                                    case 2:
                                        currentValue = curHit;
                                        nextValue = newHit;
                                        break;
                                    case 3:
                                        currentValue = curCri;
                                        nextValue = newCri;
                                        break;
                                }
                                if (currentValue < nextValue)
                                {
                                    statColors[j] = new Color(0, 0, 255);
                                }
                                if (currentValue > nextValue)
                                {
                                    statColors[j] = new Color(255, 0, 0);
                                }
                                if (currentValue == nextValue)
                                {
                                    statColors[j] = new Color(255, 255, 255);
                                }
                            }
                            // Only changed stats are drawn, each on its own 30-pixel row. Values
                            // are divided by 100 with two decimals, so 1250 appears as 12.50; the
                            // old value is white and the new one takes the comparison colour.
                            if (curAtk != newAtk)
                            {
                                // The labels in this and the next three blocks read attack,
                                // defence, hit and critical.
                                Game1.spriteBatch.DrawString(Game1.font, "こうげきりょく", new Vector2(421f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, "こうげきりょく", new Vector2(420f, posY), Color.White);
                                Game1.spriteBatch.DrawString(Game1.font, (curAtk / 100f).ToString("0.00"), new Vector2(601f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, (curAtk / 100f).ToString("0.00"), new Vector2(600f, posY), Color.White);
                                Game1.spriteBatch.DrawString(Game1.font, "→", new Vector2(661f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, "→", new Vector2(660f, posY), Color.White);
                                Game1.spriteBatch.DrawString(Game1.font, (newAtk / 100f).ToString("0.00"), new Vector2(701f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, (newAtk / 100f).ToString("0.00"), new Vector2(700f, posY), statColors[0]);
                                posY += 30;
                            }
                            if (curDef != newDef)
                            {
                                Game1.spriteBatch.DrawString(Game1.font, "ぼうぎょりょく", new Vector2(421f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, "ぼうぎょりょく", new Vector2(420f, posY), Color.White);
                                Game1.spriteBatch.DrawString(Game1.font, (curDef / 100f).ToString("0.00"), new Vector2(601f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, (curDef / 100f).ToString("0.00"), new Vector2(600f, posY), Color.White);
                                Game1.spriteBatch.DrawString(Game1.font, "→", new Vector2(661f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, "→", new Vector2(660f, posY), Color.White);
                                Game1.spriteBatch.DrawString(Game1.font, (newDef / 100f).ToString("0.00"), new Vector2(701f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, (newDef / 100f).ToString("0.00"), new Vector2(700f, posY), statColors[1]);
                                posY += 30;
                            }
                            if (curHit != newHit)
                            {
                                Game1.spriteBatch.DrawString(Game1.font, "ヒット", new Vector2(421f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, "ヒット", new Vector2(420f, posY), Color.White);
                                Game1.spriteBatch.DrawString(Game1.font, (curHit / 100f).ToString("0.00"), new Vector2(601f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, (curHit / 100f).ToString("0.00"), new Vector2(600f, posY), Color.White);
                                Game1.spriteBatch.DrawString(Game1.font, "→", new Vector2(661f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, "→", new Vector2(660f, posY), Color.White);
                                Game1.spriteBatch.DrawString(Game1.font, (newHit / 100f).ToString("0.00"), new Vector2(701f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, (newHit / 100f).ToString("0.00"), new Vector2(700f, posY), statColors[2]);
                                posY += 30;
                            }
                            if (curCri != newCri)
                            {
                                Game1.spriteBatch.DrawString(Game1.font, "クリティカル", new Vector2(421f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, "クリティカル", new Vector2(420f, posY), Color.White);
                                Game1.spriteBatch.DrawString(Game1.font, (curCri / 100f).ToString("0.00"), new Vector2(601f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, (curCri / 100f).ToString("0.00"), new Vector2(600f, posY), Color.White);
                                Game1.spriteBatch.DrawString(Game1.font, "→", new Vector2(661f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, "→", new Vector2(660f, posY), Color.White);
                                Game1.spriteBatch.DrawString(Game1.font, (newCri / 100f).ToString("0.00"), new Vector2(701f, posY + 1), Color.Black);
                                Game1.spriteBatch.DrawString(Game1.font, (newCri / 100f).ToString("0.00"), new Vector2(700f, posY), statColors[3]);
                                posY += 30;
                            }
                            // The three plus stats use statColors 4 to 6 and are labelled
                            // dexterity, agility and wisdom, following the same
                            // draw-only-if-changed rule.
                            for (int k = 0; k < 3; k++)
                            {
                                switch (k)
                                {
                                    case 0:
                                        statName = "きようさ";
                                        break;
                                    case 1:
                                        statName = "すばやさ";
                                        break;
                                    case 2:
                                        statName = "かしこさ";
                                        break;
                                }
                                int curValue = 0;
                                int newValue = 0;
                                curValue = curPlus[k];
                                newValue = newPlus[k];
                                if (curValue < newValue)
                                {
                                    statColors[k + 4] = new Color(0, 0, 255);
                                }
                                if (curValue > newValue)
                                {
                                    statColors[k + 4] = new Color(255, 0, 0);
                                }
                                if (curValue == newValue)
                                {
                                    statColors[k + 4] = new Color(255, 255, 255);
                                }
                                if (curPlus[k] != newPlus[k])
                                {
                                    Game1.spriteBatch.DrawString(Game1.font, statName, new Vector2(421f, 1 + posY), Color.Black);
                                    Game1.spriteBatch.DrawString(Game1.font, statName, new Vector2(420f, posY), Color.White);
                                    Game1.spriteBatch.DrawString(Game1.font, (curPlus[k] / 100f).ToString("0.00"), new Vector2(601f, 1 + posY), Color.Black);
                                    Game1.spriteBatch.DrawString(Game1.font, (curPlus[k] / 100f).ToString("0.00"), new Vector2(600f, posY), Color.White);
                                    Game1.spriteBatch.DrawString(Game1.font, "→", new Vector2(661f, 1 + posY), Color.Black);
                                    Game1.spriteBatch.DrawString(Game1.font, "→", new Vector2(660f, posY), Color.White);
                                    Game1.spriteBatch.DrawString(Game1.font, (newPlus[k] / 100f).ToString("0.00"), new Vector2(701f, 1 + posY), Color.Black);
                                    Game1.spriteBatch.DrawString(Game1.font, (newPlus[k] / 100f).ToString("0.00"), new Vector2(700f, posY), statColors[k + 4]);
                                    posY += 30;
                                }
                            }
                        }
                        else
                        {
                            // A member who cannot use the entry gets the "cannot equip" line one
                            // row down, followed by extra space.
                            posY += 30;
                            Game1.spriteBatch.DrawString(Game1.font, "装備できません", new Vector2(451f, 1 + posY), Color.Black);
                            Game1.spriteBatch.DrawString(Game1.font, "装備できません", new Vector2(450f, posY), Color.White);
                            posY += 90;
                        }
                        posY = 350;
                    }
                }
                // The explanation goes at the top, prefixed by the type label when one was set;
                // for category 2 the label is always empty.
                Game1.spriteBatch.DrawString(Game1.font, typeLabel + selected.Explanation, new Vector2(51f, 21f), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font, typeLabel + selected.Explanation, new Vector2(50f, 20f), Color.White);
            }
            // The cursor y follows the on-screen row: row 0 sits at 55 beside the header at y 50,
            // and row r sits at 55 + 30r, next to the item drawn at 80 + 30(r - 1).
            Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(25f, Game1.oIns.InsNo[5] * 30f + 55f), null, Color.White, 0f, new Vector2(0f, 0f), new Vector2(1.0f), SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Draws the sell list for state 15: every entry with its amount, the selected entry's
        /// explanation and the cursor. All entries are drawn at once, with no scroll window.
        /// </summary>
        public void wList2()
        {
            int posY = 80;
            Game1.spriteBatch.Draw(Game1.str[1], new Vector2(50f, 50f), null, Color.White, 0f, new Vector2(0f, 0f), new Vector2(1.0f), SpriteEffects.None, 0f);
            int row = 0;
            foreach (Item item in this.arrayItemShopSell)
            {
                Game1.spriteBatch.DrawString(Game1.font, item.wName, new Vector2(51f, posY + 1), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font, item.wName, new Vector2(50f, posY), Color.White);
                // The amount follows a colon and is right-aligned in two characters, so 7 becomes
                // "： 7".
                Game1.spriteBatch.DrawString(Game1.font, "：" + item.Amount.ToString().PadLeft(2), new Vector2(351f, posY + 1), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font, "：" + item.Amount.ToString().PadLeft(2), new Vector2(350f, posY), Color.White);
                posY += 30;
                row++;
            }
            // The explanation is drawn only when the cursor is on an entry rather than the back
            // row.
            if (Game1.oIns.InsNo[5] != 0)
            {
                Item selected = this.arrayItemShopSell[Game1.oIns.InsNo[5] - 1] as Item;
                foreach (Item kind in Game1.arrayItemKind)
                {
                    if (kind.wNo == selected.wNo)
                    {
                        int amount = selected.Amount;
                        break;
                    }
                }
                Game1.spriteBatch.DrawString(Game1.font, selected.Explanation, new Vector2(51f, 21f), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font, selected.Explanation, new Vector2(50f, 20f), Color.White);
            }
            // Uses the same row formula as wList, with InsNo[5] as the row; entry n is drawn at y
            // 80 + 30(n - 1).
            Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(25f, Game1.oIns.InsNo[5] * 30f + 55f), null, Color.White, 0f, new Vector2(0f, 0f), new Vector2(1.0f), SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Draws one frame of the shop inside its own Begin/End pair on Game1.spriteBatch, so no
        /// other batch on that object may be open when it is called.
        /// </summary>
        public void draw()
        {
            // NonPremultiplied blending treats colour alpha as straight alpha, which gives the
            // alpha-50 rows in wList their faded look.
            Game1.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // The background is chosen by the stored Type and tinted to 200 grey; any other Type
            // draws no background.
            switch (Type)
            {
                case 1:
                    {
                        Game1.spriteBatch.Draw(Game1.objWeapon.gShop, new Vector2(0f, 0f), null, new Color(200, 200, 200), 0f, new Vector2(0f, 0f), new Vector2(1.0f), SpriteEffects.None, 0f);
                        break;
                    }
                case 2:
                    {
                        Game1.spriteBatch.Draw(Game1.objItem.gShop, new Vector2(0f, 0f), null, new Color(200, 200, 200), 0f, new Vector2(0f, 0f), new Vector2(1.0f), SpriteEffects.None, 0f);
                        break;
                    }
                case 3:
                    {
                        Game1.spriteBatch.Draw(Game1.objProtector.gShop, new Vector2(0f, 0f), null, new Color(200, 200, 200), 0f, new Vector2(0f, 0f), new Vector2(1.0f), SpriteEffects.None, 0f);
                        break;
                    }
            }
            // Menu images sit at x 50, 200 and 350, matching the cursor formula 25 + 150 *
            // InsNo[3]; for example, InsNo[3] = 1 puts the cursor at x 175. The image at x 50 is
            // the option that opens the buy list.
            if (Game1.oIns.sta == 0)
            {
                Game1.spriteBatch.Draw(Game1.str[0], new Vector2(50f, 50f), Color.White);
                Game1.spriteBatch.Draw(Game1.str[9], new Vector2(200f, 50f), Color.White);
                Game1.spriteBatch.Draw(Game1.str[1], new Vector2(350f, 50f), Color.White);
                Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(25 + 150 * Game1.oIns.InsNo[3], 55f), Color.White);
            }
            // States 3, 10 and 20 finish within one update call and draw no list; only states 2
            // and 15 get their lists.
            if (Game1.oIns.sta == 2)
            {
                wList();
            }
            else
            {
                if (Game1.oIns.sta == 15)
                {
                    wList2();
                }
            }
            // The gold total is drawn in every state, right-aligned in five characters with a G
            // suffix.
            Game1.spriteBatch.DrawString(Game1.font, Game1.gameData.TotalGold.ToString().PadLeft(5) + "G", new Vector2(601f, 101f), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font, Game1.gameData.TotalGold.ToString().PadLeft(5) + "G", new Vector2(600f, 100f), Color.White);
            Game1.spriteBatch.End();
        }

        /// <summary>
        /// Buy list for the current category, rebuilt in state 0 before state 2 opens, and indexed
        /// by InsNo[4] - 1.
        /// </summary>
        private ArrayList arrayItemKindShop = new ArrayList();
        
        /// <summary>
        /// Owned items of the current category, rebuilt in state 10 and indexed by InsNo[5] - 1.
        /// </summary>
        private ArrayList arrayItemShopSell = new ArrayList();
        
        /// <summary>
        /// Category given to the latest update call; draw, wList and wList2 read it.
        /// </summary>
        private int Type;
        
        /// <summary>
        /// Index of the first buy-list entry on screen. It changes only by scrolling in state 2,
        /// and cancel there resets it to 0.
        /// </summary>
        private int StartNo;
        
        public Texture2D gShop;
        
        private int CountKind;
    }
}
