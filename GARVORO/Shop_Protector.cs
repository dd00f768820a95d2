/*
 * Runs the armour shop, buying helmets, armour and shields for party characters, and also defines
 * the item record the shop lists. Its screen state lives in Game1.oIns: sta 0 picks a character,
 * sta 2 browses a page of items, and sta 3 applies a purchase and returns to 2. Protector2Add
 * filters the catalog in aryProtector by the character's job into a ten-item page in
 * aryProtector2. During draw, wList renders that page and fills wBuyOK and wProtectorCnt. update
 * then uses those values from the most recent draw for row bounds and for deciding which items can
 * be bought.
 */
namespace GARVORO
{
    using System.Collections;
    using System.Runtime.CompilerServices;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    public class Protector
    {
        /// <summary>
        /// Per-class flags indexed by the class number that Protector2Add derives from a job (0 to
        /// 4); an item is listed for every class whose flag is true.
        /// </summary>
        public bool[] wClassNo = new bool[5];
        /// <summary>
        /// Full catalog of items; only instances used as the shop controller read it.
        /// </summary>
        public ArrayList aryProtector = new ArrayList();
        /// <summary>
        /// Current page of items filtered for the chosen character, rebuilt by Protector2Add; list
        /// row n maps to element n-1.
        /// </summary>
        private ArrayList aryProtector2 = new ArrayList();
        private int[] wNoArray = new int[50];
        private int[] wBuyArray = new int[50];
        /// <summary>
        /// Whether list row index+1 is affordable, written by wList each draw and read when
        /// confirming a purchase.
        /// </summary>
        private bool[] wBuyOK = new bool[50];
        /// <summary>
        /// Item fields: purchase price, sell-back value, defence (hundredths, shown divided by 100)
        /// and slot (0 helmet, 1 armour, 2 shield).
        /// </summary>
        public int wBuyG;
        public int wSellG;
        public int wDef;
        public int wType;
        /// <summary>
        /// Number of rows on the current page, counted by wList; the list cursor wraps over
        /// 0..wProtectorCnt, where 0 is the header row.
        /// </summary>
        private int wProtectorCnt;
        /// <summary>
        /// Excluded from XML serialization so item records can be saved without the texture.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Texture2D gShop;

        public void update()
        {
            KeyboardState input = Keyboard.GetState();
            MouseState ms = Mouse.GetState();
            // oIns.InsNo slots used here: [0] page, [2] header column, [3] character menu row, [4]
            // list row, [5] chosen character index.
            switch (Game1.oIns.sta)
            {
                case 0:
                    // Character menu: up/down wrap over rows 0..2, so up from 0 goes to 2.
                    if (Game1.keyInput("up", input, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        if (Game1.oIns.InsNo[3] == 0)
                        {
                            Game1.oIns.InsNo[3] = 2;
                        }
                        else
                        {
                            Game1.oIns.InsNo[3] -= 1;
                        }
                    }
                    if (Game1.keyInput("down", input, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        if (Game1.oIns.InsNo[3] == 2)
                        {
                            Game1.oIns.InsNo[3] = 0;
                        }
                        else
                        {
                            Game1.oIns.InsNo[3] += 1;
                        }
                    }
                    if (Game1.keyInput("push", input, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        switch (Game1.oIns.InsNo[3])
                        {
                            // Rows 0 and 1 choose a character and store its index in InsNo[5],
                            // which Protector2Add and wList read; InsNo[3] keeps the same index
                            // and is reused for the purchase.
                            case 0:
                                Game1.oIns.sta = 2;
                                Game1.oIns.InsNo[5] = 0;
                                break;

                            case 1:
                                Game1.oIns.sta = 2;
                                Game1.oIns.InsNo[5] = 1;
                                break;

                            case 2:
                                // Row 2 leaves the shop, resetting the header column and menu row
                                // and switching to the field map.
                                Game1.oIns.InsNo[2] = 0;
                                Game1.oIns.InsNo[3] = 0;
                                Game1.gameData.scene = Game1.Scene.fldMap2;
                                break;
                        }
                        if (Game1.oIns.InsNo[3] != 2)
                        {
                            // Starts the list on page 0 for the chosen character.
                            this.Protector2Add(0);
                        }
                    }
                    break;

                case 2:
                    // Left/right move along the header (0 back, 1 next page, 2 previous page),
                    // only while the list cursor is on the header row, clamped to 0..2.
                    if (Game1.keyInput("right", input, Game1.oldState, ms, Game1.mouseOldState) && (Game1.oIns.InsNo[4] == 0))
                    {
                        if (Game1.oIns.InsNo[2] != 2)
                        {
                            Game1.oIns.InsNo[2]++;
                        }
                    }
                    else if (Game1.keyInput("left", input, Game1.oldState, ms, Game1.mouseOldState) && (Game1.oIns.InsNo[4] == 0))
                    {
                        if (Game1.oIns.InsNo[2] != 0)
                        {
                            Game1.oIns.InsNo[2]--;
                        }
                    }
                    else if (Game1.keyInput("push", input, Game1.oldState, ms, Game1.mouseOldState) && (Game1.oIns.InsNo[2] == 1))
                    {
                        // Next page stops at page 2, so at most 30 matching items can be reached;
                        // the page is rebuilt even when the number did not change.
                        if (Game1.oIns.InsNo[0] != 2)
                        {
                            Game1.oIns.InsNo[0]++;
                        }
                        this.Protector2Add(Game1.oIns.InsNo[0]);
                    }
                    else if (Game1.keyInput("push", input, Game1.oldState, ms, Game1.mouseOldState) && (Game1.oIns.InsNo[2] == 2))
                    {
                        if (Game1.oIns.InsNo[0] != 0)
                        {
                            Game1.oIns.InsNo[0]--;
                        }
                        this.Protector2Add(Game1.oIns.InsNo[0]);
                    }
                    else
                    {
                        // Moving up or down resets the header column to 0; up from the header
                        // wraps to the last row.
                        if (Game1.keyInput("up", input, Game1.oldState, ms, Game1.mouseOldState))
                        {
                            if (Game1.oIns.InsNo[4] == 0)
                            {
                                Game1.oIns.InsNo[2] = 0;
                                Game1.oIns.InsNo[4] = this.wProtectorCnt;
                            }
                            else
                            {
                                Game1.oIns.InsNo[2] = 0;
                                Game1.oIns.InsNo[4]--;
                            }
                        }
                        if (Game1.keyInput("down", input, Game1.oldState, ms, Game1.mouseOldState))
                        {
                            if (Game1.oIns.InsNo[4] == this.wProtectorCnt)
                            {
                                Game1.oIns.InsNo[4] = 0;
                            }
                            else
                            {
                                Game1.oIns.InsNo[2] = 0;
                                Game1.oIns.InsNo[4]++;
                            }
                        }
                        if (Game1.keyInput("push", input, Game1.oldState, ms, Game1.mouseOldState))
                        {
                            // Push on the header's back column returns to character selection; on
                            // an item row it opens the purchase only if wList marked it
                            // affordable.
                            if (Game1.oIns.InsNo[4] == 0)
                            {
                                Game1.oIns.sta = 0;
                            }
                            else if (this.wBuyOK[Game1.oIns.InsNo[4] - 1])
                            {
                                Game1.oIns.sta = 3;
                            }
                        }
                    }
                    break;

                case 3:
                {
                    // The character index comes from InsNo[3], which still holds the row picked in
                    // state 0 and so matches InsNo[5].
                    Pc pc = Game1.gameData.pcArray[Game1.oIns.InsNo[3]] as Pc;
                    Protector protector = aryProtector2[Game1.oIns.InsNo[4] - 1] as Protector;
                    int price = 1;
                    int weaponSell = 0;
                    // With BukiType 5, a shield purchase and a non-zero BukiAtk, the weapon's sell
                    // value goes into the price and objWeapon.Add is called with a job-dependent
                    // argument.
                    if (((pc.BukiType == 5) && (protector.wType == 2)) && (pc.BukiAtk != 0))
                    {
                        weaponSell = pc.BukiSell;
                        switch (pc.job)
                        {
                            case 1:
                            case 2:
                                Game1.objWeapon.Add(0, pc.number - 1, -1);
                                break;

                            case 3:
                            case 4:
                            case 5:
                                Game1.objWeapon.Add(0, pc.number - 1, -3);
                                break;
                        }
                    }
                    // Price is the item cost minus the sell-back value of what fills that slot,
                    // plus weaponSell, and never below 1. For example, 300 - 120 + 0 gives 180,
                    // while 100 - 150 gives -50, which becomes 1.
                    if (((protector.wBuyG - pc.ProtectorSell[protector.wType]) + weaponSell) <= 0)
                    {
                        price = 1;
                    }
                    else
                    {
                        price = (protector.wBuyG - pc.ProtectorSell[protector.wType]) + weaponSell;
                    }
                    // Equipping replaces the slot's defence and sell-back value; total defence is
                    // recomputed as the sum of the three slots.
                    pc.ProtectorDef[protector.wType] = protector.wDef;
                    pc.def = (pc.ProtectorDef[0] + pc.ProtectorDef[1]) + pc.ProtectorDef[2];
                    pc.ProtectorSell[protector.wType] = protector.wSellG;
                    Game1.gameData.pcArray[Game1.oIns.InsNo[3]] = pc;
                    // Matches the price wList showed; the purchase was only allowed if TotalGold
                    // covered that price at the last draw.
                    Game1.gameData.TotalGold -= price;
                    Game1.oIns.sta = 2;
                    // Opens a purchase notice (mode 2) that closes on the next push.
                    Game1.mes.No = 2;
                    Game1.mes.ini("");
                    break;
                }
            }
            Game1.oldState = input;
            Game1.mouseOldState = ms;
        }

        /// <summary>
        /// Builds page No of the items the chosen character can use into aryProtector2.
        /// </summary>
        private void Protector2Add(int No)
        {
            int Cls = 0;
            // Turns the page number into the first matching index: page 1 keeps matches 10 to 19.
            No *= 10;
            Pc pc = Game1.gameData.pcArray[Game1.oIns.InsNo[5]] as Pc;
            // Maps the job to a wClassNo index; job 0 gets 99, which matches no flag and leaves
            // the page empty, and unlisted jobs keep 0.
            switch (pc.job)
            {
                case 0:
                    Cls = 99;
                    break;

                case 1:
                    Cls = 0;
                    break;

                case 2:
                    Cls = 4;
                    break;

                case 3:
                    Cls = 1;
                    break;

                case 4:
                    Cls = 2;
                    break;

                case 5:
                    Cls = 3;
                    break;
            }
            // Cleared first, so an out-of-range page yields an empty list rather than the previous
            // page.
            this.aryProtector2.Clear();
            int index = 0;
            foreach (Protector protector in this.aryProtector)
            {
                if ((protector.wClassNo[0] && (Cls == 0)) || (protector.wClassNo[1] && (Cls == 1)) || (protector.wClassNo[2] && (Cls == 2)) || (protector.wClassNo[3] && (Cls == 3)) || (protector.wClassNo[4] && (Cls == 4)))
                {
                    if ((No <= index) && (index < (No + 10)))
                    {
                        this.aryProtector2.Add(protector);
                    }
                    // index counts only matching items, so pages are numbered in the filtered
                    // list, not in the catalog.
                    index++;
                }
            }
        }

        /// <summary>
        /// Must run inside an open sprite batch, as draw does. Besides drawing, it recomputes row
        /// count and affordability that update relies on.
        /// </summary>
        public void wList(int pcNo)
        {
            int y = 80;
            Game1.spriteBatch.Draw(Game1.str[1], new Vector2(50f, 50f), null, Color.White, 0f, new Vector2(0f, 0f), new Vector2(1f, 1f), SpriteEffects.None, 0f);
            Pc pc = Game1.gameData.pcArray[pcNo] as Pc;
            this.wProtectorCnt = 0;
            int index = 0;
            foreach (Protector protector in this.aryProtector2)
            {
                // Index 1 of each colour pair uses alpha 50, dimming rows the party cannot afford.
                Color[] shadowColors = new Color[2];
                Color[] textColors = new Color[2];
                shadowColors[0] = new Color(0, 0, 0, 255);
                shadowColors[1] = new Color(0, 0, 0, 50);
                textColors[0] = new Color(255, 255, 255, 255);
                textColors[1] = new Color(255, 255, 255, 50);
                int price = 1;
                int weaponSell = 0;
                if (((pc.BukiType == 5) && (protector.wType == 2)) && (pc.BukiAtk != 0))
                {
                    weaponSell = pc.BukiSell;
                }
                // Same price formula as the purchase in update, so the shown price equals the
                // deducted one.
                if (((protector.wBuyG - pc.ProtectorSell[protector.wType]) + weaponSell) <= 0)
                {
                    price = 1;
                }
                else
                {
                    price = (protector.wBuyG - pc.ProtectorSell[protector.wType]) + weaponSell;
                }
                int colorNo;
                if (Game1.gameData.TotalGold >= price)
                {
                    colorNo = 0;
                    this.wBuyOK[index] = true;
                }
                else
                {
                    colorNo = 1;
                    this.wBuyOK[index] = false;
                }
                string typeName = "";
                switch (protector.wType)
                {
                    case 0:
                        typeName = "兜";
                        break;

                    case 1:
                        typeName = "鎧";
                        break;

                    case 2:
                        typeName = "盾";
                        break;
                }
                // Price padded to five characters: 180 is shown as "  180G".
                Game1.spriteBatch.DrawString(Game1.font2, price.ToString().PadLeft(5) + "G", new Vector2(301f, y + 1), shadowColors[colorNo]);
                Game1.spriteBatch.DrawString(Game1.font2, price.ToString().PadLeft(5) + "G", new Vector2(300f, y), textColors[colorNo]);
                // Defence shown in hundredths: wDef 250 is shown as "2.50".
                Game1.spriteBatch.DrawString(Game1.font2, "防 " + ((protector.wDef / 100f)).ToString("0.00"), new Vector2(371f, y + 1), shadowColors[colorNo]);
                Game1.spriteBatch.DrawString(Game1.font2, "防 " + ((protector.wDef / 100f)).ToString("0.00"), new Vector2(370f, y), textColors[colorNo]);
                Game1.spriteBatch.DrawString(Game1.font2, typeName, new Vector2(471f, y + 1), shadowColors[colorNo]);
                Game1.spriteBatch.DrawString(Game1.font2, typeName, new Vector2(470f, y), textColors[colorNo]);
                this.wBuyArray[index] = protector.wBuyG;
                this.wProtectorCnt++;
                y += 20;
                index++;
            }
            // When an item row is selected, shows the character's current piece in that slot and
            // its defence next to the item's.
            if (Game1.oIns.InsNo[4] > 0)
            {
                Protector selected = this.aryProtector2[Game1.oIns.InsNo[4] - 1] as Protector;
                Color[] compareColors = new Color[2];
                // Comparison colour: red when the new defence is lower, white when equal, blue
                // when higher.
                if (pc.ProtectorDef[selected.wType] > selected.wDef)
                {
                    compareColors[0] = new Color(255, 0, 0);
                }
                if (pc.ProtectorDef[selected.wType] == selected.wDef)
                {
                    compareColors[0] = new Color(255, 255, 255);
                }
                if (pc.ProtectorDef[selected.wType] < selected.wDef)
                {
                    compareColors[0] = new Color(0, 0, 255);
                }
                Game1.spriteBatch.DrawString(Game1.font2, pc.ProtectorName[selected.wType], new Vector2(201f, 21f), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font2, pc.ProtectorName[selected.wType], new Vector2(200f, 20f), Color.White);
                Game1.spriteBatch.DrawString(Game1.font2, ((pc.ProtectorDef[selected.wType] / 100f)).ToString("0.00"), new Vector2(361f, 21f), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font2, ((pc.ProtectorDef[selected.wType] / 100f)).ToString("0.00"), new Vector2(360f, 20f), compareColors[0]);
                Game1.spriteBatch.DrawString(Game1.font2, "→", new Vector2(411f, 21f), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font2, "→", new Vector2(410f, 20f), compareColors[0]);
                Game1.spriteBatch.DrawString(Game1.font2, ((selected.wDef / 100f)).ToString("0.00"), new Vector2(451f, 21f), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font2, ((selected.wDef / 100f)).ToString("0.00"), new Vector2(450f, 20f), compareColors[0]);
                // Same condition as the weapon branch in the purchase: shows the weapon's attack
                // dropping to 0.00 in red.
                if (((pc.BukiType == 5) && (selected.wType == 2)) && (pc.BukiAtk != 0))
                {
                    Game1.spriteBatch.DrawString(Game1.font2, pc.BukiName + "(ぶき)", new Vector2(501f, 41f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font2, pc.BukiName + "(ぶき)", new Vector2(500f, 40f), Color.White);
                    Game1.spriteBatch.DrawString(Game1.font2, ((pc.BukiAtk / 100f)).ToString("0.00"), new Vector2(361f, 41f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font2, ((pc.BukiAtk / 100f)).ToString("0.00"), new Vector2(360f, 40f), new Color(255, 0, 0));
                    Game1.spriteBatch.DrawString(Game1.font2, "→", new Vector2(411f, 41f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font2, "→", new Vector2(410f, 40f), new Color(255, 0, 0));
                    Game1.spriteBatch.DrawString(Game1.font2, "0.00", new Vector2(451f, 41f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font2, "0.00", new Vector2(450f, 40f), new Color(255, 0, 0));
                }
            }
            // Cursor x is 140 per header column minus 25 (column 1 gives 165, left of 次へ at 190);
            // y is 20 per row plus 55, so row 1 is at 75 beside the first item at 80.
            Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(Game1.oIns.InsNo[2] * 140 + 50 - 25, Game1.oIns.InsNo[4] * 20 + 55), null, Color.White, 0f, new Vector2(0f, 0f), new Vector2(1f, 1f), SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Owns the only Begin/End pair for the shop screen; wList draws into it.
        /// </summary>
        public void draw()
        {
            Game1.spriteBatch.Begin();
            // Background drawn with a grey tint of (200,200,200), darkening it.
            Game1.spriteBatch.Draw(this.gShop, new Vector2(0f, 0f), null, new Color(200, 200, 200), 0f, new Vector2(0f, 0f), new Vector2(1f, 1f), SpriteEffects.None, 0f);
            if (Game1.oIns.sta == 0)
            {
                Game1.spriteBatch.Draw(Game1.str[5], new Vector2(Game1.oIns.x3[0], Game1.oIns.y3[0]), null, Color.White, 0f, new Vector2(0f, 0f), new Vector2(1f, 1f), SpriteEffects.None, 0f);
                Pc pc = Game1.gameData.pcArray[1] as Pc;
                Game1.spriteBatch.Draw(Game1.str[pc.charStrNo], new Vector2(Game1.oIns.x3[1], Game1.oIns.y3[1]), null, Color.White, 0f, new Vector2(0f, 0f), new Vector2(1f, 1f), SpriteEffects.None, 0f);
                Game1.spriteBatch.Draw(Game1.str[1], new Vector2(Game1.oIns.x3[2], Game1.oIns.y3[2]), null, Color.White, 0f, new Vector2(0f, 0f), new Vector2(1f, 1f), SpriteEffects.None, 0f);
                // Menu cursor placed 25 pixels left and 5 below the x3/y3 position of the
                // highlighted row.
                Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(Game1.oIns.x3[Game1.oIns.InsNo[3]] - 25, Game1.oIns.y3[Game1.oIns.InsNo[3]] + 5), null, Color.White, 0f, new Vector2(0f, 0f), new Vector2(1f, 1f), SpriteEffects.None, 0f);
            }
            if (Game1.oIns.sta == 2)
            {
                Game1.spriteBatch.DrawString(Game1.font2, "次へ", new Vector2(191f, 56f), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font2, "次へ", new Vector2(190f, 55f), Color.White);
                Game1.spriteBatch.DrawString(Game1.font2, "前へ", new Vector2(331f, 56f), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font2, "前へ", new Vector2(330f, 55f), Color.White);
                this.wList(Game1.oIns.InsNo[5]);
            }
            // Party gold is shown top right in every state, padded to five characters.
            Game1.spriteBatch.DrawString(Game1.font2, "Ｇ:", new Vector2(701f, 66f), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font2, "Ｇ:", new Vector2(700f, 65f), Color.White);
            Game1.spriteBatch.DrawString(Game1.font2, Game1.gameData.TotalGold.ToString().PadLeft(5), new Vector2(731f, 66f), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font2, Game1.gameData.TotalGold.ToString().PadLeft(5), new Vector2(730f, 65f), Color.White);
            Game1.spriteBatch.End();
        }
    }
}
