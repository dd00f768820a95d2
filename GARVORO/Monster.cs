/*
 * Holds one enemy's combat stats, name and up to two textures. The constructor copies each stat
 * argument into the public field of the same name. It loads each texture through the given
 * ContentManager only when that texture's asset name is non-null.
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
	class Monster
	{
		//登録する項目データ。
		public string name;
		public int atk;
		public int Evasion;
		public int Agi;
		public int hp;
		public int Inte;
		public int Dex;
		public int Luck;
		public int no;
		public int target;
		public int number;
		public string jobName;
		public Texture2D gra;
		public Texture2D graShadow;                //今のとこ、敵　しか使ってない。
		public int def;				//プロテクター、防御力。のちにアーマー、バリア、とする。
		public int Attribute;

		

		//コンストラクタ
		public Monster(int number, string name, int atk, int Evasion,int Inte, int def,
						int Agi, int hp,int Dex, int Luck,string graN,string graNShadow,
						ContentManager Content,int Attribute)
			//発生数  名前    攻撃力 回避力		攻防   俊敏 HP  器用  幸運  画像名  画像名２    コンテンツ
		{
			this.number = number;
			this.name = name;
			this.def = def;
			this.atk = atk;
			this.Evasion = Evasion;
			this.Inte = Inte;
			this.hp = hp;
			this.Dex = Dex;
			this.Luck = Luck;
			this.Agi = Agi;
			this.Attribute = Attribute;

			// A null asset name skips Content.Load and leaves the texture null. When both names
			// are null, Content is never touched and may itself be null.
			if (graN == null) { this.gra =null; }
			else              { this.gra = Content.Load<Texture2D>(graN); }

			if (graNShadow == null) { this.graShadow = null; }
			else              { this.graShadow = Content.Load<Texture2D>(graNShadow); }
		
		}
			
	
	}
	
}
