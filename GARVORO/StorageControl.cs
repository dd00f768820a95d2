/*
 * Saves and loads the game's data through the XNA storage device selector and runs the slot-select
 * and option screens. Each public save or load entry stores an operation name in dataStatus and
 * opens the selector asynchronously; CallbackStorageDeviceSelector then opens the "GARVOROData"
 * container and passes it to the matching private worker, which serializes or deserializes with
 * XmlSerializer. DataLoad and Option read input once per frame and must end by storing that
 * frame's keyboard and mouse state in Game1, while DataSystemDraw and OptionDraw draw the same
 * screens. All of them share the static data held on Game1 plus dataStatus and optSelect here.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Audio;

namespace GARVORO
{
    public static class StorageControl
    {
        /// <summary>
        /// Operation name read by the callback once the selector closes; only one value is kept, so
        /// the callback performs whichever operation was requested last.
        /// </summary>
        private static string dataStatus = "";
        /// <summary>
        /// Writes the full GameData into the slot chosen by DataSelect; the slot summary in
        /// systemdata.xml is written only by SystemSave.
        /// </summary>
        public static void DataSave()
        {
            dataStatus = "save";
            Guide.BeginShowStorageDeviceSelector(
                new AsyncCallback(CallbackStorageDeviceSelector),
                 null);

        }
        //システムデータのセーブ
        public static void SystemSave()
        {
            dataStatus = "systemSave";
            Guide.BeginShowStorageDeviceSelector(
                new AsyncCallback(CallbackStorageDeviceSelector),
                 null);

        }
        //オプションデータのセーブ
        public static void SystemSaveOption()
        {
            dataStatus = "systemSaveOption";
            Guide.BeginShowStorageDeviceSelector(
                new AsyncCallback(CallbackStorageDeviceSelector),
                 null);

        }
        //システムデータのロード
        public static void SystemLoad()
        {
            dataStatus = "systemLoad";
            Guide.BeginShowStorageDeviceSelector(
                new AsyncCallback(CallbackStorageDeviceSelector),
                 null);

        }
        //オプションデータのロード
        public static void SystemLoadOption()
        {
            dataStatus = "systemLoadOption";
            Guide.BeginShowStorageDeviceSelector(
                new AsyncCallback(CallbackStorageDeviceSelector),
                 null);

        }
        /// <summary>
        /// Runs once per frame on the load screen: up and down move DataSelect within 0 to 3,
        /// cancel returns to Title2_INI, and push starts a load only when the chosen slot is marked
        /// as holding data, so pushing on an empty slot does nothing.
        /// </summary>
        public static void DataLoad()
        {
            //キーボード取得
            KeyboardState kstate = Keyboard.GetState();
            //マウス取得
            MouseState ms = Mouse.GetState();
            //入力処理
            if (Game1.keyInput("up",kstate,Game1.oldState,ms,Game1.mouseOldState)) {
                // Clamps the cursor at the top: at slot 0 an up press changes nothing.
                if (Game1.systemData.DataSelect > 0) {
                    Game1.systemData.DataSelect--;

                }
            }


            if (Game1.keyInput("down", kstate, Game1.oldState, ms, Game1.mouseOldState))
            {
                // Clamps at the last of the four slots, index 3.
                if (Game1.systemData.DataSelect < 3)
                {
                    Game1.systemData.DataSelect++;

                }

            }
            if (Game1.keyInput("cancel", kstate, Game1.oldState, ms, Game1.mouseOldState))
            {
                Game1.SePlay("A1_18278");
                Game1.gameData.scene = Game1.Scene.Title2_INI;
            }
            if (Game1.keyInput("push", kstate, Game1.oldState, ms, Game1.mouseOldState))
            {
                if (Game1.systemData.DataNo[Game1.systemData.DataSelect] == true)
                {
                    Game1.SePlay("A1_19293");
                    // Must be set before opening the selector so the callback picks the load
                    // branch.
                    dataStatus = "load";
                    Guide.BeginShowStorageDeviceSelector(
                    new AsyncCallback(CallbackStorageDeviceSelector),
                     null);

                }
            }


           //キーボードの入力状態取得
             Game1.oldState = kstate;
             // Stored last, so the next frame's keyInput calls compare against this frame's state.
             Game1.mouseOldState = ms;



        }

        /// <summary>
        /// Runs when the selector closes; if no device was chosen nothing is read or written. The
        /// using declaration disposes the container when this method returns, after the chosen
        /// worker has finished with it.
        /// </summary>
        private static void CallbackStorageDeviceSelector(IAsyncResult ar)
        {

            StorageDevice storageDevice =
                Guide.EndShowStorageDeviceSelector(ar);
            if (storageDevice == null) return;
            using StorageContainer container = storageDevice.OpenContainer("GARVOROData");
            // Any other value, including the initial empty string, matches no case and the
            // callback does nothing.
            switch (dataStatus)
            {
                //システムデータのセーブ
                case "systemSave":
                    {
                        SystemSave(storageDevice, container);
                        break;
                    }
                //システムデータのロード
                case "systemLoad":
                    {
                        SystemLoad(storageDevice, container);
                        break;
                    }
                //データのセーブ
                case "save":
                    {
                        DataSave2(storageDevice, container);
                        break;
                    }
                //データのロード
                case "load":
                    {
                        DataLoad2(storageDevice, container);
                        break;
                    }
                //オプションデータのセーブ
                case "systemSaveOption":
                    {
                        SystemSaveOption(storageDevice, container);
                        break;
                    }
                //オプションデータのロード
                case "systemLoadOption":
                    {
                        SystemLoadOption(storageDevice, container);
                        break;
                    }
            }
        }
        /// <summary>
        /// Records a summary of the current game in the chosen slot, marking it as used, copying
        /// the level of the first party member, the character number of the second and the total
        /// gold, then rewrites systemdata.xml with the whole SystemData. pcArray must hold at least
        /// two Pc objects, or the index or the null from the as cast throws.
        /// </summary>
        private static void SystemSave(StorageDevice storageDevice, StorageContainer container)
        {

            //データのセーブ

            if (storageDevice != null)
            {
                string FilePath = "";
                Pc p = Game1.gameData.pcArray[0] as Pc;
                Pc p2 = Game1.gameData.pcArray[1] as Pc;
                Game1.systemData.DataNo[Game1.systemData.DataSelect] = true;
                Game1.systemData.Lv[Game1.systemData.DataSelect] = p.lv;
                Game1.systemData.CharaNo[Game1.systemData.DataSelect] = p2.charNo;

                Game1.systemData.TotalGold[Game1.systemData.DataSelect] = Game1.gameData.TotalGold;

                FilePath = Path.Combine(container.Path, "systemdata.xml");
                // FileMode.Create truncates an existing file, so a shorter new XML never leaves
                // old bytes behind it.
                FileStream stream = File.Open(FilePath, FileMode.Create);

                XmlSerializer xs = new XmlSerializer(typeof(SystemData));
                xs.Serialize(stream, Game1.systemData);
                stream.Close();

                container.Dispose();


            }

        }
        //オプションデータのセーブ
        private static void SystemSaveOption(StorageDevice storageDevice, StorageContainer container)
        {

            //オプションデータのセーブ

            if (storageDevice != null)
            {
                string FilePath = "";

                // Only the option data goes to this file, apart from systemdata.xml, so the two
                // are saved and loaded independently.
                FilePath = Path.Combine(container.Path, "systemdataOption.xml");
                FileStream stream = File.Open(FilePath, FileMode.Create);

                XmlSerializer xs = new XmlSerializer(typeof(SystemDataOption));
                xs.Serialize(stream, Game1.systemDataOption);
                stream.Close();

                container.Dispose();


            }
        }
        //オプションデータのロード
        private static void SystemLoadOption(StorageDevice storageDevice, StorageContainer container)
        {
            // A missing or unreadable option file is not an error for the caller: the catch sets
            // every volume to 1.0 and every bar to 10. These defaults match the step used in
            // Option, where each bar is 0.1 of volume, so 10 bars correspond to 1.0.
            string FilePath = "";
            try
            {
                if (storageDevice != null)
                {
                    FilePath = Path.Combine(container.Path, "systemdataOption.xml");
                    using FileStream stream = File.Open(FilePath, FileMode.Open, FileAccess.Read);

                    XmlSerializer xs = new XmlSerializer(typeof(SystemDataOption));
                    Game1.systemDataOption = (SystemDataOption)xs.Deserialize(XmlReader.Create(stream));
                    stream.Close();

                }
            }
            catch (Exception ex)
            {
                Game1.systemDataOption.volumeBgm = 1.0f;
                Game1.systemDataOption.volumeSe = 1.0f;
                Game1.systemDataOption.volumeVoice = 1.0f;
                Game1.systemDataOption.optBGM = 10;
                Game1.systemDataOption.optSE = 10;
                Game1.systemDataOption.optVOICE = 10;
            }
            finally
            {

                container.Dispose();



            }

        }
        //システムデータのロード
        private static void SystemLoad(StorageDevice storageDevice, StorageContainer container)
        {
            // Failures are swallowed, so after a missing or bad file Game1.systemData keeps
            // whatever it held before the call.
            string FilePath = "";
            try
            {
                if (storageDevice != null)
                {
                    FilePath = Path.Combine(container.Path, "systemdata.xml");
                    using FileStream stream = File.Open(FilePath, FileMode.Open, FileAccess.Read);

                    XmlSerializer xs = new XmlSerializer(typeof(SystemData));
                    Game1.systemData = (SystemData)xs.Deserialize(XmlReader.Create(stream));
                    stream.Close();

                }
            }
            catch (Exception ex)
            {
                
            }
            finally
            {

                container.Dispose();

                System.Console.WriteLine(Game1.systemData.DataNo);

            }

        }
        //データのセーブ
        private static void DataSave2(StorageDevice storageDevice, StorageContainer container)
        {

            //データのセーブ

            if (storageDevice != null)
            {
                // Maps slot index to file name, so slot 0 is savedata1.xml and slot 3 is
                // savedata4.xml; with DataSelect outside 0 to 3 the path stays empty and File.Open
                // throws.
                string FilePath = "";
                switch (Game1.systemData.DataSelect)
                {
                    case 0:
                        FilePath = Path.Combine(container.Path, "savedata1.xml");
                        break;
                    case 1:
                        FilePath = Path.Combine(container.Path, "savedata2.xml");
                        break;
                    case 2:
                        FilePath = Path.Combine(container.Path, "savedata3.xml");
                        break;
                    case 3:
                        FilePath = Path.Combine(container.Path, "savedata4.xml");
                        break;
                }


                FileStream stream = File.Open(FilePath, FileMode.Create);

                XmlSerializer xs = new XmlSerializer(typeof(GameData));
                xs.Serialize(stream, Game1.gameData);
                stream.Close();

                container.Dispose();

                System.Console.WriteLine(Game1.gameData.TotalGold);
            }

        }
        //データのロード
        private static void DataLoad2(StorageDevice storageDevice, StorageContainer container)
        {
            // Unlike the system and option loads, nothing here catches exceptions, so a failure
            // while opening or deserializing leaves this callback early.
            string FilePath = "";
            if (storageDevice != null)
            {
                //データのロード
                switch (Game1.systemData.DataSelect)
                {
                    case 0:
                        FilePath = Path.Combine(container.Path, "savedata1.xml");
                        break;
                    case 1:
                        FilePath = Path.Combine(container.Path, "savedata2.xml");
                        break;
                    case 2:
                        FilePath = Path.Combine(container.Path, "savedata3.xml");
                        break;
                    case 3:
                        FilePath = Path.Combine(container.Path, "savedata4.xml");
                        break;
                }


                using FileStream stream = File.Open(FilePath, FileMode.OpenOrCreate, FileAccess.Read);


                XmlSerializer xs = new XmlSerializer(typeof(GameData));
                // Replaces the whole Game1.gameData object, so any reference to the previous
                // GameData held elsewhere no longer points at the current game.
                Game1.gameData = (GameData)xs.Deserialize(XmlReader.Create(stream));
                // Must run after the assignment above, because it works on the dungeon object that
                // has just been loaded.
                Game1.gameData.dungeon.dungeonTxt(Game1.gameData.dungeonTxt);

                // An empty saved bgm leaves the current music untouched; otherwise a cue that is
                // playing is stopped and the saved cue is fetched from soundBankBgm and started.
                if (Game1.gameData.bgm != "") {
                    //再生中なら止めて
                    if (Game1.bgm != null)
                    {
                        if (Game1.bgm.IsPlaying)
                        {
                            Game1.bgm.Stop(AudioStopOptions.AsAuthored);
                            Game1.bgm = null;
                        }
                    }

                    //前回プレイ時のBGMを再開
                    Game1.bgm = Game1.soundBankBgm.GetCue(Game1.gameData.bgm);
                    Game1.bgm.Play();
                }

                stream.Close();

                container.Dispose();

            }

        }
        /// <summary>
        /// Option row under the cursor: 0 is RETURN, 1 BGM, 2 SE and 3 VOICE, matching the rows
        /// OptionDraw places 100 pixels apart.
        /// </summary>
        static int optSelect = 0;
        /// <summary>
        /// Runs once per frame on the option screen. Left and right on a sound row move its bar by
        /// one within 0 to 20 and its volume by 0.1, clamped to 0 to 2. For example, bar 10 at
        /// volume 1.0 becomes bar 11 at 1.1. The new volume goes to the given audio category, and
        /// the engine's Update call applies it at once.
        /// </summary>
        public static void Option(AudioCategory audioCategoryBgm, AudioEngine engineBgm, 
                                  AudioCategory audioCategorySe, AudioEngine engineSe,
                                  AudioCategory audioCategoryVoice, AudioEngine engineVoice)
        {
            //キーボード取得
            KeyboardState kstate = Keyboard.GetState();

            //マウス取得
            MouseState ms = Mouse.GetState();

            //BGMセット
            Game1.BgmSet("hikari");

            //入力処理
            if (Game1.keyInput("up",kstate,Game1.oldState,ms,Game1.mouseOldState))
            {
                // Keeps optSelect at or above 0, the RETURN row.
                if (optSelect > 0)
                {
                    optSelect--;

                }
            }

            if (Game1.keyInput("down", kstate, Game1.oldState, ms, Game1.mouseOldState))
            {
                // Keeps optSelect at or below 3, the VOICE row.
                if (optSelect < 3)
                {
                    optSelect++;

                }
            }

            // Cancel from any row leaves to MenuWindow and starts an asynchronous save of the
            // option data, the same as pushing on RETURN.
            if (Game1.keyInput("cancel", kstate, Game1.oldState, ms, Game1.mouseOldState))
            {
                Game1.SePlay("A1_18278");
                Game1.gameData.scene = Game1.Scene.MenuWindow;
                StorageControl.SystemSaveOption();

            }


            switch (optSelect)
            {
                case 0:
                    if (Game1.keyInput("push", kstate, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        Game1.SePlay("A1_18278");
                        Game1.gameData.scene = Game1.Scene.MenuWindow;
                        StorageControl.SystemSaveOption();
                    }
                    break;
                case 1:
                    if (Game1.keyInput("right", kstate, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        // The bar and the volume move together only while the bar is inside 0 to
                        // 20; at 20 further right presses change neither value.
                        if (Game1.systemDataOption.optBGM  < 20)
                        {
                            Game1.systemDataOption.optBGM ++;
                            // Volume changes by a fixed 0.1 rather than being computed from the
                            // bar, so bar and volume stay in step only if they started in step, as
                            // the defaults of 10 and 1.0 do.
                            Game1.systemDataOption.volumeBgm = MathHelper.Clamp(Game1.systemDataOption.volumeBgm + 0.1f, 0f, 2f);
                            audioCategoryBgm.SetVolume(Game1.systemDataOption.volumeBgm);
                            engineBgm.Update();
                        }
                    }

                    if (Game1.keyInput("left", kstate, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        if (Game1.systemDataOption.optBGM > 0 )
                        {
                            Game1.systemDataOption.optBGM --;
                            Game1.systemDataOption.volumeBgm = MathHelper.Clamp(Game1.systemDataOption.volumeBgm - 0.1f, 0f, 2f);
                            audioCategoryBgm.SetVolume(Game1.systemDataOption.volumeBgm);
                            engineBgm.Update();
                        }
                    }
                    break;
                case 2:
                    //決定で音声再生
                    if (Game1.keyInput("right", kstate, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        if (Game1.systemDataOption.optSE < 20)
                        {
                            Game1.systemDataOption.optSE++;
                            Game1.systemDataOption.volumeSe = MathHelper.Clamp(Game1.systemDataOption.volumeSe + 0.1f, 0f, 2f);
                            audioCategorySe.SetVolume(Game1.systemDataOption.volumeSe);
                            engineSe.Update();
                        }
                    }

                    if (Game1.keyInput("left", kstate, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        if (Game1.systemDataOption.optSE > 0)
                        {
                            Game1.systemDataOption.optSE--;
                            Game1.systemDataOption.volumeSe = MathHelper.Clamp(Game1.systemDataOption.volumeSe - 0.1f, 0f, 2f);
                            audioCategorySe.SetVolume(Game1.systemDataOption.volumeSe);
                            engineSe.Update();
                        }
                    }
                    // Plays a sample sound effect so the new SE volume can be heard.
                    if (Game1.keyInput("push", kstate, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        Game1.SePlay("A1_18278");

                    }
                    break;
                case 3:
                    if (Game1.keyInput("right", kstate, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        if (Game1.systemDataOption.optVOICE < 20)
                        {
                            Game1.systemDataOption.optVOICE++;
                            Game1.systemDataOption.volumeVoice = MathHelper.Clamp(Game1.systemDataOption.volumeVoice + 0.1f, 0f, 2f);
                            audioCategoryVoice.SetVolume(Game1.systemDataOption.volumeVoice);
                            engineVoice.Update();
                        }
                    }

                    if (Game1.keyInput("left", kstate, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        if (Game1.systemDataOption.optVOICE > 0)
                        {
                            Game1.systemDataOption.optVOICE--;
                            Game1.systemDataOption.volumeVoice = MathHelper.Clamp(Game1.systemDataOption.volumeVoice - 0.1f, 0f, 2f);
                            audioCategoryVoice.SetVolume(Game1.systemDataOption.volumeVoice);
                            engineVoice.Update();
                        }
                    }
                    if (Game1.keyInput("push", kstate, Game1.oldState, ms, Game1.mouseOldState))
                    {
                        Game1.cv.cv1();


                    }
                    break;

            }
            //キーボードの入力状態取得
            Game1.oldState = kstate;
            // Stored last, so the next frame's keyInput calls compare against this frame's state.
            Game1.mouseOldState = ms;
            

        }
        /// <summary>
        /// Draws the four save slots in rows 120 pixels apart, starting at y 70, and must be called
        /// while Game1.spriteBatch is between Begin and End. Each text is drawn first in black at
        /// an offset of one pixel, then in white on top, giving a drop shadow. Used slots show the
        /// level, the character image picked by CharaNo from Game1.gra and the gold.
        /// </summary>
        public static void DataSystemDraw()
        {
            for (int i = 0; i < 4; i++)
            {

                Game1.spriteBatch.DrawString(Game1.font, (i + 1).ToString(), new Vector2(70 + 1, 70 + i * 120 + 1), Color.Black);
                Game1.spriteBatch.DrawString(Game1.font, (i + 1).ToString(), new Vector2(70, 70 + i * 120), Color.White);
                if (Game1.systemData.DataNo[i] == false)
                {
                    Game1.spriteBatch.DrawString(Game1.font, "データがありません", new Vector2(70 + 50 + 1, 70 + i * 120 + 1), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, "データがありません", new Vector2(70 + 50, 70 + i * 120), Color.White);

                }
                else
                {
                    // The stored level is divided by 100 and shown with two decimals, so a stored
                    // 250 reads as 2.50.
                    Game1.spriteBatch.DrawString(Game1.font, "レベル " + ((float)Game1.systemData.Lv[i] / 100).ToString("0.00").PadLeft(4) , new Vector2(70 + 330 + 1, 70 + i * 120 + 1), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, "レベル " + ((float)Game1.systemData.Lv[i] / 100).ToString("0.00").PadLeft(4) , new Vector2(70 + 330, 70 + i * 120), Color.White);

                    Game1.spriteBatch.Draw(Game1.gra[Game1.systemData.CharaNo[i]], new Vector2(30 + 70, 70 + i * 120), Color.White);

                    Game1.spriteBatch.DrawString(Game1.font, Game1.systemData.TotalGold[i] + "G", new Vector2(70 + 480 + 1, 70 + i * 120 + 1), Color.Black);
                    Game1.spriteBatch.DrawString(Game1.font, Game1.systemData.TotalGold[i] + "G", new Vector2(70 + 480, 70 + i * 120), Color.White);



                }

            }
            //カーソル表示
            Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(40, 75 + Game1.systemData.DataSelect * 120), Color.White);




        }
        //オプション画面表示
        public static void OptionDraw()
        {
            //オプション画面
            //決定で再生、左右で音量調節
            //BGM
            //SE
            //VOICE
            //RETURN


            Game1.spriteBatch.DrawString(Game1.font,  "ＯＰＴＩＯＮ " , new Vector2(100 + 1, 40 + 1), Color.Black);
            // Same black-then-white shadow drawing as DataSystemDraw; RETURN and the BGM, SE and
            // VOICE rows sit at y 120, 220, 320 and 420.
            Game1.spriteBatch.DrawString(Game1.font,  "ＯＰＴＩＯＮ " , new Vector2(100, 40), Color.White);
            Game1.spriteBatch.DrawString(Game1.font,  "決定で再生、左右で音量調節を行います " , new Vector2(100 + 1, 40 + 50 + 1), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font,  "決定で再生、左右で音量調節を行います " , new Vector2(100, 40 + 50), Color.White);
            Game1.spriteBatch.DrawString(Game1.font,  "ＲＥＴＵＲＮ " , new Vector2(100 + 1, 40 + 80 + 1), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font,  "ＲＥＴＵＲＮ " , new Vector2(100, 40 + 80), Color.White);

            Game1.spriteBatch.DrawString(Game1.font,  "ＢＧＭ " , new Vector2(100 + 1, 40 + 180 + 1), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font,  "ＢＧＭ " , new Vector2(100, 40 + 180), Color.White);

            string strBgm = "";
            // One square per bar step, so a value of 10 draws ten squares and 0 draws an empty
            // string.
            for (int i = 0; i < Game1.systemDataOption.optBGM ; i++) {
                strBgm += "■";
            }

            Game1.spriteBatch.DrawString(Game1.font,  strBgm, new Vector2(260 + 40 + 1, 40 + 180 + 1), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font,  strBgm, new Vector2(260 + 40, 40 + 180), Color.White);

            string strSe = "";
            for (int i = 0; i < Game1.systemDataOption.optSE; i++)
            {
                strSe += "■";
            }


            Game1.spriteBatch.DrawString(Game1.font,  "ＳＥ " , new Vector2(100 + 1, 40 + 280 + 1), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font,  "ＳＥ " , new Vector2(100, 40 + 280), Color.White);

            Game1.spriteBatch.DrawString(Game1.font,  strSe , new Vector2(260 + 40 + 1, 40 + 280 + 1), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font,  strSe, new Vector2(260 + 40, 40 + 280), Color.White);

            string strVoice = "";
            for (int i = 0; i < Game1.systemDataOption.optVOICE; i++)
            {
                strVoice += "■";
            }


            Game1.spriteBatch.DrawString(Game1.font,  "ＶＯＩＣＥ " , new Vector2(100 + 1, 40 + 380 + 1), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font,  "ＶＯＩＣＥ " , new Vector2(100, 40 + 380), Color.White);

            Game1.spriteBatch.DrawString(Game1.font,  strVoice , new Vector2(260 + 40 + 1, 40 + 380 + 1), Color.Black);
            Game1.spriteBatch.DrawString(Game1.font,  strVoice, new Vector2(260 + 40, 40 + 380), Color.White);


            //カーソル表示
            Game1.spriteBatch.Draw(Game1.Cursole, new Vector2(70, 120 + optSelect * 100), Color.White);





        }

    }
}
