/*
 * Runs two map selection screens, each with its own update and draw pair, that move a cursor over
 * a fixed list of entries and switch the shared game scene when one is chosen. The first screen
 * keeps its cursor in Game1.oIns.InsNo[0] over entries 0 to 5, where entries 2 to 5 can only be
 * reached once DungeonLv is at least that number; entry 0 opens the second screen and entries 1 to
 * 5 start a dungeon script. The second screen keeps its cursor in InsNo[1] over 0 to 4, skipping
 * entry 1, and leads back to the first screen or to the weapon, item and armor scenes. Input is
 * acted on only while MesFlg is false, and both draw methods finish with the shared week counter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace GARVORO
{
    /// <summary>
    /// Holds the textures both screens draw; all other state it reads and writes lives in static
    /// members of Game1.
    /// </summary>
    class fldMap
    {
        /// <summary>
        /// Background for the first screen, drawn full size at the origin by draw1.
        /// </summary>
        public Texture2D fldMap1;
        /// <summary>
        /// Background for the second screen, drawn by draw2.
        /// </summary>
        public Texture2D fldMap2;
        /// <summary>
        /// Cursor sprite, placed at the coordinate pair that the current InsNo entry selects.
        /// </summary>
        public Texture2D gIns;

        /// <summary>
        /// Handles one frame of input for the first screen; while MesFlg is set it only refreshes
        /// the previous input snapshots.
        /// </summary>
        public void update1()
        {
            KeyboardState kstate = Keyboard.GetState();
            MouseState mstate = Mouse.GetState();

            if (Game1.mes.MesFlg == false)//basis★
            {
                // Cancel opens the menu window and sets fldMapFlg while clearing fldMapFlg2, the
                // reverse of what update2 sets, so the pair differs by which screen opened the
                // menu.
                if (Game1.keyInput("cancel", kstate, Game1.oldState, mstate, Game1.mouseOldState) == true)
                {
                    Game1.SePlay("A1_19293");

                    Game1.gameData.menuWindowFig = true;
                    Game1.gameData.scene = Game1.Scene.MenuWindow;

                    Game1.gameData.fldMapFlg = true;
                    Game1.gameData.fldMapFlg2 = false;
                }

                // Up wraps from 0 to 5, then the descending checks let one press pass every locked
                // entry: with DungeonLv 2, 0 goes to 5, then 4, then 3 and stops at 2; with
                // DungeonLv 1 it falls through to 1. Entries 0 and 1 are never locked.
                if (Game1.keyInput("up", kstate, Game1.oldState, mstate, Game1.mouseOldState) == true)
                {
                    if (Game1.oIns.InsNo[0] == 0)
                    {
                        Game1.oIns.InsNo[0] = 5;
                    }
                    else
                    {
                        Game1.oIns.InsNo[0] = Game1.oIns.InsNo[0] - 1;
                    }

                    // These checks must stay in descending order so each drop can feed the next
                    // check.
                    if (Game1.oIns.InsNo[0] == 5 && Game1.gameData.DungeonLv < 5)
                    {
                        Game1.oIns.InsNo[0] = Game1.oIns.InsNo[0] - 1;
                    }
                    if (Game1.oIns.InsNo[0] == 4 && Game1.gameData.DungeonLv < 4)
                    {
                        Game1.oIns.InsNo[0] = Game1.oIns.InsNo[0] - 1;
                    }
                    if (Game1.oIns.InsNo[0] == 3 && Game1.gameData.DungeonLv < 3)
                    {
                        Game1.oIns.InsNo[0] = Game1.oIns.InsNo[0] - 1;
                    }
                    if (Game1.oIns.InsNo[0] == 2 && Game1.gameData.DungeonLv < 2)
                    {
                        Game1.oIns.InsNo[0] = Game1.oIns.InsNo[0] - 1;
                    }
                }

                // Down steps forward and the ascending checks skip locked entries: with DungeonLv
                // 2, 2 goes to 3, then 4, then 5 and finally wraps to 0.
                if (Game1.keyInput("down", kstate, Game1.oldState, mstate, Game1.mouseOldState) == true)
                {
                    if (Game1.oIns.InsNo[0] == 5)
                    {
                        Game1.oIns.InsNo[0] = 0;
                    }
                    else
                    {
                        Game1.oIns.InsNo[0]++;
                        if (Game1.oIns.InsNo[0] == 2 && Game1.gameData.DungeonLv < 2)
                        {
                            Game1.oIns.InsNo[0] = Game1.oIns.InsNo[0] + 1;
                        }
                        if (Game1.oIns.InsNo[0] == 3 && Game1.gameData.DungeonLv < 3)
                        {
                            Game1.oIns.InsNo[0] = Game1.oIns.InsNo[0] + 1;
                        }
                        if (Game1.oIns.InsNo[0] == 4 && Game1.gameData.DungeonLv < 4)
                        {
                            Game1.oIns.InsNo[0] = Game1.oIns.InsNo[0] + 1;
                        }

                        // Reaching 5 while it is locked wraps to 0 rather than stepping past the
                        // end of the list.
                        if (Game1.oIns.InsNo[0] == 5 && Game1.gameData.DungeonLv < 5)
                        {
                            Game1.oIns.InsNo[0] = 0;
                        }

                    }
                }

                // Confirm acts on the current entry; the ifs exclude each other because each tests
                // a different index.
                if (Game1.keyInput("push", kstate, Game1.oldState, mstate, Game1.mouseOldState) == true)
                {
                    // Entry 0 switches to the second map screen without a sound or a script.
                    if (Game1.oIns.InsNo[0] == 0)
                    {
                        Game1.gameData.scene = Game1.Scene.fldMap2;
                    }


                    // Entries 1 to 5 record the chosen dungeon in DungeonLvNow, set the script
                    // file and that dungeon's entry label, switch to the Script scene and then
                    // call Goto; entry 1 has no DungeonLv guard.
                    if (Game1.oIns.InsNo[0] == 1)
                    {
                        Game1.gameData.DungeonLvNow = 1;

                        Game1.gameData.scene = Game1.Scene.Script;
                        Game1.gameData.stScriptFile = "common1";
                        Game1.gameData.stArrayData2 = "*Dun1_Enter";
                        Game1.gameData.script.Goto("tAdv");
                    }

                    // The DungeonLv guard repeats the lock the cursor keeps, so confirm does
                    // nothing if InsNo[0] holds a locked index.
                    if (Game1.gameData.DungeonLv >= 2 && Game1.oIns.InsNo[0] == 2)
                    {
                        Game1.gameData.DungeonLvNow = 2;

                        Game1.gameData.scene = Game1.Scene.Script;
                        Game1.gameData.stScriptFile = "common1";
                        Game1.gameData.stArrayData2 = "*Dun2_Enter";
                        Game1.gameData.script.Goto("tAdv");
                    }

                    if (Game1.gameData.DungeonLv >= 3 && Game1.oIns.InsNo[0] == 3)
                    {
                        Game1.gameData.DungeonLvNow = 3;

                        Game1.gameData.scene = Game1.Scene.Script;
                        Game1.gameData.stScriptFile = "common1";
                        Game1.gameData.stArrayData2 = "*Dun3_Enter";
                        Game1.gameData.script.Goto("tAdv");
                    }

                    if (Game1.gameData.DungeonLv >= 4 && Game1.oIns.InsNo[0] == 4)
                    {
                        Game1.gameData.DungeonLvNow = 4;

                        Game1.gameData.scene = Game1.Scene.Script;
                        Game1.gameData.stScriptFile = "common1";
                        Game1.gameData.stArrayData2 = "*Dun4_Enter";
                        Game1.gameData.script.Goto("tAdv");
                    }

                    if (Game1.gameData.DungeonLv >= 5 && Game1.oIns.InsNo[0] == 5)
                    {
                        Game1.gameData.DungeonLvNow = 5;

                        Game1.gameData.scene = Game1.Scene.Script;
                        Game1.gameData.stScriptFile = "common1";
                        Game1.gameData.stArrayData2 = "*Dun5_Enter";
                        Game1.gameData.script.Goto("tAdv");
                    }

                }
            }//basis★

            // Saved after every check, so all checks in this frame compare with the same
            // previous-frame snapshot, and saved even while a message shows.
            Game1.oldState = kstate;
            Game1.mouseOldState = mstate;
        }

        //--------------------------------------------------------------------------------------------------
        public void update2()
        {
            // Input for the second screen, on the same scheme as update1 but over InsNo[1] with
            // entries 0 to 4.
            KeyboardState kstate = Keyboard.GetState();
            MouseState mstate = Mouse.GetState();

            kstate = Keyboard.GetState();

            if (Game1.mes.MesFlg == false)//basis★
            {
                // Cancel mirrors update1 with the two flags swapped: fldMapFlg2 set and fldMapFlg
                // cleared.
                if (Game1.keyInput("cancel", kstate, Game1.oldState, mstate, Game1.mouseOldState) == true)
                {
                    Game1.SePlay("A1_19293");

                    Game1.gameData.menuWindowFig = true;
                    Game1.gameData.scene = Game1.Scene.MenuWindow;

                    Game1.gameData.fldMapFlg2 = true;
                    Game1.gameData.fldMapFlg = false;

                }

                // Up wraps 0 to 4 and steps over entry 1, so 2 goes straight to 0; entry 1 can
                // never be reached by the keys.
                if (Game1.keyInput("up", kstate, Game1.oldState, mstate, Game1.mouseOldState) == true)
                {
                    if (Game1.oIns.InsNo[1] == 0)
                    {
                        Game1.oIns.InsNo[1] = 4;
                    }
                    else
                    {
                        Game1.oIns.InsNo[1]--;
                        if (Game1.oIns.InsNo[1] == 1)
                        {
                            Game1.oIns.InsNo[1] = Game1.oIns.InsNo[1] - 1;
                        }
                    }
                }

                // Down wraps 4 to 0 and steps over entry 1, so 0 goes straight to 2.
                if (Game1.keyInput("down", kstate, Game1.oldState, mstate, Game1.mouseOldState) == true)
                {
                    if (Game1.oIns.InsNo[1] == 4)
                    {
                        Game1.oIns.InsNo[1] = 0;
                    }
                    else
                    {
                        Game1.oIns.InsNo[1]++;
                        if (Game1.oIns.InsNo[1] == 1)
                        {
                            Game1.oIns.InsNo[1] = Game1.oIns.InsNo[1] + 1;
                        }
                    }
                }

                // Entry 0 returns to the first map screen and 2, 3 and 4 open the weapon, item and
                // armor scenes; there is no action for 1.
                if (Game1.keyInput("push", kstate, Game1.oldState, mstate, Game1.mouseOldState) == true)
                {
                    if (Game1.oIns.InsNo[1] == 0)
                    {
                        Game1.gameData.scene = Game1.Scene.fldMap;
                    }

                    if (Game1.oIns.InsNo[1] == 2)
                    {
                        Game1.gameData.scene = Game1.Scene.weapon;
                    }

                    if (Game1.oIns.InsNo[1] == 3)
                    {
                        Game1.gameData.scene = Game1.Scene.item;
                    }

                    if (Game1.oIns.InsNo[1] == 4)
                    {
                        Game1.gameData.scene = Game1.Scene.armor;
                    }


                }

                // Unlike update1, the previous snapshots are refreshed only inside this block, so
                // they keep their old values while MesFlg is set.
                Game1.oldState = kstate;
                Game1.mouseOldState = mstate;
            }//basis★
        }
        //--------------------------------------------------------------------------------------------------


        //******************************************************
        public void draw1()
        {
            // draw1 uses its own Begin/End pair and DrawWeek opens another, so DrawWeek must run
            // after End, since XNA throws if Begin is called on a batch that has already begun.
            Game1.spriteBatch.Begin();

            Game1.spriteBatch.Draw(fldMap1, new Vector2(0f, 0f)
                , null, Color.White, 0f, new Vector2(0f, 0f)
                , new Vector2(1f, 1f), SpriteEffects.None, 0f);

             // The cursor position comes from the parallel x0 and y0 tables indexed by InsNo[0],
             // so both need at least six entries.
             Game1.spriteBatch.Draw(gIns, new Vector2(Game1.oIns.x0[Game1.oIns.InsNo[0]], Game1.oIns.y0[Game1.oIns.InsNo[0]])
                , null, Color.White, 0f, new Vector2(0f, 0f)
                , new Vector2(1f, 1f), SpriteEffects.None, 0f);

            // Draws the sign image for the current entry at a fixed screen position per entry; an
            // index outside 0 to 5 draws no sign.
            switch (Game1.oIns.InsNo[0])
            {
                case 0:
                    Game1.spriteBatch.Draw(Game1.kanban[0], new Vector2(397f, 428f), Color.White);
                    break;

                case 1:
                    Game1.spriteBatch.Draw(Game1.kanban[1], new Vector2(112f, 287f), Color.White);
                    break;

                case 2:
                    Game1.spriteBatch.Draw(Game1.kanban[2], new Vector2(361f, 187f), Color.White);
                    break;

                case 3:
                    Game1.spriteBatch.Draw(Game1.kanban[3], new Vector2(648f, 228f), Color.White);
                    break;

                case 4:
                    Game1.spriteBatch.Draw(Game1.kanban[4], new Vector2(70f, 22f), Color.White);
                    break;

                case 5:
                    Game1.spriteBatch.Draw(Game1.kanban[5], new Vector2(548f, 328f), Color.White);
                    break;
            }

            Game1.spriteBatch.End();

            DrawWeek();
        }//******************************************************


        //******************************************************
        public void draw2()
        {
            Game1.spriteBatch.Begin();

            Game1.spriteBatch.Draw(fldMap2, new Vector2(0f, 0f)
                , null, Color.White, 0f, new Vector2(0f, 0f)
                , new Vector2(1f, 1f), SpriteEffects.None, 0f);

            // Same as the first screen's cursor but uses x1 and y1 with InsNo[1], so those tables
            // need at least five entries.
            Game1.spriteBatch.Draw(gIns, new Vector2(Game1.oIns.x1[Game1.oIns.InsNo[1]], Game1.oIns.y1[Game1.oIns.InsNo[1]])
                , null, Color.White, 0f, new Vector2(0f, 0f)
                , new Vector2(1f, 1f), SpriteEffects.None, 0f);

            Game1.spriteBatch.End();

            DrawWeek();
        }//******************************************************


        //******************************************************
        public void DrawWeek()
        {
            // Opens its own batch, so callers must have ended theirs first.
            Game1.spriteBatch.Begin();

            // Draws the week count from DayCount twice, black one pixel right and down first and
            // then red on top, giving a drop shadow.
            Game1.spriteBatch.DrawString(Game1.font, "第" + Game1.gameData.DayCount + "週目", new Vector2(651f, 21f), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font, "第" + Game1.gameData.DayCount + "週目", new Vector2(650f, 20f), Color.Red);

            Game1.spriteBatch.End();
        }//******************************************************

    }
}
