/*
 * Runs a shop screen: it builds a catalogue of tools, weapons and protectors from Game1's data
 * tables into Game1.arrayItemKind, and buys into or sells from the player's inventory in
 * Game1.gameData.arrayItem. Entries in both lists are matched by the pair of wNo and Type3, and a
 * stack is capped at 99. update advances a state machine held in Game1.oIns.sta, with cursor
 * positions in Game1.oIns.InsNo, and draw renders whichever state is current, so the two share
 * that state and are called per frame. The Add* catalogue builders must have filled arrayItemKind
 * before the buy list is used, since buying indexes into it.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using System.Collections;

namespace GARVORO
{
    /// <summary>
    /// Each instance doubles as a catalogue or inventory entry, while the shop methods work on
    /// Game1's shared lists; only draw reads this instance's own gShop.
    /// </summary>
    public class Item
    {
        public int Type = 1;            // 1:アイテム 2:道具 3:武器 4:防具
        public int wNo = 0;             // 武器Ｎｏ、アイテムＮｏ
        public string wName;            // 名前
        public int wBuyG = 0;           // 購入価格
        public int wSellG = 0;          // 売却価格
        public string Explanation;      // 説明
        /// <summary>
        /// Every entry allocates both a Weapon and a Protector; the Add* builders fill only the one
        /// matching the entry's kind.
        /// </summary>
        public Weapon weapon = new Weapon();
        public Protector protector = new Protector();
        /// <summary>
        /// Category key paired with wNo for every lookup: the builders set 1 for weapons, 2 for
        /// tools and 3 for protectors.
        /// </summary>
        public int Type3 = 0;
        /// <summary>
        /// Owned stack size; Add keeps it between 1 and 99 and Del removes the entry once it
        /// reaches 0.
        /// </summary>
        public int Amount;
        /// <summary>
        /// For tools, holds the Range column from the tool table.
        /// </summary>
        public int Type2;
        public int Point = 30;
        public bool Shop;
        public int Use;
        /// <summary>
        /// XmlSerializer skips both textures, so a deserialized Item has them null until they are
        /// assigned again.
        /// </summary>
        [XmlIgnore]
        public Texture2D gShop;
        [XmlIgnore]
        public Texture2D gra;

        private int wItemCnt;

        public ArrayList aryItem = new ArrayList();
        ArrayList aryItem2 = new ArrayList();

        public Item()
        {
            
        }

        private int[] wNoArray = new int[50];
        private int[] wBuyArray = new int[50];
        private bool[] wBuyOK = new bool[50];

        /// <summary>
        /// Appends one catalogue entry per row of Game1.toolsData, copying prices, type, point,
        /// range and use; calling it twice duplicates every tool.
        /// </summary>
        public void AddTools()
        {

            for (int i = 0; i < Game1.toolsData.Length; i++)
            {
                Item item = new Item();
                item.wNo = Game1.toolsData[i].No;
                item.Type3 = 2;
                item.wName = Game1.toolsData[i].Name;
                item.Explanation = Game1.toolsData[i].Explanation;
                item.wBuyG = Game1.toolsData[i].Buy;
                item.wSellG = Game1.toolsData[i].Sell;
                item.Type = Game1.toolsData[i].Type;
                item.Point = Game1.toolsData[i].Point;
                item.Type2 = Game1.toolsData[i].Range;
                item.Use = Game1.toolsData[i].Use;
                Game1.arrayItemKind.Add(item);
            }
        }

        /// <summary>
        /// Appends one weapon entry per row of Game1.weaponData; the Plus and ClassKind columns go
        /// into indices 0 to 2 of the Weapon's arrays, which must hold at least three slots.
        /// </summary>
        public void AddWeapon()
        {

            for (int i = 0; i < Game1.weaponData.Length; i++)
            {
                Item item = new Item();
                item.wNo = Game1.weaponData[i].No;
                item.Type3 = 1;
                item.wName = Game1.weaponData[i].Name;
                item.Explanation = Game1.weaponData[i].Explanation;
                item.wBuyG = Game1.weaponData[i].Buy;
                item.wSellG = Game1.weaponData[i].Sell;
                item.Shop = Game1.weaponData[i].Shop;
                item.Use = Game1.weaponData[i].Use;
                item.weapon.wAtk = Game1.weaponData[i].Atk;
                item.weapon.wEffect = Game1.weaponData[i].Effect;
                item.weapon.wType = Game1.weaponData[i].Type;
                item.weapon.Hit = Game1.weaponData[i].Hit;
                item.weapon.Critical = Game1.weaponData[i].Critical;
                item.weapon.wPlus[0] = Game1.weaponData[i].Plus1;
                item.weapon.wPlus[1] = Game1.weaponData[i].Plus2;
                item.weapon.wPlus[2] = Game1.weaponData[i].Plus3;
                item.weapon.wHani = Game1.weaponData[i].Range;
                item.weapon.wClassNo[0] = Game1.weaponData[i].ClassKind1;
                item.weapon.wClassNo[1] = Game1.weaponData[i].ClassKind2;
                item.weapon.wClassNo[2] = Game1.weaponData[i].ClassKind3;

                Game1.arrayItemKind.Add(item);
            }
        }
        /// <summary>
        /// Works like AddWeapon for protectors, but with five ClassKind columns, so
        /// Protector.wClassNo needs at least five slots.
        /// </summary>
        public void AddProtector()
        {
            for (int i = 0; i < Game1.protectorData.Length; i++)
            {
                Item item = new Item();
                item.wNo = Game1.protectorData[i].No;
                item.Type3 = 3;
                item.wName = Game1.protectorData[i].Name;
                item.Explanation = Game1.protectorData[i].Explanation;
                item.wBuyG = Game1.protectorData[i].Buy;
                item.wSellG = Game1.protectorData[i].Sell;
                item.protector.wDef = Game1.protectorData[i].Def;
                item.protector.wClassNo[0] = Game1.protectorData[i].ClassKind1;
                item.protector.wClassNo[1] = Game1.protectorData[i].ClassKind2;
                item.protector.wClassNo[2] = Game1.protectorData[i].ClassKind3;
                item.protector.wClassNo[3] = Game1.protectorData[i].ClassKind4;
                item.protector.wClassNo[4] = Game1.protectorData[i].ClassKind5;
                item.protector.wType = Game1.protectorData[i].Type;

                Game1.arrayItemKind.Add(item);
            }
        }
        public void AddAll()
        {
            Item item = new Item();
        }

        /// <summary>
        /// Adds one unit of the item whose Type3 equals Type and whose wNo equals ItemNo. With no
        /// matching catalogue entry it returns -1. If the inventory already holds the key, Amount
        /// rises by one and the new count is returned, or 100 when it was already 99 and nothing
        /// changed; e.g. owning 98 returns 99, and a further call returns 100.
        /// </summary>
        public int Add(int Type, int ItemNo)
        {
            foreach (Item item in Game1.arrayItemKind)
            {
                if (item.wNo == ItemNo && item.Type3 == Type)
                {


                    int i =0;
                    foreach(Item item2 in Game1.gameData.arrayItem)
                    {
                        if (item2.wNo == ItemNo && item2.Type3 == Type)
                        {
                            if (item2.Amount < 99)
                            {
                                item2.Amount++;
                                return (item2.Amount);
                            }
                            else
                            {
                                return (100);
                            }
                        }
                        i++;
                    }
                    
                    // On a first purchase the catalogue object itself goes into the inventory, so
                    // from then on the catalogue entry's Amount is the owned count.
                    item.Amount = 1;
                    Game1.gameData.arrayItem.Add(item);
                    return (item.Amount);
                }
            }
            return (-1);
        }

        /// <summary>
        /// Removes one unit of the first inventory entry matching the key and returns what remains.
        /// At zero the entry is dropped at index i, which the break leaves pointing at the match;
        /// e.g. selling the single unit held at index 2 removes index 2.
        /// </summary>
        public int Del(int Type, int ItemNo)
        {
            int i = 0;
            int j = 0;
            foreach(Item item in Game1.gameData.arrayItem)
            {
                if (item.wNo == ItemNo && item.Type3 == Type)
                {
                    item.Amount--;

                    j = item.Amount;
                    break;
                }
                i++;
            }
            if (j == 0)
            {
                Game1.gameData.arrayItem.RemoveAt(i);
            }
            return (j);
        }

        /// <summary>
        /// Runs one frame of shop input on Game1.oIns.sta: 0 is the top menu, 2 the buy list, 3 a
        /// single purchase, 10 the sell list and 11 a single sale.
        /// </summary>
        public void update()
        {
            KeyboardState state = Keyboard.GetState();
            MouseState mouseState = Mouse.GetState();

            switch (Game1.oIns.sta)
            {
                // InsNo[3] chooses among three options and is clamped to 0 to 2.
                case 0:
                    //メニュー選択
                    if (Game1.keyInput("right", state, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        if (Game1.oIns.InsNo[3] < 2)
                        {
                            Game1.oIns.InsNo[3]++;
                        }
                    }
                    if (Game1.keyInput("left", state, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        if (Game1.oIns.InsNo[3] > 0)
                        {
                            Game1.oIns.InsNo[3]--;
                        }
                    }
                    if (Game1.keyInput("push", state, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        switch (Game1.oIns.InsNo[3])
                        {
                            case 0:
                                Game1.oIns.sta = 2;
                                break;
                            case 1:
                                Game1.oIns.sta = 10;
                                break;
                            case 2:
                                // Resets the menu cursor so the shop reopens on its first option,
                                // then switches the scene to the field map.
                                Game1.oIns.InsNo[2] = 0;
                                Game1.oIns.InsNo[3] = 0;
                                Game1.gameData.scene = Game1.Scene.fldMap2;
                                break;
                        }
                    }
                    break;
                case 2:
                    //道具け選択
                    if (Game1.keyInput("up", state, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        if (Game1.oIns.InsNo[4] > 0)
                        {
                            Game1.oIns.InsNo[4]--;
                        }
                    }
                    if (Game1.keyInput("down", state, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        if (Game1.oIns.InsNo[4] < Game1.arrayItemKind.Count)
                        {
                            Game1.oIns.InsNo[4]++;
                        }
                    }
                    if (Game1.keyInput("push", state, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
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
                // Reads no input and lasts one update, returning to the buy list whether or not
                // the purchase went through.
                case 3:
                        //購入
                    Item item = Game1.arrayItemKind[(Game1.oIns.InsNo[4] - 1)] as Item;
                    // Order matters through short-circuiting: Add, which already increments the
                    // stack, runs only after gold and the 99 cap pass, and gold is charged only
                    // when Add returns 99 or less.
                    if (item.wBuyG <= Game1.gameData.TotalGold && item.Amount != 99 && item.Add(item.Type3, item.wNo) <= 99)
                        {
                            Game1.gameData.TotalGold = Game1.gameData.TotalGold - item.wBuyG;
                            Game1.mes.No = 2;
                            Game1.mes.ini("");
                        }
                        Game1.oIns.sta = 2;

                    break;
                case 10:
                    //売却道具け選択
                    if (Game1.keyInput("up", state, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        if (Game1.oIns.InsNo[5] > 0)
                        {
                            Game1.oIns.InsNo[5] -= 1;
                        }
                    }
                    if (Game1.keyInput("down", state, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        if (Game1.oIns.InsNo[5] < Game1.gameData.arrayItem.Count)
                        {
                            Game1.oIns.InsNo[5]++;
                        }
                    }
                    if (Game1.keyInput("push", state, Game1.oldState, mouseState, Game1.mouseOldState))
                    {
                        if (Game1.oIns.InsNo[5] == 0)
                        {
                            Game1.oIns.sta = 0;
                        }
                        else
                        {
                            Game1.oIns.sta = 11;
                        }
                    }
                    break;
                case 11:
                    //売却
                    Item item2 = Game1.gameData.arrayItem[(Game1.oIns.InsNo[5] - 1)] as Item;
                    item2.Del(item2.Type3, item2.wNo);

                    Game1.gameData.TotalGold = Game1.gameData.TotalGold + item2.wSellG;
                    Game1.mes.No = 4;
                    Game1.mes.ini("");
                    // When the sale removed the entry on the last row, the cursor would point past
                    // the list, so it steps back; e.g. with 3 entries, selling the only unit on
                    // row 3 leaves 2 entries and moves the cursor to row 2.
                    if (Game1.oIns.InsNo[5] > Game1.gameData.arrayItem.Count)
                    {
                        Game1.oIns.InsNo[5] -= 1;
                    }
                    Game1.oIns.sta = 10;
                    
                    break;
            }
            // Stored last so the next frame's keyInput calls compare against this frame's input.
            Game1.oldState = state;
            Game1.mouseOldState = mouseState;
        }

        /// <summary>
        /// Draws the buy list: one row per catalogue entry, 30 pixels apart from y 80, showing name
        /// and buy price; rows the player cannot afford are drawn at alpha 50.
        /// </summary>
        public void wList()
        {
            int height =80;
            
            Game1.spriteBatch.Draw(Game1.str[1], new Vector2(50, 50), null, Color.White, 0, new Vector2(0, 0), new Vector2(1, 1), SpriteEffects.None, 0);

            int i = 0;
            foreach (Item item in Game1.arrayItemKind)
            {
                Microsoft.Xna.Framework.Color[] shadowColors = { new Microsoft.Xna.Framework.Color(0, 0, 0, 255), new Microsoft.Xna.Framework.Color(0, 0, 0, 50) };
                Microsoft.Xna.Framework.Color[] textColors = { new Microsoft.Xna.Framework.Color(255, 255, 255, 255), new Microsoft.Xna.Framework.Color(255, 255, 255, 50) };
                
                int colorNo;
                if (Game1.gameData.TotalGold >= item.wBuyG)
                {
                    colorNo = 0;
                }
                else
                {
                    colorNo = 1;
                }

                // Each string is drawn twice, a copy offset by one pixel under the main one,
                // giving a drop shadow.
                Game1.spriteBatch.DrawString(Game1.font, item.wName, new Vector2(50 + 1, height + 1),  shadowColors[colorNo]);
                Game1.spriteBatch.DrawString(Game1.font, item.wName, new Vector2(50, height), textColors[colorNo]);
                // PadLeft(5) right-aligns prices of up to five digits; e.g. 120 is drawn as two
                // spaces, 120, then G.
                Game1.spriteBatch.DrawString(Game1.font, item.wBuyG.ToString().PadLeft(5) + "G", new Vector2(300 + 1, height + 1),  shadowColors[colorNo]);
                Game1.spriteBatch.DrawString(Game1.font, item.wBuyG.ToString().PadLeft(5) + "G", new Vector2(300, height), textColors[colorNo]);
                
                height += 30;
                i++;
            }
            {
                int y = 0;
                {
                    if (Game1.oIns.InsNo[4] != 0)
                    {
                        Item  item = Game1.arrayItemKind[(Game1.oIns.InsNo[4] - 1)] as Item;
                        // The owned count is found by the same wNo and Type3 key that Add uses and
                        // stays 0 when the item is not in the inventory.
                        foreach (Item item2 in Game1.gameData.arrayItem)
                        {
                            if (item2.wNo == item.wNo && item2.Type3 == item.Type3)
                            {
                                y = item2.Amount;
                                break;
                            }
                        }

                        Game1.spriteBatch.DrawString(Game1.font, item.Explanation, new Vector2(50 + 1, 20 + 1), Color.Black);
                        Game1.spriteBatch.DrawString(Game1.font, item.Explanation, new Vector2(50, 20), Color.White);

                        Game1.spriteBatch.DrawString(Game1.font, "所持数  " + y.ToString().PadLeft(5), new Vector2(400 + 1, 230 + 1), Color.Black);
                        Game1.spriteBatch.DrawString(Game1.font, "所持数  " + y.ToString().PadLeft(5), new Vector2(400, 230), Color.White);
                    }
                    // Cursor y is InsNo[4] * 30 + 55, five pixels below each row's top: row 0
                    // gives 55 beside the header at 50, row 1 gives 85 beside the first entry at
                    // 80.
                    Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(25, Game1.oIns.InsNo[4] * 30 + 55), null, Color.White, 0, new Vector2(0, 0), new Vector2(1, 1), SpriteEffects.None, 0);
                }
            }
        }
        /// <summary>
        /// Draws the sell list from the inventory with sell prices, in the same layout as wList,
        /// with InsNo[5] as the cursor.
        /// </summary>
        public void wList2()
        {
            int height = 80;

            Game1.spriteBatch.Draw(Game1.str[1], new Vector2(50, 50), null, Color.White, 0, new Vector2(0, 0), new Vector2(1, 1), SpriteEffects.None, 0);

            int i = 0;
            foreach (Item item in Game1.gameData.arrayItem)
            {
                Game1.spriteBatch.DrawString(Game1.font, item.wName, new Vector2(50 + 1, height + 1), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font, item.wName, new Vector2(50, height), Color.White);
                Game1.spriteBatch.DrawString(Game1.font, item.wSellG.ToString().PadLeft(5) + "G", new Vector2(300 + 1, height + 1), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font, item.wSellG.ToString().PadLeft(5) + "G", new Vector2(300, height), Color.White);
                height += 30;
                i++;
            }
            {
                int y = 0;
                {
                    if (Game1.oIns.InsNo[5] != 0)
                    {
                        Item item = Game1.gameData.arrayItem[(Game1.oIns.InsNo[5] - 1)] as Item;
                        // Only wNo is compared here, and the count shown is the selected entry's
                        // own Amount once any catalogue entry has that number.
                        foreach (Item item2 in Game1.arrayItemKind)
                        {
                            if (item2.wNo == item.wNo)
                            {
                                y = item.Amount;
                                break;
                            }
                        }

                        Game1.spriteBatch.DrawString(Game1.font, item.Explanation, new Vector2(50 + 1, 20 + 1), Color.Black);
                        Game1.spriteBatch.DrawString(Game1.font, item.Explanation, new Vector2(50, 20), Color.White);

                        Game1.spriteBatch.DrawString(Game1.font, "所持数  " + y.ToString().PadLeft(5), new Vector2(400 + 1, 230 + 1), Color.Black);
                        Game1.spriteBatch.DrawString(Game1.font, "所持数  " + y.ToString().PadLeft(5), new Vector2(400, 230), Color.White);
                    }
                    Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(25, Game1.oIns.InsNo[5] * 30 + 55), null, Color.White, 0, new Vector2(0, 0), new Vector2(1, 1), SpriteEffects.None, 0);
                }
            }
        }

        /// <summary>
        /// Draws the shop for the current state inside its own Begin and End pair; states 3 and 11
        /// get only the background and the gold total.
        /// </summary>
        public void draw()
        {
            Game1.spriteBatch.Begin();
            //background1
            Game1.spriteBatch.Draw(gShop, new Vector2(0, 0), null, new Color(200, 200, 200), 0, new Vector2(0, 0), new Vector2(1, 1), SpriteEffects.None, 0);
            if (Game1.oIns.sta == 0)
            {
                Game1.spriteBatch.Draw(Game1.str[0], new Vector2(50, 50), Color.White);
                Game1.spriteBatch.Draw(Game1.str[9], new Vector2(200, 50), Color.White);
                Game1.spriteBatch.Draw(Game1.str[1], new Vector2(350, 50), Color.White);
                // The cursor moves 150 pixels per option, matching the label spacing; option 2
                // puts it at x 325, just left of the label at 350.
                Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(25 + 150 * Game1.oIns.InsNo[3], 55), Color.White);
            }
            if (Game1.oIns.sta == 2)
            {
                wList();
            }
            if (Game1.oIns.sta == 10)
            {
                wList2();
            }

            {
                int i = 200;
                // The gold total is drawn in every state, shadowed like the list text.
                Game1.spriteBatch.DrawString(Game1.font, Game1.gameData.TotalGold.ToString().PadLeft(5) + "G", new Vector2(401, 200 + 1), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font, Game1.gameData.TotalGold.ToString().PadLeft(5) + "G", new Vector2(400, i), Color.White);

            }

            Game1.spriteBatch.End();
        }
    }
}
