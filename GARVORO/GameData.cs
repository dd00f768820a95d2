/*
 * Holds the data the game writes with XmlSerializer: SystemData keeps a summary of each of four
 * save slots plus the chosen slot, SystemDataOption keeps the sound volumes and their bar counts,
 * and GameData keeps the full state stored in one slot. StorageControl serializes all three, so
 * only their public fields and public parameterless constructors take part in saving and loading.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;
using System.Collections;

namespace GARVORO {
    //ゲームシステムデータ(参照切り)
    [Serializable]
    public class SystemData {
        //データ1〜4番までの情報があるかないか
        public bool[] DataNo = new bool[4];

        //レベル情報
        public int[] Lv = new int[4];

        //キャラ情報
        public int[] CharaNo = new int[4];

        //合計お金
        public int[] TotalGold = new int[4];

        //選択中のDataSelectは0〜3
        public int DataSelect;

       
    }
    //オプションデータ
    [Serializable]
    public class SystemDataOption
    {
       //ボリューム
        public float volumeBgm;
        public float volumeSe;
        public float volumeVoice;

        //OPTIONの表示バー
        public int optBGM;
        public int optSE;
        public int optVOICE;

    }
        //ゲームデータ(セーブ)
    [Serializable]
    public class GameData {
        /// <summary>
        /// Private, so XmlSerializer neither writes nor restores it; a GameData created by
        /// deserialization has this left null.
        /// </summary>
        ContentManager Content;
        //ダンジョンの階層のデータ
        public int DungeonLv;
        public int DungeonLvNow;

        //マップ座標データ
        public float dungeonX;
        public float dungeonZ;

        //ワールド座標位置のデータ
        public Vector3 position;

        //合計金額
        public int TotalGold;

        //ゲームの現在のシーン
        public Game1.Scene scene;
        public int NowDate;
        public bool fldMapFlg;
        public bool fldMapFlg2;
        public bool dungeonFlg;
        public bool battleFlg;
        public bool MessageWindowFlg;
        public int DayCount;
        public bool menuWindowFig;
        public bool scriptFlg;
        public string stScriptFile;
        public bool dungeonModefy;
        public int dungeonMapNo;
        public bool LvMax;
        public int[] map;
        public int[] mapProp;
        public string[] mapList;
        public float angle;
        public string bgm = "";
        public bool enemyOff;
        public string pDungeonTxt = "";
        public string dungeonTxt;
        public string stArrayData2;

        public bool textRunning;
        public bool textDraw;
        public int MoveX;
        public bool scriptOpenFlg = true;
        /// <summary>
        /// One entry per scenario flag; XmlSerializer writes all 2000 entries on every save and
        /// restores them on load.
        /// </summary>
        public bool[] flag_No =  new bool[2000];
        public string CommandName;

        //シナリオエディタのデータ
        public Script script = new Script();

        //ダンジョン用
        public Dungeon dungeon = new Dungeon();

        //戦闘用
        //PCの配列
        [XmlArrayItem(typeof(Pc))]
        public ArrayList pcArray = new ArrayList();

        /// <summary>
        /// XmlArrayItem names the element type for each untyped ArrayList, which XmlSerializer
        /// needs in order to write and read the Pc and Item objects held in them.
        /// </summary>
        [XmlArrayItem(typeof(Item))]
        public ArrayList arrayItem = new ArrayList();




        
        public GameData(ContentManager Content) {
            this.Content = Content;
        }
        /// <summary>
        /// Needed by XmlSerializer, which builds the object this way on load.
        /// </summary>
        public GameData() {
        }


    }
}
