using System;

using Microsoft.Xna.Framework.Content;
// クライアントで使用するデータタイプをここに定義

namespace MyDataTypes
{
    //モンスターデータ格納
    public class MonsterData
    {
        /// <summary>
        /// The content pipeline matches field names to element names in the data files, so renaming
        /// a public field in any of these classes breaks loading of existing files.
        /// </summary>
        public int No;//管理番号
        public string Name;//名前
        public int Atk;//物理攻撃力
        public int Evasion;//回避率
        public int Inte;//魔法攻撃力
        public int Def;//防御力
        public int Agi;//素早さ
        public int Hp;//ＨＰ
        public int Dex;//器用さ
        public int Luck;//運
        public int Exp;//経験値
        public int Gold;//所持ゴールド
        public string Pic;//敵の画像データ
        public string Pic2;//敵の裏面データ
        public int Attribute;//炎属性　＝　－１、ï＝０、風＝１，水＝２、雷＝３
    }


    /// <summary>工具データ格納</summary>
    public class ToolsData
    {
        public int No;//管理番号
        public string Name;//名称
        public string Explanation;//説明
        public int Buy;//購入価格
        public int Sell;//売価
        public int Type;//投擲＝－２，回復＝－１，消費型ツール＝０，矢＝１
        public int Point;//エフェクトの番号
        public int Range;//効果範囲
        public int Use;//効力値：使用法で効力に変化が起こる場合投擲時の威力、回復量エフェクト
    }



    ///<summary>経験値データ格納 </summary>
    public class ExpData
    {
        public int ClassNo;//職業ナンバー
        public int Lv;//レベル
        public int Exp;//必要経験値
        public int Str;//習得力
        public int Inte;//知性
        public int Mhp;//体力
        public int Mmp;//精神力
        public int Dex;//器用さ
        public int Agi;//素早さ
        public int Hit;//命中
        public int Luck;//運
    }


    /// <summary>
    /// モンスターエンカウト退避用にモンスターデータを格納するクラス
    /// </summary>
    public class MonsterEncaunt
    {
        public string Name;//名前
        /// <summary>
        /// This is a string, unlike the int No in MonsterData, so matching the two needs a
        /// conversion.
        /// </summary>
        public string No;//なまえ
    }


    /// <summary>
    /// 魔法データ格納
    /// </summary>
    public class MagicData
    {
        public int No;//管理番号
        public string Name;//名前
        public string Explanation;//説明
        public int Mp;//使用MP
        public int Point;//効力値
        /// <summary>
        /// As a byte this range holds only 0 to 255 and can never be negative.
        /// </summary>
        public byte Range;//効果範囲
        public int EffectNo; //エフェクト番号
        public int Attribute;//属性
        public int ClassLv1;//基本職業ボーナス
        public int ClassLv2;//中級職業ボーナス
        public int ClassLv3;//上級職業ボーナス
    }


    /// <summary>キャラクターデータ格納</summary>
    public class CharacterData
    {
        public int No;//番号
        public int CharaNo;//キャラクターの番号
        public int Class;//職業
        public int Lv;//レベル
        public int Str;//習得時ボーナス：力
        public int Inte;//習得時ボーナス：知性
        public int Hp;//習得時ボーナス：ＨＰ
        public int Mp;//習得時ボーナス：ＭＰ
        public int Dex;//習得時ボーナス：器用さ
        public int Agi;//習得時ボーナス：素早さ
        public int Hit;//習得時ボーナス：命中
        public int Luck;//習得時ボーナス：運
    }


    /// <summary>
    /// 武器データ格納
    /// </summary>
    public class WeaponData
    {
        public int No;//管理番号
        public string Name;//名前
        public string Explanation;//説明
        public int Buy;//購入価格
        public int Sell;//売価
        public bool Shop;//購入可否
        /// <summary>
        /// Use picks which of Plus1 to Plus3 holds the required value: -3 uses Plus1, -2 uses
        /// Plus2, -1 uses Plus3, and 0 uses none.
        /// </summary>
        public int Use;//装備条件指定：－３力，－２知性，－１ヒット，０装備指定なし
        public int Atk;//物理攻撃力
        public int Effect;//モンスターとの戦闘時に使われるエフェクトの番号
        public int Type;//武器タイプ　－１マジックワンド，０剣，１ナイフ，２投擲　３弓
        public int Plus1;//装備条件指定の値の指定：筋力
        public int Plus2;//装備条件指定の値の指定：知力
        public int Plus3;//装備条件指定の値の指定：命中
        public byte Range;//攻撃範囲
        public bool ClassKind1;//装備可否　基本職業
        public bool ClassKind2;//装備可否　中級職業
        public bool ClassKind3;//装備可否　上級職業
        /// <summary>
        /// Hit and Critical are not read from the content file, so they stay 0 after loading until
        /// code assigns them.
        /// </summary>
        [ContentSerializerIgnore]//コンテンツ処理の対象から外す
        public int Hit;//命中率
        [ContentSerializerIgnore]//コンテンツ処理の対象から外す
        public int Critical;//クリティカル率
    }


    /// <summary>
    /// エフェクトデーㇲ格納クラス
    /// </summary>
    public class EffectData
    {
        public int No;//エフェクト番号
        public string FileNm;//エフェクト画像ファイル名
        /// <summary>
        /// The texture is not part of the serialized data; only FileNm is loaded, so Name stays
        /// null until the image is loaded from that file name.
        /// </summary>
        [ContentSerializerIgnore]//コンテンツ処理の対象から外す
        public Microsoft.Xna.Framework.Graphics.Texture2D Name;//エフェクト画像データ
        public int KomaX;//エフェクトの横コマ数
        public int KomaY;//エフェクトの縦コマ数
        public string Se;//SE
    }



    /// <summary>
    /// 命中データ格納クラス
    /// </summary>
    public class HitData
    {
        /// <summary>
        /// The eight pairs are numbered 0 to 7 as separate fields rather than an array, so code
        /// must pick them by name, and a ninth case needs a new pair.
        /// </summary>
        public int Hit0;//命中０敵
        public int Critical0;//クリティカル０敵
        public int Hit1;//命中１敵
        public int Critical1;//クリティカル１敵
        public int Hit2;//命中２敵
        public int Critical2;//クリティカル２敵
        public int Hit3;//命中３敵
        public int Critical3;//クリティカル３敵
        public int Hit4;//命中４敵
        public int Critical4;//クリティカル４敵
        public int Hit5;//命中５敵
        public int Critical5;//クリティカル５敵
        public int Hit6;//命中６敵
        public int Critical6;//クリティカル６敵
        public int Hit7;//命中７敵
        public int Critical7;//クリティカル７敵
    }



    /// <summary>
    /// 防具データ格納クラス
    /// </summary>
    public class ProtectorData
    {
        public int No;//管理番号
        public string Name;//名前
        public string Explanation;//説明
        public int Buy;//購入価格
        public int Sell;//売価
        public int Def;//防御力上昇値
        public bool ClassKind1;//装備可否　基本職業
        public bool ClassKind2;//装備可否　中級職業
        public bool ClassKind3;//装備可否　上級職業
        public bool ClassKind4;//装備可否：変化職　リザライアン
        public bool ClassKind5;//装備可否　変化職パラディン
        public int Type;//防具の種類
    }



    /// <summary>
    /// 戦利品ゴールドボーナスデータ
    /// </summary>
    public class BonusGoldData
    {
        public int Lv;//解放階数
        public int Floor;//開放階
        public int Gold;//あたえるゴールドボーナス値
    }
}
