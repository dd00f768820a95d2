/*
 * Runs the game as an XNA Game whose frame logic is a state machine keyed on gameData.scene:
 * LoadContent fills static data tables, textures, fonts, three XACT audio engines and saved
 * settings, Update advances the current scene and moves between scenes by assigning
 * gameData.scene, and Draw renders the current one. Most state is public static so other screens
 * can reach the shared data, sprite batch, fonts, cues and input helpers. BgmSet only chooses a
 * background cue, which Update then starts and loops. While mes.MesFlg is set, Update only
 * advances the message window and Draw overlays it on the scene.
 */
using System;
using System.Collections;
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
using MyDataTypes;

namespace GARVORO
	{
	/// <summary>
	/// The constructor assigns the static graphics field, so constructing another Game1 would
	/// replace the device manager that every static helper here draws with.
	/// </summary>
	public class Game1 : Microsoft.Xna.Framework.Game
		{
		// ゲームの状態を判定するenum
		public enum Scene
			{
			/// <summary>
			/// At startup Update walks Title0, Title, Warning, TitleOp, TitleOp2, Title2_INI and
			/// then Title2 in that order, one step per condition met; later scenes are entered from
			/// the title menu, scripts, the dungeon or other screens.
			/// </summary>
			Title0,		// タイトル
			Title,		// タイトル
			Warning,		// 注意画面
			TitleOp,		// TiTleおーぷん...
			TitleOp2,		// TiTleおのうぺ...
			Title2_INI,	// 初期化
			Title2,		// タイトル選択画面
			Title3,		// 終了画面
			Load,		    // セーブ＆ロード
			Option,		    // オプション
			fldMap,		    // フィールド１枚目
			fldMap2,		    // フィールド２
			weapon,		    // 武器
			armor,		    // 防具
			item,		    // アイテム
			/// <summary>
			/// Script also hosts battles started from a script: while gameData.battleFlg is set,
			/// Update and Draw run the battle inside this scene rather than switching to Battle.
			/// </summary>
			Script,		// スクリプト
			Dungeon,	    // ダンジョン
			Battle,		// バトル
			MenuWindow,   // メニュー
			Ending1,		// エンディング
			Ending2,		// エンディング
			Ending3,		// エンディング
			/// <summary>
			/// Exit stops the BGM and picks a character image through cv.cv24; Exit2 shows that
			/// image and closes the game on input once any voice cue has finished.
			/// </summary>
			Exit,			// 復帰のはじまり・・・
			Exit2,		// 復帰のはじまり・・・
			}

        // 操作系変数
		public static KeyboardState oldState;
		/// <summary>
		/// Previous-frame keyboard and mouse states that keyInput compares against to detect fresh
		/// presses; each scene that reads input must store the current states here after polling,
		/// or a held key or button would count as a new press every frame.
		/// </summary>
		public static MouseState mouseOldState;

		// ゲーム情報
		public static MyDataTypes.ExpData[] exp;
		public static MyDataTypes.MonsterData[] monsterData;
		public static MyDataTypes.MonsterEncaunt[] monsterEncaunt;
		public static int monsterEncauntMax;

		public static MyDataTypes.ToolsData[] toolsData;
		public static MyDataTypes.WeaponData[] weaponData;
		public static MyDataTypes.ProtectorData[] protectorData;
		public static MyDataTypes.MagicData[] magicData;
		public static MyDataTypes.EffectData[] eff;
		public static MyDataTypes.CharacterData[] ChrData;
		public static MyDataTypes.HitData[] hitData;
		public static MyDataTypes.BonusGoldData[] bonusGold;
		public static int bonusPLv = 0;
		public static int bonusP    = 0;
		public static int bonusPMax = 0;
		public static int bonusPPlus = 25;

		// モデル
		public static Microsoft.Xna.Framework.Graphics.Model model1Block;
		public static Microsoft.Xna.Framework.Graphics.Model model1Floor;
		public static Microsoft.Xna.Framework.Graphics.Model model1Down;
		public static Microsoft.Xna.Framework.Graphics.Model model1Up;
		public static Microsoft.Xna.Framework.Graphics.Model model1Ceiling;
		public static Microsoft.Xna.Framework.Graphics.Model model2Block;
		public static Microsoft.Xna.Framework.Graphics.Model model2Floor;
		public static Microsoft.Xna.Framework.Graphics.Model model2Down;
		public static Microsoft.Xna.Framework.Graphics.Model model2Up;
		public static Microsoft.Xna.Framework.Graphics.Model model2Ceiling;
		public static Microsoft.Xna.Framework.Graphics.Model model3Block;
		public static Microsoft.Xna.Framework.Graphics.Model model3Floor;
		public static Microsoft.Xna.Framework.Graphics.Model model3Down;
		public static Microsoft.Xna.Framework.Graphics.Model model3Up;
		public static Microsoft.Xna.Framework.Graphics.Model model3Ceiling;
		public static Microsoft.Xna.Framework.Graphics.Model model4Block;
		public static Microsoft.Xna.Framework.Graphics.Model model4Floor;
		public static Microsoft.Xna.Framework.Graphics.Model model4Down;
		public static Microsoft.Xna.Framework.Graphics.Model model4Up;
		public static Microsoft.Xna.Framework.Graphics.Model model4Ceiling;
		public static Microsoft.Xna.Framework.Graphics.Model model5Block;
		public static Microsoft.Xna.Framework.Graphics.Model model5Floor;
		public static Microsoft.Xna.Framework.Graphics.Model model5Up;
		public static Microsoft.Xna.Framework.Graphics.Model model5Down;
		public static Microsoft.Xna.Framework.Graphics.Model model5Ceiling;

		// ゲーム情報
		public static GameData gameData;
		public static SystemData systemData;
		public static SystemDataOption systemDataOption;
		public static ReadContent readContent;
		public static string bgmName;

		// サウンド情報
		private Microsoft.Xna.Framework.Audio.AudioEngine engineBgm;
		public static Microsoft.Xna.Framework.Audio.SoundBank soundBankBgm;
		private Microsoft.Xna.Framework.Audio.WaveBank waveBankBgm;
		private Microsoft.Xna.Framework.Audio.AudioCategory audioCategoryBgm;
		private Microsoft.Xna.Framework.Audio.AudioEngine engineSe;
		public static Microsoft.Xna.Framework.Audio.SoundBank soundBankSe;
		private Microsoft.Xna.Framework.Audio.WaveBank waveBankSe;
		private Microsoft.Xna.Framework.Audio.AudioCategory audioCategorySe;
		private Microsoft.Xna.Framework.Audio.AudioEngine engineVoice;
		public static Microsoft.Xna.Framework.Audio.SoundBank soundBankVoice;
		private Microsoft.Xna.Framework.Audio.WaveBank waveBankVoice;
		private Microsoft.Xna.Framework.Audio.AudioCategory audioCategoryVoice;

		// FPS・スピード調整情報
		public static GraphicsDeviceManager graphics;
		Space space;
		public static Microsoft.Xna.Framework.Graphics.Texture2D image;

		//経過時間測定用変数
		float time = 0;
		/// <summary>
		/// frame counts Update calls in the current 60-frame measuring window, and time sums their
		/// elapsed seconds; both reset when the window closes.
		/// </summary>
		int frame = 0;
		float timeDsp = 0;
		float timeDsp_fps = .0f;


		public Game1()
			{
			// Only the height is set; the width keeps the device manager's default, while keyInput
			// accepts mouse clicks only inside 0..800 by 0..600.
			graphics = new GraphicsDeviceManager(this);
			graphics.PreferredBackBufferHeight = 600;
			Content.RootDirectory = "Content";
			// Registers the code-page encoding provider so Encoding.GetEncoding can return
			// code-page encodings for the rest of the process.
			System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
			// Adding Space to Components makes XNA update and draw it together with the game; the
			// space field keeps a reference to the same instance.
			Components.Add(space = new Space(this));
			}


		protected override void Initialize()
			{
			this.IsMouseVisible = true;		// マウスカーソルを表示する
			// XNA calls LoadContent from base.Initialize, and gameData is created there, so the
			// gameData writes below must stay after this call.
			base.Initialize();

			// All three party slots start fully opaque; paraDraw uses pcAB[n] as the alpha of
			// party member n.
			pcAB[0] = 255;
			pcAB[1] = 255;
			pcAB[2] = 255;
			gameData.angle = 180;
			gameData.dungeonX = 1;
			gameData.dungeonZ = 1;
			// The position equals the starting cell dungeonX 1, dungeonZ 1 plus 0.5 on each
			// horizontal axis, at height 0.5.
			gameData.position = new Vector3(1.5f, 0.5f, 1.5f);
			gameData.scene = Scene.Title0;

			// The party list starts empty; paraDraw iterates it as Pc objects and the Exit scene
			// reads its second entry.
			gameData.pcArray = new ArrayList();
			}


        // 配列初期化配列
		public static int[] pcAB = new int[3];

		///////////////////////////////////////////////
		// 画面内に描画するための定数と変数 ///////////
		///////////////////////////////////////////////
		private readonly Vector3 modelPosition = Vector3.Zero;

		// カメラ位置
		Vector3 cameraPosition = new Vector3(0.0f, 50, 5000.0f);
		private float aspectRatio;
		private float modelRotation = 0.0f;

		public static Microsoft.Xna.Framework.Graphics.Texture2D[] gra = new Texture2D[7];

		Microsoft.Xna.Framework.Media.Video video;
		Microsoft.Xna.Framework.Media.VideoPlayer videoPlayer = new Microsoft.Xna.Framework.Media.VideoPlayer();
		public static SpriteBatch      spriteBatch  = null;

		/// <summary>
		/// Shared counters for the #SHAKE command: [0] frames since the last swing, [1] which side
		/// the swing is on, [2] completed swings, [3] frames between swings, [4] swings before the
		/// shake ends and [5] the MoveX offset.
		/// </summary>
		public static int[] GameCount = new int[6];

		// メッセージウィンドウ
		public static Mes mes = new Mes();

		public static Microsoft.Xna.Framework.Graphics.Texture2D[] AuMap = new Texture2D[6];

		private string text = "";
		public static Microsoft.Xna.Framework.Graphics.SpriteFont      font  = null;
		public static Microsoft.Xna.Framework.Graphics.SpriteFont      font2 = null;
		public static Microsoft.Xna.Framework.Graphics.Texture2D[] CharaStatus = new Texture2D[7];

		public static Microsoft.Xna.Framework.Graphics.Texture2D[] kanban = new Texture2D[6];

		public static Microsoft.Xna.Framework.Graphics.Texture2D Cursole;
		public static Microsoft.Xna.Framework.Graphics.Texture2D BgBlack;
		public static Microsoft.Xna.Framework.Graphics.Texture2D Window1;
		public static Microsoft.Xna.Framework.Graphics.Texture2D Window2;

		/// <summary>
		/// Counts Update calls in the Title and Warning scenes; each waits until it reaches 120.
		/// </summary>
		int WaitTitle = 0;

		public static Microsoft.Xna.Framework.Graphics.Texture2D[] GraID = new Texture2D[4];

		public static bool keyDown = false;

		public Shop objShop = new Shop();

		public static Battle battle;
		public static MenuWindow menuWindow;

        public static int BattleHpStart  = 0;
        public static int BattleHpResult = 0;

        public static ItemWindow  itemWindow;
		public static MagicWindow magicWindow;

		public Magic objMagic = new Magic();

		// カーソル
		public static Microsoft.Xna.Framework.Graphics.Texture2D Pointer;

		fldMap objfldMap = new fldMap();

		// BGMのバックアップ
		public static String bgmBk = "";

		Texture2D TitleZalneno;
		Texture2D TitleBack;
		Texture2D TitleStart;
		Texture2D TitleEnd;
		Texture2D TitleLoad;
		/// <summary>
		/// Selected title menu entry: 0 start, 1 load, 2 end; Title2 keeps it in 0..2 and
		/// DrawTitleMenu highlights the matching image.
		/// </summary>
		int TitleMove = 0;
		Texture2D WarningG;

		public static Microsoft.Xna.Framework.Graphics.Texture2D[] str = new Texture2D[10];

		public static cIns oIns = new cIns();

		// 店用追加
		public static Microsoft.Xna.Framework.Graphics.Texture2D MessWindow;
		public static Microsoft.Xna.Framework.Graphics.Texture2D NextPage;

		public static Microsoft.Xna.Framework.Graphics.Texture2D[] charaImage = new Texture2D[3];

		Texture2D textureOp = null;

		public static Weapon objWeapon = new Weapon();
		public static Protector objProtector = new Protector();
		public static Item objItem = new Item();

		/// <summary>
		/// Index into CharaStatus chosen by cv.cv24 in the Exit scene and drawn full screen in
		/// Exit2.
		/// </summary>
		int rCharNo = 0;

		public static Cv cv = new Cv();

		public static ArrayList arrayMagic = new ArrayList();
		public static ArrayList arrayMagic0 = new ArrayList();
		public static ArrayList arrayMagic1 = new ArrayList();
		public static ArrayList arrayMagicW = new ArrayList();
		public static ArrayList arrayItemKind = new ArrayList();
		public static ArrayList arrayWeaponKind = new ArrayList();

		// 背景
		public static BgmC bgmC = new BgmC();
		public static Microsoft.Xna.Framework.Graphics.Model[] wall = new Model[9];

		public string test3 = "";

		protected override void
				LoadContent()
			{
			// ---------------------------
			// テクスチャの作成
			// ---------------------------
			// テクスチャ

			spriteBatch = new SpriteBatch(GraphicsDevice);
			spriteBatch = new SpriteBatch(GraphicsDevice);

			// ReadContent is given the sprite batch, so it has to be constructed after spriteBatch
			// is created.
			readContent = new ReadContent(spriteBatch,Content,graphics);


			// gameData must exist before Initialize writes its fields and before the dungeon data
			// is read further down.
			gameData = new GameData(Content);

			systemData = new SystemData();
			systemDataOption = new SystemDataOption();

            toolsData   = Content.Load<MyDataTypes.ToolsData[]>("xml\\Tools");
            hitData     = Content.Load<MyDataTypes.HitData[]>("xml\\WeaponHit");
            weaponData  = Content.Load<MyDataTypes.WeaponData[]>("xml\\Weapons");
					// Weapon hit and critical values come from the single row hitData[0] by weapon
					// Type: Type 0..7 takes HitN and CriticalN with the same N, so a Type 3 weapon
					// gets Hit3 and Critical3; any other Type keeps the values read from the
					// Weapons table.
					for ( int i = 0 ; i < weaponData.Length ; i++ ) {
						switch( weaponData[i].Type ) {
							case 0:
								weaponData[i].Hit      = hitData[0].Hit0;
								weaponData[i].Critical = hitData[0].Critical0;
							 	break;
							case 1:
								weaponData[i].Hit      = hitData[0].Hit1;
								weaponData[i].Critical = hitData[0].Critical1;
							 	break;
							case 2:
								weaponData[i].Hit      = hitData[0].Hit2;
								weaponData[i].Critical = hitData[0].Critical2;
							 	break;
							case 3:
								weaponData[i].Hit      = hitData[0].Hit3;
								weaponData[i].Critical = hitData[0].Critical3;
							 	break;
							case 4:
								weaponData[i].Hit      = hitData[0].Hit4;
								weaponData[i].Critical = hitData[0].Critical4;
							 	break;
							case 5:
								weaponData[i].Hit      = hitData[0].Hit5;
								weaponData[i].Critical = hitData[0].Critical5;
							 	break;
							case 6:
								weaponData[i].Hit      = hitData[0].Hit6;
								weaponData[i].Critical = hitData[0].Critical6;
							 	break;
							case 7:
								weaponData[i].Hit      = hitData[0].Hit7;
								weaponData[i].Critical = hitData[0].Critical7;
                                break;
                            default:
                                break;
						}
					}
            protectorData = Content.Load<MyDataTypes.ProtectorData[]>("xml\\Protector");
            magicData     = Content.Load<MyDataTypes.MagicData[]>("xml\\magic");
            eff           = Content.Load<MyDataTypes.EffectData[]>("xml\\Effect");
					for ( int i = 0 ; i < eff.Length ; i++ ) {
						// Each effect's Name field holds the texture loaded from gEffect plus its
						// FileNm; paraDraw later draws eff[i].Name as a sprite sheet.
						eff[i].Name = Content.Load<Texture2D>("gEffect\\" + eff[i].FileNm);
					}
            ChrData       = Content.Load<MyDataTypes.CharacterData[]>("xml\\Character");


            objItem.AddTools();
			objItem.AddWeapon();
			objItem.AddProtector();

            objMagic.AddAll();

            gra[0] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\larc");
            // gra holds the small portraits and CharaStatus the full status images, both indexed
            // by character number 0..6; paraDraw indexes gra by pc.charNo and Exit2 indexes
            // CharaStatus by rCharNo.
            readContent.Texture2D( ref CharaStatus[0], "gDunSys\\larc_status");

			gra[1] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\lein");
            readContent.Texture2D( ref CharaStatus[1], "gDunSys\\lein_status");

            gra[2] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\iris");
            readContent.Texture2D( ref CharaStatus[2], "gDunSys\\iris_status");

			gra[3] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\cynthia");
            readContent.Texture2D( ref CharaStatus[3], "gDunSys\\cynthia_status");

			gra[4] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\erika");
            readContent.Texture2D( ref CharaStatus[4], "gDunSys\\erika_status");

			gra[5] =Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\leo");
            readContent.Texture2D( ref CharaStatus[5], "gDunSys\\leo_status");

			gra[6] =Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\yuki");
            readContent.Texture2D( ref CharaStatus[6], "gDunSys\\yuki_status");

			font  = Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("DefaultFont");
			font2 = Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("DefaultFont2");

			// These screen objects receive the fonts and sprite batch, so they are created only
			// after both have been loaded.
			battle       = new Battle(spriteBatch,Content,graphics,font,font2);
			menuWindow = new MenuWindow(spriteBatch,Content,graphics,font);
			itemWindow   = new ItemWindow();
			magicWindow  = new MagicWindow(Content);

            GraID[0] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\Bar1");
            GraID[1] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\Bar2");
			GraID[2] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\Bar3");
			GraID[3] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\Bar4");

			Cursole  = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\select");
			BgBlack  = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gBK_Gr\\BGBLACK");
			TitleZalneno = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\Zalneno");
			TitleBack = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\title");
			TitleStart = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\titlestart");
			TitleEnd = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\titleend");
			TitleLoad = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\titleload");

			objfldMap.fldMap1 = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gBk_Gr\\Field1");
			objfldMap.fldMap2 = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gBk_Gr\\Field2");
			objfldMap.gIns    = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\INS");


			// str slots 0, 1 and 9 are buy, back and sell labels and slots 2..8 are character name
			// images, in an order different from gra and CharaStatus.
			str[0] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\buy");
			str[1] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\back");
			str[2] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\cynthia_name");
			str[3] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\erika_name");
			str[4] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\iris_name");
			str[5] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\larc_name");
			str[6] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\yuki_name");
			str[7] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\lein_name");
			str[8] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\leo_name");
			str[9] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\sell");

			objWeapon.gShop = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gBK_Gr\\BGWEAPON");
			objProtector.gShop = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gBK_Gr\\BGARMOR");
			objItem.gShop = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gBK_Gr\\BGITEM");

			Window1 = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\Window1");
			Window2 = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\Window2");

			Pointer = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\AuMap4");

			MessWindow = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\MessWindow");
			NextPage = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\NextPage");

			kanban[0] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\map_kanban0");
			kanban[1] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\map_kanban1");
			kanban[2] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\map_kanban2");
			kanban[3] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\map_kanban3");
			kanban[4] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\map_kanban4");
			kanban[5] = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\map_kanban5");

            // 簡易ダンジョンデータリード
            gameData.dungeon.DoReadMapList();
            gameData.dungeon.DoRead();

			// ---------------------------
			// サウンドボード作成
			// ---------------------------
			engineBgm		= new AudioEngine("content\\bgm\\bgm.xgs");
			soundBankBgm	= new SoundBank(engineBgm,"content\\bgm\\Sound Bank.xsb");
			waveBankBgm		= new WaveBank(engineBgm,"content\\bgm\\Wave Bank.xwb");
			audioCategoryBgm	= engineBgm.GetCategory("Default");

			engineSe		= new AudioEngine("content\\se\\se.xgs");
			soundBankSe		= new SoundBank(engineSe,"content\\se\\Sound Bank.xsb");
			waveBankSe		= new WaveBank(engineSe,"content\\se\\Wave Bank.xwb");
			audioCategorySe	= engineSe.GetCategory("Default");

			engineVoice		= new AudioEngine("content\\cv\\voice.xgs");
			soundBankVoice	= new SoundBank(engineVoice,"content\\cv\\Sound Bank.xsb");
			waveBankVoice	= new WaveBank(engineVoice,"content\\cv\\Wave Bank.xwb");
			audioCategoryVoice	= engineVoice.GetCategory("Default");


			// Sets the starting gold to 50 on the gameData created above.
			gameData.TotalGold = 50;

			// Width divided by height of the current viewport; with an 800 by 600 viewport this
			// gives 800 / 600 ≈ 1.333.
			aspectRatio = (float)graphics.GraphicsDevice.Viewport.Width / graphics.GraphicsDevice.Viewport.Height;


			MessWindow = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\MessWindow");
			NextPage = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("gDunSys\\NextPage");


			// Saved settings are read before the volumes below are applied from systemDataOption.
			StorageControl.SystemLoad();
			StorageControl.SystemLoadOption();

			// A category volume change is applied when its engine updates, so each SetVolume is
			// followed by that engine's Update.
			audioCategoryVoice.SetVolume(systemDataOption.volumeVoice);
			engineVoice.Update();

			audioCategoryBgm.SetVolume(systemDataOption.volumeBgm);
			engineBgm.Update();

			audioCategorySe.SetVolume(systemDataOption.volumeSe);
			engineSe.Update();

			// The opening and ending videos play at half the BGM volume setting, set again each
			// time a video starts.
			videoPlayer.Volume = systemDataOption.volumeBgm/2;


			exp             = Content.Load<MyDataTypes.ExpData[]>("xml\\exp");
			monsterEncaunt  = Content.Load<MyDataTypes.MonsterEncaunt[]>("xml\\MonsterEncaunt");
			monsterData     = Content.Load<MyDataTypes.MonsterData[]>("xml\\MonsterList");
			bonusGold       = Content.Load<MyDataTypes.BonusGoldData[]>("xml\\BonusGold");

			// Only the opening video is loaded here; Ending1 replaces it with the ending video.
			video = Content.Load<Microsoft.Xna.Framework.Media.Video>("movie\\OP");
			}

		///////////////////////////////////////
		// ファンクション //////////////////////
		///////////////////////////////////////
		protected override void
				UnloadContent()
			{
			}


		/// <summary>
		/// The current background cue; null means no BGM is selected, and BgmSet, BgmStop and
		/// Update all read and replace it.
		/// </summary>
		public static Microsoft.Xna.Framework.Audio.Cue bgm = null;
		public static Microsoft.Xna.Framework.Audio.Cue se = null;
		/// <summary>
		/// The current voice cue, assigned here by Title2_INI and played by the Title and Title2
		/// scenes; Exit2 waits until it is null or stopped.
		/// </summary>
		public static Microsoft.Xna.Framework.Audio.Cue voice = null;


		protected override void
				Update(GameTime gameTime)
			{
		    MouseState mouseState = Mouse.GetState();
			// The sound-effect and voice engines update every frame, while the BGM engine updates
			// only inside the BGM block below.
			engineSe.Update(); engineVoice.Update();

			// A cue can be played once, so when the current BGM is stopped or still only prepared,
			// a fresh cue of the same name is fetched and played; this both starts a cue chosen by
			// BgmSet and loops one that has finished, and it pauses while a message is shown.
			if ( mes.MesFlg == false ) {
				if ( bgm != null ) {
					if ( bgm.IsStopped || bgm.IsPrepared ) {
						bgm = soundBankBgm.GetCue( bgm.Name );
						audioCategoryBgm.SetVolume(systemDataOption.volumeBgm);
						bgm.Play();
					}
					engineBgm.Update();
				}
			}


			// While a message is displayed, scene logic and input are frozen and only mes.Update
			// runs.
			if ( mes.MesFlg == false ) {
				KeyboardState newState = Keyboard.GetState();    // キーボード状態取得
				KeyboardState currentKeyboardState = Microsoft.Xna.Framework.Input.Keyboard.GetState();
				MouseState mouseState2 = Mouse.GetState();    // マウスのボタン

				// タイトル
					switch( gameData.scene ) {
						//-----------
						case Scene.Title0:  // C
						    // Title0 lasts exactly one frame: it calls cv.cv1 and moves on to
						    // Title.
						    cv.cv1();
						    gameData.scene = Scene.Title;
					 		break;
						//-----------
						case Scene.Title:
						    // Starts the voice cue only while it is in the prepared state, so
						    // later frames do not restart it.
						    if(voice != null && voice.IsPrepared) {
						        voice.Play();
						    }

							// After 120 frames the counter is reset and the Warning scene begins
							// with its image chosen here.
							WaitTitle++;
							if ( WaitTitle >= 120 ) {
								WaitTitle = 0;
								gameData.scene = Scene.Warning;

								// Next(15) + 1 yields 1..15, so the alternate Warning2 image
								// appears with a one-in-fifteen chance and Warning otherwise.
								System.Random _rnd = new System.Random( (int)System.DateTime.Now.Ticks );
								int ir = _rnd.Next( 15 ) + 1;			//注意画面の画像取得
								if ( ir == 1 ) {
									WarningG = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D> ("gDunSys\\Warning2");
								}
								else {
									WarningG = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D> ("gDunSys\\Warning");
								}
							}
					 		break;
						//-----------
						case Scene.Warning:
							// WaitTitle was reset on entering Warning, so this waits another 120
							// frames before the opening video.
							WaitTitle++;
							if ( WaitTitle >= 120 ) {
								gameData.scene = Scene.TitleOp;
							}
					 		break;
						//-----------
						case Scene.TitleOp:
							// TitleOp starts the video in a single frame and hands over to
							// TitleOp2, which watches it.
							videoPlayer.Volume = systemDataOption.volumeBgm/2;
							videoPlayer.Play( video );
							gameData.scene = Scene.TitleOp2;

					 		break;
						//-----------
						case Scene.TitleOp2:
							// The opening ends either when the video finishes or when the player
							// presses, whichever comes first.
							if ( videoPlayer.State == MediaState.Stopped || keyInput( "push", newState, oldState, mouseState2, mouseOldState ) ) {
								videoPlayer.Stop();
								gameData.scene = Scene.Title2_INI;
							}
							// Stores the states so the next press is detected as new.
							oldState      = newState;
							mouseOldState = mouseState2;
					 		break;
						//-----------
						case Scene.Title2_INI: // M
							// Title2_INI runs once: it selects the title BGM, prepares the y49
							// voice cue and opens the menu.
							BgmSet( "hikari" );
							voice = soundBankVoice.GetCue("y49");
							gameData.scene = Scene.Title2;
					 		break;
						//-----------
						case Scene.Title2:
							// Up and down move the selection one step per new press and stop at
							// the ends rather than wrapping.
							if ( keyInput( "up", newState, oldState, mouseState2, mouseOldState ) ) {
							    if ( TitleMove > 0 ) {
								    TitleMove--;
								}
							}
							if ( keyInput( "down", newState, oldState, mouseState2, mouseOldState ) ) {
							    if ( TitleMove < 2 ) {
								    TitleMove++;
								}
							}
							if ( keyInput( "push", newState, oldState, mouseState2, mouseOldState ) ) {
								// The BGM keeps playing when End is chosen; the Title3 scene exits
								// the game on its next frame.
								if (TitleMove!=2) {
							    BgmStop();
								}

								switch( TitleMove ) {
									case 0:
										gameData.scene = Scene.Script;
										break;

									case 1:
										gameData.scene = Scene.Load;
										break;

									case 2:
										gameData.scene = Scene.Title3;
										break;
								}
							}

							// Holding any Ctrl together with any Alt sets gameData.LvMax and plays
							// the prepared voice cue once; voice is then cleared, so holding the
							// keys plays nothing further.
							if ( keyInput( "Ex1", newState, oldState, mouseState2, mouseOldState ) ) {
								gameData.LvMax = true;
								if(voice != null) {
									voice.Play();
								}
								voice = null;
							}

							oldState = newState;
							mouseOldState = mouseState2;
					 		break;
						//-----------
						case Scene.Title3:
						    base.Exit();
							break;
						//-----------
					 	case Scene.Option:
						    // Option and Load hand all their logic to StorageControl; Option
						    // receives the audio categories and engines so volume changes can be
						    // applied.
						    StorageControl.Option(audioCategoryBgm,engineBgm,audioCategorySe,engineSe,audioCategoryVoice,engineVoice);
							break;
						//-----------
					 	case Scene.Load:
						    StorageControl.DataLoad();
							break;
						//-----------
					 	case Scene.fldMap: // M
							// BgmSet is called every frame here but does nothing while the same
							// cue is already selected.
							BgmSet("komorebi");
							objfldMap.update1();
							break;
						//-----------
					 	case Scene.fldMap2: // Y
							BgmSet("komorebi");
							objfldMap.update2();
							break;
						//-----------
						case Scene.weapon:
							BgmSet("komorebi");
							// Shop.update receives 1 for weapons, 3 for armor and 2 for items,
							// which does not follow the order of the Scene values.
							objShop.update(1);
							break;
						//-----------
						case Scene.armor:
							BgmSet("komorebi");
							objShop.update(3);
							break;
						//-----------
						case Scene.item:
							BgmSet("komorebi");
							objShop.update(2);
							break;
						//-----------
						case Scene.Script:
							// During a script battle the battle logic runs here; otherwise the
							// script advances through open, read, cursor, delay and selection
							// steps.
							if ( gameData.battleFlg ) {
								battle.UpdateBattle( gameData.pcArray );
							}
							else {
								gameData.script.DoOpenFile();
								gameData.script.DoRead();
								// A battle started while reading switches the scene to Battle, but
								// the remaining script steps of this frame still run.
								if ( gameData.battleFlg ) {
									gameData.scene = Scene.Battle;
								}
								gameData.script.DoCur();
								gameData.script.DoDelay();
								gameData.script.DoSelect();

								// When the script enters a dungeon, script mode ends and the
								// dungeon is loaded from gameData.dungeonTxt.
								if ( gameData.dungeonFlg ) {
									gameData.scriptFlg = false;
									gameData.scene = Scene.Dungeon;

									gameData.dungeon.dungeonTxt( gameData.dungeonTxt );
								}

								// dungeonModefy runs on every non-battle script frame, whether or
								// not the dungeon was entered.
								gameData.dungeon.dungeonModefy(gameData.dungeonTxt);
							}
							break;
						//-----------
						case Scene.Dungeon:

							// Each dungeon frame selects the dungeon BGM, then updates the dungeon
							// before checking the flags it may have set.
							BgmSet("ketui");
							gameData.dungeon.Update();

							if ( gameData.menuWindowFig ) {
								gameData.scene = Scene.MenuWindow;
							}
							// A script event raised in the dungeon jumps to the tEvent label and
							// marks Script.tEventFlg, except while battle.battleNo is 220.
							if ( gameData.scriptFlg ) {
								if ( battle.battleNo != 220 ) {
									gameData.dungeonFlg = false;
									gameData.scene = Scene.Script;
									gameData.script.Goto( "tEvent" );
                                    Script.tEventFlg = true;
								}
							}
							// battleFlg is checked last, so a battle started in the same frame
							// overrides a menu or script switch made above.
							if ( gameData.battleFlg ) {
								gameData.scene = Scene.Battle;
							}
							break;
						//-----------
						case Scene.Battle:
							// After a battle frame, the scene returns to Dungeon once battleFlg is
							// cleared, unless the battle has already moved to Script.
							battle.UpdateBattle( gameData.pcArray );
							if ( gameData.scene != Scene.Script ) {
								if ( ! gameData.battleFlg ) {
									gameData.scene = Scene.Dungeon;
								}
							}
							break;
						//-----------
						case Scene.MenuWindow:
							// The menu keeps the dungeon BGM inside a dungeon and the field BGM
							// outside it.
							if ( gameData.dungeonFlg ) {
								BgmSet("ketui");
							}
							else {
								BgmSet("komorebi");
							}
							menuWindow.DoUpdate();
							break;
						//-----------
						case Scene.Ending1:
							// Ending1 and Ending2 each take one frame: stop the BGM and load the
							// ending video, then start playback and wait in Ending3.
							BgmStop();

							video = null;
						    video = Content.Load<Microsoft.Xna.Framework.Media.Video>("movie\\ED");
							gameData.scene = Scene.Ending2;

							break;
						//-----------
						case Scene.Ending2:
							videoPlayer.Volume = systemDataOption.volumeBgm/2;
							videoPlayer.Play( video );
							gameData.scene = Scene.Ending3;
							break;
						//-----------
						case Scene.Ending3:
							// Unlike the opening, the ending cannot be skipped: the game exits
							// only after the video has stopped and a new press arrives.
							if ( videoPlayer.State == MediaState.Stopped && keyInput( "push", newState, oldState, mouseState2, mouseOldState ) ) {
							    base.Exit();
							}
							break;

						//-----------
						case Scene.Exit:
                            // bgm is null after BgmStop, so both console lines print that empty
                            // cue.
                            BgmStop();
                            System.Console.WriteLine(bgm);
							// cv.cv24 receives the second party member and returns the CharaStatus
							// index shown in Exit2, so the party must hold at least two members
							// here.
							rCharNo = cv.cv24(gameData.pcArray[1] as Pc);
							gameData.scene = Scene.Exit2;
                            System.Console.WriteLine(bgm);
                            break;
						//-----------
						case Scene.Exit2:
							// Input is polled only after any voice cue has ended, and the states
							// are stored only then as well.
							if ( voice == null || voice.IsStopped ) {
								if ( keyInput( "push", newState, oldState, mouseState2, mouseOldState ) ) {
								    base.Exit();
								}
								oldState      = newState;
								mouseOldState = mouseState2;
							}
							break;
					}

				// A screen shake alternates MoveX between +GameCount[5] and -GameCount[5] each
				// time GameCount[0] reaches GameCount[3]; every return to the negative side counts
				// one swing. For example with [3] = 2, [5] = 4 and [4] = 3, MoveX flips between 4
				// and -4 every two frames and stops after three swings.
				if ( gameData.CommandName == "#SHAKE" ) {
					if ( GameCount[0] >= GameCount[3] ) {
						if ( GameCount[1] == 0 ) {
							gameData.MoveX = GameCount[5];
							GameCount[1] = 1;
						}
						else {
							gameData.MoveX = -GameCount[5];
							GameCount[1] = 0;
							GameCount[2]++;
						}
						GameCount[0] = 0;
					}

					// When the swing count is reached, the command is cleared and the offset and
					// text flags are reset; the counters themselves keep their values.
					if ( GameCount[2] >= GameCount[4] ) {
						gameData.CommandName = "";
						gameData.MoveX = 0;
						gameData.textRunning = false;
						gameData.textDraw = false;
					}
				}

				//経過時間測定
				time += (float)gameTime.ElapsedGameTime.TotalSeconds;
				frame++;
				// Every 60 frames timeDsp takes the total seconds of those frames and timeDsp_fps
				// their average; at a steady 1/60 s per frame this gives about 1.0 and 0.0167.
				if (frame >= 60)  //測定開始から何フレーム
				{
					frame = 0;
					timeDsp = time;    //コマ数表示用の値をここで更新しとく
					timeDsp_fps = timeDsp / 60;
					time = 0;
				}

				// The #GAME_END command closes the game from any scene.
				if ( gameData.CommandName == "#GAME_END" ) {
				    base.Exit();
				}

				// GameCount[0] is incremented once per frame after the shake check and wraps to 0
				// after 3000.
				GameCount[0]++;
				if ( GameCount[0] > 3000 ) {
					GameCount[0] = 0;
				}
			}
			else {
				mes.Update();
			}

			// Advances the rotation by 0.1 degree per elapsed millisecond, even while a message is
			// shown.
			modelRotation += (float)gameTime.ElapsedGameTime.TotalMilliseconds * MathHelper.ToRadians(0.1f);


			base.Update(gameTime);
			}



		/// <summary>
		/// BGMの停止
		/// </summary>
		public static void BgmStop() {
			// Stops the cue in its authored way and clears bgm, so Update's loop block stays idle
			// until BgmSet chooses a new cue.
			if ( bgm != null ) {
				bgm.Stop( AudioStopOptions.AsAuthored );
				bgm = null;
			}
		}


		/// <summary>
		/// BGM再生関数
		/// </summary>
		/// <param name="bgmName"></param>
		public static void
				BgmSet( string bgmName )
				{
			// Only fetches a cue and never plays it; Update starts it on a later frame. Calling it
			// with the current name does nothing, so scenes can call it every frame.
			if ( bgm == null ) {
				bgm = soundBankBgm.GetCue( bgmName );
			}

			if ( bgm != null ) {
				// Switching to a different name stops the current cue before fetching the new one.
				if ( bgm.Name != bgmName ) {
					bgm.Stop( AudioStopOptions.AsAuthored );
					bgm = soundBankBgm.GetCue( bgmName );
				}
			}
		}


		/// <summary>
		/// ダンジョン
		/// </summary>
		public static void DungeonDraw() {

			// SpriteBatch changes the depth-stencil state, so depth testing is restored before the
			// 3D dungeon is drawn, followed by the map and the party panel.
			graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            gameData.dungeon.DoDraw(graphics, spriteBatch);
            gameData.dungeon.DoMapDsp();
            gameData.dungeon.DrawXZ(font);
	        paraDraw();
		}


		protected override void
				Draw( GameTime gameTime ) {
			// Scenes with no case below, such as Title0, TitleOp, Title2_INI, Ending1, Ending2 and
			// Exit, show only this black clear plus any message window.
			graphics.GraphicsDevice.Clear( Color.Black );


			switch( gameData.scene ) {
				//-------------
				case Scene.Title:

					spriteBatch.Begin();
					spriteBatch.Draw( TitleZalneno, new 	Vector2( 0, 0 ), Color.White );
					spriteBatch.End();

					break;
				//-------------
				case Scene.Warning:

					spriteBatch.Begin();
					spriteBatch.Draw( WarningG, new Vector2( 0, 0 ), Color.White );
					spriteBatch.End();

					break;

				//-------------
				case Scene.TitleOp2:
					// Each frame draws the video player's current frame at the top left.
					textureOp = videoPlayer.GetTexture();

					spriteBatch.Begin();
					spriteBatch.Draw(textureOp, new Microsoft.Xna.Framework.Vector2(0, 0), Color.White);
					spriteBatch.End();
				    break;

				//-------------
				case Scene.Title2://------------

    				DrawTitleMenu();

					break;
				//-------------
				case Scene.Title3:
					DrawTitleMenu();
					break;
				//-------------
				case Scene.fldMap://----
				    objfldMap.draw1();
					break;
				//-------------
				case Scene.Load://----
					// For Load and Option the batch is opened here, so StorageControl's draw
					// methods must not begin or end it themselves.
					spriteBatch.Begin();
				    StorageControl.DataSystemDraw();
					spriteBatch.End();
					break;
				//-------------
				case Scene.Option://----
					spriteBatch.Begin();
				    StorageControl.OptionDraw();
					spriteBatch.End();
					break;
				//-------------
				case Scene.fldMap2://----
				    objfldMap.draw2();
					break;
				//-------------
				case Scene.weapon://----
				    objShop.draw();
					break;
				//-------------
				case Scene.armor://----
				    objShop.draw();
					break;
				//-------------
				case Scene.item://----
				    objShop.draw();
					break;
				//-------------
				case Scene.Script:
					// A script battle draws the battle and the party panel, which manage their own
					// batches; otherwise the script, its text and its choices share one batch.
					if ( gameData.battleFlg ) {
						// バトルシーン

						battle.DrawBattle( gameData.pcArray );

						paraDraw();
					}
					else {
					    spriteBatch.Begin();
            			gameData.script.Draw( spriteBatch );

						gameData.script.DrawText(spriteBatch,Content,font);
						gameData.script.SelectDraw(spriteBatch,Content,font);

					    spriteBatch.End();
					}
					break;
				//-------------
				case Scene.Dungeon:
	            	DungeonDraw();
		            break;
				//-------------
				case Scene.Battle:

					battle.DrawBattle( gameData.pcArray );
					// The party panel is hidden while battle.battleNo is 500 or 300.
					if ( battle.battleNo != 500 && battle.battleNo != 300 ) {
					    paraDraw();
					}
		            break;
				//-------------
				case Scene.MenuWindow:
        			menuWindow.DoDraw();
		            break;
				//-------------
				case Scene.Ending3:
					textureOp = videoPlayer.GetTexture();

					spriteBatch.Begin();
					spriteBatch.Draw( textureOp, new Vector2( 0, 0 ), Color.White );
					spriteBatch.End();
				    break;

				//-------------
				case Scene.Exit2:

					spriteBatch.Begin();
					// Shows the full status image picked by cv.cv24 in the Exit scene.
					spriteBatch.Draw( CharaStatus[rCharNo], new Vector2( 0, 0 ), Color.White );
					spriteBatch.End();

				    break;
			}

			// The message window is drawn after the scene so it appears on top.
			if ( mes.MesFlg == true ) {
				mes.Draw();
			}




			Window.Title = ("ToBeContinuedTo...");
			base.Draw(gameTime);
			}


		private void
				DrawTitleMenu()			// タイトル
				{
				// Draws the title background and only the image for the selected entry at its
				// fixed position, so the selection shows as the one visible label.
				spriteBatch.Begin();
				spriteBatch.Draw( TitleBack, new Vector2( 0, 0 ), Color.White );
				if ( TitleMove == 0 ) {
					spriteBatch.Draw( TitleStart, new Vector2( 319, 338 ), Color.White );
				}
				if ( TitleMove == 1 ) {
					spriteBatch.Draw( TitleLoad, new Vector2( 319, 386 ), Color.White );
				}
				if ( TitleMove == 2 ) {
					spriteBatch.Draw( TitleEnd, new Vector2( 320, 435 ), Color.White );
				}
				spriteBatch.End();
				}



		/// <summary>
		/// バトルシーンでのHP・MP表示
		/// </summary>
		public static void paraDraw() {
			// Draws nothing while battle.effect1Flg is set; otherwise it opens its own batch, so
			// callers must not have one open.
			if ( battle.effect1Flg == false ) {
				// NonPremultiplied blending lets the alpha given in each tint color fade the
				// portraits.
				spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
				int n=0, px=0;
				byte brightness = 0;
				int jump = 0;
				int effectIndex = 0;
				foreach ( Pc pc in gameData.pcArray ) {
					// A member with HP below 1 is drawn at a quarter brightness, 64 instead of
					// 255.
					if ( pc.hp < 1 ) {
					    brightness = 64;
					}
					else {
					    brightness = 255;
					}


					// While battle.battleNo is in 37..47, the member whose index equals
					// battle.pcNo is drawn 10 pixels lower to mark the one acting.
					if ( battle.battleNo >= 37 && battle.battleNo <= 47 ) {
						if ( battle.pcNo == n ) {
							jump = 10;
						}
						else {
							jump = 0;
						}
					}
					else {
						jump = 0;
					}

					// Alpha comes from pcAB by party position, and pcAB has three entries.
					spriteBatch.Draw( gra[ pc.charNo ], new Vector2( 220 + px, 20 + jump ),
									  null, new Color( brightness, brightness, brightness, (byte)pcAB[n] ),
									  0, new Vector2( 0, 0 ), 1, SpriteEffects.None, 1
									 );

					// Each label is drawn twice, black one pixel right and down and then white, to
					// give it a drop shadow.
					spriteBatch.DrawString( font, pc.name, new Vector2( 240 + px + 1, 81 ), Color.Black );
					spriteBatch.DrawString( font, pc.name, new Vector2( 240 + px,     80 ), Color.White );

					// HP and MP are shown divided by 10 with one decimal, so hp 123 appears as
					// 12.3.
					spriteBatch.DrawString( font, "HP:  " + ((float)pc.hp / 10).ToString("0.0"), new Vector2( 240 + px + 1, 106 ), Color.Black );
					spriteBatch.DrawString( font, "HP:  " + ((float)pc.hp / 10).ToString("0.0"), new Vector2( 240 + px,     105 ), Color.White );

					spriteBatch.DrawString( font, "MP:  " + ((float)pc.mp / 10).ToString("0.0"), new Vector2( 240 + px + 1, 131 ), Color.Black );
					spriteBatch.DrawString( font, "MP:  " + ((float)pc.mp / 10).ToString("0.0"), new Vector2( 240 + px,     130 ), Color.White );

					// The effect frame is the 192 by 192 cell at column EffectX1 and row EffectY1
					// of the sheet, placed over member EffectPc; for EffectPc 2 it is drawn at x =
					// 500. It sits inside the loop, so it is drawn once per party member at the
					// same spot.
					if ( battle.EffectPc > 0 ) {
						effectIndex = EffectNo( battle.EffectPc2 );
						spriteBatch.Draw( eff[effectIndex].Name, new Vector2( 200 + 300 * (battle.EffectPc - 1), 25 ),
									  		new Rectangle( battle.EffectX1 * 192, battle.EffectY1 * 192, 192, 192 ),
									  		Color.White
									 );
					}


					// Each member occupies a 300-pixel column, starting at x 220 for the portrait
					// and 240 for the text.
					px += 300;
					n++;
				}



				Pc pcFinish1;
				Pc pcFinish2;
				// バトル用アクション
				if(battle.FinishingPicFlg==true) {
				    // The finishing images use the first two battle commands' characters, one
				    // sliding with battle.waitTime at y 100 and the other mirrored at the opposite
				    // offset at y 300.
				    pcFinish1 = battle.pcBattleCommand[0] as Pc;
				    pcFinish2 = battle.pcBattleCommand[1] as Pc;
					spriteBatch.Draw(
						battle.FinishPic1[ pcFinish1.charNo ],
						new Vector2(battle.waitTime,100),
						Color.White
					);
					spriteBatch.Draw(
						battle.FinishPic1[ pcFinish2.charNo ],
						new Vector2(-battle.waitTime,300),
						null, Color.White, 0,
						new Vector2( 0, 0 ), 1.0f, SpriteEffects.FlipHorizontally, 0
					);
				}

				spriteBatch.End();
			}
		}

		/************
		* リソースオープン
		*************/
		private FileStream          OpenTitleFile(string filename, FileMode mode, FileAccess access)
		{
		    // Joins the file name to the title's install folder and opens it with the given mode
		    // and access; the caller owns and must dispose the stream.
		    string filePath = System.IO.Path.Combine(StorageContainer.TitleLocation, filename);
		    return File.Open(filePath, mode, access);
		}

		/////////////////////////////////////////////////
		// キー入力 /////////////////////////////////////
		/////////////////////////////////////////////////
		public static bool
				keyInput(string type, KeyboardState newState, KeyboardState oldState, MouseState mouseState, MouseState mouseOldState)
				{
				// The result of this poll is discarded; the method judges only the states passed
				// in.
				Mouse.GetState();

				// Each direction accepts WASD or the arrow keys; the plain names fire only on the
				// frame a key goes down, while the names ending in 1 fire on every frame it is
				// held.
				switch (type) {
					case "up":
                        if ( ( newState.IsKeyDown(Keys.W) || newState.IsKeyDown(Keys.Up ) )
                          && !( oldState.IsKeyDown(Keys.W) || oldState.IsKeyDown(Keys.Up ) )
                        ) {
                            return true;
                        }
                        break;

					case "up1":
                        if ( ( newState.IsKeyDown(Keys.W) || newState.IsKeyDown(Keys.Up ) )) {
                            return true;
                        }
                        break;

					case "down":
                        if ( ( newState.IsKeyDown(Keys.S) || newState.IsKeyDown(Keys.Down ) )
                          && !( oldState.IsKeyDown(Keys.S) || oldState.IsKeyDown(Keys.Down ) )
                        ) {
                            return true;
                        }
                        break;

					case "down1":
                        if ( ( newState.IsKeyDown(Keys.S) || newState.IsKeyDown(Keys.Down ) )) {
                            return true;
                        }
                        break;

					case "right":
                        if ( ( newState.IsKeyDown(Keys.D) || newState.IsKeyDown(Keys.Right ) )
                          && !( oldState.IsKeyDown(Keys.D) || oldState.IsKeyDown(Keys.Right ) )
                        ) {
                            return true;
                        }
                        break;

					case "right1":
                        if ( ( newState.IsKeyDown(Keys.D) || newState.IsKeyDown(Keys.Right ) )) {
                            return true;
                        }
                        break;

					case "left":
                        if ( ( newState.IsKeyDown(Keys.A) || newState.IsKeyDown(Keys.Left ) )
                          && !( oldState.IsKeyDown(Keys.A) || oldState.IsKeyDown(Keys.Left ) )
                        ) {
                            return true;
                        }
                        break;

					case "left1":
                        if ( ( newState.IsKeyDown(Keys.A) || newState.IsKeyDown(Keys.Left ) )) {
                            return true;
                        }
                        break;

					case "push":
					// A click counts only on the frame the left button goes down inside 0..800 by
					// 0..600; the previous mouse state is read from the static
					// Game1.mouseOldState, not the parameter. Space pressed this frame also
					// counts.
					if(mouseState.LeftButton == ButtonState.Pressed && Game1.mouseOldState.LeftButton == ButtonState.Released
					  && mouseState.X >= 0 && mouseState.X <= 800 && mouseState.Y >= 0 && mouseState.Y <= 600) {
					    return true;
					}
					else if(newState.IsKeyDown(Keys.Space)==true && oldState.IsKeyDown(Keys.Space)==false) {
						    return true;
						}
						break;

					case "cancel":
					// Cancel works like push with the right button and Escape.
					if(mouseState.RightButton == ButtonState.Pressed && Game1.mouseOldState.RightButton == ButtonState.Released
					  && mouseState.X >= 0 && mouseState.X <= 800 && mouseState.Y >= 0 && mouseState.Y <= 600) {
					    return true;
					}
					else if(newState.IsKeyDown(Keys.Escape)==true && oldState.IsKeyDown(Keys.Escape)==false) {
						    return true;
						}
						break;

					case "ctrl":
                        if ( newState.IsKeyDown(Keys.LeftControl)) {
                            return true;
                        }
                        break;

                    // Ex1 is level-triggered: true on every frame both a Ctrl and an Alt key are
                    // held.
                    case "Ex1":
                        if ( ( newState.IsKeyDown((Keys.LeftControl)) || newState.IsKeyDown(Keys.RightControl) )
                          && ( newState.IsKeyDown((Keys.LeftAlt)) || newState.IsKeyDown(Keys.RightAlt) )) {
                            return true;
                        }
					     break;
				}

				// Unknown type names and unmet conditions return false.
				return false;
				}




		/******************
		* SE再生
		*/
		public static void
				SePlay( string PlayName ) {
					// Fetches a fresh cue on every call so effects can overlap; se keeps only the
					// latest one.
					se = soundBankSe.GetCue( PlayName );
					se.Play();
					}




		/******************
		* エフェクト番号から配列の添字を取得
		*/
		public static int
				EffectNo(int eNo)
				{
				// Linear search returning the array position of the first effect whose No matches,
				// so paraDraw can index eff by it.
				for (int i = 0;i < eff.Length;i++) {
				    if ( eNo == eff[i].No ) {
				        return i;
				    }
				}

				// 999 is returned when no effect has that number.
				return 999;
				}

	}
}
