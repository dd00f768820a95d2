/*
 * Runs the item menu as a per-frame state machine on SwNo: Update and Draw both dispatch on it, so
 * a state chosen in Update decides what Draw shows. The list state pages Game1.gameData.arrayItem
 * twenty items at a time in two columns, and keeps the selection in KeyNo. Pushing a usable party
 * item leads to a target state that heals or warps at once, or in battle queues a command on
 * Game1.battle.pcBattleCommand. Each input handler reads keys against Game1.oldState and
 * Game1.mouseOldState, then saves the current state there for the next frame. Cancel returns
 * control to the battle or the menu window.
 */
using System;
using System.Collections.Generic; using System.Linq; using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MyDataTypes;

namespace GARVORO
{
	public class ItemWindow
	{
		GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont font;
        int ItemStart;
        /// <summary>
        /// Cursor state shared by the states: [1] absolute item index, [2] row on the page (also
        /// the action-menu cursor in Update2), [3] column 0 or 1 (also the PC cursor in Update3),
        /// [4] target PC or yes/no choice, [5] page number, [6] slot 0-19 within the page, equal to
        /// row*2+column. [0] is the acting PC for the action states.
        /// </summary>
        int[] KeyNo = new int[7];
        int KeyNoI;
        /// <summary>
        /// Current state, public so other code can set it. 0 re-enters the list on the next Update.
        /// 99, and any other value without a case, makes both Update and Draw do nothing.
        /// </summary>
        public int SwNo;
        /// <summary>
        /// Refreshed on every Update call; in battle the heal command is built on pcArray[PlNo].
        /// </summary>
        int PlNo; //プレイヤー判別
        /// <summary>
        /// Type2 of the item being targeted, kept from Update20 so that Draw20 can pass it to the
        /// status view.
        /// </summary>
        int itemType2;
        /// <summary>
        /// Scratch reference that Draw3 reuses for each PC in turn.
        /// </summary>
        Pc pc0;
        /// <summary>
        /// Chooses between the first and the battle branches of Update6, Update7 and Update9; it is
        /// 0 unless set, which takes the first branch.
        /// </summary>
        int Mode;
        public int HpPlus = 100;

        //アイテムデータ登録
        public ItemWindow()
        {
            // References are taken from Game1's static fields at construction, so Game1 must have
            // assigned them before an ItemWindow is built, or these stay null.
            spriteBatch = Game1.spriteBatch;
            graphics = Game1.graphics;
            font = Game1.font;
        }

        public void Update(int PlNo)
        {
            this.PlNo = PlNo;
            switch (SwNo)
            {
                case 0:
                    UpdateIni();
                    break;
                case 10:
                    Update10();
                    break;
                case 20:
                    Update20();
                    break;
                case 2:
                    Update2();
                    break;
                case 3:
                    Update3();
                    break;
                case 6:
                    Update6();
                    break;
                case 7:
                    Update7();
                    break;
                case 8:
                    Update8();
                    break;
                case 9:
                    Update9();
                    break;
            }
        }

        void UpdateIni()
        {
            // Takes one frame: Draw has no case for 0, so nothing is drawn until the list shows on
            // the next frame.
            SwNo = 10;
        }

        public void Update10()
        {
            KeyboardState keyboardState = Keyboard.GetState();
            MouseState mouseState = Mouse.GetState();
            int loopEnd;
            // Items on the current page: 45 items on page 2 give 45 - 40 = 5, while page 0 gives
            // 45, capped to 20 below.
            loopEnd = Game1.gameData.arrayItem.Count - KeyNo[5] * 20; //あまり数
            if (loopEnd > 20)
            {
                loopEnd = 20;
            }
            // Navigation and use only run while the selection points at an existing item, so an
            // empty list goes straight to cancel handling.
            if (Game1.gameData.arrayItem.Count > KeyNo[1])
            {
                // Up and down move a whole row, which is two slots in the two-column grid; the
                // KeyNo[6] checks keep the cursor on the current page.
                if (Game1.keyInput("up", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true && KeyNo[6] - 2 >= 0)
                {
                    KeyNo[1] = KeyNo[1] - 2;
                    KeyNo[2]--;
                    KeyNo[6] = KeyNo[6] - 2;
                }
                if (Game1.keyInput("down", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true && KeyNo[6] + 2 < loopEnd)
                {
                    KeyNo[1] = KeyNo[1] + 2;
                    KeyNo[2]++;
                    KeyNo[6] = KeyNo[6] + 2;
                }

                // Right from the right column turns to the next page, only if (page+1)*20 is below
                // the item count, and lands top-left. From the left column it steps right only if
                // that slot holds an item.
                if (Game1.keyInput("right", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true)
                {
                    if (KeyNo[3] == 1 && (KeyNo[5] + 1) * 20 < Game1.gameData.arrayItem.Count)
                    {
                        KeyNo[6] = 0;
                        KeyNo[5]++;
                        KeyNo[1] = KeyNo[5] * 20;
                        KeyNo[3] = 0;
                        KeyNo[2] = 0;
                    }
                    else if (KeyNo[3] == 0 && loopEnd > KeyNo[6] + 1)
                    {
                        KeyNo[6]++;
                        KeyNo[1]++;
                        KeyNo[3]++;
                    }
                }
                // Left from the right column steps back one slot; from the left column it turns to
                // the previous page and lands on the right column of the same row. On page 1, row
                // 3, left column, KeyNo[1] 26 becomes 7, KeyNo[6] 6 becomes 7, and KeyNo[2] stays
                // 3.
                if (Game1.keyInput("left", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true)
                {
                    if (KeyNo[3] == 1)
                    {
                        KeyNo[1]--;
                        KeyNo[3]--;
                        KeyNo[6]--;
                    }
                    else if (KeyNo[3] == 0 && KeyNo[5] > 0)
                    {
                        KeyNo[5]--;
                        KeyNo[1] = KeyNo[1] - 19;
                        KeyNo[3] = 1;
                        KeyNo[6]++;
                    }
                }

                //アイテム等が持っている情報が異なるので、とりあえずアイテムで設定しておく
                Item arrayItem = Game1.gameData.arrayItem[KeyNo[1]] as Item;

                // The item was read after the moves above, so it is the newly selected one.
                if (Game1.keyInput("push", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true)
                {
                    // Push only works when the item may be used here (in battle with Use 0 or 2,
                    // or outside battle inside a dungeon with Use 0 or 1) and Type3 is 2. Draw10
                    // applies the same test to colour items white.
                    if ((Game1.gameData.battleFlg && (arrayItem.Use == 0 || arrayItem.Use == 2)) || (!Game1.gameData.battleFlg && Game1.gameData.dungeonFlg && (arrayItem.Use == 0 || arrayItem.Use == 1)))
                    {
                        if (arrayItem.Type3 == 2)//パーティ
                        {
                            SwNo = 20;
                        }
                    }
                }
            }
            if (Game1.keyInput("cancel", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true)
            {
                Game1.SePlay("A1_18278");
                // In battle, cancel hands back to the battle by setting battleNo to 35; elsewhere
                // it clears menuWindow.prim. Either way SwNo 0 re-enters the list the next time
                // this window is updated.
                if (Game1.gameData.battleFlg)
                {
                    Game1.battle.battleNo = 35;
                    SwNo = 0;
                }
                else
                {
                    SwNo = 0;
                    Game1.menuWindow.prim = 0;
                }
            }

            // Saved after every keyInput call of this frame; keyInput receives it as the previous
            // state on the next frame.
            Game1.oldState = keyboardState;
            Game1.mouseOldState = mouseState;
        }

        public void Update20()
        {
            // The item chosen in the list. Its Type2 decides whether the target can be switched
            // (1) or whether the heal also reaches the other PC (2).
            var arrayItem = Game1.gameData.arrayItem[KeyNo[1]] as Item;
            itemType2 = (int)arrayItem.Type2;
            KeyboardState keyboardState = Keyboard.GetState();
            MouseState mouseState = Mouse.GetState();
            if (arrayItem.Type2 == 1)
            {
                // Target choice between PC 0 and PC 1, offered only for Type2 1 items.
                if (Game1.keyInput("up", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true && KeyNo[4] > 0)
                {
                    KeyNo[4]--;
                }
                if (Game1.keyInput("down", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true && KeyNo[4] < 1)
                {
                    KeyNo[4]++;
                }
            }
            if (Game1.keyInput("push", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true)
            {
                // data is the chosen PC and other is the remaining one of PCs 0 and 1, through 1 -
                // KeyNo[4].
                Pc data = Game1.gameData.pcArray[KeyNo[4]] as Pc;
                Pc other = Game1.gameData.pcArray[1 - KeyNo[4]] as Pc;
                // Stays 0 when nothing is consumed, so a heal that does nothing also reaches the
                // cursor reset below.
                int del = 0;
                switch (arrayItem.Type) //回復,ワープ
                {
                    case 1://回復
                        // In battle the heal is not applied here. The acting PC gets the item
                        // command, name, effect and target, is written back and queued on
                        // pcBattleCommand, and battleNo 49 moves the battle on. The item is
                        // removed at once through Del.
                        if (Game1.gameData.battleFlg) //戦闘中
                        {
                            var pcBattle = Game1.gameData.pcArray[PlNo] as Pc;
                            pcBattle.ComType = 3;
                            pcBattle.ComItemName = arrayItem.wName;
                            pcBattle.ComMgcKouka = arrayItem.Point;
                            pcBattle.ComItemTarget = KeyNo[4];
                            Game1.gameData.pcArray[PlNo] = pcBattle;
                            Game1.battle.pcBattleCommand.Add(pcBattle);
                            Game1.battle.battleNo = 49;
                            del = arrayItem.Del(2, arrayItem.wNo);
                            SwNo = 0;
                        }
                        else if (data.MHp > data.hp || (itemType2 == 2 && other.MHp > other.hp))
                        {
                            // Healing is capped at MHp: hp 80, MHp 100 and Point 50 give 100, not
                            // 130.
                            if(data.MHp < data.hp +arrayItem.Point)
                            {
                                data.hp = data.MHp;
                            }
                            else
                            {
                                data.hp = data.hp + arrayItem.Point;
                            }
                            if (itemType2 == 2) //全体
                            {
                                other.hp = Math.Min(other.MHp, other.hp + arrayItem.Point);
                            }
                            del = arrayItem.Del(2, arrayItem.wNo);
                            SwNo = 0;
                        }
                        // Returns the cursor to the first item on page 0. This also happens when
                        // del stayed 0 because nothing was used.
                        if (del == 0) //0アイテム,1：装備装着
                        {
                            KeyNo[5] = 0;
                            KeyNo[1] = 0;
                            KeyNo[3] = 0;
                            KeyNo[6] = 0;
                            KeyNo[2] = 0;
                        }
                        break;
                    case 2://ワープ
                        // Warp leaves the dungeon by switching to the script scene in the common1
                        // file. The jump label depends on the current dungeon level 1 to 5; any
                        // other level keeps the previous stArrayData2.
                        Game1.gameData.scene =  Game1.Scene.Script;
                        Game1.gameData.scriptFlg = true;
                        Game1.gameData.dungeonFlg = false;
                        Game1.gameData.stScriptFile = "common1";
                        switch (Game1.gameData.DungeonLvNow)
                        {
                            case 1:
                                Game1.gameData.stArrayData2 = "*DUN_OUT";
                                break;
                            case 2:
                                Game1.gameData.stArrayData2 = "*DUN_OUT2";
                                break;
                            case 3:
                                Game1.gameData.stArrayData2 = "*DUN_OUT3";
                                break;
                            case 4:
                                Game1.gameData.stArrayData2 = "*DUN_OUT4";
                                break;
                            case 5:
                                Game1.gameData.stArrayData2 = "*DUN_OUT5";
                                break;
                        }
                        Game1.gameData.script.Goto("tAdv");
                        Game1.gameData.dungeon.returnFlg = true;
                        SwNo = 0;
                        Game1.menuWindow.prim = 0;
                        del = arrayItem.Del(2, arrayItem.wNo);
                        // Warp also fully restores HP and MP and clears jyotai for PCs 0 and 1.
                        var pc1 = Game1.gameData.pcArray[0] as Pc;
                        pc1.hp = pc1.MHp;
                        pc1.mp = pc1.MMp;
                        pc1.jyotai = 0;
                        Game1.gameData.pcArray[0] = pc1;
                        var pc2 = Game1.gameData.pcArray[1] as Pc;
                        pc2.hp = pc2.MHp;
                        pc2.mp = pc2.MMp;
                        pc2.jyotai = 0;
                        Game1.gameData.pcArray[1] = pc2;
                        break;
                }

                // If removing the item left the selection past the end, it moves to the new last
                // item, and page, slot, column and row are rebuilt from it. With 40 items and
                // index 40 this gives index 39, page 1, slot 19, column 1, row 9. The KeyNo[1] > 0
                // test keeps an emptied list at index 0.
                if (KeyNo[1] >= Game1.gameData.arrayItem.Count && KeyNo[1] > 0)//アイテム数
                {
                    KeyNo[1] = Game1.gameData.arrayItem.Count - 1;//アイテム数
                    KeyNo[5] = KeyNo[1] / 20;
                    KeyNo[6] = KeyNo[1] % 20;
                    KeyNo[3] = KeyNo[1] % 2;
                    KeyNo[2] = KeyNo[6] / 2;
                }
            }
            // Cancel returns to the list without using the item.
            if (Game1.keyInput("cancel", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true)
            {
                Game1.SePlay("A1_18278");
                SwNo = 10;
            }

            Game1.oldState = keyboardState;
            Game1.mouseOldState = mouseState;
        }

        void Update2()//メイン（使う　あげる　捨てる）
        {
            KeyboardState keyboardState = Keyboard.GetState();
            MouseState mouseState = Mouse.GetState();
            // Action menu with three entries; KeyNo[2] serves as its cursor from 0 to 2, matching
            // the rows drawn by Draw2.
            if (Game1.keyInput("up", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true && KeyNo[2] > 0)
            {
                KeyNo[2]--;
            }
            if (Game1.keyInput("down", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true && KeyNo[2] < 2)
            {
                KeyNo[2]++;
            }
            if (Game1.keyInput("push", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true)
            {
                // Clears KeyNo[3] before moving on, since Update3 and Update7 read it as a PC
                // choice.
                KeyNo[3] = 0;
                Game1.SePlay("A1_19293");
                switch (KeyNo[2])
                {
                    case 0: //使う
                        var data = Game1.gameData.pcArray[KeyNo[0]] as Pc;
                        break;
                    case 1: //渡す
                        SwNo = 7;
                        break;
                    case 2: //捨てる
                        SwNo = 8;
                        break;
                }
            }
            if (Game1.keyInput("cancel", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true)
            {
                Game1.SePlay("A1_18278");
                // Cancel sets SwNo 1, which has no case in Update or Draw.
                SwNo = 1;
            }

            Game1.oldState = keyboardState;
            Game1.mouseOldState = mouseState;
        }

        void Update3()//PC切り替え
        {
            KeyboardState keyboardState = Keyboard.GetState();
            MouseState mouseState = Mouse.GetState();
            // PC cursor over every entry of pcArray. Push goes to Update6; cancel goes back to the
            // action menu.
            if (Game1.keyInput("up", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true && KeyNo[3] > 0)
            {
                KeyNo[3]--;
            }
            if (Game1.keyInput("down", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true && KeyNo[3] < Game1.gameData.pcArray.Count - 1)
            {
                KeyNo[3]++;
            }
            if (Game1.keyInput("push", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true)
            {
                Game1.SePlay("A1_19293");
                SwNo = 6;
            }
            if (Game1.keyInput("cancel", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true)
            {
                Game1.SePlay("A1_18278");
                SwNo = 2;
            }

            Game1.oldState = keyboardState;
            Game1.mouseOldState = mouseState;
        }

        void Update6()//アイテム使用の対象決定
        {
            var data = Game1.gameData.pcArray[KeyNo[0]] as Pc;
            var pc01 = Game1.gameData.pcArray[0] as Pc;
            if (Mode == 0)//銅鏡の使用
            {
            }
            else//アイテムを使う（バトル中）
            {
                // In battle the acting PC KeyNo[0] gets the use command, with turn[1] = 1 for an
                // item and turn[2] holding the target picked in Update3. It is written back and
                // queued, and SwNo 99 then idles the window.
                var pc0 = Game1.gameData.pcArray[KeyNo[0]] as Pc;
                pc0.ComType = 3;//使うコマンド
                pc0.turn[1] = 1;//アイテム
                pc0.turn[2] = KeyNo[3];//対象
                Game1.gameData.pcArray[KeyNo[0]] = pc0;
                Game1.battle.pcBattleCommand.Add(pc0);
                SwNo = 99;
            }
        }

        void Update7()//アイテムを渡す（パーティの振り分け）
        {
            // Picks the other PC (1 when KeyNo[3] is 0, else 0), writes both PCs back as they are,
            // then idles at 99.
            if (Mode == 0)//アイテムの移動　とりあえず預かる
            {
                var pc0 = Game1.gameData.pcArray[KeyNo[0]] as Pc;
                Game1.gameData.pcArray[KeyNo[0]] = pc0;
                int PcData = 0;
                if (KeyNo[3] == 0)
                {
                    PcData = 1;
                }
                else
                {
                    PcData = 0;
                }
                var pc01 = Game1.gameData.pcArray[PcData] as Pc;
                Game1.gameData.pcArray[PcData] = pc01;
                SwNo = 99;
            }
            else//アイテムを持たせる（バトル中）
            {
                var data = Game1.gameData.pcArray[KeyNo[0]] as Pc;
                // In battle the acting PC gets swap command 6. turn[0] holds the selected item
                // index, and turn[1] holds the other of PCs 0 and 1 relative to KeyNo[0].
                data.ComType = 6;//装備交換

                //ここでアイテムとPCを決定する
                data.turn[0] = KeyNo[1];//選択したアイテム
                int PcData = 0;
                if (KeyNo[0] == 0)
                {
                    PcData = 1;
                }
                else
                {
                    PcData = 0;
                }
                data.turn[1] = PcData;
                Game1.battle.pcBattleCommand.Add(data);
                SwNo = 99;
            }
        }

        void Update8()//捨てる
        {
            KeyboardState keyboardState = Keyboard.GetState();
            MouseState mouseState = Mouse.GetState();
            // Yes/no cursor, bounded by pcArray.Count - 1, which matches the two Draw8 rows when
            // there are two PCs.
            if (Game1.keyInput("up", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true && KeyNo[4] > 0)
            {
                KeyNo[4]--;
            }
            if (Game1.keyInput("down", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true && KeyNo[4] < Game1.gameData.pcArray.Count - 1)
            {
                KeyNo[4]++;
            }

            if (Game1.keyInput("push", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true)
            {
                Game1.SePlay("A1_19293");
                // Yes (0) goes on to Update9; no and cancel both return to the action menu.
                if (KeyNo[4] == 0)
                {
                    SwNo = 9;
                }
                else
                {
                    SwNo = 2;
                }
            }
            if (Game1.keyInput("cancel", keyboardState, Game1.oldState, mouseState, Game1.mouseOldState) == true)
            {
                Game1.SePlay("A1_18278");
                SwNo = 2;
            }

            Game1.oldState = keyboardState;
            Game1.mouseOldState = mouseState;
        }

        private void Update9()
        {
            if (Mode == 0)
            {
                // The PC is written back unchanged, and the window idles.
                var pc0 = Game1.gameData.pcArray[KeyNo[0]] as Pc;
                Game1.gameData.pcArray[KeyNo[0]] = pc0;
                SwNo = 99;
            }
            else//アイテムを捨てる（バトル中）
            {
                // In battle, Mode minus one picks the PC, which gets discard command 7 with the
                // item index in turn[0] before being queued.
                var data = Game1.gameData.pcArray[Mode - 1] as Pc;
                data.ComType = 7;//捨てるコマンド

                //ここでアイテムとPCを決定する
                data.turn[0] = KeyNo[1];//選択したアイテム
                Game1.battle.pcBattleCommand.Add(data);
                SwNo = 99;
            }
        }

        public void Draw()
        {
            // Only these states draw; 0, 6, 7, 9 and 99 draw nothing from this window.
            switch (SwNo)
            {
                case 10:
                    Draw10();
                    break;
                case 20:
                    Draw20();
                    break;
                case 2:
                    Draw2();
                    break;
                case 3:
                    Draw3();
                    break;
                case 8:
                    Draw8();
                    break;
                case 60:
                    Draw60();
                    break;
            }
        }

        void Draw10()
        {
            // Index of the first item on the current page; it advances by one for each drawn slot.
            int itemStart = KeyNo[5] * 20;
            spriteBatch.Draw(Game1.Window2, new Vector2(100, 50), Color.White);
            spriteBatch.Draw(Game1.Window1, new Vector2(100, 130), Color.White);

            // Ten rows by two columns, 290 px apart across and 30 px down. The inner break stops
            // at the end of the list, and every later row breaks at once too.
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (Game1.gameData.arrayItem.Count <= itemStart)//アイテム数
                    {
                        break;
                    }
                    var arrayItem = Game1.gameData.arrayItem[itemStart] as Item;//キャスト
                    Color color;

                    // Same usability test as the push in Update10, so white marks exactly the
                    // items that push would accept.
                    if ((Game1.gameData.battleFlg && (arrayItem.Use == 0 || arrayItem.Use== 2)) || (!Game1.gameData.battleFlg && Game1.gameData.dungeonFlg && (arrayItem.Use == 0 || arrayItem.Use== 1)))
                    {
                        if (arrayItem.Type3 == 2)//使えるアイテムは白で表示
                        {
                            color = new Color(255, 255, 255);//黒背景で白文字
                        }
                        else
                        {
                            color = new Color(125, 125, 125);
                        }
                    }
                    else
                    {
                        color = new Color(125, 125, 125);
                    }
                    //影
                    
                    spriteBatch.DrawString(font, arrayItem.wName, new Vector2(140 + j * 290 + 1, 150 + i * 30 + 1), Color.Black);
                    // The black copy drawn just before, one pixel down and right, is a shadow
                    // under this coloured text. Amounts are padded to two characters so that
                    // single digits line up.
                    spriteBatch.DrawString(font, arrayItem.wName, new Vector2(140 + j * 290, 150 + i * 30), color);
                    spriteBatch.DrawString(font, "：" + arrayItem.Amount.ToString().PadLeft(2), new Vector2(350 + j * 290 + 1, 150 + i * 30 + 1), Color.Black);
                    spriteBatch.DrawString(font, "：" + arrayItem.Amount.ToString().PadLeft(2), new Vector2(350 + j * 290, 150 + i * 30), color);
                    itemStart++;
                }
            }
            //説明
            if (Game1.gameData.arrayItem.Count <= KeyNo[1])//アイテム数
            {
                // With no item under the cursor, the explanation, page counter and cursor are all
                // skipped.
                return;
            }
            var arrayItem2 = Game1.gameData.arrayItem[KeyNo[1]] as Item;//キャスト
            //影
            spriteBatch.DrawString(font, arrayItem2.Explanation, new Vector2(141, 81), Color.Black);
            spriteBatch.DrawString(font, arrayItem2.Explanation, new Vector2(140, 80), Color.White);

            // Page counter shown as current/total, with pages counted from one.
            spriteBatch.DrawString(font, (KeyNo[5] + 1).ToString().PadLeft(3), new Vector2(366, 451), Color.Black);
            spriteBatch.DrawString(font, (KeyNo[5] + 1).ToString().PadLeft(3), new Vector2(365, 450), Color.White);
            //影
            spriteBatch.DrawString(font, "/", new Vector2(411, 451), Color.Black);
            spriteBatch.DrawString(font, "/", new Vector2(410, 450), Color.White);
            // Total pages round up: 45 items give ceil(2.25) = 3, and an empty list gives 0.
            double cnt = System.Math.Ceiling((double)Game1.gameData.arrayItem.Count / 20);
            spriteBatch.DrawString(font, cnt.ToString().PadLeft(3), new Vector2(431, 451), Color.Black);
            spriteBatch.DrawString(font, cnt.ToString().PadLeft(3), new Vector2(430, 450), Color.White);

            // Cursor sits left of the selected slot, using the same 290 and 30 px steps as the
            // grid.
            spriteBatch.Draw(Game1.Cursole, new Vector2(115 + KeyNo[3] * 290, 155 + KeyNo[2] * 30), Color.White);
        }

        void Draw20()
        {
            // Passes the target and the Type2 saved by the last Update20.
            Game1.menuWindow.StatusDraw(KeyNo[4],itemType2);
        }

        void Draw2()
        {
                spriteBatch.DrawString(font, "どうする？", new Vector2(241, 446), Color.Black);
                spriteBatch.DrawString(font, "どうする？", new Vector2(240, 445), Color.White);
                spriteBatch.DrawString(font, "つかう", new Vector2(241, 474), Color.Black);
                spriteBatch.DrawString(font, "つかう", new Vector2(240, 473), Color.White);
                spriteBatch.DrawString(font, "わたす", new Vector2(241, 502), Color.Black);
                spriteBatch.DrawString(font, "わたす", new Vector2(240, 501), Color.White);
                spriteBatch.DrawString(font, "すてる", new Vector2(241, 530), Color.Black);
                spriteBatch.DrawString(font, "すてる", new Vector2(240, 529), Color.White);
                // Rows are 28 px apart, so KeyNo[2] values 0 to 2 point at つかう, わたす and すてる.
                spriteBatch.Draw(Game1.Cursole, new Vector2(215, 473 + KeyNo[2] * 28), Color.White);
        }

        void Draw3()
        {
            int i = 0;
            for (int k = 0; k < Game1.gameData.pcArray.Count; k++)
            {
                pc0 = Game1.gameData.pcArray[k] as Pc;
                // Values are shown divided by ten with one decimal: hp 125 and MHp 300 display as
                // 12.5/30.0.
                spriteBatch.DrawString(font, "HP:" + (pc0.hp / 10f).ToString("0.0") + "/" + (pc0.MHp / 10f).ToString("0.0"), new Vector2(501, 445 + i + 1), Color.Black);
                spriteBatch.DrawString(font, "HP:" + (pc0.hp / 10f).ToString("0.0") + "/" + (pc0.MHp / 10f).ToString("0.0"), new Vector2(500, 445 + i), Color.White);
                spriteBatch.DrawString(font, "MP:" + (pc0.mp / 10f).ToString("0.0") + "/" + (pc0.MMp / 10f).ToString("0.0"), new Vector2(501, 470 + i + 1), Color.Black);
                spriteBatch.DrawString(font, "MP:" + (pc0.mp / 10f).ToString("0.0") + "/" + (pc0.MMp / 10f).ToString("0.0"), new Vector2(500, 470 + i), Color.White);
                i = i + 55;
            }
            // Each PC block is 55 px tall, matching the cursor step.
            spriteBatch.Draw(Game1.Cursole, new Vector2(215, 460 + KeyNo[3] * 55), Color.White);
        }

        void Draw8()
        {
            spriteBatch.DrawString(font, "よろしいですか？", new Vector2(241, 426), Color.Black);
            spriteBatch.DrawString(font, "よろしいですか？", new Vector2(240, 425), Color.White);
            spriteBatch.DrawString(font, "はい", new Vector2(241, 456), Color.Black);
            spriteBatch.DrawString(font, "はい", new Vector2(240, 455), Color.White);
            spriteBatch.DrawString(font, "いいえ", new Vector2(241, 486), Color.Black);
            spriteBatch.DrawString(font, "いいえ", new Vector2(240, 485), Color.White);
            // Cursor rows are 30 px apart: KeyNo[4] 0 marks はい, and 1 marks いいえ.
            spriteBatch.Draw(Game1.Cursole, new Vector2(215, 455 + KeyNo[4] * 30), Color.White);
        }

        void Draw60()
        {
        }
	}
}
