/*
 * Runs a spell menu for one party member as a small state machine driven by SwNo: Update and Draw
 * are called each frame and dispatch on that value. State 0 rebuilds the learned-spell lists and
 * enters state 10, where a two-column cursor picks a spell. From there, healing spells go to state
 * 20 to pick a target, and other battle spells go to state 30, which writes the spell into the
 * caster's command fields. States 3 and 6 form a separate target-and-apply pair keyed by KeyNo[0]
 * and KeyNo[3]. The chosen spell is kept in the magic field between states. Each state that reads
 * input saves the keyboard and mouse states into Game1 for the next frame's comparison.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GARVORO
{
    public class MagicWindow
    {
        SpriteBatch spriteBatch;
        ContentManager Content;
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Spell picked on confirm in state 10, or in state 20 itself; states 20, 30 and 6 read it,
        /// so it must be set before they run.
        /// </summary>
        Magic magic;

        SpriteFont font;
        int MagicStart;
        Texture2D MgcAtkBar;
        /// <summary>
        /// Current state. Any value without a case in Update, such as the 1, 97, 98 or 99 written
        /// below, makes both Update and Draw do nothing. It is public, so outside code can read or
        /// reset it.
        /// </summary>
        public int SwNo;
        /// <summary>
        /// Cursor slots: [1] is the flat index into Game1.arrayMagicW, and [2] and [3] are its row
        /// and column (0 or 1) in the grid, so [1] stays equal to 2*[2]+[3]. [4] is the state 20
        /// heal target. States 3 and 6 reuse [3] as a party index and read the caster from [0],
        /// which UpdateIni does not reset.
        /// </summary>
        int[] KeyNo = new int[5];
        Pc pc0;
        /// <summary>
        /// Party index of the caster, refreshed on every Update call.
        /// </summary>
        int PlNo;
        /// <summary>
        /// Chooses in Update6 between applying a heal at once (0) and building a battle command
        /// (any other value).
        /// </summary>
        int Mode;

        public MagicWindow(ContentManager Content)
        {
            spriteBatch = Game1.spriteBatch;
            graphics = Game1.graphics;
            font = Game1.font;
            this.Content = Content;
            MgcAtkBar = Content.Load<Texture2D>(@"gDunSys\AuMap1");
        }

        /// <summary>
        /// Rebuilds the spell lists of party slots 0 and 1 from Game1.arrayMagic. A job below 3
        /// gives an empty list; otherwise job-3 selects the column of each spell's Lv array, where
        /// 0 means never learned. Example: job 4 and lv 7 use column 1, so Lv[1] = 5 is added but
        /// Lv[1] = 0 or 9 is not.
        /// </summary>
        public void AddMagic()
        {
            // Clearing first keeps repeated calls from adding duplicates.
            Game1.arrayMagic0.Clear();
            Game1.arrayMagic1.Clear();
            for (int j = 0; j < 2; j++)
            {
                Pc pcj = Game1.gameData.pcArray[j] as Pc;
                int i;
                i = 0;
                if (pcj.job >= 3)
                {
                    i = pcj.job - 3;

                    foreach (Magic mg in Game1.arrayMagic)
                    {
                        if (mg.Lv[i] != 0 && pcj.lv >= mg.Lv[i])
                        {
                            // Entries keep the master list's order, which is also the order drawn
                            // in the grid.
                            if(j==0)
                            Game1.arrayMagic0.Add(mg);
                            else
                            Game1.arrayMagic1.Add(mg);
                        }
                    }
                }
            }
            Console.WriteLine(Game1.arrayMagic0.Count);
        }

        /// <summary>
        /// Stores the caster index, then runs the handler for the current state.
        /// </summary>
        public void Update(int PlNo)
        {
            this.PlNo = PlNo;
            switch (SwNo)
            {
                case 0: UpdateIni(); break;
                case 10: Update10(); break;
                case 20: Update20(); break;
                case 30: Update30(); break;
                case 3: Update3(); break;
                case 6: Update6(); break;
            }
        }

        /// <summary>
        /// Resets cursor slots 1 to 4, rebuilds the lists and points arrayMagicW at the caster's
        /// list for state 10 and Draw10.
        /// </summary>
        void UpdateIni()
        {
            for(int j=1;j<5;j++)KeyNo[j]=0;
            SwNo = 10;
            AddMagic();
            if (PlNo == 0)
            Game1.arrayMagicW = Game1.arrayMagic0;
            else
            Game1.arrayMagicW = Game1.arrayMagic1;

        }

        /// <summary>
        /// Moves the grid cursor and, on confirm, checks MP and picks the next state; with an empty
        /// list only cancel is read.
        /// </summary>
        public void Update10()
        {
            Pc pcm = Game1.gameData.pcArray[PlNo] as Pc;
            KeyboardState cur = Keyboard.GetState();
            MouseState mus = Mouse.GetState();

            //カーソル移動３種
            if (Game1.arrayMagicW.Count != 0)
            {
                if (Game1.keyInput("up", cur, Game1.oldState, mus, Game1.mouseOldState ))
                {
                    // Up steps back one row (two entries) only if that entry exists: index 3
                    // becomes 1 and the row drops from 1 to 0.
                    if(KeyNo[1]-2>=0){ KeyNo[1]-=2; KeyNo[2]--; }
                }

                if (Game1.keyInput("down", cur, Game1.oldState, mus, Game1.mouseOldState))
                {
                    // Down needs an entry two places on: with 5 spells, index 2 moves to 4, but
                    // index 3 stays because index 5 does not exist.
                    if(Game1.arrayMagicW.Count>KeyNo[1]+2){ KeyNo[1]+=2; KeyNo[2]++; }
                }
                if (Game1.keyInput("right", cur, Game1.oldState, mus, Game1.mouseOldState))
                {
                    // Right works only from column 0 and only if the next entry exists, so a lone
                    // last spell cannot move right.
                    if(KeyNo[3]==0){
                        if(Game1.arrayMagicW.Count>KeyNo[1]+1){ KeyNo[1]++;  KeyNo[3]++; }}
                }

                if (Game1.keyInput("left", cur, Game1.oldState, mus, Game1.mouseOldState))
                {
                    // Left works only from column 1; those entries have odd indices, so the index
                    // never goes below 0.
                    if(KeyNo[3]==1){ KeyNo[1]--;   KeyNo[3]--; }
                }

                //決定
                if (Game1.keyInput("push", cur, Game1.oldState, mus, Game1.mouseOldState))
                {

                // The moves above keep KeyNo[1] below Count, and UpdateIni resets it to 0 when a
                // list is loaded.
                magic = Game1.arrayMagicW[KeyNo[1]] as Magic;
                 
                    // If the cost exceeds current MP, confirm does nothing and plays no sound.
                    if (pcm.mp>=magic.Mp)
                    {
                        Game1.SePlay("A1_19293");
                        // Outside battle only attribute 5 moves on, matching the bright entries in
                        // Draw10. If neither flag is set, the sound plays but the state stays 10.
                        if(Game1.gameData.dungeonFlg&&magic.Attribute == 5)SwNo = 20;
                        if(Game1.gameData.battleFlg){if(magic.Attribute == 5)SwNo = 20;else SwNo = 30;}
                    }
                }
            }
            //キャンセル
            if (Game1.keyInput("cancel", cur, Game1.oldState, mus, Game1.mouseOldState))
            {
                Game1.SePlay("A1_18278");
                // Battle sets 98; otherwise the state returns to 0 so the next opening rebuilds
                // the lists, and menuWindow.prim becomes 20.
                if (Game1.gameData.battleFlg)
                    SwNo = 98; //コマンドに戻る
                else
                {
                    SwNo = 0; Game1.menuWindow.prim = 20;
                }
            }

            // Saved only after every check, so each keyInput call this frame receives the previous
            // frame's state as the old one.
            Game1.oldState = cur;
            Game1.mouseOldState = mus;
        }//Update10()--------

        /// <summary>
        /// Picks which of party slots 0 and 1 receives a healing spell, then queues it in battle or
        /// applies it at once outside battle.
        /// </summary>
        public void Update20()
        {
            KeyboardState cur = Keyboard.GetState();
            MouseState mus = Mouse.GetState();

            //カーソル移動２種
            if (Game1.keyInput("up", cur, Game1.oldState, mus, Game1.mouseOldState))
            {
                // The target index is held to 0 or 1.
                if(KeyNo[4]>0){KeyNo[4]--;}
            }

            if (Game1.keyInput("down", cur, Game1.oldState, mus, Game1.mouseOldState))
            {
                if(KeyNo[4]<1){KeyNo[4]++;}
            }

            //決定
            if (Game1.keyInput("push", cur, Game1.oldState, mus, Game1.mouseOldState))
            {
                Pc[] pc = new Pc[2];
                pc[0] = Game1.gameData.pcArray[PlNo] as Pc;
                // Pc is used with as, so it is a reference type; when KeyNo[4] equals PlNo, both
                // elements are one character, who pays and is healed.
                pc[1] = Game1.gameData.pcArray[KeyNo[4]] as Pc;
                magic = Game1.arrayMagicW[KeyNo[1]] as Magic;
                // MP is checked again because earlier heals in this state may have spent it.
                if (pc[0].mp - magic.Mp >= 0)
                {
                    // A target at full HP is refused, so no MP is spent on it.
                    if (pc[1].MHp > pc[1].hp)
                    {
                        if (Game1.gameData.battleFlg)
                        {
                            // In battle nothing is spent yet: the spell and target go into the
                            // caster's command fields, with the cost held in ComMgcMp, and state
                            // 99 follows.
                            pc[0].ComType = 2; pc[0].ComMgcAttribute = 5; pc[0].ComMgcNo = magic.No;
                            pc[0].ComMgcName = magic.Name; pc[0].ComMgcKouka = magic.Kouka;
                            pc[0].ComMgcMp = magic.Mp; pc[0].ComMgcTarget = KeyNo[4]; pc[0].comHani = magic.Type;
                            pc[0].MagicEffect = magic.EffectNo;
                            Game1.gameData.pcArray[PlNo] = pc[0];
                            SwNo = 99;
                        }
                        else
                        {

                            // Outside battle the cost is paid at once and the state stays 20, so
                            // more targets can be healed.
                            pc[0].mp = pc[0].mp - magic.Mp;
                            // HP is capped at MHp: with MHp 100, hp 80 and Kouka 30, the sum 110
                            // exceeds 100, so hp becomes 100; with Kouka 15 it becomes 95.
                            if (pc[1].MHp < pc[1].hp + magic.Kouka)
                            {
                                pc[1].hp = pc[1].MHp;
                            }
                            else
                            {
                                pc[1].hp = pc[1].hp + magic.Kouka;
                            }

                            Game1.gameData.pcArray[PlNo] = pc[0];
                            Game1.gameData.pcArray[KeyNo[4]] = pc[1];			//２人目
                        }
                    }
                }
            }//決定

            //キャンセル
            if (Game1.keyInput("cancel", cur, Game1.oldState, mus, Game1.mouseOldState))
            {
                Game1.SePlay("A1_18278");
                // Returns to the list with the grid cursor unchanged, since KeyNo[1] to [3] are
                // untouched here.
                SwNo = 10;
            }

            Game1.oldState = cur;
            Game1.mouseOldState = mus;
        }//Update20()//----------------------

        /// <summary>
        /// Runs for one frame, with no input, after a non-healing battle spell is picked. It copies
        /// the stored spell into the caster's command fields, with no target index, and sets 97.
        /// </summary>
        void Update30()
        {
            //戦闘時

            Pc pcBuf = Game1.gameData.pcArray[PlNo] as Pc;
            pcBuf.ComType = 2; pcBuf.ComMgcAttribute = magic.Attribute;
            pcBuf.ComMgcNo = magic.No; pcBuf.ComMgcName = magic.Name;
            pcBuf.ComMgcKouka = magic.Kouka; pcBuf.ComMgcMp = magic.Mp;
            pcBuf.comHani = magic.Type; pcBuf.MagicEffect = magic.EffectNo;
            Game1.gameData.pcArray[PlNo] = pcBuf;
            SwNo = 97; //コマンドに移行
        }//Update30()//-----------------


        /// <summary>
        /// Target cursor over the whole party, using KeyNo[3] as the party index; confirm goes to
        /// state 6 and cancel to state 1.
        /// </summary>
        void Update3()
        {
            KeyboardState cur = Keyboard.GetState();
            MouseState mus = Mouse.GetState();

            //カーソル移動２種
            if (Game1.keyInput("up", cur, Game1.oldState, mus, Game1.mouseOldState))
            {
                if (KeyNo[3] > 0) { KeyNo[3]--; }
            }

            if (Game1.keyInput("down", cur, Game1.oldState, mus, Game1.mouseOldState))
            {
                // Clamped to 0 through pcArray.Count-1.
                if (KeyNo[3] < Game1.gameData.pcArray.Count - 1) { KeyNo[3]++; }
            }

            //決定
            if (Game1.keyInput("push", cur, Game1.oldState, mus, Game1.mouseOldState))
            {
                Game1.SePlay("A1_19293");
                SwNo = 6;
            }


            //キャンセル
            if (Game1.keyInput("cancel", cur, Game1.oldState, mus, Game1.mouseOldState))
            {
                Game1.SePlay("A1_18278");

                SwNo = 1;
            }

            Game1.oldState = cur;
            Game1.mouseOldState = mus;
        }//Update3()//---------


        /// <summary>
        /// Uses the caster at pcArray[KeyNo[0]] and the target at KeyNo[3] as chosen in state 3.
        /// </summary>
        void Update6()
        {
            Pc pc0 = Game1.gameData.pcArray[KeyNo[0]] as Pc;
            if (Mode == 0)
            {
                int addhp = 0;
                // The cost is paid before any check, so state 6 relies on being reached only with
                // enough MP.
                pc0.mp = pc0.mp - magic.Mp;
                Pc pc = Game1.gameData.pcArray[KeyNo[3]] as Pc;
                addhp = magic.Kouka;
                // The heal is trimmed to the missing HP: MHp 100, hp 90 and Kouka 30 give addhp
                // 10, so hp ends at exactly 100.
                if (pc.MHp <= pc.hp + addhp)
                {
                    addhp = pc.MHp - pc.hp;
                }
                pc.hp = pc.hp + addhp;
                Game1.gameData.pcArray[KeyNo[3]] = pc;
                // If another cast is unaffordable the state becomes 1; otherwise a sound plays and
                // state 3 returns for another target.
                if (pc0.mp < magic.Mp)
                {
                    SwNo = 1;
                }
                else
                {
                    Game1.SePlay("A5_03090");
                    SwNo = 3;
                }
            }
            else
            {

                // The spell is packed into turn: turn[3] holds the cost, turn[4] Kouka and turn[6]
                // the effect number, and turn[5] is 1 in this branch and 2 in the other.
                if (magic.Attribute == 5)
                {
                    Pc pc = Game1.gameData.pcArray[KeyNo[0]] as Pc;
                    pc.ComType = 2; pc.turn[2] = KeyNo[3]; pc.turn[3] = magic.Mp;
                    pc.turn[4] = magic.Kouka; pc.turn[5] = 1; pc.ComMgcName = magic.Name;
                    pc.turn[6] = magic.EffectNo;
                    Game1.gameData.pcArray[KeyNo[0]] = pc;
                    // Only this branch stores the target in turn[2] and adds the character to
                    // Game1.battle.pcBattleCommand.
                    Game1.battle.pcBattleCommand.Add(pc);
                    SwNo = 99; //コマンドに戻る
                }
                else
                {
                    Pc pc = Game1.gameData.pcArray[KeyNo[0]] as Pc;
                    pc.ComType = 2; pc.turn[3] = magic.Mp;
                    pc.turn[4] = magic.Kouka; pc.turn[5] = 2; pc.ComMgcAttribute = magic.Attribute;
                    pc.ComType = 2; pc.turn[6] = magic.EffectNo; pc.ComMgcName = magic.Name;
                    // comHani becomes 1 for Type 1 and 0 for any other Type.
                    if (magic.Type == 1) pc.comHani = 1; else pc.comHani = 0;
                    Game1.gameData.pcArray[KeyNo[0]] = pc;
                    SwNo = 97; //コマンドに戻る
                }
            }
        }//Update6()//-------------------------

        /// <summary>
        /// Only states 10, 20 and 3 draw anything.
        /// </summary>
        public void Draw()
        {
            switch (SwNo)
            {
                case 10: Draw10(); break;
                case 20: Draw20(); break;
                case 3: Draw3(); break;
            }
        }

        /// <summary>
        /// Draws the caster panel, the spell grid, the highlighted spell's description and the
        /// cursor. Each text is drawn black one pixel right and down, then white on top.
        /// </summary>
        void Draw10()
        {
            Pc pc0 = Game1.gameData.pcArray[PlNo] as Pc;
            int i = 0;
            spriteBatch.Draw(Game1.Window2, new Vector2(100, 50), Color.White);
            spriteBatch.Draw(Game1.Window2, new Vector2(100, 130), Color.White);
            spriteBatch.Draw(Game1.Window1, new Vector2(100, 210), Color.White);

            //名前
            spriteBatch.DrawString(font, pc0.name, new Vector2(141, 156), Color.Black);
            spriteBatch.DrawString(font, pc0.name, new Vector2(140, 155), Color.White);

            //Lv
            spriteBatch.DrawString(font, "LV " + (pc0.lv / 100F).ToString("0.00"), new Vector2(251, 156), Color.Black);
            spriteBatch.DrawString(font, "LV " + (pc0.lv / 100F).ToString("0.00"), new Vector2(250, 155), Color.White);

            Magic wk;

            // The full bar is 160 px and scales with hp/MHp: hp 45 of MHp 90 gives 80 px. A
            // negative result is clamped to 0, so the fill's source rectangle never has a negative
            // width.
            int HpBarGaugeLength = (int)(160f * pc0.hp / pc0.MHp); //HPﾊﾞｰ用
            if (HpBarGaugeLength < 0) { HpBarGaugeLength = 0; }		//常時HP残量を表示する長さ(最大Xピクセル)
            spriteBatch.Draw(Game1.GraID[1], new Vector2(350, 170), new Rectangle?(new Rectangle(0, 0, 160, 10)), Color.White);	//gHpBar1			
            spriteBatch.Draw(Game1.GraID[0], new Vector2(350, 170), new Rectangle?(new Rectangle(0, 0, HpBarGaugeLength, 10)), Color.White);//gHpBar2	
            spriteBatch.DrawString(font, "ＨＰ", new Vector2(351, 156), Color.Black);
            spriteBatch.DrawString(font, "ＨＰ", new Vector2(350, 155), Color.White);
            // HP and MP values are divided by 10 and shown to one decimal, so hp 455 reads 45.5.
            spriteBatch.DrawString(font, (pc0.hp / 10F).ToString("0.0") + "/", new Vector2(401, 156), Color.Black);
            spriteBatch.DrawString(font, (pc0.hp / 10F).ToString("0.0") + "/", new Vector2(400, 155), Color.White);
            spriteBatch.DrawString(font, (pc0.MHp / 10F).ToString("0.0"), new Vector2(461, 156), Color.Black);
            spriteBatch.DrawString(font, (pc0.MHp / 10F).ToString("0.0"), new Vector2(460, 155), Color.White);

            int MpBarGaugeLength = (int)(160f * pc0.mp / pc0.MMp);	//現在のMpの長さ(ゲージ)
            if (MpBarGaugeLength < 0) { MpBarGaugeLength = 0; }		//常時MP残量を表示する長さ(最大Xピクセル)
            spriteBatch.Draw(Game1.GraID[1], new Vector2(520, 170), new Rectangle?(new Rectangle(0, 0, 160, 10)), Color.White);	//gMpBar1			
            spriteBatch.Draw(Game1.GraID[2], new Vector2(520, 170), new Rectangle?(new Rectangle(0, 0, MpBarGaugeLength, 10)), Color.White);//gMpBar2
            spriteBatch.DrawString(font, "ＭＰ", new Vector2(521, 156), Color.Black);
            spriteBatch.DrawString(font, "ＭＰ", new Vector2(520, 155), Color.White);
            spriteBatch.DrawString(font, (pc0.mp / 10F).ToString("0.0") + "/", new Vector2(571, 156), Color.Black);
            spriteBatch.DrawString(font, (pc0.mp / 10F).ToString("0.0") + "/", new Vector2(570, 155), Color.White);
            spriteBatch.DrawString(font, (pc0.MMp / 10F).ToString("0.0"), new Vector2(631, 156), Color.Black);
            spriteBatch.DrawString(font, (pc0.MMp / 10F).ToString("0.0"), new Vector2(630, 155), Color.White);


            // Returning on an empty list keeps the code below from reading arrayMagicW[KeyNo[1]].
            if (Game1.arrayMagicW.Count == 0) return;

            // Ten rows of two columns show at most 20 entries. Entry i sits at row i/2 and column
            // i%2, so entry 3 is drawn at (440, 260).
            for (int j = 0; j < 10; j++)
            {
                for (int k = 0; k < 2; k++)
                {
                    // When the list runs out, the inner loop stops and every later row breaks at
                    // once.
                    if (Game1.arrayMagicW.Count <= i) break;

                    wk = Game1.arrayMagicW[i] as Magic;


                    Color[] shadowColors = new Color[2];
                    Color[] textColors = new Color[2];
                    shadowColors[0] = new Color(0, 0, 0, 255);
                    shadowColors[1] = new Color(0, 0, 0, 50);
                    textColors[0] = new Color(255, 255, 255, 255);
                    textColors[1] = new Color(255, 255, 255, 50);
                    // Alpha 50 dims spells that cannot be confirmed. In battle every spell is
                    // bright; outside battle, only attribute 5 in a dungeon is, as in Update10.
                    int colorNo = 1;
                    if (Game1.gameData.dungeonFlg && wk.Attribute == 5) colorNo = 0;
                    if (Game1.gameData.battleFlg) colorNo = 0;


                    string mgctype = "";
                    // Attributes 0 to 5 get a one-character tag; any other value leaves the
                    // brackets empty.
                    switch (wk.Attribute)
                    {
                        case 0: mgctype = "無"; break;
                        case 1: mgctype = "火"; break;
                        case 2: mgctype = "木"; break;
                        case 3: mgctype = "土"; break;
                        case 4: mgctype = "水"; break;
                        case 5: mgctype = "回"; break;
                    }


                    spriteBatch.DrawString(font, "「" + mgctype + "」" + wk.Name + "", new Vector2(140 + k * 300 + 1, 230 + j * 30 + 1), shadowColors[colorNo]);
                    spriteBatch.DrawString(font, "「" + mgctype + "」" + wk.Name + "", new Vector2(140 + k * 300, 230 + j * 30), textColors[colorNo]);
                    spriteBatch.DrawString(font, (wk.Mp / 10F).ToString("0.0"), new Vector2(350 + k * 300 + 1, 230 + j * 30 + 1), shadowColors[colorNo]);
                    spriteBatch.DrawString(font, (wk.Mp / 10F).ToString("0.0"), new Vector2(350 + k * 300, 230 + j * 30), textColors[colorNo]);

                    i++;
                }//k
            }//j

            // The description follows the highlighted entry. It is labelled as healing for
            // attribute 5 and attack otherwise, with Kouka divided by 10.
            wk = Game1.arrayMagicW[KeyNo[1]] as Magic;
            if (wk.Attribute == 5)
            {
                //回復量
                spriteBatch.DrawString(font, "【回復】" + wk.Mes + " " + (wk.Kouka / 10F).ToString("0.0"), new Vector2(141, 81), Color.Black);
                spriteBatch.DrawString(font, "【回復】" + wk.Mes + " " + (wk.Kouka / 10F).ToString("0.0"), new Vector2(140, 80), Color.White);
            }
            else
            {
                spriteBatch.DrawString(font, "【攻撃】" + wk.Mes + " " + (wk.Kouka / 10F).ToString("0.0"), new Vector2(141, 81), Color.Black);
                spriteBatch.DrawString(font, "【攻撃】" + wk.Mes + " " + (wk.Kouka / 10F).ToString("0.0"), new Vector2(140, 80), Color.White);
            }
            //カーソル
            spriteBatch.Draw(Game1.Cursole, new Vector2(115 + KeyNo[3] * 300, 235 + KeyNo[2] * 30), Color.White);
        }//Draw10()---------

        void Draw20()
        {
            // The first argument is the state 20 target index.
            Game1.menuWindow.StatusDraw(KeyNo[4], 1);
        }//Draw20()---------

        /// <summary>
        /// Lists every member's HP and MP and marks the KeyNo[3] row; it uses the pc0 field as its
        /// loop variable.
        /// </summary>
        void Draw3()
        {
            int j = 0;
            for (int i = 0; i < Game1.gameData.pcArray.Count; i++)
            {
                pc0 = Game1.gameData.pcArray[i] as Pc;
                //残HP
                spriteBatch.DrawString(font, "HP:" + (pc0.hp / 10F).ToString("0.0") + "/" + (pc0.MHp / 10F).ToString("0.0"), new Vector2(501, 450 + j + 1), Color.Black);
                spriteBatch.DrawString(font, "HP:" + (pc0.hp / 10F).ToString("0.0") + "/" + (pc0.MHp / 10F).ToString("0.0"), new Vector2(500, 450 + j), Color.White);
                spriteBatch.DrawString(font, "MP:" + (pc0.mp / 10F).ToString("0.0") + "/" + (pc0.MMp / 10F).ToString("0.0"), new Vector2(501, 475 + j + 1), Color.Black);
                spriteBatch.DrawString(font, "MP:" + (pc0.mp / 10F).ToString("0.0") + "/" + (pc0.MMp / 10F).ToString("0.0"), new Vector2(500, 475 + j), Color.White);
                // The row step of 55 matches the cursor's: member 2's text is at y 560 and the
                // cursor at y 570.
                j = j + 55;
            }
            //相手カーソル
            spriteBatch.Draw(Game1.Cursole, new Vector2(215, 460 + KeyNo[3] * 55), Color.White);
        }//Draw3()--------
    }//class
}//namespace
