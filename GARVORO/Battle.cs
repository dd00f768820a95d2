/*
 * Runs a turn-based battle as a state machine driven one step per call. UpdateBattle switches on
 * battleNo, does a small piece of work and sets the next battleNo, so one round spreads over many
 * calls. DrawBattle renders that same step from the shared fields. A battle spawns up to three
 * monsters, collects a command from each standing party member (attacks use a timing bar that sets
 * power, hit and critical), orders the actors with agility rolls, and plays party and monster
 * actions with sounds, frame animations and blinking. Lines go from battleMes to the on-screen
 * queue battleMes2 one at a time, and several states wait for that queue to drain before moving
 * on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace GARVORO
{
    /// <summary>
    /// Keeps all battle state in fields that UpdateBattle writes and DrawBattle reads. battleNo
    /// selects the current step; it is public, as are several flags and counters.
    /// </summary>
    public class Battle
    {
        SpriteBatch spriteBatch;

        ContentManager Content;
        GraphicsDeviceManager graphics;

        SpriteFont font;//Font
        SpriteFont font2;//Font

        /// <summary>
        /// Five backgrounds, one per dungeon level. DrawBattle indexes this array with DungeonLvNow
        /// - 1, so that level must be 1 to 5.
        /// </summary>
        Texture2D[] battleBK = new Texture2D[5];
        Texture2D[] Enemy;
        /// <summary>
        /// Five command-menu images drawn top to bottom at y 380 to 540. Their order matches
        /// comSelect values 1 to 5, which state 38 turns into attack, magic, item, defend and
        /// escape.
        /// </summary>
        Texture2D[] battleCom;
        Texture2D[] battleIco;

        //非発現
        int battleS = 1;//戦闘のパターン(通常い・不意打ち・戦闘後・通常う)
        /// <summary>
        /// While true, DrawBattle shows the command menu and its cursor. State 35 sets it;
        /// confirming a command in state 37 clears it.
        /// </summary>
        public bool commFlg = false;

        ArrayList battleArray = new ArrayList();//全共通データ用
        ArrayList monsterArray = new ArrayList();//全共通データ用

        /// <summary>
        /// Monster numbers fixed for the next encounter, one per slot. A non-zero first entry makes
        /// state 10 spawn exactly MonCount monsters. Each entry is set back to 0 once used, so the
        /// following encounter is rolled at random again.
        /// </summary>
        public int[] MonType = new int[3];
        /// <summary>
        /// Horizontal centres of the monster slots, recomputed on every draw from the current
        /// monster count. Cursors, hit effects and damage numbers are placed with the same values.
        /// </summary>
        public int[] enemyX = new int[3];
        /// <summary>
        /// Alpha of each monster sprite by slot. It blinks between 0 and 255 when the monster is
        /// hit, and drops by 4 per call while a defeated monster fades out.
        /// </summary>
        int[] enemyAB = new int[3];
        /// <summary>
        /// Alpha for each slot's shadow and name. It fades together with enemyAB on defeat but does
        /// not take part in the hit blink.
        /// </summary>
        int[] enemyAB2 = new int[3];
        /// <summary>
        /// Brightness of each monster slot. During the monster turn the acting slot stays at 255
        /// and the others are dimmed to 125; state 190 restores all three.
        /// </summary>
        byte[] enemyRGB = new byte[3];

        int i_Max = 0;
        int i_Min = 0;
        int barStyle = 0;
        bool keyDown = false;

        /// <summary>
        /// Reload value for the message countdown. With 0, the pump at the end of UpdateBattle can
        /// move one line each time DrawBattle has counted mesSpeed down.
        /// </summary>
        const int mesSpeedMax = 0;
        /// <summary>
        /// Progress flag for an all-target sweep. 0 means the next pass through state 67 starts at
        /// monster 0; 1 means each pass moves on to the next monster.
        /// </summary>
        int HaniAllIni = 0;

        /// <summary>
        /// Party members whose commands are queued, kept in acting order. State 50 may swap the
        /// first two entries and state 60 takes them from the front.
        /// </summary>
        public ArrayList pcBattleCommand = new ArrayList();//戦闘パーティーコマンド配列
        /// <summary>
        /// Copy of the monster list made at the start of the monster turn, walked with moNo.
        /// </summary>
        ArrayList moBattleCommand = new ArrayList();//戦闘モンスターコマンド配列
        /// <summary>
        /// Lines waiting to be shown. The pump moves them one at a time into battleMes2, and
        /// several states wait for this list to empty.
        /// </summary>
        ArrayList battleMes = new ArrayList();//戦闘メッセージ配列

        /// <summary>
        /// Lines currently in the message window. DrawBattle trims it to the last four.
        /// </summary>
        Queue battleMes2 = new Queue();//戦闘メッセージ配列

        /// <summary>
        /// Index of the member who is choosing or acting now. DrawBattle also uses it to pick whose
        /// bar, target cursor and damage number to show.
        /// </summary>
        public int pcNo = 0;
        public int pcNoH = 0;

        /// <summary>
        /// General frame counter reused by many states for delays and blink timing. Each state sets
        /// it before handing over to the next state that counts it.
        /// </summary>
        public int waitTime = 0;
        bool waitStop = false;
        /// <summary>
        /// Inside UpdateBattle a local of the same name hides this field, so the field is only
        /// assigned in DrawBattle, where it holds the member at pcNo.
        /// </summary>
        Pc pc;
        int deleteMonster = 0;

        public string test1 = "";
        public string test2 = "";

        int i_Cur = 0;
        int TurnRound = 0;

        /// <summary>
        /// Index into moBattleCommand of the monster acting now.
        /// </summary>
        int moNo;
        int moHp;

        public int monSelect = 0;

        bool monsterDspFlg = false;
        /// <summary>
        /// Monster count for a fixed encounter. A non-zero value also makes a won battle switch to
        /// the script scene in state 110.
        /// </summary>
        public int MonCount = 0;

        /// <summary>
        /// Entry 0 shows the magic window and entry 1 the item window in DrawBattle. State 500 sets
        /// the first and state 300 the second.
        /// </summary>
        bool[] ItemUseFlg = new bool[2];

        /// <summary>
        /// Current step of the state machine. 0 is the entry step of a new battle, and states 110,
        /// 220 and 750 set it back to 0 when a battle ends.
        /// </summary>
        public int battleNo = 0;

        /// <summary>
        /// The member whose action is being resolved, taken from the front of pcBattleCommand. It
        /// stays set between rounds.
        /// </summary>
        Pc pcData;
        /// <summary>
        /// The other party member, looked up only to see whether they chose to defend.
        /// </summary>
        Pc pcDatas;

        /// <summary>
        /// Countdown that DrawBattle decrements only while no blink effect runs. The pump moves a
        /// line when the countdown is at or below 0, then reloads it.
        /// </summary>
        int mesSpeed = 0;
        /// <summary>
        /// Set by DrawBattle while lines are still pending and no blink runs. States 77 and 165
        /// return early until it is false, so a hit effect starts only after the queued lines are
        /// shown.
        /// </summary>
        bool battleMesFlg = false;
        /// <summary>
        /// True during the 60-call blink of a party member hit by a monster. While it is set,
        /// DrawBattle neither counts mesSpeed down nor changes battleMesFlg.
        /// </summary>
        public bool battleEffectFlg = false;
        /// <summary>
        /// Highlighted menu entry, 1 to 5. It wraps at both ends in state 37.
        /// </summary>
        int comSelect;

        int[] enemyColor0 = new int[3];
        int[] enemyColor1 = new int[3];
        int[] enemyColor2 = new int[3];

        int[] enemyFightY = new int[3];

        int comY;
        /// <summary>
        /// Position in the live monsterArray of the acting monster, found by its number in state
        /// 150.
        /// </summary>
        int monFight;
        /// <summary>
        /// Index of the party member hit by the current monster attack; it selects the Game1.pcAB
        /// slot that blinks. State 67 also writes a roll into it, but state 153 replaces that roll
        /// before any read.
        /// </summary>
        public int irnd;

        /// <summary>
        /// Final damage per party slot, after spread, bonuses and attribute scaling. The array has
        /// two slots, indexed by member number minus 1.
        /// </summary>
        int[] intLastDam = new int[2];
        /// <summary>
        /// Raw power per party slot, taken from the timing bar in state 47 before defence and
        /// random spread are applied.
        /// </summary>
        int[] intLastDam2 = new int[2];
        /// <summary>
        /// Attribute percentage per party slot. It is shown next to magic damage in state 77.
        /// </summary>
        int[] MgcPercent = new int[2];
        /// <summary>
        /// Progress of the opening fade. It steps by 3 up to 255, and DrawBattle draws the effect
        /// with alpha 255 minus this value.
        /// </summary>
        int effectCount = 0;
        Texture2D effect1;//画像
        public bool effect1Flg = false;

        Texture2D face1;//画像
        Texture2D face2;//画像

        Texture2D imgATKCell;
        Texture2D imgHIT;
        Texture2D imgCri;
        Texture2D imgPowBar;
        Texture2D imgPowBackBar;
        Texture2D BarBackImg;

        /// <summary>
        /// Vertical offset of the damage number over a monster. It grows by 30 over the first half
        /// of the 60-call blink, shrinks back over the second half, and is then reset to 0.
        /// </summary>
        int eDamJump;
        /// <summary>
        /// True while a monster's hit blink runs. It pauses the message countdown in the same way
        /// battleEffectFlg does.
        /// </summary>
        public bool battleEffectFlg2 = false;

        /// <summary>
        /// Offset used while a party member blinks. It is set to 0 at the start of the blink,
        /// decremented for 30 calls, then incremented for the last 20.
        /// </summary>
        public int pDamJump;

        public bool monSelectFlg = false;
        public int pcTurn = 0;
        /// <summary>
        /// True while the timing bar is shown. States 41 to 47 drive it, and DrawBattle draws the
        /// bar for those steps.
        /// </summary>
        public bool barFlg;

        KeyboardState oldState;
        GameTime gameTime;

        /// <summary>
        /// Distance in pixels, kept as a fraction, that the bar cells have moved from their start.
        /// It grows by BarDotSpeed on each call, and shrinks instead once blnTURN is set.
        /// </summary>
        double dblWidth = 0;
        /// <summary>
        /// Set when the HIT cell reaches the far end of the bar. From then on dblWidth runs back
        /// toward 0.
        /// </summary>
        bool blnTURN = false;

        /// <summary>
        /// Damage from the current monster attack. It is shown divided by 10 with one decimal, like
        /// all HP figures in this class.
        /// </summary>
        public int intLastTekiDam;
        /// <summary>
        /// Experience summed from the monster data as monsters spawn. It is granted to each member,
        /// and gold added to TotalGold, only after a victory.
        /// </summary>
        public int exp;
        private int gold;

        /// <summary>
        /// Widths in pixels of the hit zone and the critical zone on the current bar. The acting Pc
        /// computes them in state 41 from the target's stats.
        /// </summary>
        int imgHIT_Width;
        int imgCri_Width;

        /// <summary>
        /// Number of level-up lines still pending. While it is positive, the pump shows a line only
        /// after a push, one push per line.
        /// </summary>
        public int spaceCount = 0;
        Texture2D MessWindow;//画像

        int[] KeyNo = new int[]{-1,-1,-1};
        /// <summary>
        /// Column of the current frame in an effect sheet, and -1 when no effect frame is active.
        /// EffectY1 holds the row.
        /// </summary>
        public int EffectX1 = -1;

        Texture2D EffectSword;//剣
        /// <summary>
        /// Number of the member healed by magic. State 60 sets it and state 65 clears it to 0.
        /// </summary>
        public int EffectPc = 0;
        public int EffectPc2 = 0;
        public int EffectY1 = 0;

        //演出フラグ
        bool PlayerFast = false;

        /// <summary>
        /// Cut-in images, one per playable character, loaded in the constructor.
        /// </summary>
        public Texture2D[] FinishPic1 = new Texture2D[7];
        /// <summary>
        /// True while the cut-in of state 600 plays. State 600 clears it at the end.
        /// </summary>
        public bool FinishingPicFlg = false;

        /// <summary>
        /// Set together with the cut-in and cleared only when the next command menu opens. That way
        /// every attack in the cut-in round picks the special voice lines in state 67.
        /// </summary>
        public bool FinishingPicFlg2 = false;

        /// <summary>
        /// Number of critical bar results in this round. Two or more trigger the cut-in in state
        /// 50; state 13 resets it.
        /// </summary>
        int Finishing;
        /// <summary>
        /// Calls counted while the cut-in holds at waitTime 0.
        /// </summary>
        int waitTime2;
        int EKoma;
        int EKomaNo;
        /// <summary>
        /// Slot being checked for defeat in state 80, counting down from the last monster.
        /// </summary>
        int monCheckNo;

        /// <summary>
        /// Only stores this frame's GameTime in the field; no battle step runs here.
        /// </summary>
        public void UpdBattle2(ArrayList pcArray,GameTime gameTime)
        {
            this.gameTime = gameTime;
            
        }

        /// <summary>
        /// Keeps the sprite batch, content manager and fonts, and loads every battle texture
        /// through Content at once. Creating a Battle therefore needs all of these assets to be
        /// present. The current keyboard state is taken as the first previous state.
        /// </summary>
        public Battle(SpriteBatch spriteBatch, ContentManager Content, GraphicsDeviceManager graphics, SpriteFont font, SpriteFont font2)
        {//コンストラクタ
            this.spriteBatch = spriteBatch;

            this.Content = Content;
            this.graphics = graphics;

            this.font = font;
            this.font2 = font2;



            oldState = Keyboard.GetState();


            Enemy = new Texture2D[1];
            battleCom = new Texture2D[5];
            //戦闘用画像
            battleCom[0] = Content.Load<Texture2D>("gDunSys\\tatakau");
            battleCom[1] = Content.Load<Texture2D>("gDunSys\\menu4");
            battleCom[2] = Content.Load<Texture2D>("gDunSys\\menu3");
            battleCom[3] = Content.Load<Texture2D>("gDunSys\\bougyo");
            battleCom[4] = Content.Load<Texture2D>("gDunSys\\nigeru");

            battleIco = new Texture2D[1];
            //BarBackImg
            BarBackImg = Content.Load<Texture2D>("gDunSys\\BarBackImg");
            battleIco[0] = Content.Load<Texture2D>("gDunSys\\Bar");

            effect1 = Content.Load<Texture2D>("gDunSys\\4bunEffect");//画像

            battleBK[0] = Content.Load<Texture2D>("gDunSys\\BGDUN1");
            battleBK[1] = Content.Load<Texture2D>("gDunSys\\BGDUN2");
            battleBK[2] = Content.Load<Texture2D>("gDunSys\\BGDUN3");
            battleBK[3] = Content.Load<Texture2D>("gDunSys\\BGDUN4");
            battleBK[4] = Content.Load<Texture2D>("gDunSys\\BGDUN5");

            face1 = Content.Load<Texture2D>("gDunSys\\larc");//画像
            face2 = Content.Load<Texture2D>("gDunSys\\iris");//画像

            imgATKCell = Content.Load<Texture2D>("gDunSys\\imgATKCell");
            imgHIT = Content.Load<Texture2D>("gDunSys\\imgHIT");
            imgCri = Content.Load<Texture2D>("gDunSys\\imgCri");
            imgPowBar = Content.Load<Texture2D>("gDunSys\\imgPowBar");
            imgPowBackBar = Content.Load<Texture2D>("gDunSys\\imgPowBackBar");
            MessWindow = Content.Load<Texture2D>("gDunSys\\MessWindow");

            FinishPic1[0] = Content.Load<Texture2D>("gEffect\\larc_cut_in");//ラーク必殺
            FinishPic1[1] = Content.Load<Texture2D>("gEffect\\lein_cut_in");//レイン必殺
            FinishPic1[2] = Content.Load<Texture2D>("gEffect\\iris_cut_in");//アイリス必殺
            FinishPic1[3] = Content.Load<Texture2D>("gEffect\\cynthia_cut_in");//シンシア必殺
            FinishPic1[4] = Content.Load<Texture2D>("gEffect\\erika_cut_in");//エリカ必殺
            FinishPic1[5] = Content.Load<Texture2D>("gEffect\\leo_cut_in");//レオ必殺
            FinishPic1[6] = Content.Load<Texture2D>("gEffect\\yuki_cut_in");//ユキ必殺

            mesSpeed = mesSpeedMax;
        }

        /// <summary>
        /// Advances the battle by one step chosen by battleNo. Each state does one piece of work,
        /// sets the next battleNo and breaks. After the switch a pump moves at most one line from
        /// battleMes to battleMes2, then the keyboard and mouse states are saved as the previous
        /// ones for Game1.keyInput. States that return instead of breaking skip both the pump and
        /// that save. pcArray is the party list passed in; some states read it, while others use
        /// Game1.gameData.pcArray.
        /// </summary>
        public void UpdateBattle(ArrayList pcArray)
        {
            // Random objects are created on each call, seeded from the clock ticks. rnd picks the
            // member a monster attacks; rnd2 makes the other rolls.
            System.DateTime now = System.DateTime.Now;
            System.Random rnd = new System.Random((int)now.Ticks);

            now = System.DateTime.Now;
            System.Random rnd2 = new System.Random((int)now.Ticks);
            Pc pc;
            KeyboardState ks;
            ks = Keyboard.GetState();
            MouseState ms = Mouse.GetState();

            switch (battleNo)
            {
                // Entry step: passes the second party member's charNo to Game1.cv.cv3, then moves
                // on to setup. Index 1 requires a party of at least two.
                case 0:
                    Pc pcFirst;
                    pcFirst = (Pc)pcArray[1];
                    Game1.cv.cv3(pcFirst.charNo);
                    battleNo = 6;
                    break;
                // Resets the per-battle totals and the shown lines, and records the party's summed
                // HP in Game1.BattleHpStart. State 100 records the matching sum in BattleHpResult.
                case 6:
                    effectCount = 0;

                    exp = 0;
                    gold = 0;
                    battleMes2.Clear();

                    Game1.BattleHpStart = 0;
                    Game1.BattleHpResult = 0;

                    for (int i = 0; i < Game1.gameData.pcArray.Count; i++)
                    {
                        Pc pcX = Game1.gameData.pcArray[i] as Pc;
                        Game1.BattleHpStart += pcX.hp;
                    }

                    battleNo = 7;
                    break;
                case 7:
                    // effectCount runs 0, 3, ... 252, 255, so the fade takes about 85 calls. The
                    // early return keeps the message pump idle during it.
                    if (effectCount < 254)
                    {
                        effect1Flg = true;
                        effectCount += 3;
                        return;
                    }
                    else
                    {
                        effect1Flg = false;
                        effectCount = 255;
                        battleNo = 10;
                    }

                    break;

                // Spawns the monsters for this battle and queues an appearance line for each one.
                case 10:

                    battleMes.Clear();
                    i_Max = 0;
                    i_Cur = 0;
                    // All three alpha and brightness slots are reset to fully visible before
                    // spawning, including slots left faded by an earlier battle.
                    enemyAB[0] = 255;
                    enemyAB[1] = 255;
                    enemyAB[2] = 255;
                    enemyAB2[0] = 255;
                    enemyAB2[1] = 255;
                    enemyAB2[2] = 255;
                    enemyRGB[0] = 255;
                    enemyRGB[1] = 255;
                    enemyRGB[2] = 255;

                    System.DateTime now2 = System.DateTime.Now;
                    System.Random rndX = new System.Random((int)now2.Ticks);

                    int intEnemyCount;

                    // A fixed encounter uses MonCount monsters. Otherwise 1 to 3 are rolled,
                    // because Next(3) gives 0 to 2.
                    if (MonType[0] != 0)
                    {
                        intEnemyCount = MonCount;
                    }
                    else
                    {
                        now2 = System.DateTime.Now;
                        System.Random rndE = new System.Random((int)now2.Ticks);
                        intEnemyCount = rndE.Next(3) + 1;
                    }

                    // Slots are numbered from 1. That number is passed to each Monster and is
                    // later used in state 150 to match the snapshot against the live list.
                    for (int i = 1; i < intEnemyCount + 1; i++)
                    {

                        int x = 0;

                        // Finds the encounter entry whose Name equals the current dungeon text.
                        // Its No field is a comma-separated list of monster numbers, and one is
                        // picked uniformly. A number listed twice, as in "3,5,5", is therefore
                        // twice as likely as one listed once.
                        for (x = 0; x < Game1.monsterEncaunt.Length; x++)
                        {
                            if (Game1.gameData.dungeonTxt == Game1.monsterEncaunt[x].Name)
                            {
                                break;
                            }
                        }
                        string[] monster;
                        monster = Game1.monsterEncaunt[x].No.Split(',');

                        int mNo = 0;

                        // A fixed monster number is used once and cleared.
                        if (MonType[i - 1] != 0)
                        {
                            mNo = MonType[i - 1];
                            MonType[i - 1] = 0;
                        }
                        else
                        {
                            mNo = int.Parse(monster[rndX.Next(monster.Length)]);
                        }

                        // Looks up the stats by monster number. Sprite paths are built under the
                        // gMons folder.
                        for (x = 0; x < Game1.monsterData.Length; x++)
                        {
                            if (mNo == Game1.monsterData[x].No)
                            {
                                break;
                            }

                        }

                        string MName = Game1.monsterData[x].Name;

                        monsterArray.Add(new Monster(i, MName,Game1.monsterData[x].Atk, Game1.monsterData[x].Evasion,
                            Game1.monsterData[x].Inte, Game1.monsterData[x].Def, Game1.monsterData[x].Agi, Game1.monsterData[x].Hp,
                            Game1.monsterData[x].Dex, Game1.monsterData[x].Luck,
                            "gMons\\" + Game1.monsterData[x].Pic, "gMons\\" + Game1.monsterData[x].Pic2, Content,Game1.monsterData[x].Attribute));
                        battleMes.Add(MName + "があらわれた");

                        // Experience and gold add up per spawned monster, so two copies of one
                        // monster give twice its reward.
                        exp += Game1.monsterData[x].Exp;

                        gold += Game1.monsterData[x].Gold;

                    }

                    battleNo = 11;

                    break;
                case 11:


                    // Waits, without changing the step, until any voice clip has finished, so the
                    // music starts after it.
                    if (Game1.voice != null && Game1.voice.IsStopped == false)
                    {
                        break;
                    }

                    // Picks a different track when the script is at the #EV_BATTLE label and the
                    // script file name begins with "map5-5". Substring(0, 6) needs that file name
                    // to be at least six characters long.
                    if (Script.ScriptBk == "#EV_BATTLE" && Game1.gameData.stScriptFile.Substring(0, 6) == "map5-5")
                    {
                        Game1.BgmSet("ibuki");
                    }
                    else
                    {
                        Game1.BgmSet("battle");
                    }

                    battleNo = 13;

                    break;

                // Start of every round: clears the queue and the critical count, and restarts
                // command input at the first member.
                case 13:

                    Finishing = 0;
                    
                    pcNo = 0;
                    pcBattleCommand.Clear();

                    battleNo = 15;

                    break;

                case 15:

                    // Finds the first member at or after pcNo whose jyotai is not 1; 1 marks a
                    // downed member, as set in state 190. That member gets the menu. With none
                    // left, control goes to ordering in state 50.
                    for (int i = pcNo; i < Game1.gameData.pcArray.Count; i++)
                    {
                        Pc pcBuki = Game1.gameData.pcArray[i] as Pc;

                        if (pcBuki.jyotai != 1)
                        {
                            pcNo = i;
                            battleNo = 35;
                            return;
                        }
                    }

                    battleNo = 50;

                    break;
                case 35:
                    commFlg = true;
                    comSelect = 1;

                    battleNo = 37;

                    break;
                case 37:

                    FinishingPicFlg2 = false;

                    // Down and up move the cursor and wrap, 5 to 1 and 1 to 5. Push confirms the
                    // choice and hides the menu.
                    if (Game1.keyInput("down", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                    {
                        if (comSelect < 5)
                        {
                            comSelect++;
                        }
                        else
                        {
                            comSelect = 1;
                        }
                    }

                    if (Game1.keyInput("up", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                    {
                        if (comSelect > 1)
                        {
                            comSelect--;
                        }
                        else
                        {
                            comSelect = 5;
                        }
                    }

                    if (Game1.keyInput("push", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                    {
                        Game1.SePlay("A1_19293");
                        battleNo = 38;
                        commFlg = false;
                    }

                    break;
                case 38:

                    // Turns the menu choice into the member's command. Attack and magic still need
                    // a target and the bar; defend and escape are queued at once.
                    switch (comSelect)
                    {
                        case 1:
                            Pc pc1 = Game1.gameData.pcArray[pcNo] as Pc;
                            pc1.ComType = 1;
                            pc1.turn[6] = pc1.WeaponEffectNo;
                            // A weapon with BukiHani 0 hits one chosen monster. Any other value
                            // sets comHani 1, which makes state 67 hit every monster in turn.
                            if (pc1.BukiHani == 0)
                            {
                                pc1.comHani = 0;
                            }
                            else
                            {
                                pc1.comHani = 1;
                            }
                            pc1.target = 0;
                            battleNo = 40;
                            Game1.gameData.pcArray[pcNo] = pc1;
                            break;
                        case 2:
                            Pc pc2 = Game1.gameData.pcArray[pcNo] as Pc;
                            pc2.ComType = 2;
                            // Hands input to the magic window. State 500 reads its SwNo on each
                            // call to learn the outcome.
                            Game1.magicWindow.SwNo = 0;
                            monSelect = 1;
                            battleNo = 500;
                            pc2.target = 0;
                            break;
                        case 3:
                            // Hands input to the item window. State 300 calls its Update on each
                            // call.
                            Game1.itemWindow.SwNo = 0;

                            battleNo = 300;

                            break;
                        case 4:
                            // Defend and escape need neither a target nor the bar, so they are
                            // queued here and input moves on to the next member through state 49.
                            barFlg = false;
                            Pc pc4 = Game1.gameData.pcArray[pcNo] as Pc;
                            monSelect = 0;
                            pc4.ComType = 4;
                            Game1.gameData.pcArray[pcNo] = pc4;

                            pcBattleCommand.Add(pc4);
                            battleNo = 49;
                            break;
                        case 5:
                            barFlg = false;
                            Pc pc5 = Game1.gameData.pcArray[pcNo] as Pc;
                            monSelect = 0;
                            pc5.ComType = 5;
                            Game1.gameData.pcArray[pcNo] = pc5;

                            pcBattleCommand.Add(pc5);
                            battleNo = 49;
                            break;
                    }

                    Game1.cv.cv4(pcNo);

                    break;
                case 40:

                    //キーを押したら
                    monSelectFlg = true;
                    // Target selection, which ends with push (go to the bar) or cancel (back to
                    // the menu).
                    Pc pcMon = Game1.gameData.pcArray[pcNo] as Pc;

                    // Only single-target commands move the cursor. The target stays between 0 and
                    // the last monster index, and never wraps.
                    if (pcMon.comHani == 0)
                    {

                        if (Game1.keyInput("right", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                        {
                            if (pcMon.target < monsterArray.Count - 1)
                            {
                                pcMon.target += 1;
                            }
                        }
                        if (Game1.keyInput("left", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                        {
                            if (pcMon.target > 0)
                            {
                                pcMon.target -= 1;
                            }
                        }

                    }
                    else
                    {
                        // For an all-target command the sweep flag is cleared, so the sweep in
                        // state 67 starts at monster 0.
                        HaniAllIni = 0;
                    }
                    if (Game1.keyInput("push", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                    {
                        monSelectFlg = false;
                        Game1.SePlay("A1_19293");
                        battleNo = 41;
                    }

                    if (Game1.keyInput("cancel", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                    {
                        monSelectFlg = false;
                        Game1.SePlay("A1_18278");
                        battleNo = 35;
                    }
                    break;

                // Prepares the bar. A physical attack sizes the hit zone from the target's
                // Evasion, magic from its Inte; the critical zone comes from its Luck. Both cells
                // return to their start and the power fill empties. State 44 also sends control
                // back here when the bar runs back to its start without a push.
                case 41:
                    dblWidth = 0;
                    blnTURN = false;
                    Pc pc41 = Game1.gameData.pcArray[pcNo] as Pc;

                    Monster mb = monsterArray[pc41.target] as Monster;
                    int intHit;
                    if (pc41.ComType == 1)
                    {
                        intHit = mb.Evasion;

                    }
                    else
                    {
                        intHit = mb.Inte;
                    }



                    imgHIT_Width = pc41.imgHIT_Width(intHit, pc41.ComType);

                    imgCri_Width = pc41.imgCri_Width(mb.Luck, pc41.ComType);



                    pc41.imgATKCell_Left = pc41.conImgATKCellLeft;
                    pc41.imgHITCell_Left = pc41.conImgHITCellLeft;
                    pc41.imgPowBar_Width = 0;
                    Game1.gameData.pcArray[pcNo] = pc41;
                    barFlg = true;
                    battleNo = 42;

                    break;

                case 42:
                    // The bar waits for a push to start moving. Cancel returns to target
                    // selection.
                    if (Game1.keyInput("push", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                    {
                        Game1.SePlay("kin");
                        battleNo = 44;
                    }
                    if (Game1.keyInput("cancel", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                    {
                        barFlg = false;
                        monSelectFlg = true;
                        Game1.SePlay("A1_18278");
                        battleNo = 40;
                    }
                    break;

                // Both cells move together by BarDotSpeed(target Dex) on each call, and the power
                // fill follows them.
                case 44:
                    Pc pc44 = Game1.gameData.pcArray[pcNo] as Pc;

                    Monster mb44 = monsterArray[pc44.target] as Monster;

                    double dblDotSpeed44 = pc44.BarDotSpeed(mb44.Dex);

                    if (blnTURN == false)
                    {
                        dblWidth = dblWidth + dblDotSpeed44;
                        // The direction flips once the HIT cell, as drawn on the last call, is
                        // within 2 px of the far end. If the cells then run back to 0 with no
                        // push, the bar restarts at state 41.
                        if (pc44.imgHITCell_Left + 2 < pc44.conPowBarMaxWidth + pc44.conImgHITCellLeft)
                        {
                        }
                        else
                        {
                            blnTURN = true;
                        }
                    }
                    else
                    {
                        dblWidth = dblWidth - dblDotSpeed44;
                    }

                    if (dblWidth <= 0)
                    {
                        battleNo = 41;
                    }

                    pc44.imgATKCell_Left = (int)dblWidth + pc44.conImgATKCellLeft;
                    pc44.imgHITCell_Left = (int)dblWidth + pc44.conImgHITCellLeft;
                    pc44.imgPowBar_Width = (int)dblWidth;

                    Game1.gameData.pcArray[pcNo] = pc44;

                    // The first push freezes the white ATK cell where it is. Its distance from the
                    // start becomes the attack power.
                    if (Game1.keyInput("push", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                    {
                        Game1.SePlay("kin");
                        battleNo = 46;
                    }

                    break;
                // From here only the yellow HIT cell moves, continuing in its current direction
                // and bouncing off the far end.
                case 46:
                    Pc pc46 = Game1.gameData.pcArray[pcNo] as Pc;

                    Monster mb46 = monsterArray[pc46.target] as Monster;

                    double dblDotSpeed46 = pc46.BarDotSpeed(mb46.Dex);

                    if (blnTURN == false)
                    {
                        dblWidth = dblWidth + dblDotSpeed46;
                        if (pc46.imgHITCell_Left < pc46.conPowBarMaxWidth + pc46.conImgHITCellLeft)
                        {
                        }
                        else
                        {
                            blnTURN = true;
                        }
                    }
                    else
                    {
                        dblWidth = dblWidth - dblDotSpeed46;

                        // After the bounce, reaching the start ends the bar as if pushed. The next
                        // push also ends it, at the current spot.
                        if (pc46.imgHITCell_Left <= pc46.conImgHITCellLeft)
                        {
                            battleNo = 47;
                        }
                    }

                    pc46.imgHITCell_Left = (int)dblWidth + pc46.conImgHITCellLeft;

                    Game1.gameData.pcArray[pcNo] = pc46;

                    if (Game1.keyInput("push", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                    {
                        Game1.SePlay("kin");
                        battleNo = 47;
                    }

                    break;
                case 47:
                    Pc pc47 = Game1.gameData.pcArray[pcNo] as Pc;

                    // Power is the ATK cell's share of the full bar times the attack stat. For
                    // example, 60 px along a 100 px bar with Atk 80 gives (int)(60 / 100.0 * 80) =
                    // 48. Magic uses Atk2 plus the spell's ComMgcKouka instead of Atk.
                    int intLeftLength = pc47.imgATKCell_Left - pc47.conImgATKCellLeft;

                    if (pc47.ComType == 1)
                    {
                        intLastDam2[pcNo] = (int)((double)intLeftLength / (double)pc47.conPowBarMaxWidth * (double)pc47.Atk);
                    }
                    else
                    {
                        intLastDam2[pcNo] = (int)((double)intLeftLength / (double)pc47.conPowBarMaxWidth * (double)(pc47.Atk2 + pc47.ComMgcKouka));
                    }
                    // Stopping the ATK cell at or beyond the full width sets kaishinFlg, which
                    // state 67 turns into a damage bonus.
                    if (intLeftLength >= pc47.conPowBarMaxWidth)
                    {
                        pc47.kaishinFlg = true;
                    }

                    pc47.MissFlg = false;
                    pc47.CriticalFlg = false;

                    // A miss happens when the HIT cell stopped beyond the ATK cell or outside the
                    // hit zone. Otherwise it is a critical when the cell lies in the critical
                    // zone, which allows 5 px of slack on its left side; a zero critical width
                    // never counts. Each critical raises Finishing.
                    if (pc47.imgHITCell_Left + 2 > pc47.imgATKCell_Left + 2)
                    {
                        pc47.MissFlg = true;

                    }
                    else if (pc47.imgHITCell_Left + 2 < pc47.imgHIT_Left)
                    {
                        pc47.MissFlg = true;

                    }
                    else if (pc47.imgHITCell_Left + 2 > pc47.imgHIT_Left + imgHIT_Width)
                    {
                        pc47.MissFlg = true;
                    }
                    else if (pc47.imgHITCell_Left + 5 >= pc47.imgCri_Left && imgCri_Width != 0 && pc47.imgHITCell_Left <= pc47.imgCri_Left + imgCri_Width)
                    {
                        pc47.CriticalFlg = true;
                        Finishing++;
                    }

                    Game1.gameData.pcArray[pcNo] = pc47;
                    battleNo = 48;
                    break;
                case 48:
                    barFlg = false;

                    // Reads the member from the pcArray argument, writes it into
                    // Game1.gameData.pcArray at the same index, and queues it.
                    pc = pcArray[pcNo] as Pc;

                    Game1.gameData.pcArray[pcNo] = pc;
                    pcBattleCommand.Add(pc);

                    battleNo = 49;

                    break;
                case 49:
                    // After the last index of pcArray, control goes to ordering. Otherwise state
                    // 15 looks for the next standing member.
                    if (pcArray.Count == pcNo + 1)
                    {
                        battleNo = 50;
                    }
                    else
                    {
                        pcNo++;
                        battleNo = 15;
                    }
                    break;
                case 50:
                    Pc[] teme = new Pc[2];

                    // When two members are queued, the one with the higher Agi rolls 1 to 10 and
                    // the other 1 to 5, or both 1 to 10 on a tie. The second member moves to the
                    // front only when its roll is strictly higher.
                    if (pcBattleCommand.Count > 1)
                    {
                        int[] speed = new int[2];
                        teme[0] = pcBattleCommand[0] as Pc;
                        teme[1] = pcBattleCommand[1] as Pc;

                        for (int j = 0; j < 2; j++)
                        {
                            switch (teme[j].ComType)
                            {
                                case 1:
                                    switch (teme[j].BukiType)
                                    {
                                        case 0://まったく関係なし

                                            speed[j] = 30;

                                            break;
                                        case 1://剣斬り系
                                            speed[j] = 80;
                                            break;
                                        case 2://中剣系
                                            speed[j] = 40;
                                            break;
                                        case 3://小剣系
                                            speed[j] = 60;
                                            break;
                                        case 4://細剣系
                                            speed[j] = 70;
                                            break;
                                        case 5://斧系
                                            speed[j] = 50;
                                            break;
                                        case 6://ハンマー
                                            speed[j] = 20;
                                            break;
                                    }
                                    break;
                                case 2:
                                    switch (teme[j].ComMgcAttribute)
                                    {
                                        case 5://回復系

                                            speed[j] = 90;

                                            break;
                                        default:
                                            speed[j] = 10;
                                            break;
                                    }
                                    break;
                            }
                        }

                        int max1 = 10;
                        int max2 = 10;

                        if (teme[0].Agi > teme[1].Agi)
                        {
                            max1 = 10;
                            max2 = 5;
                        }
                        if (teme[0].Agi < teme[1].Agi)
                        {
                            max1 = 5;
                            max2 = 10;
                        }
                        if (teme[0].Agi == teme[1].Agi)
                        {
                            max1 = 10;
                            max2 = 10;
                        }

                        now = System.DateTime.Now;
                        rnd2 = new System.Random((int)now.Ticks);
                        now = System.DateTime.Now;
                        // rnd3 is seeded from rnd2's next value, so the two rolls are drawn from
                        // separate sequences.
                        System.Random rnd3 = new System.Random(rnd2.Next());

                        int speed3 = rnd2.Next(max1) + 1;
                        int speed4 = rnd3.Next(max2) + 1;

                        if (speed3 < speed4)
                        {
                            pcBattleCommand.RemoveAt(1);
                            pcBattleCommand.Insert(0, teme[1]);
                        }
                        pcData = pcBattleCommand[0] as Pc;
                    }

                    // Whoever is at the front of the queue becomes the current member.
                    pcNo = pcData.number - 1;

                    // Two criticals in one round skip the agility check. The party acts first
                    // after the cut-in of state 600, which starts from waitTime 800.
                    if (Finishing >= 2)
                    {
                        waitTime2 = 0;
                        waitTime = 800;
                        FinishingPicFlg = true;
                        FinishingPicFlg2 = true;
                        PlayerFast = true;
                        battleNo = 600;
                        break;
                    }

                    //すばやさ取得
                    System.Console.WriteLine("-agi 先制");

                    // Integer averages of agility for each side decide who starts. The faster side
                    // rolls 1 to 4, the slower 1 to 2. If the averages are equal, both maxima stay
                    // 0, Random.Next(0) returns 0, both rolls are 1 and the party goes first. The
                    // party also wins equal rolls, such as 2 against 2.
                    int enemyAgi = 0;
                    int partyAgi = 0;

                    foreach (Monster mo in monsterArray)
                    {
                        enemyAgi += mo.Agi;
                    }
                    //平均
                    enemyAgi = enemyAgi / monsterArray.Count;

                    int partyMax = 0;
                    int enemyMax = 0;

                    foreach (Pc pcX in pcArray)
                    {
                        partyAgi += pcX.Agi;
                    }
                    partyAgi = partyAgi / pcArray.Count;

                    if (partyAgi > enemyAgi)
                    {
                        System.Console.WriteLine("すばやさ味方");
                        partyMax = 4;
                        enemyMax = 2;
                    }
                    if (partyAgi < enemyAgi)
                    {
                        System.Console.WriteLine("すばやさ敵");
                        partyMax = 2;
                        enemyMax = 4;
                    }

                    System.Console.WriteLine("すばやさ味方");

                    int speed1 = rnd2.Next(partyMax) + 1;
                    int speed2 = rnd2.Next(enemyMax) + 1;

                    if (speed1 >= speed2)
                    {
                        //先手
                        battleNo = 60;
                        PlayerFast = true;
                    }
                    else
                    {
                        //モンスター先手
                        PlayerFast = false;
                        battleNo = 130;
                    }

                    break;
                // Takes the next queued member from the front and starts their action according to
                // ComType. Each type sets its own next step.
                case 60:
                    battleMes2.Clear();
                    HaniAllIni = 0;
                    pcData = pcBattleCommand[0] as Pc;
                    pcNo = pcData.number - 1;

                    pcBattleCommand.RemoveAt(0);

                    pcTurn = pcData.number - 1;

                    if (pcData.ComType == 1)
                    {
                        battleMes.Add(pcData.name + "の攻撃！！");

                        battleNo = 67;

                    }

                    if (pcData.ComType == 2)
                    {
                        // A spell with ComMgcAttribute 5 heals a party member rather than hitting
                        // monsters. It also plays its own sound, message and animation here.
                        if (pcData.ComMgcAttribute == 5)
                        {
                            //エフェクト取得
                            int ePic = Game1.EffectNo(2);//回復

                            int comEffect = Game1.EffectNo(pcData.MagicEffect);

                            EKoma = Game1.eff[ePic].KomaX;
                            EKomaNo = 0;

                            waitTime = 700;

                            //演出画像取得用
                            if (pcData.ComMgcTarget + 1 != pcData.number)
                            {
                                Game1.cv.cv16(pcData, 1);
                            }
                            else
                            {
                                Game1.cv.cv16(pcData, 0);
                            }

                            //流してます
                            Game1.SePlay(Game1.eff[comEffect].Se);

                            battleMes.Add(pcData.name + "は、" + pcData.ComMgcName + "を唱えた");

                            Pc pcHeal = pcArray[pcData.ComMgcTarget] as Pc;

                            int intHeal = 0;
                            int intMP = 0;
                            intMP = pcData.ComMgcMp;
                            intHeal = pcData.ComMgcKouka;

                            EffectPc2 = pcData.MagicEffect;

                            // Healing is capped at the missing HP. For example, hp 30, MHp 50 and
                            // power 40 give 20.
                            if (pcHeal.MHp <= pcHeal.hp + intHeal)
                            {
                                intHeal = pcHeal.MHp - pcHeal.hp;
                            }

                            pcData.mp -= intMP;

                            Game1.gameData.pcArray[pcData.number - 1] = pcData;

                            //HPが０なら回復なしで表示
                            if (pcHeal.hp == 0)
                            {
                                intHeal = 0;
                            }

                            // HP figures are shown divided by 10 with one decimal, so 20 appears
                            // as 2.0.
                            battleMes.Add(pcHeal.name + "は" + ((float)intHeal / 10).ToString("0.0") + "ポイント回復した");
                            pcHeal.hp += intHeal;

                            Game1.gameData.pcArray[pcData.ComMgcTarget] = pcHeal;
                            EffectPc = pcHeal.number;

                            pcData.target = 0;

                            waitTime = 0;
                            // Control goes to the healing animation in state 62, which starts from
                            // frame 0,0.
                            battleNo = 62;

                            EffectX1 = 0;
                            EffectY1 = 0;

                        }
                        else
                        {

                            //蘇生以外
                            battleMes.Add(pcData.name + "の攻撃！！");
                            battleMes.Add(pcData.ComMgcName + "を唱えた！！");

                            int intMP = 0;

                            intMP = pcData.ComMgcMp;

                            pcData.mp -= intMP;

                            Game1.gameData.pcArray[pcData.number - 1] = pcData;

                            battleNo = 67;

                        }
                    }

                    // Items heal like the spell above but play no frame animation and cost no MP.
                    if (pcData.ComType == 3)
                    {

                        if (pcData.ComItemTarget + 1 != pcData.number)
                        {
                            Game1.cv.cv17(pcData, 1);
                        }
                        else
                        {
                            Game1.cv.cv17(pcData, 0);
                        }


                        battleMes.Add(pcData.name + "は、" + pcData.ComItemName + "をつかった");

                        Pc pcHeal2 = pcArray[pcData.ComItemTarget] as Pc;

                        int intHeal2 = 0;
                        // A member with job 2 uses 1.5 times the power, truncated, before the cap.
                        // For example, 40 becomes 60.
                        if (pcData.job == 2)
                        {
                            intHeal2 = (int)(pcData.ComMgcKouka * 1.5f);
                        }
                        else
                        {
                            intHeal2 = pcData.ComMgcKouka;
                        }

                        if (pcHeal2.MHp <= pcHeal2.hp + intHeal2)
                        {
                            intHeal2 = pcHeal2.MHp - pcHeal2.hp;
                        }

                        //HPが０なら回復なしで表示
                        if (pcHeal2.hp == 0)
                        {
                            intHeal2 = 0;
                        }

                        battleMes.Add(pcHeal2.name + "は、" + ((float)intHeal2 / 10).ToString("0.0") + "ポイント回復した");

                        pcHeal2.hp += intHeal2;

                        Game1.gameData.pcArray[pcData.ComItemTarget] = pcHeal2;

                        waitTime = 60;

                        battleNo = 65;
                    }

                    // Defending halves monster damage in state 160. When the partner is not also
                    // defending, cv19 is called with this member's charNo.
                    if (pcData.ComType == 4)
                    {
                        battleMes.Add(pcData.name + "は、ぼうぎょしている");

                        if (pcData.number == 1)
                        {
                            pcDatas = Game1.gameData.pcArray[1] as Pc;
                        }
                        else
                        {
                            pcDatas = Game1.gameData.pcArray[0] as Pc;
                        }

                        if (pcDatas.ComType != 4)
                        {
                            Game1.cv.cv19(pcData.charNo);
                        }

                        waitTime = 60;

                        battleNo = 65;
                    }

                    // Escape attempt: any monster with Agi 999 makes it fail at once. Otherwise
                    // the member's Agi is compared with the monsters' integer average. A member at
                    // least that fast rolls 1 to 10 against 1 to 5; a slower one rolls 1 to 5
                    // against 1 to 10. The escape works when the member's roll is not lower.
                    if (pcData.ComType == 5)
                    {
                        battleMes.Add(pcData.name + "は、にげた！！");

                        int maxM = 0;

                        foreach (Monster mo in monsterArray)
                        {
                            if (mo.Agi == 999)//中ボスならイッキに
                            {
                                maxM = 999;
                                break;
                            }
                            maxM += mo.Agi;
                        }
                        if (maxM == 999)
                        {
                            battleNo = 800;
                        }
                        else
                        {
                            maxM /= monsterArray.Count;

                            int max1 = 0;
                            int max2 = 0;

                            if (pcData.Agi >= maxM)
                            {
                                max1 = 10;
                                max2 = 5;
                            }
                            else
                            {
                                max1 = 5;
                                max2 = 10;
                            }

                            int escapeSpeed = rnd2.Next(max1) + 1;
                            int escapeSpeed2 = rnd2.Next(max2) + 1;

                            if (escapeSpeed >= escapeSpeed2)
                            {
                                battleNo = 750;
                            }
                            else
                            {
                                //失敗のため、逃げられない　モンスターターンへ
                                battleNo = 800;

                            }
                        }

                        // Both outcomes first count down these 60 calls, in state 750 or 800.
                        waitTime = 60;
                    }

                    break;
                // Plays the healing animation. Each sheet frame lasts five calls, as waitTime
                // counts 0 to 4 with early returns. EffectX1 walks the columns up to KomaX, then
                // EffectY1 moves to the next row. Past KomaY the effect ends and control goes to
                // state 65 with a 60-call wait.
                case 62:

                    if (waitTime < 4)
                    {
                        waitTime += 1;
                        return;
                    }

                    waitTime = 0;

                    pc = Game1.gameData.pcArray[pcNo] as Pc;

                    int pEffect = Game1.EffectNo(pc.MagicEffect);

                    if (EffectX1 >= Game1.eff[pEffect].KomaX)
                    {
                        if (EffectY1 >= Game1.eff[pEffect].KomaY)
                        {
                            EffectX1 = -1;
                            EffectY1 = 0;
                            battleNo = 65;
                            waitTime = 60;
                            return;
                        }
                        EffectX1 = 0;
                        EffectY1++;
                    }

                    EffectX1 ++;

                    break;
                // Common end of most actions: counts waitTime down, then goes to state 120, which
                // picks the next actor.
                case 65:
                    EffectPc = 0;

                    if (waitTime <= 0)
                    {
                        battleNo = 120;
                    }
                    waitTime--;

                    break;

                // Resolves one hit of an attack or attack spell against one monster. An all-target
                // command passes through here once for each monster.
                case 67:

                    // Each pass of an all-target command moves to the next monster. The clamp
                    // keeps the index valid after monsters have been removed.
                    if (pcData.comHani == 1)
                    {
                        if (HaniAllIni == 0)
                        {
                            pcData.target = 0;
                            HaniAllIni = 1;
                        }
                        else
                        {
                            pcData.target += 1;
                        }
                    }
                    if (pcData.target > monsterArray.Count - 1)
                    {
                        pcData.target = monsterArray.Count - 1;
                    }

                    //ダメージ計算
                    Monster mo68 = monsterArray[pcData.target] as Monster;

                    
                    //ダメージ送りここから ################################

                        irnd = rnd2.Next(mo68.def) + 1;

                        // Base damage is half the bar power minus a quarter of the monster's def,
                        // then a roll between 5/6 and 7/6 of it. For example, power 40 and def 20
                        // give 20 - 5 = 15, then iMin 12 and iMax 17, so 12 to 17. Both bounds are
                        // held at 1 or more.
                        intLastDam[pcData.number - 1] = (int)((double)intLastDam2[pcData.number - 1] / 2 - (double)mo68.def / 4);

                        int iMax = intLastDam[pcData.number - 1] * 7 / 6;
                        int iMin = intLastDam[pcData.number - 1] * 5 / 6;

                        if (iMax < 1)
                        {
                            iMax = 1;
                        }
                        if (iMin < 1)
                        {
                            iMin = 1;
                        }
                        if (iMax < iMin)
                        {
                            iMax = iMin;
                        }

                        intLastDam[pcData.number - 1] = rnd2.Next((iMax - iMin) + 1) + iMin;


                        pc = Game1.gameData.pcArray[pcData.number - 1] as Pc;

                        // The bonus is ×1.2 for a full bar alone, ×1.2 for a critical alone and
                        // ×1.5 when both happen, each truncated.
                        if (pc.kaishinFlg == true && pc.CriticalFlg == false)
                        {
                            intLastDam[pcData.number - 1] = (int)(intLastDam[pcData.number - 1] * 1.2f);
                            battleMes.Add("かいしんのいちげき！！");

                            Game1.gameData.pcArray[pcData.number - 1] = pc;
                        }
                        if (pc.CriticalFlg == true && pc.kaishinFlg == false)
                        {
                            intLastDam[pcData.number - 1] = (int)(intLastDam[pcData.number - 1] * 1.2f);
                            battleMes.Add("クリティカルヒット！！");
                            Game1.gameData.pcArray[pcData.number - 1] = pc;
                        }
                        if (pc.kaishinFlg == true && pc.CriticalFlg == true)
                        {
                            intLastDam[pcData.number - 1] = (int)(intLastDam[pcData.number - 1] * 1.5f);
                            battleMes.Add("かいしんとクリティカル！！");
                            Game1.gameData.pcArray[pcData.number - 1] = pc;
                        }

                        // The floor of 1 applies before the attribute scaling. So 1 at 50% still
                        // becomes 0.
                        if (intLastDam[pcData.number - 1] <= 0)
                        {
                            intLastDam[pcData.number - 1] = 1;
                        }

                        float fltMiman = Attribute(mo68, pcData);
                        MgcPercent[pcData.number - 1] = (int)fltMiman;
                        intLastDam[pcData.number - 1] = (int)(intLastDam[pcData.number - 1] * (fltMiman / 100));
                    //ダメージ送りここまで ################################

                    if ((pcData.comHani != 1) || (pcData.target == 0))
                    {
                        if (pcData.number == 1)
                        {
                            pcDatas = Game1.gameData.pcArray[1] as Pc;
                        }
                        else
                        {
                            pcDatas = Game1.gameData.pcArray[0] as Pc;
                        }

                        if (pcDatas.ComType == 4)
                        {
                            Game1.cv.cv18(pcData.charNo);
                        }
                        else if (((pc.CriticalFlg == true) ||
                            (pc.kaishinFlg == true)) || (FinishingPicFlg2))
                        {

                            if (pcBattleCommand.Count == 1)
                            {
                                if (pcData.ComType == 1)
                                {
                                    Game1.cv.cv7(pcData.charNo);
                                }
                                if (pcData.ComType == 2)
                                {
                                    Game1.cv.cv13(pcData.charNo);
                                }
                            }
                            else
                            {
                                if (pcData.ComType == 1)
                                {
                                    Game1.cv.cv8(pcData.charNo);
                                }
                                if (pcData.ComType == 2)
                                {
                                    Game1.cv.cv14(pcData.charNo);
                                }
                            }
                        }
                        else
                        {
                            if (pcBattleCommand.Count == 1)
                            {
                                if (pcData.ComType == 1)
                                {
                                    Game1.cv.cv9(pcData.charNo);
                                }
                                if (pcData.ComType == 2)
                                {
                                    Game1.cv.cv23(pcData);
                                }
                            }
                            else
                            {
                                if (pcData.ComType == 1)
                                {
                                    Game1.cv.cv10(pcData.charNo);
                                }
                                if (pcData.ComType == 2)
                                {
                                    Game1.cv.cv12(pcData.charNo);
                                }

                            }
                        }
                    }



                    // A miss skips the effect and damage, shows its line and goes straight to the
                    // 50-call pause. kaishinFlg is cleared so it does not carry into a later bar.
                    if (pc.MissFlg == true)
                    {
                        battleMes.Add("ミス！！");
                        pc.kaishinFlg = false;
                        waitTime = 50;
                        battleNo = 85;
                        return;
                    }
                    else
                    {
                        pc.kaishinFlg = false;
                        pc.CriticalFlg = false;

                        waitTime = 0;
                        EffectX1 = 0;
                        EffectY1 = 0;

                        this.battleNo = 71;
                    }

                    break;



                // Waits until the voice clip has stopped, then plays the weapon or spell effect
                // sound and starts the hit animation.
                case 71:

                    if (Game1.voice != null && Game1.voice.IsStopped == false)
                    {
                        break;
                    }

                    pc = Game1.gameData.pcArray[pcNo] as Pc;

                    int bEffect = Game1.EffectNo(pcData.BukiEffect);
                    int nEffect = Game1.EffectNo(pc.MagicEffect);
                    int mEffect = Game1.EffectNo(pc.MagicEffect);

                    switch (pcData.ComType)
                    {
                        case 1://物理で

                            Game1.SePlay(Game1.eff[bEffect].Se);

                            break;

                        case 2://魔法使うわ・・

                            switch (pcData.ComMgcAttribute)
                            {
                                case 5://回復

                                    Game1.SePlay(Game1.eff[nEffect].Se);

                                    break;
                                default://魔法

                                    Game1.SePlay(Game1.eff[mEffect].Se);

                                    break;
                            }

                            break;
                    }

                    waitTime = 0;

                    battleNo = 73;

                    break;
                // Steps the hit animation with the same five-calls-per-frame timing as state 62.
                // It uses the weapon sheet for attacks and the spell sheet for magic. DrawBattle
                // draws the 192×192 cell at EffectX1, EffectY1 over the target.
                case 73:

                    if (waitTime < 4)
                    {
                        waitTime += 1;
                        break;
                    }

                    waitTime = 0;

                    pc = Game1.gameData.pcArray[pcNo] as Pc;

                    int pEffect2 = 1;//初期はてきとー

                    if (pc.ComType == 1)
                    {
                        pEffect2 = Game1.EffectNo(pc.BukiEffect);
                    }
                    else
                    {
                        pEffect2 = Game1.EffectNo(pc.MagicEffect);
                    }

                    if (EffectX1 >= Game1.eff[pEffect2].KomaX)
                    {
                        if (EffectY1 >= Game1.eff[pEffect2].KomaY)
                        {
                            EffectX1 = -1;
                            EffectY1 = 0;
                            battleNo = 77;
                            waitTime = 60;
                            return;
                        }
                        EffectX1 = 0;
                        EffectY1++;
                    }

                    EffectX1 += 1;
                    break;
                // The hit blink starts only after the pending lines have been shown. It then runs
                // 60 calls, switching the target's alpha between 255 and 0 every 10 calls while
                // the damage number moves.
                case 77:

                    if (battleMesFlg == true)
                    {
                        return;
                    }

                    battleEffectFlg2 = true;

                    if (waitTime <= 0)
                    {
                        //色元に戻す
                        enemyAB[pcData.target] = 255;
                        battleEffectFlg2 = false;
                        eDamJump = 0;
                        battleNo = 78;
                    }
                    else if (waitTime < 10)
                    {
                        enemyAB[pcData.target] = 0;
                        eDamJump--;
                    }
                    else if (waitTime < 20)
                    {
                        enemyAB[pcData.target] = 255;
                        eDamJump--;
                    }
                    else if (waitTime < 30)
                    {
                        enemyAB[pcData.target] = 0;
                        eDamJump--;
                    }
                    else if (waitTime < 40)
                    {
                        enemyAB[pcData.target] = 255;
                        eDamJump++;
                    }
                    else if (waitTime < 50)
                    {
                        enemyAB[pcData.target] = 0;
                        eDamJump++;
                    }
                    else if (waitTime < 60)
                    {
                        enemyAB[pcData.target] = 255;
                        eDamJump++;
                    }

                    waitTime--;

                    break;
                // Applies the damage and queues its line. An all-target sweep then returns to
                // state 67 for the next monster. Otherwise the defeat check starts from the last
                // slot.
                case 78:

                    Monster mo70 = monsterArray[pcData.target] as Monster;

                    battleMes.Add(mo70.name + "に" + ((float)intLastDam[pcData.number - 1] / 10).ToString("0.0") + "のダメージをあたえた！！");
                    mo70.hp = mo70.hp - intLastDam[pcData.number - 1];

                    if ((pcData.comHani == 1) && (pcData.target < monsterArray.Count - 1))
                    {
                        battleNo = 67;
                    }
                    else
                    {
                        monCheckNo = monsterArray.Count - 1;
                        battleNo = 80;
                    }

                    break;
                // Scans the slots from last to first. A monster at 0 HP or less fades by 4 alpha
                // per call, so from 255 it drops below 0 after 64 calls, then it is removed.
                // Scanning backwards means a removal never shifts a slot that has not been checked
                // yet.
                case 80:

                    //↓相対重複に使う
                    Monster mo80 = monsterArray[monCheckNo] as Monster;

                    if (mo80.hp <= 0)
                    {

                        enemyAB[monCheckNo] -= 4;
                        enemyAB2[monCheckNo] -= 4;

                        if (enemyAB[monCheckNo] < 0)
                        {
                            if (pcBattleCommand.Count > 0)
                            {
                                pcData = pcBattleCommand[0] as Pc;

                                // The next queued member's target index is pulled down when a
                                // monster before it is removed, so it keeps pointing at the same
                                // monster.
                                if (monCheckNo < pcData.target)
                                {
                                    pcData.target--;
                                }
                            }
                            monsterArray.RemoveAt(monCheckNo);
                            enemyAB[monCheckNo] = enemyAB2[monCheckNo] = 255;
                            monCheckNo--;
                        }
                    }
                    else
                    {
                        monCheckNo--;
                    }

                    if (monCheckNo < 0)
                    {
                        waitTime = 50;
                        battleNo = 85;
                    }

                    break;
                // Pause of waitTime calls after an action, then the win check in state 90.
                case 85:

                    if (waitTime <= 0)
                    {
                        battleNo = 90;
                    }
                    else
                    {
                        waitTime--;
                    }

                    break;
                case 90:
                    if (monsterArray.Count > 0)
                    {
                        battleNo = 120;
                    }
                    else
                    {
                        battleNo = 100;
                    }

                    break;
                // Victory: stops the music, records the party's remaining HP in BattleHpResult,
                // shows the reward lines and adds the gold, then waits for those lines in state
                // 101.
                case 100:

                    Game1.BgmStop();

                    for (int i = 0; i < Game1.gameData.pcArray.Count; i++)
                    {
                        Pc pcX = Game1.gameData.pcArray[i] as Pc;
                        Game1.BattleHpResult += pcX.hp;
                    }

                    battleMes.Add("戦闘に勝利した");

                    int maxHp = 0;
                    int maxHp2 = 0;

                    foreach (Pc pcX in Game1.gameData.pcArray)
                    {
                        maxHp += pcX.MHp;
                        maxHp2 += pcX.hp;
                    }

                    int howM = maxHp2 / maxHp;

                    pc = Game1.gameData.pcArray[1] as Pc;
                    // cv6 is given the second party member's charNo.
                    Game1.cv.cv6(pc.charNo);

                    battleMes.Add(exp + "の経験値を手に入れた");
                    if (gold > 0)
                    {
                        battleMes.Add(gold + "Ｇ手に入れた");
                        Game1.gameData.TotalGold += gold;
                    }

                    battleNo = 101;

                    break;
                case 101:

                    if (battleMes.Count > 0)
                    {
                    }
                    else
                    {
                        battleNo = 102;
                    }

                    break;
                case 102:

                    // Gives every member the full experience total. Each member is checked for one
                    // level-up, so at most one level is gained per battle. Level 30 members still
                    // gain Exp but are skipped.
                    for (int i = 0; i < Game1.gameData.pcArray.Count; i++)
                    {
                        pc = Game1.gameData.pcArray[i] as Pc;

                        pc.Exp += exp;
                        if (pc.lv == 30)
                        {
                            continue;
                        }
                        // Stat gains come from the member's exp tables at index lv + 1. Each line
                        // added raises spaceCount, so the pump waits for one push per line. The
                        // new level is shown divided by 100, so level 5 appears as 0.05.
                        if (pc.exp.NextExp[pc.lv + 1] <= pc.Exp)
                        {
                            battleMes.Add(pc.name + "はレベルが" + ((float)(pc.lv + 1) / 100).ToString("0.00") + "になった！！");
                            spaceCount += 1;

                            if (pc.exp.str[pc.lv + 1] > 0)
                            {
                                battleMes.Add("ちからが" + ((float)pc.exp.str[pc.lv + 1] / 10).ToString("0.0") + "あがった！！");
                                pc.str += pc.exp.str[pc.lv + 1];
                                spaceCount += 1;
                            }
                            if (pc.exp.hp[pc.lv + 1] > 0)
                            {
                                battleMes.Add("最大ＨＰが" + ((float)pc.exp.hp[pc.lv + 1] / 10).ToString("0.0") + "あがった！！");
                                pc.MHp += pc.exp.hp[pc.lv + 1];
                                spaceCount += 1;
                            }
                            if (pc.exp.mp[pc.lv + 1] > 0)
                            {
                                battleMes.Add("最大ＭＰが" + ((float)pc.exp.mp[pc.lv + 1] / 10).ToString("0.0") + "あがった！！");
                                pc.MMp += pc.exp.mp[pc.lv + 1];
                                spaceCount += 1;
                            }
                            if (pc.exp.dex[pc.lv + 1] > 0)
                            {
                                battleMes.Add("きようさが" + ((float)pc.exp.dex[pc.lv + 1] / 10).ToString("0.0") + "あがった！！");
                                pc.Dex += pc.exp.dex[pc.lv + 1];
                                spaceCount += 1;

                            }
                            if (pc.exp.hit[pc.lv + 1] > 0)
                            {
                                battleMes.Add("めいちゅうが" + ((float)pc.exp.hit[pc.lv + 1] / 10).ToString("0.0") + "あがった！！");
                                pc.Hit += pc.exp.hit[pc.lv + 1];
                                spaceCount += 1;

                            }
                            if (pc.exp.Agi[pc.lv + 1] > 0)
                            {
                                battleMes.Add("すばやさが" + ((float)pc.exp.Agi[pc.lv + 1] / 10).ToString("0.0") + "あがった！！");
                                pc.Agi += pc.exp.Agi[pc.lv + 1];
                                spaceCount += 1;

                            }
                            if (pc.exp.luk[pc.lv + 1] > 0)
                            {
                                battleMes.Add("うんのよさが" + ((float)pc.exp.luk[pc.lv + 1] / 10).ToString("0.0") + "あがった！！");
                                pc.Luk += pc.exp.luk[pc.lv + 1];
                                spaceCount += 1;
                            }
                            if (pc.exp.inte[pc.lv + 1] > 0)
                            {
                                battleMes.Add("かしこさが" + ((float)pc.exp.inte[pc.lv + 1] / 10).ToString("0.0") + "あがった！！");
                                pc.inte += pc.exp.inte[pc.lv + 1];
                                spaceCount += 1;
                            }

                            pc.lv += 1;
                        }
                        Game1.gameData.pcArray[i] = pc;
                    }
                    battleNo = 109;
                    break;

                // Waits until every level-up line has been pushed through and shown.
                case 109:
                    if ((spaceCount > 0) || (battleMes.Count > 0))
                    {
                    }
                    else
                    {
                        battleNo = 110;
                    }
                    break;

                case 110:

                    // A push ends the battle. Downed members come back with jyotai 0 and 1 HP, and
                    // the step returns to 0 for the next battle.
                    if (Game1.keyInput("push", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                    {
                        if (spaceCount == 0)
                        {

                            Game1.gameData.battleFlg = false;

                            monsterArray.Clear();
                            battleMes.Clear();
                            battleMes2.Clear();

                            battleNo = 0;

                            for (int i = 0; i < Game1.gameData.pcArray.Count; i++)
                            {

                                Pc pcx = Game1.gameData.pcArray[i] as Pc;
                                if (pcx.jyotai == 1)
                                {
                                    pcx.jyotai = 0;
                                    pcx.hp = 1;
                                    Game1.gameData.pcArray[i] = pcx;
                                }
                            }

                            // After a fixed encounter the game switches to the script scene.
                            if (MonCount != 0)
                            {
                                Game1.gameData.scene = Game1.Scene.Script;
                            }
                        }
                    }
                    break;

                // Chooses the next actor: another queued member, then the monsters if the party
                // went first. Otherwise a new round starts at state 13.
                case 120:

                    if (pcBattleCommand.Count > 0)
                    {
                        battleNo = 60;
                    }
                    else
                    {
                        if (PlayerFast == true)
                        {
                            battleNo = 130;
                        }
                        else
                        {
                            battleNo = 13;
                        }
                    }
                    break;
                // new ArrayList(monsterArray) copies the list of references. moBattleCommand
                // therefore keeps the acting order for the whole monster turn.
                case 130:

                    //中身ごっそりコピー
                    ArrayList mo130 = new ArrayList(monsterArray);

                    moBattleCommand.Clear();

                    //ごっそりコピーしたのをいれる
                    moBattleCommand = mo130;

                    moNo = 0;

                    battleNo = 140;

                    break;
                // Highlights the acting monster, dims the others, and queues its attack line. The
                // highlight uses the snapshot position moNo.
                case 140:

                    battleMes2.Clear();
                    Monster mo140 = moBattleCommand[moNo] as Monster;

                    //モンスターがターンの時は白
                    for (int i = 0; i < 3; i++)
                    {
                        if (moNo == i)
                        {
                            enemyRGB[i] = 255;
                        }
                        else
                        {
                            enemyRGB[i] = 125;
                        }
                    }

                    battleMes.Add(mo140.name + "の攻撃！！");

                    battleNo = 150;

                    break;

                // Finds the acting monster's position in the live list by comparing numbers, and
                // stores it in monFight.
                case 150:

                    Monster mo150 = moBattleCommand[moNo] as Monster;

                    int count = 0;

                    foreach (Monster mô in monsterArray)
                    {
                        if (mô.number == mo150.number)
                        {
                            monFight = count;
                            battleNo = 153;
                            return;
                        }

                        count++;
                    }
                    break;
                // Draws random party indexes until one has jyotai other than 1. State 190 ends the
                // battle once everyone is down, so a standing member exists whenever this runs.
                case 153:

                    do
                    {
                        irnd = rnd.Next(pcArray.Count);
                        pc = (Pc)pcArray[irnd];
                    } while (pc.jyotai == 1);

                    // cv11 is called when the chosen member is defending.
                    if (pc.ComType == 4)
                    {
                        Game1.cv.cv11(pc.charNo);
                    }

                    battleNo = 160;
                    break;
                case 160:
                    Game1.SePlay("A5_04106");

                    //ダメージ計算
                    pc = pcArray[irnd] as Pc;

                        //ダメージ送り 表裏
                    double dblLastTeki = 0;

                    intLastTekiDam = 0;

                    Monster mo160 = moBattleCommand[moNo] as Monster;

                    // Monster damage: atk plus a roll in [0, atk/5), halved, minus a quarter of
                    // the member's def, then a roll between 5/6 and 7/6, held at 1 or more. For
                    // example, atk 60 with a roll of 6 gives 66. With def 40 that becomes 33 - 10
                    // = 23, then 19 to 26.
                    dblLastTeki = mo160.atk;
                    int irnd3 = rnd2.Next((int)dblLastTeki / 5);
                    dblLastTeki = dblLastTeki + irnd3;
                    intLastTekiDam = (int)((double)dblLastTeki / 2 - (double)pc.def / 4);


                    if (intLastTekiDam < 1)
                    {
                        intLastTekiDam = 1;
                    }

                    int iMax2 = intLastTekiDam * 7 / 6;
                    int iMin2 = intLastTekiDam * 5 / 6;

                    intLastTekiDam = rnd2.Next(iMax2 - iMin2 + 1) + iMin2;

                    if (intLastTekiDam < 1)
                    {
                        intLastTekiDam = 1;
                    }

                    // Defending halves the result with integer division, so 1 becomes 0 and the
                    // "no damage" line is shown.
                    if (pc.ComType == 4)
                    {
                        intLastTekiDam = intLastTekiDam / 2;
                    }

                    if (intLastTekiDam > 0)
                    {
                        battleMes.Add(pc.name + "は" + ((float)intLastTekiDam / 10).ToString("0.0") + "のダメージをうけた！！");

                        Game1.cv.cv21(pc.charNo);
                    }
                    else
                    {
                        battleMes.Add(pc.name + "はダメージをうけなかった！！");
                    }

                    // HP is held at 0 or more. State 190 decides whether the member is down.
                    pc.hp = pc.hp - intLastTekiDam;
                    if (pc.hp < 0)
                    {
                        pc.hp = 0;
                    }

                    waitTime = 60;
                    battleNo = 165;
                    break;


                // Waits for the pending lines, then blinks the struck member through
                // Game1.pcAB[irnd] for 60 calls, switching alpha every 10 calls. pDamJump moves at
                // the same time.
                case 165:

                    if (battleMesFlg == true)
                    {
                        return;
                    }

                    battleEffectFlg = true;

                    if (waitTime <= 0)
                    {
                        //色元に戻す
                        battleNo = 170;
                        battleEffectFlg = false;
                        Game1.pcAB[irnd] = 255;
                        pDamJump++;
                    }
                    else if (waitTime < 10)
                    {
                        Game1.pcAB[irnd] = 0;
                        pDamJump++;
                    }
                    else if (waitTime < 20)
                    {
                        Game1.pcAB[irnd] = 255;
                        pDamJump++;
                    }
                    else if (waitTime < 30)
                    {
                        Game1.pcAB[irnd] = 0;
                        pDamJump--;
                    }
                    else if (waitTime < 40)
                    {
                        Game1.pcAB[irnd] = 255;
                        pDamJump--;
                    }
                    else if (waitTime < 50)
                    {
                        Game1.pcAB[irnd] = 0;
                        pDamJump--;
                    }
                    else if (waitTime < 60)
                    {
                        Game1.pcAB[irnd] = 255;
                        pDamJump = 0;
                    }

                    waitTime--;

                    break;
                // Sets up a 50-call pause, which state 180 counts down before state 190 checks the
                // struck member.
                case 170:

                    waitTime = 50;

                    battleNo = 180;
                    break;

                case 180:

                    if (waitTime <= 0)
                    {
                        battleNo = 190;
                    }
                    else
                    {
                        waitTime--;
                    }

                    break;

                // A member at 0 HP or less is marked with jyotai 1. The first queued command of a
                // downed member is removed, so they do not act later this round.
                case 190:

                    pc = Game1.gameData.pcArray[irnd] as Pc;

                    if (pc.hp <= 0)
                    {
                        pcNo = 0;

                        int cmdCount = 0;

                        pc.jyotai = 1;

                        foreach (Pc pcTeme in pcBattleCommand)
                        {
                            if (pcTeme.jyotai == 1)
                            {
                                pcBattleCommand.RemoveAt(cmdCount);
                                break;
                            }
                            cmdCount++;
                        }
                    }

                    // Counts the downed members. When all of them are down, the music stops and
                    // the battle moves to the defeat states.
                    int kazu = 0;

                    foreach (Pc pc191 in Game1.gameData.pcArray)
                    {
                        if (pc191.jyotai == 1)
                        {
                            kazu++;
                        }
                        if (kazu == Game1.gameData.pcArray.Count)
                        {
                            Game1.BgmStop();
                            battleNo = 210;
                            return;
                        }
                    }

                    //背景の人たち用
                    for (int i = 0; i < 3; i++)
                    {

                        enemyRGB[i] = 255;

                    }

                    battleNo = 200;

                    break;

                // After the last monster in the snapshot has acted, the turn passes on. A new
                // round starts if the party went first; otherwise the party acts through state 60.
                case 200:

                    if (moBattleCommand.Count == moNo + 1)
                    {

                        if (PlayerFast == true)
                        {
                            battleNo = 13;
                        }
                        else
                        {
                            battleNo = 60;
                        }
                    }
                    else
                    {

                        moNo++;

                        battleNo = 140;

                    }


                    break;

                // Defeat: waits for a push before leaving the battle.
                case 210:

                    if (Game1.keyInput("push", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                    {
                        battleNo = 220;
                    }

                    break;
                // Switches to the script scene at file common1 and jumps to the tAdv label. The
                // dungeon level chooses the label stored in stArrayData2.
                case 220:
                    Game1.gameData.scene = Game1.Scene.Script;
                    Game1.gameData.scriptFlg = true;

                    Game1.gameData.dungeonFlg = false;
                    Game1.gameData.battleFlg = false;

                    battleNo = 0;


                    Game1.gameData.stScriptFile = "common1";

                    //ダンジョンEV用にdungeon番号を取得する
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

                    monsterArray.Clear();

                    battleMes.Clear();
                    battleMes2.Clear();

                    //お金
                    //滅んだので
                    Game1.gameData.TotalGold = Game1.gameData.TotalGold - (Game1.gameData.TotalGold / 10) * 2;

                    //HP MP
                    Pc pcHP = Game1.gameData.pcArray[0] as Pc;
                    pcHP.hp = pcHP.MHp;
                    pcHP.mp = pcHP.MMp;
                    pcHP.jyotai = 0;
                    Game1.gameData.pcArray[0] = pcHP;
                    Pc pcHP2 = Game1.gameData.pcArray[1] as Pc;
                    pcHP2.hp = pcHP2.MHp;
                    pcHP2.mp = pcHP2.MMp;
                    pcHP2.jyotai = 0;
                    Game1.gameData.pcArray[1] = pcHP2;
                    break;

                // Shows the item window and runs its Update for the current member on every call.
                // This state never changes battleNo itself.
                case 300:

                    ItemUseFlg[1] = true;

                    battleMes2.Clear();

                    Game1.itemWindow.Update(pcNo);

                    break;
                // Runs the magic window for the current member and reacts to its SwNo code. 98
                // returns to the command menu. 99 queues the member, per the file's note for
                // healing spells. 97 goes to target selection. SwNo is set back to 0 after each is
                // handled.
                case 500:

                    Pc pc500 = Game1.gameData.pcArray[pcNo] as Pc;

                    ItemUseFlg[0] = true;

                    battleMes2.Clear();

                    Game1.magicWindow.Update(pcNo);

                    if (Game1.magicWindow.SwNo == 98)
                    {
                        battleNo = 35;
                        Game1.magicWindow.SwNo = 0;
                    }

                    //回復系
                    if (Game1.magicWindow.SwNo == 99)
                    {
                        pcBattleCommand.Add(pc500);

                        battleNo = 49;
                        Game1.magicWindow.SwNo = 0;
                    }
                    if (Game1.magicWindow.SwNo == 97)
                    {
                        battleNo = 40;
                        monSelect = 1;
                        Game1.magicWindow.SwNo = 0;
                    }

                    break;

                // Cut-in timing. waitTime falls by 20 per call from 800 to 0, about 40 calls. The
                // effect sound then plays once and waitTime2 counts 60 calls. After that waitTime
                // falls by 30 per call until it reaches -800 or lower, which takes 27 calls. Then
                // the first queued action starts.
                case 600:

                    //演出用フラグで判断するから一回
                    if (waitTime == 0)
                    {
                        if (waitTime2 == 0)
                        {
                            Game1.SePlay("A1_19293");
                        }

                        waitTime2 += 1;
                    }

                    if (waitTime > 0)
                    {
                        waitTime -= 20;
                    }

                    if (waitTime2 == 60)
                    {
                        waitTime -= 30;
                    }

                    if (waitTime > -800)
                    {
                    }
                    else
                    {
                        FinishingPicFlg = false;
                        battleNo = 60;
                        // Finishing becomes -1 here; state 13 resets it to 0 at the next round.
                        Finishing = -1;
                    }

                    break;

                case 700:

                    //最初は０
                    if (EKomaNo == 0)
                    {
                        waitTime = 10;
                    }

                    //コマアニメはしらせないと
                    if (waitTime == 0)
                    {

                        if (EKomaNo + 1 == EKoma)
                        {
                            battleNo = 65;
                        }
                        else
                        {
                            EKomaNo += 1;

                            waitTime = 10;
                        }

                    }

                    break;

                // Successful escape: after the countdown the battle ends without rewards. Downed
                // members come back with 1 HP, the music stops and the step returns to 0.
                case 750:
                    if (waitTime <= 0)
                    {
                        Game1.gameData.battleFlg = false;

                        monsterArray.Clear();
                        battleMes.Clear();
                        battleMes2.Clear();

                        for (int i = 0; i < Game1.gameData.pcArray.Count; i++)
                        {

                            pc = Game1.gameData.pcArray[i] as Pc;
                            if (pc.jyotai == 1)
                            {
                                pc.jyotai = 0;
                                pc.hp = 1;
                                Game1.gameData.pcArray[i] = pc;
                            }
                        }

                        battleNo = 0;
                        Game1.BgmStop();
                    }
                    waitTime--;
                    break;

                // Failed escape: after the countdown the failure line is queued. State 810 waits
                // another 60 calls, then state 65 passes the turn on.
                case 800:
                    if (waitTime <= 0)
                    {
                        waitTime = 60;

                        battleMes.Add("しかしまわりこまれてしまった！！");

                        battleNo = 810;
                    }
                    waitTime--;
                    break;
                case 810:
                    if (waitTime <= 0)
                    {
                        battleNo = 65;
                    }
                    waitTime--;
                    break;

            }

            // Message pump: once DrawBattle has counted mesSpeed down, the oldest pending line
            // moves to the display queue. While level-up lines are pending, each one needs its own
            // push.
            if (mesSpeed <= 0)
            {
                mesSpeed = mesSpeedMax;

                if (battleMes.Count > 0)
                {
                    if (spaceCount > 0)
                    {
                        if (Game1.keyInput("push", ks, Game1.oldState, ms, Game1.mouseOldState) == true)
                        {
                            spaceCount -= 1;
                            battleMes2.Enqueue(battleMes[0]);
                            battleMes.RemoveAt(0);
                        }
                    }
                    else
                    {
                        battleMes2.Enqueue(battleMes[0]);
                        battleMes.RemoveAt(0);
                    }
                }
            }

            // Saving this call's input as the previous input lets Game1.keyInput tell new presses
            // from held ones on the next call.
            Game1.oldState = ks;
            Game1.mouseOldState = ms;

        }

        /// <summary>
        /// Returns the damage percentage for the action. Physical attacks, and spells with
        /// attribute 0, 5 or an unmatched monster attribute, give 100. Attack spells 1 to 4 use a
        /// table against the monster's attribute 0 to 4, with values from 50 to 150. For example, a
        /// water spell (2) against a light monster (3) gives 150, so 20 damage becomes 30 in state
        /// 67.
        /// </summary>
        private float Attribute(Monster mo, Pc pc)
        {

            if (pc.ComType == 2)
            {
                switch (pc.ComMgcAttribute)
                {
                    case 0://特殊属性
                        break;
                    case 1://炎属性
                        switch (mo.Attribute)
                        {
                            case 0://通常
                                return 100;
                            case 1://水属性
                                return 75;
                            case 2://炎属性
                                return 150;
                            case 3://光属性
                                return 100;
                            case 4://闇属性
                                return 50;
                        }

                        break;
                    case 2://水属性
                        switch (mo.Attribute)
                        {
                            case 0://通常
                                return 100;
                            case 1://水属性
                                return 50;
                            case 2://炎属性
                                return 75;
                            case 3://光属性
                                return 150;
                            case 4://闇属性
                                return 100;
                        }

                        break;
                    case 3://光属性
                        switch (mo.Attribute)
                        {
                            case 0://通常
                                return 100;
                            case 1://水属性
                                return 100;
                            case 2://炎属性
                                return 50;
                            case 3://光属性
                                return 75;
                            case 4://闇属性
                                return 150;
                        }

                        break;
                    case 4://闇属性
                        switch (mo.Attribute)
                        {
                            case 0://通常
                                return 100;
                            case 1://水属性
                                return 150;
                            case 2://炎属性
                                return 100;
                            case 3://光属性
                                return 50;
                            case 4://闇属性
                                return 75;
                        }

                        break;
                }

                return 100;

            }
            else
            {
                return 100f;
            }
        }

        /// <summary>
        /// Draws the current battle step and does nothing when battleFlg is false. It also counts
        /// mesSpeed down and keeps battleMesFlg in step with the pending lines, so UpdateBattle's
        /// pump and its wait states depend on this method being called.
        /// </summary>
        public void DrawBattle(ArrayList pcArray)
        {

            if (Game1.gameData.battleFlg == false)
            {
                return;
            }

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            spriteBatch.Draw(battleBK[Game1.gameData.DungeonLvNow - 1], new Vector2(0, 0), Color.White);

            // The message window stays hidden while the opening fade is drawn.
            if (effect1Flg == false)
            {
                spriteBatch.Draw(MessWindow, new Vector2(180, 425), Color.White);
            }

            int count = monsterArray.Count;

            // Slots are spaced 200 px apart and centred on x 400. A single monster stands at 400,
            // two at 300 and 500, three at 200, 400 and 600.
            switch (count)
            {
                case 1:
                    enemyX[0] = 400;
                    break;
                case 2:
                    enemyX[0] = 300;
                    enemyX[1] = 500;
                    break;
                case 3:
                    enemyX[0] = 200;
                    enemyX[1] = 400;
                    enemyX[2] = 600;
                    break;
            }

            count = 0;
            // Each monster is centred at y 300. Its shadow uses the slot's enemyAB2 alpha; the
            // sprite is tinted by enemyRGB with enemyAB alpha. The name is drawn twice, black one
            // pixel down-right and then white, to give it a drop shadow.
            foreach (Monster mo in monsterArray)
            {
                Pc pcX = pcArray[pcNo] as Pc;

                spriteBatch.Draw(mo.graShadow, new Vector2(enemyX[count] - mo.gra.Width / 2, 300 - mo.gra.Height / 2), new Color(255, 255, 255, enemyAB2[count]));

                spriteBatch.Draw(mo.gra, new Vector2(enemyX[count] - mo.gra.Width / 2, 300 - mo.gra.Height / 2), new Color(enemyRGB[count], enemyRGB[count], enemyRGB[count], (byte)enemyAB[count]));

                spriteBatch.DrawString(font, mo.name, new Vector2(enemyX[count] - font.MeasureString(mo.name).X / 2 + 1, 300 - mo.gra.Height / 2 + 1), new Color(0, 0, 0, enemyAB2[count]));

                spriteBatch.DrawString(font, mo.name, new Vector2(enemyX[count] - font.MeasureString(mo.name).X / 2, 300 - mo.gra.Height / 2), new Color(255, 255, 255, enemyAB2[count]));

                count++;
            }

            pc = pcArray[pcNo] as Pc;

                int z;

                switch (battleNo)
                {
                    case 7:

                        spriteBatch.Draw(effect1, new Vector2(0, 0), new Color(255, 255, 255, 255 - effectCount));

                        break;
                    case 40:

                        Pc pcA = pcArray[pcNo] as Pc;

                        // One rotated cursor marks the chosen target for a single-target command,
                        // and every monster gets one for an all-target command.
                        if (pc.comHani == 0)
                        {
                            Monster moM = monsterArray[pcA.target] as Monster;

                            spriteBatch.Draw(Game1.Cursole, new Vector2(enemyX[pcA.target] - Game1.Cursole.Width / 2, 300 - moM.gra.Height / 2 - 20),
                                null, Color.White, MathHelper.ToRadians(90), new Vector2(0f, 0f), new Vector2(1f, 1f), SpriteEffects.None, 0f);

                        }
                        else
                        {
                            for (z = 0; z < monsterArray.Count; z++)
                            {
                                Monster moM = monsterArray[z] as Monster;
                                spriteBatch.Draw(Game1.Cursole, new Vector2(enemyX[z] - Game1.Cursole.Width / 2, 300 - moM.gra.Height / 2 - 20),
                                    null, Color.White, MathHelper.ToRadians(90), new Vector2(0f, 0f), new Vector2(1f, 1f), SpriteEffects.None, 0f);

                            }
                        }

                        break;
                    case 41:
                    case 42:
                    case 43:
                    case 44:
                    case 45:
                    case 46:
                    case 47:

                        // Timing bar: the frame, a track conPowBarMaxWidth + 2 px wide, the power
                        // fill, the hit and critical zones at the widths from state 41, and the
                        // yellow HIT cell and white ATK cell. The Hit, Cri and ATK values are
                        // printed beside it.
                        Pc pcY = pcArray[pcNo] as Pc;

                        spriteBatch.Draw(BarBackImg, new Vector2(345, 394), new Rectangle(0, 0, 110, 15), Color.White);
                        spriteBatch.Draw(imgPowBackBar, new Vector2(349, 399), new Rectangle(0, 0, pcY.conPowBarMaxWidth + 2, 5), Color.White);
                        spriteBatch.Draw(imgPowBar, new Vector2(350, 400), new Rectangle(0, 0, (int)pcY.imgPowBar_Width, 3), Color.White);

                        spriteBatch.Draw(imgHIT, new Vector2(pcY.imgHIT_Left, 399), new Rectangle(0, 0, imgHIT_Width, 5), Color.White);
                        spriteBatch.Draw(imgCri, new Vector2(pcY.imgCri_Left, 399), new Rectangle(0, 0, imgCri_Width, 5), Color.White);

                        spriteBatch.Draw(imgATKCell, new Vector2(pcY.imgHITCell_Left, 396), Color.Yellow);
                        spriteBatch.Draw(imgATKCell, new Vector2(pcY.imgATKCell_Left, 396), Color.White);

                        spriteBatch.DrawString(font2, "Hit:" + imgHIT_Width.ToString(), new Vector2(500, 360), Color.White);
                        spriteBatch.DrawString(font2, "Cri:" + imgCri_Width.ToString(), new Vector2(500, 376), Color.White);

                        if (pcY.ComType == 1) { spriteBatch.DrawString(font2, "ATK:" + pcY.Atk.ToString(), new Vector2(500, 392), Color.White); }
                        if (pcY.ComType == 2) { spriteBatch.DrawString(font2, "ATK:" + (pcY.Atk2 + pcY.ComMgcKouka).ToString(), new Vector2(500, 392), Color.White); }

                        spriteBatch.Draw(Game1.Cursole, new Vector2(270, 390), Color.White);
                        break;
                    case 77:
                        //moが表示されている

                        spriteBatch.DrawString(font2, ((float)intLastDam[pcNo] / 10).ToString("0.0"), new Vector2(enemyX[pc.target] + 1, (300 + enemyFightY[pc.target] + eDamJump + 1)), Color.Black);

                        spriteBatch.DrawString(font2, ((float)intLastDam[pcNo] / 10).ToString("0.0"), new Vector2(enemyX[pc.target], (300 + enemyFightY[pc.target] + eDamJump)), Color.Red);

                        if (pc.ComType == 2)
                        {
                            //属性専用
                            if (pc.ComMgcAttribute != 5)
                            {
                                spriteBatch.DrawString(font2, MgcPercent[pcNo].ToString() + "%", new Vector2(enemyX[pc.target] + 1, (340 + enemyFightY[pc.target] + eDamJump + 1)), Color.Black);
                                spriteBatch.DrawString(font2, MgcPercent[pcNo].ToString() + "%", new Vector2(enemyX[pc.target], (340 + enemyFightY[pc.target] + eDamJump)), Color.Red);
                            }
                        }
                        break;
                    case 73:
                        int bef = Game1.EffectNo(pc.BukiEffect);
                        int mef = Game1.EffectNo(pc.MagicEffect);

                        switch (pc.ComType)
                        {
                            case 1:
                                // The effect sheet is cut into 192×192 cells selected by EffectX1
                                // and EffectY1. Dividing the sheet width by KomaX gives one cell's
                                // width, which is halved to centre that cell on the target.
                                spriteBatch.Draw(Game1.eff[bef].Name, new Vector2(enemyX[pc.target] - Game1.eff[bef].Name.Width / Game1.eff[bef].KomaX / 2, 300 - Game1.eff[bef].Name.Height / 2), new Rectangle(EffectX1 * 192, EffectY1 * 192, 192, 192), Color.White);
                                break;
                            case 2:
                                spriteBatch.Draw(Game1.eff[mef].Name, new Vector2(enemyX[pc.target] - Game1.eff[mef].Name.Width / Game1.eff[mef].KomaX / 2, 300 - Game1.eff[mef].Name.Height / Game1.eff[mef].KomaY / 2), new Rectangle(EffectX1 * 192, EffectY1 * 192, 192, 192), Color.White);
                                break;

                        }
                        break;
                }

                // Drops the oldest shown line once there are more than four. The pump adds at most
                // one line per update, so the window keeps the last four.
                if (battleMes2.Count > 4)
                {
                    battleMes2.Dequeue();
                }

                int bCount = 0;
                int y = 0;

                foreach (string ss in battleMes2)
                {

                    // Lines sit at fixed heights from 450 downward, each drawn with a one-pixel
                    // black shadow.
                    switch (bCount)
                    {

                        case 0:
                            y = 450;
                            break;
                        case 1:
                            y = 478;
                            break;
                        case 2:
                            y = 502;
                            break;
                        case 3:
                            y = 530;
                            break;
                        case 4:
                            y = 558;
                            break;
                    }

                    spriteBatch.DrawString(font, ss, new Vector2(200 + 1, y + 1), Color.Black);

                    spriteBatch.DrawString(font, ss, new Vector2(200, y), Color.White);

                    bCount++;
                }

                // battleMesFlg is true while lines are still pending and no blink runs. It becomes
                // false once the pending list is empty, which releases states 77 and 165.
                if (battleMes.Count == 0)
                {
                    battleMesFlg = false;
                }
                else
                {
                    if (battleEffectFlg == false && battleEffectFlg2 == false)
                    {
                        battleMesFlg = true;
                    }
                }

                // The message countdown pauses during either blink, so no line is moved while a
                // hit effect plays.
                if (battleEffectFlg == false && battleEffectFlg2 == false)
                {
                    mesSpeed -= 1;
                }

                if (commFlg == true)
                {

                    int comC = 0;
                    // The cursor height follows comSelect, 40 px per entry starting at 380,
                    // matching the five command images.
                    switch (comSelect)
                    {
                        case 1:
                            comC = 380;
                            break;
                        case 2:
                            comC = 420;
                            break;
                        case 3:
                            comC = 460;
                            break;
                        case 4:
                            comC = 500;
                            break;
                        case 5:
                            comC = 540;
                            break;
                    }
                    Pc pcA = Game1.gameData.pcArray[pcNo] as Pc;
                    spriteBatch.Draw(battleCom[0], new Vector2(55, 380), Color.White);
                    spriteBatch.Draw(battleCom[1], new Vector2(55, 420), Color.White);
                    spriteBatch.Draw(battleCom[2], new Vector2(55, 460), Color.White);
                    spriteBatch.Draw(battleCom[3], new Vector2(55, 500), Color.White);
                    spriteBatch.Draw(battleCom[4], new Vector2(55, 540), Color.White);

                    spriteBatch.Draw(Game1.Cursole, new Vector2(30, comC), Color.White);

                }
                if (ItemUseFlg[0] == true)
                {
                    Game1.magicWindow.Draw();
                }
                if (ItemUseFlg[1] == true)
                {
                    Game1.itemWindow.Draw();
                }

            spriteBatch.End();

        }

    }
}
