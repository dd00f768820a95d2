/*
 * Runs a line-based scenario script that drives the adventure scenes. DoOpenFile or Goto opens a
 * Shift_JIS file under the title location, and each DoRead call fetches one line only while
 * Game1.gameData.textRunning is false, passing it to CommandCheck. Lines starting with '#' are
 * commands that change backgrounds, characters, flags, party, sound or scene, or that skip and
 * jump through the script; lines starting with ' or * are skipped, and other lines are queued as
 * message text. DrawText types the queued lines out, DoCur waits for a key to clear them, and
 * DoSelect with SelectDraw runs the choice menu built by #SELECTQ commands.
 */
using System;
using System.Text;
using System.IO;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GARVORO
{
	public class Script
	{

		/// <summary>
		/// Holds the first word of the most recent command line; it is set before the switch runs,
		/// so it is set even when the command then fails.
		/// </summary>
		public static String ScriptBk;
		FileStream file;
		GraphicsDeviceManager graphics;

		/// <summary>
		/// When true, Draw paints Game1.image and DrawText paints the message window; #BK_GROUND
		/// and #DSP_OUT set it and #EVENT_END clears it.
		/// </summary>
		public static bool bkGroundFlg = false;
		/// <summary>
		/// When set and no background is shown, DrawText ends the sprite batch, draws the dungeon
		/// and begins a new batch.
		/// </summary>
		public static bool tEventFlg = false;
		String script;
		/// <summary>
		/// True once a reader has been opened; it guards the Close calls before reopening and the
		/// read in DoRead.
		/// </summary>
		bool fileOpenFlg;
		int mesMaxCount = 0;
		/// <summary>
		/// mesText queues up to five message rows, mesCount holds how many characters of each row
		/// are visible, and mesYMax counts the queued rows; mesY gives the screen y of rows 0 to 4.
		/// </summary>
		int[] mesCount = new int[5];
		int mesX = 125;
		int mesYMax = 0;
		String[] mesText = new string[5];
		/// <summary>
		/// Three character slots; script slot numbers 1 to 3 map to indexes 0 to 2.
		/// </summary>
		bool[] charaFlg = new bool[3];
		int[] charaX = new int[3];
		int[] charaY = new int[3];
		int[] mesY = new int[] { 420, 450, 480, 510, 540 };

		/// <summary>
		/// stopCur is set once every queued row is fully shown and makes the next-page cursor
		/// blink; stopCurCount cycles that blink, and gyo is the row currently being typed.
		/// </summary>
		bool stopCur = false;
		int stopCurCount = 0;
		int selectCur = 0;
		int gyo = 0;

		/// <summary>
		/// selectQ holds the option texts, selectCount the number of the last option defined, and
		/// CurMove the x offset that slides the options in from 600 to 0.
		/// </summary>
		String[] selectQ = new string[5];
		int selectCount = 0;
		bool selectStopFlg = false;
		int CurMove = 600;

		int delayMax = 0;
		int delay = 0;
		StreamReader sr;

		SpriteBatch spriteBatch;
		ContentManager Content;

		/// <summary>
		/// The second word of the line is the texture name under gBk_Gr, so "#BK_GROUND X" loads
		/// gBk_Gr\X.
		/// </summary>
		private void BkSet()
		{
			String[] array = script.Split(' ');
			// 背景画像を指定
			Game1.readContent.Texture2D(ref Game1.image, "gBk_Gr\\" + array[1]);
			bkGroundFlg = true;
		}

		/// <summary>
		/// 描画処理
		/// </summary>
		/// <param name="spriteBatch"></param>
		public void Draw(SpriteBatch spriteBatch)
		{
			if (bkGroundFlg) {
				// The background and the characters are shifted by the same MoveX, so they move
				// together.
				spriteBatch.Draw(Game1.image, new Vector2(Game1.gameData.MoveX,0), Color.White);
			}

			for (int i = 0; i < 3; i++) {
				if (charaFlg[i] == true) {
					spriteBatch.Draw(Game1.charaImage[i], new Vector2(charaX[i]+ Game1.gameData.MoveX, charaY[i]), Color.White);
				}
			}
		}

		/// <summary>
		/// ファイルを開く
		/// </summary>
		public void DoOpenFile()
		{

			// Opens only when scriptOpenFlg has been raised and then clears it, so later calls do
			// nothing until it is raised again.
			if (Game1.gameData.scriptOpenFlg == true) {
				if (fileOpenFlg == true) {
					sr.Close();
					file.Close();
				}
				// Always opens the fixed start file in content2\tAdv.
				file = OpenTitleFile("content2\\tAdv\\" + "start", FileMode.Open, FileAccess.Read);
				Encoding enc = Encoding.GetEncoding("Shift_JIS");
				sr = new StreamReader(file, enc);
				Game1.gameData.scriptOpenFlg = false;
				fileOpenFlg = true;
			}

		}
		private FileStream OpenTitleFile(string filename, FileMode mode, FileAccess access)
		{
			try {
				// Backslashes become forward slashes before joining with
				// StorageContainer.TitleLocation; the catch rethrows, so Goto reports a failure
				// through its own catch, while DoOpenFile does not catch it.
				string path = Path.Combine(StorageContainer.TitleLocation, filename.Replace('\\', '/'));
				return File.Open(path, mode, access);
			} catch (Exception) {
				throw;
			}
		}

		/// <summary>
		/// ファイルを読む
		/// </summary>
		public void DoRead()
		{
			// These two flags are cleared on every call, even when no line is read.
			Game1.gameData.menuWindowFig = false;
			Game1.gameData.battleFlg = false;
			if (fileOpenFlg == true) {
				// textRunning is the handshake: a new line is read only after the previous one has
				// cleared it; at end of file ReadLine returns null and nothing happens.
				if (Game1.gameData.textRunning == false) {
					if ((script = sr.ReadLine()) != null) {
						Game1.gameData.textRunning = true;
						// ファイルの中にコマンドがあるかチェックする
						CommandCheck();
					} else {
						return;
					}

				}
			}
		}

		/// <summary>
		/// コマンドがあるかチェックする
		/// </summary>
		private void CommandCheck()
		{
			String mesScript = "";
			// An empty line becomes "'" so Substring(0, 1) cannot throw and the line is skipped as
			// a comment.
			if (script == "") {
				script = "'";
			}
			if (script.Substring(0, 1) == "#") {
				// コマンドの空白削除
				String[] array = script.Split(' ');
				// Rebuilds the line with a space after every word, e.g. "#FOO 1" becomes "#FOO 1
				// ", for display when the command is unknown or throws.
				for (int i = 0; i < array.Length; i++) {
					mesScript += array[i];
					mesScript += " ";
				}

				// Cleared first so DoCur reacts only after a #MES_STOP line; #MES_STOP and
				// #GAME_END set it again, and #SHAKE sets its own name.
				Game1.gameData.CommandName = "";

				try {
					ScriptBk = array[0];
					switch (array[0]) {
						// 文章表示の処理
						case "#MES_STOP":
							// Starts typing the queued rows from row 0 with no characters shown;
							// textRunning stays true, so reading pauses until DoCur releases it.
							Game1.gameData.textDraw = true;
							gyo = 0;
							mesCount[0] = 0;
							mesCount[1] = 0;
							mesCount[2] = 0;
							mesCount[3] = 0;
							mesCount[4] = 0;
							Game1.gameData.textDraw = true;
							Game1.gameData.CommandName = "#MES_STOP";
							break;

						// 背景画像を変更コマンド
						case "#BK_GROUND":
							BkSet();
							// Most commands clear textRunning so the next DoRead fetches the
							// following line at once.
							Game1.gameData.textRunning = false;
							break;
						case "#DSP_OUT":
							bkGroundFlg = true;
							Game1.gameData.textRunning = false;
							break;
						// キャラクター画面表示
						case "#CHAR":
							CharSet();
							Game1.gameData.textRunning = false;
							break;
						// キャラクター画面消去
						case "#CHAR_DELETE":
							CharDelete(int.Parse(array[1]));
							Game1.gameData.textRunning = false;
							break;
						// 選択肢1
						case "#SELECTQ1":
							// Only option 1 resets the slide offset, so a menu starts with
							// #SELECTQ1; selectCount ends as the last option number read, e.g. Q1
							// to Q3 gives 3, and only the first word after the command becomes the
							// option text.
							CurMove = 600;
							selectQ[0] = array[1];
							selectCount = 1;
							Game1.gameData.textRunning = false;
							break;
						// 選択肢2
						case "#SELECTQ2":
							selectQ[1] = array[1];
							selectCount = 2;
							Game1.gameData.textRunning = false;
							break;
						// 選択肢3
						case "#SELECTQ3":
							selectQ[2] = array[1];
							selectCount = 3;
							Game1.gameData.textRunning = false;
							break;
						// 選択肢4
						case "#SELECTQ4":
							selectQ[3] = array[1];
							selectCount = 4;
							Game1.gameData.textRunning = false;
							break;
						// 選択肢5
						case "#SELECTQ5":
							selectQ[4] = array[1];
							selectCount = 5;
							Game1.gameData.textRunning = false;
							break;
						// 選択肢の始まり
						case "#SELECT":
							// Shows the menu; DoSelect then takes the input and picks the branch.
							selectStopFlg = true;
							Game1.gameData.textRunning = false;
							selectCur = 0;
							break;
						// 選択肢を抜ける処理
						case "#SELECTBREAK":
							{
								// Ends an answer branch by skipping every line up to an exact
								// #SELECTEND, so the remaining branches are not run.
								String lastScr;
								do {
									script = lastScr = sr.ReadLine();
								} while (lastScr != "#SELECTEND");
								Game1.gameData.textRunning = false;
								break;
							}
						// スクリプト＋タグを指定して固定ジャンプ
						case "#GOTO":
							// "#GOTO file label" opens content2/tAdv/file and resumes after the
							// label line; #GOTOEV keeps the current stScriptFile and searches the
							// tEvent folder.
							Game1.gameData.stScriptFile = array[1];
							Game1.gameData.stArrayData2 = array[2];
							Goto("tAdv");
							break;

						case "#GOTOEV":
							Game1.gameData.stArrayData2 = array[1];
							Goto("GOTOtEvent");
							break;

						// 迷宮の初期化作業
						case "#DUNGEON_INI":
							// Resets both dungeon levels to 1, clears the position text and has
							// the dungeon reload its map list and map.
							Game1.gameData.dungeonTxt = "";
							Game1.gameData.DungeonLv = 1;
							Game1.gameData.DungeonLvNow = 1;
							Game1.gameData.dungeon.DoReadMapList();
							Game1.gameData.dungeon.DoRead();
							Game1.gameData.textRunning = false;
							break;
						// 迷宮を表示する
						case "#DUNGEON_MOVE":
							{
								// 背景を黒くする
								Game1.readContent.Texture2D(ref Game1.image, "gBk_Gr\\" + "BGBLACK");
								// The script reader is closed and control passes to the dungeon
								// through dungeonFlg; textRunning is not cleared here.
								if (fileOpenFlg == true) {
									sr.Close();
									file.Close();
								}
								Game1.gameData.dungeonFlg = true;
								// 現在の座標受理
								if (Game1.gameData.dungeonTxt == null || Game1.gameData.dungeonTxt == "") {
									// An empty position text gets a fixed four-character value so
									// the Substring(0, 4) comparison below can run.
									Game1.gameData.dungeonTxt = "1234";
								}
								// A different four-character prefix clears returnFlg, so the new
								// coordinates always apply; with the same prefix and returnFlg set
								// by #DUNGEON_LVUP, the current position is kept and the flag is
								// consumed.
								if (Game1.gameData.dungeonTxt.Substring(0, 4) != array[1].Substring(0, 4)) {
									Game1.gameData.dungeon.returnFlg = false;
								}
								if (Game1.gameData.dungeon.returnFlg == false) {
									Game1.gameData.dungeonTxt = array[1];
									if (Game1.gameData.DungeonLv == 0) {
										// Only when DungeonLv is 0 does the level come from the
										// fourth character of the argument, e.g. "ABC2" gives
										// level 2.
										Game1.gameData.DungeonLv = int.Parse(Game1.gameData.dungeonTxt.Substring(3, 1));
										Game1.gameData.DungeonLvNow = Game1.gameData.DungeonLv;
									}
									// Cell coordinates are centred with +0.5: "#DUNGEON_MOVE id 3
									// 7 2" gives X 3.5, Z 7.5 and angle 90; a direction outside 1
									// to 4 leaves the angle unchanged.
									Game1.gameData.position.X = float.Parse(array[2]) + 0.5f;
									Game1.gameData.position.Z = float.Parse(array[3]) + 0.5f;
									switch (int.Parse(array[4])) {
										case 1:
											Game1.gameData.angle = 0;
											break;
										case 2:
											Game1.gameData.angle = 90;
											break;
										case 3:
											Game1.gameData.angle = 180;
											break;
										case 4:
											Game1.gameData.angle = 270;
											break;
									}
									break;
								}
								Game1.gameData.dungeon.returnFlg = false;
								break;
							}
						// ダンジョン終わり
						case "#EVENT_END":
							// Turns the script off and closes the reader; textRunning is left as
							// it is.
							Game1.gameData.dungeonFlg = true;
							Game1.gameData.scriptFlg = false;
							bkGroundFlg = false;
							tEventFlg = false;
							sr.Close();
							file.Close();
							break;
						// パーティを抜く
						case "#PC_DEL":
							// Removes the member at index 1, so the leader at index 0 stays.
							Game1.gameData.pcArray.RemoveAt(1);
							Game1.gameData.textRunning = false;
							break;
						// パーティに加える
						case "#PC_SET":
							{
								// A member whose number is 1 goes to the front of the party and
								// any other member is appended.
								Pc pc = new Pc();
								pc.Set(int.Parse(array[1]));
								if (pc.number == 1) {
									Game1.gameData.pcArray.Insert(0, pc);
								} else {
									Game1.gameData.pcArray.Add(pc);
								}
								Game1.gameData.textRunning = false;
								break;
							}
						// フラグ設定
						case "#FLAG_SET":
							{
								// Any third word other than ON turns the flag off.
								int readInt = int.Parse(array[1]);
								// ON
								if (array[2] == "ON") {
									Game1.gameData.flag_No[readInt] = true;
								}
								// OFF
								else {
									Game1.gameData.flag_No[readInt] = false;
								}
								Game1.gameData.textRunning = false;
								break;
							}
						// 条件分岐
						case "#IF":
							{
								// "#IF n ON" skips to #ENDIF when flag n is off, and "#IF n OFF"
								// when it is on; the skip stops at the first exact #ENDIF, so
								// blocks cannot nest.
								int readInt = int.Parse(array[1]);
								if (array[2] == "ON" && Game1.gameData.flag_No[readInt] == false) {
									String lastScr;
									do {
										script = lastScr = sr.ReadLine();
									} while (lastScr != "#ENDIF");
								}
								if (array[2] == "OFF" && Game1.gameData.flag_No[readInt] == true) {
									String lastScr;
									do {
										script = lastScr = sr.ReadLine();
									} while (lastScr != "#ENDIF");
								}
								Game1.gameData.textRunning = false;
								break;
							}

						case "#ENDIF":
							Game1.gameData.textRunning = false;
							break;
						// 条件分岐
						case "#IF_WEEK_DOWN":
							{
								int readInt = int.Parse(array[1]);
								// With DayCount 5 and n 3, #IF_WEEK_DOWN skips its block to
								// #END_IF_WEEK and #IF_WEEK_UP runs its block.
								if (Game1.gameData.DayCount > readInt) {
									String lastScr;
									do {
										script = lastScr = sr.ReadLine();
									} while (lastScr != "#END_IF_WEEK");
								}
								Game1.gameData.textRunning = false;
								break;
							}
						// 条件分岐
						case "#IF_WEEK_UP":
							{
								int readInt = int.Parse(array[1]);
								if (Game1.gameData.DayCount <= readInt) {
									String lastScr;
									do {
										script = lastScr = sr.ReadLine();
									} while (lastScr != "#END_IF_WEEK");
								}
								Game1.gameData.textRunning = false;
								break;
							}
						case "#END_IF_WEEK":
							Game1.gameData.textRunning = false;
							break;
						// 迷宮のイベントをオフにする
						case "#EVENT_OFF":
							Game1.gameData.dungeonModefy = true;
							Game1.gameData.textRunning = false;
							break;
						// BGM
						case "#BGM":
							Game1.BgmSet(array[1]);
							Game1.gameData.textRunning = false;
							break;
						case "#BGM_STOP":
							Game1.BgmStop();
							Game1.gameData.textRunning = false;
							break;
						// SE
						case "#SE":
							// Plays the sound-bank cue named by the second word.
							Game1.se = Game1.soundBankSe.GetCue(array[1]);
							Game1.se.Play();
							Game1.gameData.textRunning = false;
							break;
						// 敵エンカウントをオフにする
						case "#ENEMY_OFF":
							Game1.gameData.enemyOff = true;
							Game1.gameData.textRunning = false;
							break;
						// メッセージウィンドウの表示制御
						case "#MES_WINDOW":
							if (array[1] == "ON") {
								Game1.gameData.MessageWindowFlg = true;
							}
							if (array[1] == "OFF") {
								Game1.gameData.MessageWindowFlg = false;
							}
							Game1.gameData.textRunning = false;
							break;
						// アイテム加算処理
						case "#ITEM_ADD":
							{
								Item item = new Item();
								item.Add(int.Parse(array[1]), int.Parse(array[2]));
								Game1.gameData.textRunning = false;
								break;
							}
						// ゲームの終了処理
						case "#GAME_END":
							// #GAME_END and #END leave textRunning true, so no further lines are
							// read.
							Game1.gameData.textRunning = true;
							Game1.gameData.CommandName = "#GAME_END";
							break;

						// エンディングに行く処理
						case "#END":
							Game1.gameData.textRunning = true;
							Game1.gameData.scene = Game1.Scene.Ending1;
							break;
						// 画面が震える処理
						case "#SHAKE":
							// Counters 0 to 2 restart and counters 3 to 5 take the three
							// arguments; textRunning stays true, so reading pauses.
							Game1.GameCount[0] = 0;
							Game1.GameCount[1] = 0;
							Game1.GameCount[2] = 0;
							Game1.GameCount[3] = int.Parse(array[1]);
							Game1.GameCount[4] = int.Parse(array[2]);
							Game1.GameCount[5] = int.Parse(array[3]);
							Game1.gameData.CommandName = "#SHAKE";
							Game1.gameData.textRunning = true;
							break;
						// ディレイ処理
						case "#DELAY":
							// Sets up a delay without clearing textRunning.
							delayMax = int.Parse(array[1]);
							delay = 0;
							break;
						// フィールドマップに行く
						case "#FLDMAP":
							// #FLDMAP and #FLDMAP2 only switch scene and leave textRunning
							// unchanged.
							Game1.gameData.scene = Game1.Scene.fldMap;
							break;
						// フィールドマップに行く(封印の森)
						case "#FLDMAP2":
							Game1.gameData.scene = Game1.Scene.fldMap2;
							break;

						// 戦闘モードに入る
						case "#EV_BATTLE":
							// Hides all characters, then reads a monster count and that many
							// types: "#EV_BATTLE 2 5 7" gives MonCount 2, MonType[0] 5 and
							// MonType[1] 7.
							CharDelete(0);
							Game1.gameData.battleFlg = true;
							Game1.gameData.textRunning = false;
							Game1.battle.MonCount = int.Parse(array[1]);
							for (int i = 0; Game1.battle.MonCount > i; i++) {
								Game1.battle.MonType[i] = int.Parse(array[i + 2]);
							}
							break;
						// 日数が加算される処理
						case "#DAY_COUNTUP":
							// A new day also resets the bonus points to 0 and their maximum to
							// bonusPPlus.
							Game1.gameData.DayCount++;
							Game1.gameData.textRunning = false;
							Game1.bonusP = 0;
							Game1.bonusPMax = Game1.bonusPPlus;
							Game1.bonusPLv = 0;
							break;

						// 迷宮をクリアした時の処理
						case "#DUNGEON_LVUP":
							// 迷宮のレベルを上げる
							Game1.gameData.DungeonLv++;
							// 大魔王の声
							Game1.gameData.scene = Game1.Scene.Script;
							Game1.gameData.dungeonFlg = false;
							Game1.gameData.stScriptFile = "common1";
							// Levels 1 to 5 pick labels *DUN_CLEAR1 to *DUN_CLEAR5 in common1; any
							// other level keeps the previous label.
							switch (Game1.gameData.DungeonLvNow) {
								case 1:
									Game1.gameData.stArrayData2 = "*DUN_CLEAR1";
									break;
								case 2:
									Game1.gameData.stArrayData2 = "*DUN_CLEAR2";
									break;
								case 3:
									Game1.gameData.stArrayData2 = "*DUN_CLEAR3";
									break;
								case 4:
									Game1.gameData.stArrayData2 = "*DUN_CLEAR4";
									break;
								case 5:
									Game1.gameData.stArrayData2 = "*DUN_CLEAR5";
									break;
							}
							// パーティ
							Game1.gameData.script.Goto("tAdv");
							// Set after the jump so that a later #DUNGEON_MOVE with the same
							// four-character prefix keeps the current position.
							Game1.gameData.dungeon.returnFlg = true;
							// 仲間のＨＰ・ＭＰ回復させる
							Pc pc1 = Game1.gameData.pcArray[0] as Pc;
							pc1.hp = pc1.MHp;
							pc1.mp = pc1.MMp;
							pc1.jyotai = 0;
							Game1.gameData.pcArray[0] = pc1;
							Pc pc2 = Game1.gameData.pcArray[1] as Pc;
							pc2.hp = pc2.MHp;
							pc2.mp = pc2.MMp;
							pc2.jyotai = 0;
							Game1.gameData.pcArray[1] = pc2;
							break;
						// These markers do nothing when read; DoSelect looks for the #SELECTAn
						// lines by exact match.
						case "#PC_ADD":
							break;
						case "#SELECTA1":
							break;
						case "#SELECTA2":
							break;
						case "#SELECTA3":
							break;
						case "#SELECTA4":
							break;
						case "#SELECTA5":
							break;
						default:
							// An unknown command is shown as message 3 with the rebuilt line.
							Game1.mes.No = 3;
							Game1.mes.ini(mesScript);
							break;
					}

				} catch (Exception ex) {
					// エラー発生時
					Console.WriteLine(ex.Message);
					// A parse failure, such as a missing argument or a non-numeric value, is shown
					// the same way.
					Game1.mes.No = 3;
					Game1.mes.ini(mesScript);
				}

				// コマンドではなく文章部分
			} else {


				// ' starts a comment and * starts a jump label; both are skipped.
				if (script.Substring(0, 1) == "'" || script.Substring(0, 1) == "*") {
					Game1.gameData.textRunning = false;
				} else {
					// A text line is queued at row mesYMax and waits for #MES_STOP to be
					// displayed.
					mesMaxCount = script.Length;
					mesText[mesYMax] = script;
					mesYMax++;
					Game1.gameData.textRunning = false;

				}
			}

		}
		/// <summary>
		/// Opens content2/&lt;folder&gt;/&lt;stScriptFile&gt;, where "GOTOtEvent" maps to the
		/// tEvent folder. For tAdv and GOTOtEvent it skips to the line equal to stArrayData2, then
		/// reads the next line and runs it at once with textRunning set; for any other folder it
		/// runs the first line.
		/// </summary>
		public void Goto(string stPass)
		{
			try {
				String temp = stPass;
				if (fileOpenFlg == true) {
					sr.Close();
					file.Close();
				}
				if (stPass == "GOTOtEvent") {
					stPass = "tEvent";
				}
				file = OpenTitleFile("content2\\" + stPass + "\\" + Game1.gameData.stScriptFile, FileMode.Open, FileAccess.Read);
				Encoding enc = Encoding.GetEncoding("Shift_JIS");
				sr = new StreamReader(file, enc);
				Game1.gameData.scriptOpenFlg = false;
				fileOpenFlg = true;
				String lastScr;
				if (temp == "tAdv") {
					do {
						script = lastScr = sr.ReadLine();
					} while (lastScr != Game1.gameData.stArrayData2);
				}
				if (temp == "GOTOtEvent") {
					do {
						script = lastScr = sr.ReadLine();
					} while (lastScr != Game1.gameData.stArrayData2);
				}
				script = lastScr = sr.ReadLine();
				Game1.gameData.textRunning = true;
				CommandCheck();
			} catch (Exception ex) {
				// Failures such as a missing file are shown as message 3.
				Game1.mes.No = 3;
				Game1.mes.ini(ex.Message);
			}
		}

		/// <summary>
		/// メッセージの描画
		/// </summary>
		public void DrawText(SpriteBatch spriteBatch, ContentManager Content, SpriteFont font)
		{
			// With a background the message window is drawn at (100, 400); otherwise, in event
			// mode, the dungeon is drawn between ending and beginning the batch.
			if (bkGroundFlg) {
				spriteBatch.Draw(Game1.MessWindow, new Vector2(100,400), Color.White);
			} else if (tEventFlg) {
				Game1.spriteBatch.End();
				Game1.DungeonDraw();
				spriteBatch.Begin();
			}
			// Typewriter effect: each call shows one more character of every row up to gyo, capped
			// at the row length, and a ctrl or push input shows the whole row at once.
			if (Game1.gameData.textDraw == true) {
				Game1.gameData.textRunning = true;
				for (int i = 0; i <= gyo; i++) {
					mesCount[i]++;
					if (mesText[i].Length < mesCount[i]) {
						mesCount[i] = mesText[i].Length;
					}
					try {
						KeyboardState kb = Keyboard.GetState();
						MouseState ms = Mouse.GetState();
						if (Game1.keyInput("ctrl", kb, Game1.oldState, ms, Game1.mouseOldState)) {
							mesCount[i] = mesText[i].Length;
						}
						if (Game1.keyInput("push", kb, Game1.oldState, ms, Game1.mouseOldState)) {
							mesCount[i] = mesText[i].Length;
						}
						Game1.oldState = kb;
						Game1.mouseOldState = ms;

						// Drawn in black one pixel down and right, then in white, to give a
						// shadow.
						spriteBatch.DrawString(font, mesText[i].Substring(0, mesCount[i]), new Vector2(mesX + 1, mesY[i] + 1), Color.Black);
						spriteBatch.DrawString(font, mesText[i].Substring(0, mesCount[i]), new Vector2(mesX, mesY[i]), Color.White);
					} catch (Exception) {

					}
				}
				// A finished row moves typing to the next row.
				if (mesCount[gyo] >= mesText[gyo].Length) {
					gyo++;
				}
				// With mesYMax 2, once row 1 completes gyo becomes 2; 3 > 2, so gyo returns to 1
				// and stopCur is set.
				if (mesYMax < gyo + 1) {
					stopCur = true;
					gyo--;
				}
			}
			// カーソルの描画
			if (stopCur == true) {
				// Visible for counts 0 to 30 of each 60-frame cycle, so the cursor blinks.
				if (stopCurCount <= 30) {
					spriteBatch.Draw(Game1.NextPage, new Vector2(655, 510), Color.White);
				}
				stopCurCount++;
				if (stopCurCount >= 60) {
					stopCurCount = 0;
				}
			}
		}
		// カーソルの状態を変える
		public void DoCur()
		{
			// Only after #MES_STOP: push or ctrl hides the text, empties the queue and clears
			// textRunning so DoRead continues.
			if (stopCur == true) {
				if (Game1.gameData.CommandName == "#MES_STOP") {
					KeyboardState kb = Keyboard.GetState();
					MouseState ms = Mouse.GetState();
					if (Game1.keyInput("push", kb, Game1.oldState, ms, Game1.mouseOldState) || Game1.keyInput("ctrl", kb, Game1.oldState, ms, Game1.mouseOldState)) {
						stopCur = false;
						Game1.gameData.textDraw = false;
						Game1.gameData.textRunning = false;
						mesYMax = 0;
					}
					Game1.oldState = kb;
					Game1.mouseOldState = ms;
				}
			}
		}
		public void DoDelay()
		{
		}
		/// <summary>
		/// 選択肢
		/// </summary>
		public void DoSelect()
		{
			// The options slide 20 pixels per call, from 600 to 0 in 30 calls, with the cursor
			// held on option 1; after that, up and down keep it between 1 and selectCount.
			if (selectStopFlg == true) {
				if (CurMove != 0) {
					CurMove -= 20;
					selectCur = 1;
				}
				if (CurMove == 0) {
					KeyboardState kb = Keyboard.GetState();
					MouseState ms = Mouse.GetState();
					if (Game1.keyInput("down", kb, Game1.oldState, ms, Game1.mouseOldState)) {
						if (selectCur < selectCount) {
							selectCur++;
						}
					}
					if (Game1.keyInput("up", kb, Game1.oldState, ms, Game1.mouseOldState)) {
						if (selectCur > 1) {
							selectCur--;
						}
					}
					// Option 1 runs the line right after #SELECT; option n from 2 to 5 skips to
					// #SELECTAn and runs the line after it.
					if (Game1.keyInput("push", kb, Game1.oldState, ms, Game1.mouseOldState)) {
						CurMove = 570;
						// 選択肢１選択
						if (selectCur == 1) {
							String lastScr;
							script = lastScr = sr.ReadLine();
							Game1.gameData.textRunning = true;
							selectStopFlg = false;
							CommandCheck();
						}
						// 選択肢２選択
						if (selectCur == 2) {
							String lastScr;
							do {
								script = lastScr = sr.ReadLine();
							} while (lastScr != "#SELECTA2");
							String lastScr2;
							script = lastScr2 = sr.ReadLine();
							Game1.gameData.textRunning = true;
							selectStopFlg = false;
							CommandCheck();
						}
						// 選択肢3選択
						if (selectCur == 3) {
							String lastScr;
							do {
								script = lastScr = sr.ReadLine();
							} while (lastScr != "#SELECTA3");
							String lastScr2;
							script = lastScr2 = sr.ReadLine();
							Game1.gameData.textRunning = true;
							selectStopFlg = false;
							CommandCheck();
						}
						// 選択肢4選択
						if (selectCur == 4) {
							String lastScr;
							do {
								script = lastScr = sr.ReadLine();
							} while (lastScr != "#SELECTA4");
							String lastScr2;
							script = lastScr2 = sr.ReadLine();
							Game1.gameData.textRunning = true;
							selectStopFlg = false;
							CommandCheck();
						}
						// 選択肢5選択
						if (selectCur == 5) {
							String lastScr;
							do {
								script = lastScr = sr.ReadLine();
							} while (lastScr != "#SELECTA5");
							String lastScr2;
							script = lastScr2 = sr.ReadLine();
							Game1.gameData.textRunning = true;
							selectStopFlg = false;
							CommandCheck();
						}
					}
					Game1.oldState = kb;
					Game1.mouseOldState = ms;
				}
			}
		}
		/// <summary>
		/// キャラクター画面表示
		/// </summary>
		private void CharSet()
		{
			// "#CHAR slot x y name": "#CHAR 2 300 50 X" loads gChara\X into index 1 at (300, 50).
			String[] array = script.Split(' ');
			int charNo = int.Parse(array[1]) - 1;
			Game1.readContent.Texture2D(ref Game1.charaImage[charNo], "gChara\\" + array[4]);
			charaX[charNo] = int.Parse(array[2]);
			charaY[charNo] = int.Parse(array[3]);
			charaFlg[charNo] = true;
		}
		/// <summary>
		/// キャラクター画面消去
		/// </summary>
		private void CharDelete(int charNo)
		{
			// 0 hides all three slots and 1 to 3 hides that slot.
			charNo--;
			if (charNo == -1) {
				for (int i = 0; i < 3; i++) {
					charaFlg[i] = false;
				}
			} else {
				charaFlg[charNo] = false;
			}
		}
		/// <summary>
		/// 選択肢描画
		/// </summary>
		public void SelectDraw(SpriteBatch spriteBatch, ContentManager Content, SpriteFont font)
		{
			// Option i is drawn at x 230 + CurMove and y 420 + 22·i, with a shadow; once the slide
			// ends, the arrow sits at x 205 beside option selectCur, e.g. y 464 for option 3.
			if (selectStopFlg == true) {
				for (int i = 0; i < selectCount; i++) {
					try {
						spriteBatch.DrawString(font, selectQ[i], new Vector2(230 + CurMove + 1, 420 + i * 22 + 1), Color.Black);
						spriteBatch.DrawString(font, selectQ[i], new Vector2(230 + CurMove + 0, 420 + i * 22 + 0), Color.White);
					} catch (Exception ex) {
						Console.WriteLine(ex.Message);
					}
				}
				// 矢印
				if (CurMove == 0) {
					spriteBatch.Draw(Game1.Cursole, new Vector2(205, 420 + (selectCur - 1) * 22), Color.White);
				}
			}
		}
	}
}
