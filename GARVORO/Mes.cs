/*
 * Shows a modal message box with several modes: a two-row menu, purchase and sale notices, a
 * script-error text, free text, a timed message and a quit prompt. The caller sets No (and
 * comCount or time where the mode needs them), then calls ini to open the box. After that, Update
 * and Draw are called each frame until MesFlg turns false. Update reads input through
 * Game1.keyInput and writes results into ret1/ret2. At the end of every call it stores the current
 * keyboard and mouse states into the shared Game1 previous-state fields.
 */
namespace GARVORO
{
    using System.Runtime.CompilerServices;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    public class Mes
    {
        /// <summary>
        /// True from ini until Update closes the box; exposed read-only through MesFlg.
        /// </summary>
        private bool _MesFlg;
        /// <summary>
        /// Row count for mode 1; the cursor is kept within 0..comCount-1 there.
        /// </summary>
        public int comCount;
        /// <summary>
        /// Set to 1 only when a mode-1 choice is confirmed; neither ini nor Update clears it, so
        /// the reader has to reset it.
        /// </summary>
        public int ret1;
        /// <summary>
        /// Index of the cursor row at the moment a mode-1 or mode-7 prompt was confirmed or
        /// cancelled.
        /// </summary>
        public int ret2;
        /// <summary>
        /// Cursor row for the menu modes, reset to 0 by ini so every prompt opens on its first
        /// option.
        /// </summary>
        private int KeyNo;
        /// <summary>
        /// Mode selector read by both Update and Draw, so it must be set before the next frame
        /// after ini.
        /// </summary>
        public int No;
        /// <summary>
        /// Remaining Update calls before a mode-6 message closes itself.
        /// </summary>
        public int time;
        private string mess;

        /// <summary>
        /// mess must be non-null, since its Length is read; ini("") opens a box that shows no
        /// custom text.
        /// </summary>
        public void ini(string mess)
        {
            this._MesFlg = true;
            this.KeyNo = 0;
            // Only one break is inserted: a 120-character text becomes 50 characters, a newline,
            // then the other 70.
            if (mess.Length > 50)
            {
                mess = mess.Insert(50, "\n");
            }
            this.mess = mess;
        }

        public bool MesFlg =>
            this._MesFlg;

        public void Update()
        {
            // Current states are compared with Game1.oldState/mouseOldState inside keyInput, so
            // each call sees input that changed since the last stored state.
            KeyboardState input = Keyboard.GetState();
            MouseState ms = Mouse.GetState();
            switch (this.No)
            {
                case 1:
                    // Mode 1: up/down move between rows, never going below 0.
                    if (Game1.keyInput("up", input, Game1.oldState, ms, Game1.mouseOldState) && (this.KeyNo > 0))
                    {
                        this.KeyNo--;
                    }
                    if ((Game1.keyInput("down", input, Game1.oldState, ms, Game1.mouseOldState) && (this.KeyNo < (this.comCount - 1))) && (this.KeyNo < (this.comCount - 1)))
                    {
                        this.KeyNo++;
                    }
                    // Confirming records the row in ret2, flags the choice in ret1 and closes the
                    // box.
                    if (Game1.keyInput("push", input, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        this.ret2 = this.KeyNo;
                        this.ret1 = 1;
                        this._MesFlg = false;
                    }
                    break;

                case 2:
                    // Modes 2, 4 and 5 are notices that close on the next push.
                    if (Game1.keyInput("push", input, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        this._MesFlg = false;
                    }
                    break;

                case 4:
                    if (Game1.keyInput("push", input, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        this._MesFlg = false;
                    }
                    break;

                case 5:
                    if (Game1.keyInput("push", input, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        this._MesFlg = false;
                    }
                    break;

                case 6:
                    // Counts down once per Update; a box opened with time 60 closes on the 60th
                    // call, and time is clamped back to 0.
                    this.time--;
                    if (this.time <= 0)
                    {
                        this.time = 0;
                        this._MesFlg = false;
                    }
                    break;

                case 7:
                    if (Game1.keyInput("up", input, Game1.oldState, ms, Game1.mouseOldState) && (this.KeyNo > 0))
                    {
                        this.KeyNo--;
                    }
                    // Together these limit the quit prompt's cursor to rows 0 and 1.
                    if ((Game1.keyInput("down", input, Game1.oldState, ms, Game1.mouseOldState) && (this.KeyNo <= 1)) && (this.KeyNo < 1))
                    {
                        this.KeyNo++;
                    }
                    if (Game1.keyInput("push", input, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        this.ret2 = this.KeyNo;
                        this._MesFlg = false;
                        // Row 1 is the second drawn option, はい (yes), so confirming it switches
                        // the game scene to Exit; row 0 just closes.
                        if (this.KeyNo == 1)
                        {
                            Game1.gameData.scene = Game1.Scene.Exit;
                        }
                    }
                    // Cancel closes the prompt and records the row, but never changes the scene,
                    // whichever row is highlighted.
                    if (Game1.keyInput("cancel", input, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        this.ret2 = this.KeyNo;
                        this._MesFlg = false;
                    }
                    break;
            }
            // Saved for every mode, including ones with no case, so the next keyInput call
            // compares against this frame.
            Game1.oldState = input;
            Game1.mouseOldState = ms;
        }

        public void Draw()
        {
            // Draw opens and closes its own batch, so it must be called outside any other
            // Begin/End pair on Game1.spriteBatch.
            Game1.spriteBatch.Begin();
            switch (this.No)
            {
                case 1:
                    // Each string is drawn first in black one pixel right and down, then in its
                    // colour, giving a drop shadow.
                    Game1.spriteBatch.DrawString(Game1.font, "戻る", new Vector2(301f, 251f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, "戻る", new Vector2(300f, 250f), Color.White);
                    Game1.spriteBatch.DrawString(Game1.font, "ダンジョンから出る", new Vector2(301f, 281f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, "ダンジョンから出る", new Vector2(300f, 280f), Color.White);
                    // The cursor sits 5 pixels below its row: KeyNo 1 gives y 285 beside the row
                    // at 280.
                    Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(275f, 255 + this.KeyNo * 30), Color.White);
                    break;

                case 2:
                    Game1.spriteBatch.DrawString(Game1.font, "購入しました", new Vector2(301f, 251f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, "購入しました", new Vector2(300f, 250f), Color.Red);
                    break;

                case 3:
                    Game1.spriteBatch.DrawString(Game1.font, "スクリプトエラー：", new Vector2(21f, 251f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, "スクリプトエラー：", new Vector2(20f, 250f), Color.Red);
                    // Script-error text uses the mess passed to ini, which may contain the line
                    // break inserted there.
                    Game1.spriteBatch.DrawString(Game1.font, this.mess, new Vector2(21f, 281f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, this.mess, new Vector2(20f, 280f), Color.Red);
                    break;

                case 4:
                    Game1.spriteBatch.DrawString(Game1.font, "売却しました", new Vector2(301f, 251f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, "売却しました", new Vector2(300f, 250f), Color.Red);
                    break;

                case 5:
                    Game1.spriteBatch.DrawString(Game1.font, this.mess, new Vector2(301f, 251f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, this.mess, new Vector2(300f, 250f), Color.Red);
                    break;

                case 6:
                    Game1.spriteBatch.DrawString(Game1.font, this.mess, new Vector2(301f, 251f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, this.mess, new Vector2(300f, 250f), Color.Red);
                    break;

                case 7:
                    Game1.spriteBatch.DrawString(Game1.font, "終了しますか？", new Vector2(301f, 421f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, "終了しますか？", new Vector2(300f, 420f), Color.White);
                    Game1.spriteBatch.DrawString(Game1.font, "いいえ", new Vector2(301f, 451f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, "いいえ", new Vector2(300f, 450f), Color.White);
                    Game1.spriteBatch.DrawString(Game1.font, "はい", new Vector2(301f, 481f), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, "はい", new Vector2(300f, 480f), Color.White);
                    // Same spacing as mode 1 but lower: KeyNo 1 gives y 485, beside はい at 480.
                    Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(275f, 455 + this.KeyNo * 30), Color.White);
                    break;
            }
            Game1.spriteBatch.End();
        }
    }
}
