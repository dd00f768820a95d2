/*
 * Serves both as one weapon record, in the w* fields, and as the weapon shop screen, which keeps
 * the full catalogue in aryWeapon and the current page in aryWeapon2. Each frame, update reads
 * input through Game1.keyInput and advances Game1.oIns.sta: 0 is the place menu, 2 the weapon
 * list, 3 a purchase lasting one frame. draw renders the screen and, in state 2, calls wList,
 * which refreshes wWeaponCnt and wBuyOK for update to read on the next frame. Cursor, page and
 * party indices are shared through Game1.oIns.InsNo.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;                     //　この２行がひつよう
using Microsoft.Xna.Framework.Storage;
using MyDataTypes;

namespace GARVORO
{
	public class Weapon
	{
		public int wNo;
		public string wName;
		public int wBuyG;
		public int wSellG;
		public int wAtk;
		public int wEffect;
		public int[] wPlus = new int[3];
		public int wType;
		/// <summary>
		/// Three usable-by flags, matched against class groups 0, 1 and 2 in Weapon2Add.
		/// </summary>
		public bool[] wClassNo = new bool[3];
		public bool shop;
		/// <summary>
		/// Count of rows drawn by the last wList. update treats it as the bottom cursor row, so
		/// pressing up from row 0 wraps to the last weapon.
		/// </summary>
		int wWeaponCnt;
		public ArrayList aryWeapon = new ArrayList();
		ArrayList aryWeapon2 = new ArrayList();
		/// <summary>
		/// Row-indexed arrays filled by wList; Weapon2Add puts at most ten weapons on a page, so
		/// only the first ten slots are used.
		/// </summary>
		int[] wNoArray = new int[50];
		int[] wBuyArray = new int[50];
		/// <summary>
		/// wBuyOK[r] says whether list row r + 1 was affordable at the last draw; update checks it
		/// before entering purchase.
		/// </summary>
		bool[] wBuyOK = new bool[50];
		public byte wHani;
		public int Hit;
		public int Critical;
		[System.Xml.Serialization.XmlIgnore]
		public Texture2D gShop;
		public int wBukiSell;

        // 武器追加
        public void Add(int Type, int PcNo, int WpNo)
        {
            Pc P1 = Game1.gameData.pcArray[PcNo] as Pc;
            Weapon W1 = new Weapon();
            int No = 0;


            // Type 0 treats WpNo as a weapon number and counts its position in aryWeapon. If none
            // matches, No ends at Count and the indexer throws ArgumentOutOfRangeException. Other
            // types take WpNo directly as an index into the current page.
            if (Type == 0)               //ｎｏは配列０はじまり（＾＾；
            {
                foreach (Weapon Wp in aryWeapon)
                {
                    if (Wp.wNo == WpNo) { break; }
                    No++;
                }
                W1 = aryWeapon[No] as Weapon;
            }
            else                 //通常配列なので、なにもせず
            {
                No = WpNo;
                W1 = aryWeapon2[No] as Weapon;
            }


            // 対象をPCにコピー
            Game1.gameData.pcArray[PcNo] = P1;
        }

        public void update()
        {
            KeyboardState Ks = Keyboard.GetState();                //キーボードの状態取得
            MouseState Ms = Mouse.GetState();

            switch (Game1.oIns.sta)
            {
                case 0: //場所選択

                    // InsNo[3] is the place-menu cursor, kept within 0..2.
                    if ((Game1.keyInput("right", Ks, Game1.oldState, Ms, Game1.mouseOldState)) && Game1.oIns.InsNo[3] < 2)
                    {
                        Game1.oIns.InsNo[3]++;
                    }
                    if ((Game1.keyInput("left", Ks, Game1.oldState, Ms, Game1.mouseOldState)) && Game1.oIns.InsNo[3] > 0)
                    {
                        Game1.oIns.InsNo[3]--;
                    }
                    // Confirm with 0 opens the weapon list and 1 moves to state 10. Confirm with 2
                    // resets the list column and menu cursors and leaves for the fldMap2 scene.
                    if (Game1.keyInput("push", Ks, Game1.oldState, Ms, Game1.mouseOldState))
                    {
                        switch (Game1.oIns.InsNo[3])
                        {
                            case 0:
                                Game1.oIns.sta = 2;    //武器ショップorタマ一覧に移動
                                break;
                            case 1:
                                Game1.oIns.sta = 10;    //カスタマイズのPC選択に移動
                                break;
                            case 2:
                                Game1.oIns.InsNo[2] = 0; Game1.oIns.InsNo[3] = 0;
                                Game1.gameData.scene = Game1.Scene.fldMap2;
                                break;
                        }
                    }

                    break;

                case 2:
                    // The else-if chain handles one input per frame. Left and right move the
                    // column cursor InsNo[2] across 0..2 only on the header row, InsNo[4] == 0.
                    // Confirming on column 1 or 2 steps the page InsNo[0] forward to at most 2 or
                    // back to 0, then rebuilds the page.
                    if ((Game1.keyInput("right", Ks, Game1.oldState, Ms, Game1.mouseOldState)) && Game1.oIns.InsNo[4] == 0)
                    {
                        if (Game1.oIns.InsNo[2] != 2) { Game1.oIns.InsNo[2]++; }
                    }
                    else if ((Game1.keyInput("left", Ks, Game1.oldState, Ms, Game1.mouseOldState)) && Game1.oIns.InsNo[4] == 0)
                    {
                        if (Game1.oIns.InsNo[2] != 0) { Game1.oIns.InsNo[2]--; }
                    }
                    else if (Game1.keyInput("push", Ks, Game1.oldState, Ms, Game1.mouseOldState) && Game1.oIns.InsNo[2] == 1)
                    {
                        if (Game1.oIns.InsNo[0] != 2) { Game1.oIns.InsNo[0]++; }
                        // For example, page 1 selects the 11th to 20th matching weapons.
                        Weapon2Add(Game1.oIns.InsNo[0]);
                    }
                    else if (Game1.keyInput("push", Ks, Game1.oldState, Ms, Game1.mouseOldState) && Game1.oIns.InsNo[2] == 2)
                    {
                        if (Game1.oIns.InsNo[0] != 0) { Game1.oIns.InsNo[0]--; }
                        Weapon2Add(Game1.oIns.InsNo[0]);
                    }
                    else
                    {
                        // Row 0 is the header holding the page buttons, and rows 1..wWeaponCnt are
                        // weapons. Up from 0 wraps to the last row and down from the last wraps to
                        // 0. Moving resets the column to 0, except on the downward wrap.
                        if (Game1.keyInput("up", Ks, Game1.oldState, Ms, Game1.mouseOldState))
                        {
                            if (Game1.oIns.InsNo[4] == 0)
                            {
                                Game1.oIns.InsNo[2] = 0;
                                Game1.oIns.InsNo[4] = wWeaponCnt;
                            }
                            else
                            {
                                Game1.oIns.InsNo[2] = 0;
                                Game1.oIns.InsNo[4]--;
                            }
                        }
                        if (Game1.keyInput("down", Ks, Game1.oldState, Ms, Game1.mouseOldState))
                        {
                            if (Game1.oIns.InsNo[4] == wWeaponCnt)
                            {
                                Game1.oIns.InsNo[4] = 0;
                            }
                            else
                            {
                                Game1.oIns.InsNo[2] = 0;
                                Game1.oIns.InsNo[4]++;
                            }
                        }

                        // Confirm on the header reaches here only in column 0, since columns 1 and
                        // 2 were handled above, and returns to the place menu with the page reset.
                        // On a weapon row it enters purchase only if that row's wBuyOK is set; the
                        // inner break leaves the switch.
                        if (Game1.keyInput("push", Ks, Game1.oldState, Ms, Game1.mouseOldState))
                        {
                            if (Game1.oIns.InsNo[4] == 0)
                            {
                                Game1.oIns.sta = 0;
                                Game1.oIns.InsNo[0] = 0;
                            }
                            else
                            {
                                if (wBuyOK[Game1.oIns.InsNo[4] - 1] == true)
                                {
                                    Game1.oIns.sta = 3;
                                }
                                break;
                            }
                        }
                        break;
                    }
                    break;
                //choice
                case 3:
                    // Price is wBuyG minus the member's BukiSell, plus the ProtectorSell of slot 2
                    // when the weapon has wType 5 and that slot has defence, floored at 1. For
                    // example, 500 - 120 + 0 = 380, while 100 - 150 gives 1.
                    Pc P1 = Game1.gameData.pcArray[Game1.oIns.InsNo[3]] as Pc;
                    Weapon W1 = aryWeapon2[Game1.oIns.InsNo[4] - 1] as Weapon;
                    int Gold = 1, sa = 0;
                    if (W1.wType == 5 && P1.ProtectorDef[2] != 0) { sa = P1.ProtectorSell[2]; }

                    if (W1.wBuyG - P1.BukiSell + sa <= 0) { Gold = 1; }
                    else { Gold = W1.wBuyG - P1.BukiSell + sa; }

                    // Gold is deducted with no further check; affordability rests on wBuyOK from
                    // the last draw. The state returns to 2 after this one frame and the message
                    // window is reset.
                    Add(1, Game1.oIns.InsNo[3], Game1.oIns.InsNo[4] - 1);
                    Game1.gameData.TotalGold -= Gold;
                    Game1.oIns.sta = 2;
                    Game1.mes.No = 2;                //敵情報ウインドウを２にする
                    Game1.mes.ini("");
                    break;
            }
            // Saved after every case so the next frame's keyInput calls receive this frame's
            // states as the previous ones.
            Game1.oldState = Ks;
            Game1.mouseOldState = Ms;
        }

        private void Weapon2Add(int No)
        {
            int Cls = 0;
            Pc P1 = Game1.gameData.pcArray[Game1.oIns.InsNo[5]] as Pc;

            // Maps job to a wClassNo group: job 1 to 0, job 2 to 2, jobs 3 to 5 to 1. Job 0 gets
            // 99, which matches no flag and leaves the page empty; any other job keeps 0.
            switch (P1.job)
            {
                case 0: Cls = 99; break;
                case 1: Cls = 0; break;
                case 2: Cls = 2; break;
                case 3: Cls = 1; break;
                case 4: Cls = 1; break;
                case 5: Cls = 1; break;
            }

            aryWeapon2.Clear();
            int x = 0;
            // x counts only shop weapons usable by this group, so page No keeps positions No*10
            // through No*10+9. For example, page 2 keeps the 21st to 30th matches.
            No *= 10;
            foreach (Weapon W2 in aryWeapon)
            {
                if ((W2.wClassNo[0] && Cls == 0) || (W2.wClassNo[1] && Cls == 1) || (W2.wClassNo[2] && Cls == 2))
                {
                    if (W2.shop)
                    {
                        if (No <= x && x <= No + 9) { aryWeapon2.Add(W2); }
                        x++;
                    }
                }
            }
        }

        //武器購入リスト
        public void wList(int pcNo)
        {
            // Rows start at y 100 and step 20 px. Each text is drawn twice: first in a shadow
            // colour 1 px right and down, then in the front colour.
            int y = 100;
            Game1.spriteBatch.Draw(Game1.str[1], new Vector2(50, 70), null, Color.White, 0, new Vector2(0, 0), new Vector2(1, 1), SpriteEffects.None, 0);
            Pc P1 = Game1.gameData.pcArray[pcNo] as Pc;
            this.wWeaponCnt = 0;
            int z = 0;

            //aryWeapon2に入ってるものの中で購入可のフラグを持ってるものを取り出す

            foreach (Weapon Wp in aryWeapon2)
            {
                Color[] kage = new Color[2];
                Color[] color = new Color[2];
                kage[0] = new Color(0, 0, 0, 255);//（アルファ値最大）
                kage[1] = new Color(0, 0, 0, 50);
                color[0] = new Color(255, 255, 255, 255);//（アルファ値最大）
                color[1] = new Color(255, 255, 255, 50);

                // Same price formula as the purchase in update, floored at 1. Rows the gold total
                // can't cover get alpha 50 and wBuyOK false.
                int Gold = 1, colorNo = 0, shieldSell = 0;
                //・・・両手剣の時に入る、盾の下取り価格
                if (Wp.wType == 5 && P1.ProtectorDef[2] != 0) { shieldSell = P1.ProtectorSell[2]; }

                if (Wp.wBuyG - P1.BukiSell + shieldSell <= 0) { Gold = 1; }
                else { Gold = Wp.wBuyG - P1.BukiSell + shieldSell; }


                if (Game1.gameData.TotalGold >= Gold)
                {
                    colorNo = 0;
                    wBuyOK[z] = true;
                }
                else
                {
                    colorNo = 1;
                    wBuyOK[z] = false;
                    //購入不可フラグで色を変更
                }

                //スプライトバッチDrawStringグレー表示
                Game1.spriteBatch.DrawString(Game1.font2, Wp.wName, new Vector2(51, (y + 1)), kage[colorNo]);              //武器名
                Game1.spriteBatch.DrawString(Game1.font2, Wp.wName, new Vector2(50, y), color[colorNo]);              //武器名
                Game1.spriteBatch.DrawString(Game1.font2, Gold.ToString().PadLeft(5) + "G", new Vector2(301, (y + 1)), kage[colorNo]);
                Game1.spriteBatch.DrawString(Game1.font2, Gold.ToString().PadLeft(5) + "G", new Vector2(300, y), color[colorNo]);
                // Attack and stat bonuses are stored times 100 and shown with two decimals. For
                // example, wAtk 1250 shows 12.50, wPlus 150 shows +1.50 and -50 shows -0.50.
                Game1.spriteBatch.DrawString(Game1.font2, "攻 " + (Wp.wAtk / 100f).ToString("0.00"), new Vector2(371, (y + 1)), kage[colorNo]);
                Game1.spriteBatch.DrawString(Game1.font2, "攻 " + (Wp.wAtk / 100f).ToString("0.00"), new Vector2(370, y), color[colorNo]);

                string Hani = "";
                // wHani 0 and 1 get labels; any other value draws an empty string.
                if (Wp.wHani == 0) { Hani = "単体"; }
                if (Wp.wHani == 1) { Hani = "全体"; }
                Game1.spriteBatch.DrawString(Game1.font2, Hani, new Vector2(436, (y + 1)), kage[colorNo]);
                Game1.spriteBatch.DrawString(Game1.font2, Hani, new Vector2(435, y), color[colorNo]);
                if (Wp.wType == 5)
                {
                    Game1.spriteBatch.DrawString(Game1.font2, "両手 ", new Vector2(476, (y + 1)), kage[colorNo]);
                    Game1.spriteBatch.DrawString(Game1.font2, "両手 ", new Vector2(475, y), color[colorNo]);
                }

                int st2 = 0;

                // Each non-zero bonus is drawn 130 px right of the previous one, so zero bonuses
                // leave no gap.
                for (int i = 0; i < 3; i++)
                {
                    if (Wp.wPlus[i] != 0)
                    {

                        String statName = "";
                        switch (i)
                        {
                            case 0: statName = "きようさ"; break;
                            case 1: statName = "すばやさ"; break;
                            case 2: statName = "かしこさ"; break;
                        }
                        Game1.spriteBatch.DrawString(Game1.font2, statName + " " + (Wp.wPlus[i] / 100f).ToString("+0.00;-0.00"), new Vector2(520 + st2 + 1, (y + 1)), kage[colorNo]);
                        Game1.spriteBatch.DrawString(Game1.font2, statName + " " + (Wp.wPlus[i] / 100f).ToString("+0.00;-0.00"), new Vector2(520 + st2, y), color[colorNo]);
                        st2 += 130;
                    }
                }

                //配列に格納
                wNoArray[z] = Wp.wNo;
                wBuyArray[z] = Wp.wBuyG;
                wWeaponCnt++;
                y += 20;
                z++;
            }

            // On a weapon row the header compares the equipped weapon with the selected one.
            // InsNo[4] - 1 stays inside aryWeapon2 because update limits the row to wWeaponCnt,
            // the page's count.
            if (Game1.oIns.InsNo[4] > 0)
            {
                // 現在の装備が表示される
                Game1.spriteBatch.DrawString(Game1.font2, P1.BukiName, new Vector2(201, 21), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font2, P1.BukiName, new Vector2(200, 20), Color.White);

                Weapon W2 = aryWeapon2[Game1.oIns.InsNo[4] - 1] as Weapon;

                Game1.spriteBatch.DrawString(Game1.font2, W2.wName, new Vector2(501, 21), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font2, W2.wName, new Vector2(500, 20), Color.White);

                Color[] color = new Color[2];
                color[0] = Color.White;

                Game1.spriteBatch.DrawString(Game1.font2, (P1.BukiAtk / 100f).ToString("0.00"), new Vector2(361, 21), Color.Black);//威力
                Game1.spriteBatch.DrawString(Game1.font2, (P1.BukiAtk / 100f).ToString("0.00"), new Vector2(360, 20), color[0]);
                Game1.spriteBatch.DrawString(Game1.font2, "→", new Vector2(411, 21), Color.Black);//矢印
                Game1.spriteBatch.DrawString(Game1.font2, "→", new Vector2(410, 20), color[0]);
            }

            //矢印
            Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(Game1.oIns.InsNo[2] * 140 + 50 - 25, Game1.oIns.InsNo[4] * 20 + 75), null, Color.White, 0, new Vector2(0, 0), new Vector2(1, 1), SpriteEffects.None, 0);
        }
        public void draw()
        {
            // All drawing sits between one Begin and End, and wList is called only from here, so
            // it relies on this open batch.
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(gShop, new Vector2(0, 0), null, Color.White, 0, new Vector2(0, 0), new Vector2(1, 1), SpriteEffects.None, 0);

            if (Game1.oIns.sta == 0)
            {
                Game1.spriteBatch.Draw(Game1.str[0], new Vector2(50, 50), Color.White);
                Game1.spriteBatch.Draw(Game1.str[9], new Vector2(200, 50), Color.White);
                Game1.spriteBatch.Draw(Game1.str[1], new Vector2(350, 50), Color.White);
                // Menu cursor x is 25 + 150 * InsNo[3], giving 25, 175 or 325, just left of the
                // three images at 50, 200 and 350.
                Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(25 + 150 * Game1.oIns.InsNo[3], 55), Color.White);
            }
            if (Game1.oIns.sta == 2)
            {
                Game1.spriteBatch.DrawString(Game1.font2, "次へ", new Vector2(191, 76), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font2, "次へ", new Vector2(190, 75), Color.White);

                Game1.spriteBatch.DrawString(Game1.font2, "前へ", new Vector2(331, 76), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font2, "前へ", new Vector2(330, 75), Color.White);
                // The list is built for the party member at InsNo[5], the same index Weapon2Add
                // filters by.
                wList(Game1.oIns.InsNo[5]);
            }

            Game1.spriteBatch.DrawString(Game1.font2, "Ｇ:", new Vector2(701, 66), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font2, "Ｇ:", new Vector2(700, 65), Color.White);
            // The gold total shows in every state, right-aligned to five characters.
            Game1.spriteBatch.DrawString(Game1.font2, Game1.gameData.TotalGold.ToString().PadLeft(5), new Vector2(731, 66), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font2, Game1.gameData.TotalGold.ToString().PadLeft(5), new Vector2(730, 65), Color.White);
            Game1.spriteBatch.End();
        }
	
    }
}
