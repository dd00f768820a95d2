/*
 * Plays the party's character voices: each public method picks a scene code and builds a cue name
 * from a two-letter character prefix plus that code, so cv3(2) asks for "ir03". The private Play
 * overloads look that name up in Game1.soundBankVoice, keep the cue in Game1.voice and start it.
 * The charNo given must index head (0 to 6), or the lookup throws.
 */
namespace GARVORO
{
	/// <summary>
	/// キャラクターボイス。cvの番号は呼ばれる場面、ボイス名は「キャラの頭文字＋場面の番号」
	/// </summary>
	public class Cv
	{
		// ラルク、レイン、アイリス、シンシア、エリカ、レオ、ユキ
		string[] head = { "la", "le", "ir", "cy", "er", "lo", "yu" };

		/// <summary>
		/// Every public method ends here with the finished cue name.
		/// </summary>
		void Play(string name) {
			// Game1.voice keeps the last cue started, so other code can read its name after it
			// plays.
			Game1.voice = Game1.soundBankVoice.GetCue(name);
			Game1.voice.Play();
		}

		/// <summary>
		/// The scene code is appended to the prefix, and the heal and item voices add the target
		/// digit as well, so cv16 for prefix "la" with target 1 asks for "la161".
		/// </summary>
		void Play(int charNo, string no) {
			Play(head[charNo] + no);
		}

		// タイトルコール
		public void cv1() { Play("title"); }
		// 戦闘開始
		public void cv3(int charNo) { Play(charNo, "03"); }
		// コマンド決定
		public void cv4(int pcNo) { Play((Game1.gameData.pcArray[pcNo] as Pc).charNo, "04"); }
		// 勝利
		public void cv6(int charNo) { Play(charNo, "06"); }
		// 会心・クリティカル攻撃（最後の行動）
		public void cv7(int charNo) { Play(charNo, "07"); }
		// 会心・クリティカル攻撃
		public void cv8(int charNo) { Play(charNo, "08"); }
		// 攻撃（最後の行動）
		public void cv9(int charNo) { Play(charNo, "09"); }
		// 攻撃
		public void cv10(int charNo) { Play(charNo, "10"); }
		// 防御中に攻撃された
		public void cv11(int charNo) { Play(charNo, "11"); }
		// 魔法
		public void cv12(int charNo) { Play(charNo, "12"); }
		// 会心・クリティカル魔法（最後の行動）
		public void cv13(int charNo) { Play(charNo, "13"); }
		// 会心・クリティカル魔法
		public void cv14(int charNo) { Play(charNo, "14"); }
		// 回復魔法（0:自分に 1:仲間に）
		public void cv16(Pc pc, int target) { Play(pc.charNo, "16" + target); }
		// 道具（0:自分に 1:仲間に）
		public void cv17(Pc pc, int target) { Play(pc.charNo, "17" + target); }
		// 仲間が防御中の攻撃
		public void cv18(int charNo) { Play(charNo, "18"); }
		// 防御
		public void cv19(int charNo) { Play(charNo, "19"); }
		// ダメージを受けた
		public void cv21(int charNo) { Play(charNo, "21"); }
		// 魔法（最後の行動）
		public void cv23(Pc pc) { Play(pc.charNo, "23"); }
		// 別れのあいさつ。表示するステータス画像の番号を返す
		public int cv24(Pc pc) {
			// The same charNo that chose the voice is returned as the status image number.
			Play(pc.charNo, "24");
			return pc.charNo;
		}
	}
}
