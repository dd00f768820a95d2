/*
 * Builds and holds one party member. Set(No) finds a record in Game1.ChrData, copies its base
 * stats, loads this job's per-level growth from Game1.exp into the Exp tables, adds the growth for
 * every level up to lv, then sets the name, flags in Game1.gameData.flag_No and the job name.
 * Callers then ask for battle-bar values against an enemy: BarDotSpeed from dexterity,
 * imgHIT_Width from hit or intelligence, and imgCri_Width from luck. imgCri_Width caps its result
 * at the last stored hit width, so imgHIT_Width should run first. The two Left properties centre
 * each bar using the widths last stored.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;                     //　この２行がひつよう
using Microsoft.Xna.Framework.Storage;
using MyDataTypes;//　ファイルの読み書きのため追加

namespace GARVORO
{
	/// <summary>
	/// プレイヤーキャラ管理サ
	/// </summary>
	[Serializable]
   
	public class Pc
	{
		
		/// <summary>
		/// Both bars are centred on x = 400; imgHIT_Left and imgCri_Left subtract half of the last
		/// stored width from these.
		/// </summary>
		const int conImgHITCenter = 400;
		const int conImgCRICenter = 400;
		
		/// <summary>
		/// XmlIgnore keeps this texture out of XML serialization of the Serializable Pc.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Texture2D test99;//テスト用
		//登録する項目データ。
		public String name;			 
		public int str;
		int _dex;
		public int Agi;
		public int inte;
		public int hp;
		public int mp;
		public int charNo;
		public int target;
		public int number;
		public int jyotai;     //0ふつう　変身してる時は1
		int _job;
		public string jobName;
		int _BukiAtk;
		public int BukiEffect;
		public int BukiType;           //武器タイプ。0.片手剣、１短剣、2曲刀、３鈍器、4弓、５両手剣、６槍
		int _BukiHit;
		int _BukiCri;
		public byte BukiHani;
		public int BukiSell;
		public int BukiNo;        // ステータスに表示したい
		public int def;				//プロテクター、防御力。のちにアーマー、バリア、とする。
		public int ComType;
		public int ComMgcAttribute;
		public int ComMgcNo;
		public string ComMgcName;
		public int ComMgcKouka;
		public int ComMgcMp;
		public int ComMgcTarget;
		public int MagicEffect;

		public string ComItemName;
		public int ComItemKouka;
		public int ComItemTarget;
		public int comHani;
		public int[] turn = new int[7];     //サヴァンのタイムリミット--- 5　使ってるのでタイムリミットは6でおねがいします。
		public string BukiName = "";         //　なしのときは空文字
		public int[] BukiPlus = new int[3];  //武器による、ステータス補正　達成度
		public string[] ProtectorName = new string[] { "", "", "" };    //プロテクター名。なしの場合は空文字
		public int[] ProtectorDef = new int[3];   //プロテクター防御力各一つずつ。
		int _Atk;
		int _Atk2;
		public int[] ProtectorSell = new int[3];
		public int[] ProtectorNo = new int[3];
		public int conImgATKCellLeft = 348;
		public int conImgHITCellLeft = 348;
		int _barDotSpeed;
		int _hit;
		public int _imgHIT_Left;
		public int _imgHIT_Width;
		int _luk;
		public int _imgCri_Left;
		public int _imgCri_Width;
		double _imgPowBar_Width;
		public bool kaishinFlg;
		public bool MissFlg;
		public bool CriticalFlg;
		public int charStrNo;
		/// <summary>
		/// Per-level growth tables for this character's job, filled and summed by Set.
		/// </summary>
		public Exp exp = new Exp();
		public int conPowBarMaxWidth = 100;
		public int imgATKCell_Left;
		public int imgHITCell_Left;
		int _exp;
		int _MHp;
		int _MMp;
		public int lv;
		public int job;

		StreamReader sr;             //　ファイルの読み書きのため追加
		FileStream file;         //　ファイルの読み書きのため追加

		public int WeaponEffectNo;

		/// <summary>
		/// キャラ登録メソッド
		/// </summary>
		/// <param name="No"></param>
		public void Set(int No)
		{
			//・・・・まずこれが必要！！！！！！！！！！！
			for (int i = 0; i < Game1.ChrData.Length;i++)
			{
				// Maps the record number No to its array index. If no record carries that No, the
				// loop ends without a match and the argument is used unchanged as the index.
				if (Game1.ChrData[i].No==No)
				{
					No=i;
					break;
				}
			}

			//（１）　固定部分。。。簡単にはキャラNo、　ラルク何ＨＰ何文字・・
			this.charNo = Game1.ChrData[No].CharaNo;		//　キャラ No
			this.jyotai = 0;

			//ＬＶ最大
			if (Game1.gameData.LvMax)
			{
				// With the LvMax option on, level 30 is forced whatever the record says, so the
				// growth loop below adds every gain from level 2 to 30.
				this.lv = 30;
			}
			else
			{
				this.lv = Game1.ChrData[No].Lv;
			}
			this.job = Game1.ChrData[No].Class;
			// Starts at 0; for lv of 2 or more it is replaced below by NextExp of the final level.
			this.Exp = 0;
			this.str = Game1.ChrData[No].Str;
			this.inte = Game1.ChrData[No].Inte;
			this._MHp = Game1.ChrData[No].Hp;
			this.hp = Game1.ChrData[No].Hp;
			this._MMp = Game1.ChrData[No].Mp;
			this.mp = Game1.ChrData[No].Mp;
			this.Dex = Game1.ChrData[No].Dex;
			this.Agi = Game1.ChrData[No].Agi;
			this.Hit = Game1.ChrData[No].Hit;
			this.Luk = Game1.ChrData[No].Luck;
			this.jobName = "なし";

            // Copies each Game1.exp row of this job into the exp tables at index Lv. Rows of other
            // jobs are skipped, levels with no row stay 0, and Lv must lie in 0..98 to fit the
            // 99-entry arrays.
            for (int p = 0; p < Game1.exp.Length; p++)
            {
                if (this.job == Game1.exp[p].ClassNo)
                {
                    this.exp.NextExp[Game1.exp[p].Lv] = Game1.exp[p].Exp;
                    this.exp.str[Game1.exp[p].Lv] = Game1.exp[p].Str;
                    this.exp.inte[Game1.exp[p].Lv] = Game1.exp[p].Inte;
                    this.exp.hp[Game1.exp[p].Lv] = Game1.exp[p].Mhp;
                    this.exp.mp[Game1.exp[p].Lv] = Game1.exp[p].Mmp;
                    this.exp.dex[Game1.exp[p].Lv] = Game1.exp[p].Dex;
                    this.exp.Agi[Game1.exp[p].Lv] = Game1.exp[p].Agi;
                    this.exp.hit[Game1.exp[p].Lv] = Game1.exp[p].Hit;
                    this.exp.luk[Game1.exp[p].Lv] = Game1.exp[p].Luck;
                }
            }

            //レベルアップ分
            if (this.lv >= 2)
            {
                // i is declared outside the loop so it can be read afterwards. For lv = 3 the loop
                // adds the level 2 and 3 gains, ends with i = 4, and Exp becomes NextExp[3].
                int i;
                for (i = 2; i < this.lv + 1; i++)
                {
                    this.str += this.exp.str[i];
                    this.inte += this.exp.inte[i];
                    this._MHp += this.exp.hp[i];
                    // Current HP and MP are reset to the new maximums on every step, so the
                    // character ends at full HP and MP.
                    this.hp = this._MHp;
                    this._MMp += this.exp.mp[i];
                    this.mp = this._MMp;
                    this.Dex += this.exp.dex[i];
                    this.Agi += this.exp.Agi[i];
                    this.Hit += this.exp.hit[i];
                    this.Luk += this.exp.luk[i];
                }
                //今の経験値をセット
                this.Exp = this.exp.NextExp[i - 1];
            }

	            // Sets the name, charStrNo and number per character and raises a flag. For CharaNo
	            // 0 the flag depends on job: jobs 1 through 5 give flags 201 through 205, and job
	            // 0 raises none.
	            switch(Game1.ChrData[No].CharaNo)
				{
				//ラルク
					case 0:
						this.name="ラルク";
						this.charStrNo = 5;
						this.number =1;                    //１人目
						switch (this.job)
						{
							case 1:
								Game1.gameData.flag_No[201] = true;			//此処をオープンにすると戦士で仲間にできる
								break;
							case 2:
								Game1.gameData.flag_No[202] = true;
								break;
							case 3:
								Game1.gameData.flag_No[203] = true;
								break;
							case 4:
								Game1.gameData.flag_No[204] = true;
								break;
							case 5:
								Game1.gameData.flag_No[205] = true;
								break;
							
						}break;
				//レイン
					case 1:
						this.name="レイン";
						this.charStrNo = 7;
						this.number =2;                    //２人目かな・・
						Game1.gameData.flag_No[101] = true;
						break;
				//アイリス
					case 2:
						this.name="アイリス";
						this.charStrNo = 4;
						this.number =2;                    //２人目かな・・
						Game1.gameData.flag_No[102] = true;
						break;
				//シンシア
					case 3:
						this.name="シンシア";
						this.charStrNo = 2;
						this.number =2;                    //３人目かな・・
						Game1.gameData.flag_No[103] = true;
						break;
				//エリカ
					case 4:
						this.name="エリカ";
						this.charStrNo = 3;
						this.number =2;                    //4人目かな・・
						Game1.gameData.flag_No[104] = true;
						break;
				//レオ
					case 5:
						this.name="レオ";
						this.number =2;                    //5人目かな・・
						Game1.gameData.flag_No[105] = true;
						break;
				//ユキ
					case 6:
						this.name="ユキ";
						this.charStrNo = 6;
						this.number =2;                    //6人目かな・・
						Game1.gameData.flag_No[106] = true;
						break;
			}
			// Job numbers outside 0..5 keep the "なし" set earlier.
			switch (this.job)
			{
			case 0:
				this.jobName = "なし";
				break;
			case 1:
				this.jobName = "ファイター";
				break;
			case 2:
				this.jobName = "スカウト";
				break;
			case 3:
				this.jobName = "マジシャン";
				break;
			case 4:
				this.jobName = "ヒーラー";
				break;
			case 5:
				this.jobName = "サヴァン";
				break;
			}
	

			{
				// Integer operators run left to right, so str/10 * str/10 is ((str/10)*str)/10.
				// For example, str 25 gives 2*25 = 50, then 5, so _Atk = 25 + _BukiAtk + 5.
				this._Atk = str + this._BukiAtk + str/10 * str/10;
				this.imgATKCell_Left = this.conImgATKCellLeft;//この１行無しだと右シフト。
				this.imgHITCell_Left = this.conImgHITCellLeft;//↑１行無しだと右シフトがおきる。
		   }
	    }//void Set


		//アトラウマ      inte は　アトラウマ
		public int Atk2                                 //ダメージ系の表示--まだこのＤＬＬのみでつかう．           
		{
			get
			{
				// Same bonus shape as Atk but on inte, recomputed and cached on each read. For
				// example, inte 35 gives 3*35 = 105, then 10, so Atk2 = 45.
				this._Atk2 = inte + this.inte / 10 * this.inte / 10;
				return _Atk2;
			}
		}
		/// <summary>
		/// Resolves filename against StorageContainer.TitleLocation and opens it with File.Open;
		/// the caller owns the returned stream and must dispose it.
		/// </summary>
		private FileStream OpenTitleFile(string filename, FileMode mode, FileAccess access)
		{
			string filepath = Path.Combine(StorageContainer.TitleLocation, filename);
			return File.Open(filepath, mode, access);
		}
		public int Dex
		{
			set { this._dex = value; }
			get { return _dex; }
		}
		public int Hit
		{
			set { this._hit = value; }
			get { return _hit; }
		}
		public int Exp
		{
			set { this._exp = value; }
			get { return _exp; }
		}
		public int Luk
		{
			set { this._luk = value; }
			get { return _luk; }
		}

		/// <summary>
		/// 武器による攻撃の動きの速度
		/// </summary>
		/// <returns></returns>
		public int BarDotSpeed(int EnemyDex)                        //最大カーソル(  /100 )
		{
			// The three ranges below don't overlap, so exactly one sets pow. The speed 6 - pow is
			// 3 when own Dex leads by 2 or more, 5 when it trails by 2 or more, and 4 otherwise.
			// For example, Dex 10 against 7 gives sa 3 and speed 3.
			int sa = this.Dex - EnemyDex;
			int pow = 2;  //　2 - 6　までの　カーソルが　おちるとき　(6-pow）がバーの減少速度になる
			System.Console.WriteLine("(2)-dex------------------");
			if (sa >= 2)
			{
				System.Console.WriteLine("敵遅い（バーのはやさ)");
				pow = 3;
			}
			if (sa <= -2)
			{
				System.Console.WriteLine("敵すばやい（バーのはやさ)");
				pow = 1;
			}

			if (sa > -2 && sa < 2)
			{
				pow = 2;
				System.Console.WriteLine("おなじくらい（バーのはやさ)");
			}
				
			System.Console.WriteLine(EnemyDex);
			this._barDotSpeed = 6 - pow;
			return _barDotSpeed;
		}
		public double imgPowBar_Width
		{
			get {
				// Values above 100 are clamped and the clamp is written back, so later reads also
				// see 100; values below 0 pass through.
				if (this._imgPowBar_Width > 100) 
				{ 
					this._imgPowBar_Width = 100; 
				}
				return this._imgPowBar_Width; 
			}
			set { this._imgPowBar_Width = value; }
		}


		public int BukiHit
		{
			// A stored 0 means unset: the first read replaces it with Game1.hitData[0].Hit0 and
			// caches it, so 0 itself can't be kept as a weapon hit.
			get { if (this._BukiHit == 0) { this._BukiHit = Game1.hitData [0].Hit0; }  return _BukiHit; }
			set { this._BukiHit = value; }
		}

		/// <summary>
		/// ヒットバーの幅の計算です。バーの指す位置はここで決まる
		/// </summary>
		/// <param name="value"></param>
		/// <param name="ComType"></param>
		/// <returns></returns>
		public int imgHIT_Width(int value,int ComType)
		{
			System.Console.WriteLine("-Evasion--------------------");
			int hitvalue = 0;	//ベース値。これに加算してＨＩＴは決まる
			int x = 0;	//中央演算領域
			int sa = 0;	//差

			// Attacks use the weapon hit as base plus a bonus from sa = own hit - enemy evasion:
			// 20 within ±1, 30 above that, 10 below. For example, BukiHit 40 with hit 5 against
			// evasion 8 gives sa -3, x 10 and width 50.
			if (ComType == 1)//攻撃だった場合は以下の計算
			{
				hitvalue = this.BukiHit;
				
				
				sa = this._hit - value;
				if (sa >= -1 && sa <= 1)
				{
					System.Console.WriteLine("敵回避普通");
					x = 20;
				}
				if (sa > 1)
				{
					System.Console.WriteLine("敵回避遅い");
					x = 30;
				}
				if (sa < -1)
				{
					System.Console.WriteLine("敵回避高い");
					x = 10;
				}
				System.Console.WriteLine(value);

				System.Console.WriteLine("---------------------");
				this._imgHIT_Width = hitvalue + x;
				return _imgHIT_Width;
			}
			else//ここには魔法の表キャラ攻撃用魔法か回復魔法が該当します．　サヴァンは敵回避からインテリへ
			{
				// Other commands ignore the weapon and use x alone, from inte against value: 35
				// within ±1, 50 for +2..+4, 60 above, 10 for -2..-4, 5 below. The five ranges
				// cover every sa once; for example, inte 12 against 9 gives 50.
				sa = this.inte - value;
				if (sa >= -1 && sa <= 1)
				{
					x = 35;
				}
				if (sa > 1 && sa <= 4)
				{
					x = 50;
				}
				if (sa > 4)
				{
					x = 60;
				}
				if (sa < -1 && sa >= -4)
				{
					x = 10;
				}
				if (sa < -4)
				{
					x = 5;
				}

				this._imgHIT_Width = x;
				return _imgHIT_Width;
			}
		}

		/// <summary>
		/// ヒットバーの左端
		/// </summary>
		public int imgHIT_Left
		{
			// Uses the width left by the last imgHIT_Width call; for example, width 50 puts the
			// left edge at 400 - 25 = 375.
			get { return conImgHITCenter - this._imgHIT_Width / 2; }
		}
		public int BukiCri
		{
			get
			{
				// Same lazy default as BukiHit, taken from Game1.hitData[0].Critical0.
				if (this._BukiCri == 0)
				{
					this._BukiCri = Game1.hitData [0].Critical0;
				}
				return _BukiCri;
			}
			set { this._BukiCri =value;}
		}
		
		/// <summary>
		/// クリティカルバーの幅
		/// </summary>
		/// <param name="EnemyLuck"></param>
		/// <returns></returns>
		public int imgCri_Width(int EnemyLuck,int ComType)
		{
			int CriValue = 0;	//ベース値
			int x = 0;	//中央演算領域

			if (ComType == 1)//攻撃だった場合は以下の計算
			{
				// Reads the backing field rather than BukiCri, so the hitData default is present
				// here only after the BukiCri getter has run.
				CriValue = this._BukiCri;
				// The luck bonus is capped above at a third of the base but not below. The total
				// is then clamped to 1..8 and to the hit width. For example, base 6 with luck 10
				// against 2 gives x = 4, capped to 2, width 8; luck 2 against 10 gives x = -4,
				// width 2.
				x = (this._luk - EnemyLuck)/2;
				if (x > CriValue / 3)
				{
					x = CriValue / 3;
				}
				this._imgCri_Width = CriValue + x;
				if (this._imgCri_Width > 8)
				{
					this._imgCri_Width = 8;
				}
				if (this._imgCri_Width < 1)
				{
					this._imgCri_Width = 1;
				}
				// Applied last, so if imgHIT_Width hasn't run and _imgHIT_Width is 0, the width
				// ends at 0 despite the lower clamp.
				if (this._imgCri_Width>this._imgHIT_Width)
				{
					this._imgCri_Width = this._imgHIT_Width;
				}
				System.Console.WriteLine("3-luck---クリティカルバーの幅- 1(small)から8(big) ------");
				System.Console.WriteLine(this._imgCri_Width);
				return _imgCri_Width;
			}
			else//ここには魔法 か回復魔法が該当します．
			{
				// Spells use a fixed width of 5 with no luck term.
				this._imgCri_Width = 5;
				return _imgCri_Width;
			}
		}
		/// <summary>
		/// クリティカルバーの中央位置
		/// </summary>
		public int imgCri_Left
		{
			// Integer halving: width 5 gives 400 - 2 = 398.
			get {  return conImgCRICenter-this._imgCri_Width / 2; }
		}

		/// <summary>
		/// 武器威力
		/// </summary>
		public int BukiAtk
		{ 
			set 
			{ 
				// _Atk gets str plus weapon power only here. The Atk getter recomputes from str
				// and _BukiAtk on every read and does not read _Atk.
				this._BukiAtk = value;
				this._Atk = str + this._BukiAtk;

			} 
			get { return _BukiAtk; }
		}
		
		/// <summary>
		/// 物理威力
		/// </summary>
		public int Atk
		{
			get
			{
				return str + this._BukiAtk + str/10 * str/10;
			}
		}
		public int MHp
		{
			get { return this._MHp; }
			set
			{
				this._MHp = value;
			}

		}
		public int MMp
		{
			get { return this._MMp; }
			set
			{
				this._MMp = value;
			}

		}
		public int ArmorAtk0
		{
			set { }
		}
		public string ArmorName0
		{
			set { }
		}
		public int Mgc
		{
			get
			{
				return this._MMp;
			}

		}	

	}

    /// <summary>
    /// 経験値の構造体です。次のレベルまで必要な経験値、各ステータスの上昇値、が入ってます
    /// </summary>
    public class Exp
    {
        /// <summary>
        /// Each table has 99 entries indexed by level; Set reads indices 2 through lv, so levels
        /// must stay below 99.
        /// </summary>
        public int[] NextExp = new int[99];
        public int[] str = new int[99];
        public int[] inte = new int[99];
        public int[] hp = new int[99];
        public int[] mp = new int[99];
        public int[] dex = new int[99];
        public int[] Agi = new int[99];
        public int[] luk = new int[99];
        public int[] hit = new int[99];
    }
}
