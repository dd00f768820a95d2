/*
 * Runs the dungeon mode: it loads each map file, picks one by ID, draws it in 3D and as a minimap,
 * and turns input into grid-stepped movement, encounters and tile events. All shared state lives
 * in Game1.gameData: map (cell codes), mapProp (visited marks), position and angle. DoReadMapList
 * must run before DoRead, which must run before dungeonTxt selects a map. DoDraw stores the
 * graphics device and sprite batch that DrawScene and DoMapDsp later use, so it must run before
 * DoMapDsp. Update rebuilds viewMatrix each frame, and DrawScene reads it.
 */
using System;
using System.Collections;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace GARVORO
{
    /// <summary>
    /// ダンジョンクラス
    /// </summary>
    public class Dungeon
    {

        /// <summary>
        /// World matrix built by DrawStairs from the tile position; DrawScene builds its own
        /// translation instead.
        /// </summary>
        private Matrix world;

        /// <summary>
        /// Stored by DoDraw. DoMapDsp draws with it, so DoMapDsp needs an earlier DoDraw call.
        /// </summary>
        private SpriteBatch spriteBatch;

        private ContentManager Content;

        /// <summary>
        /// Stored by DoDraw. DrawScene reads its viewport width and height for the projection's
        /// aspect ratio.
        /// </summary>
        private GraphicsDeviceManager graphics;

        /// <summary>
        /// Frames left in the current one-tile step (20 frames of 0.05 units each). While it is
        /// nonzero, turning and the cancel menu are ignored.
        /// </summary>
        public int keyUpCount = 0;
        /// <summary>
        /// Frames left in a right turn: 45 frames of -2 degrees each, which is -90 degrees in
        /// total.
        /// </summary>
        public int keyRightCount = 0;
        /// <summary>
        /// Frames left in a left turn: 45 frames of +2 degrees each, which is +90 degrees in total.
        /// </summary>
        public int keyLeftCount = 0;
        /// <summary>
        /// Counts down by 2 from 90, so it lasts 45 frames of -4 degrees each, which is an
        /// about-face of -180 degrees.
        /// </summary>
        public int keyTurnCount = 0;
        /// <summary>
        /// Reused by DoReadMapList and DoRead; each of them opens it and closes it within one call.
        /// </summary>
        private System.IO.FileStream file;
        private System.IO.StreamReader sr;


        /// <summary>
        /// The XmlArrayItem attributes tell XmlSerializer the element type of each untyped
        /// ArrayList. The three lists are index-aligned by map-list line: mapArrayList holds each
        /// map's int[] cell codes.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(int[]))]
        public ArrayList mapArrayList = new ArrayList();
        /// <summary>
        /// One string[] per map-list line, split on spaces: file name/ID, then the X size and the Z
        /// size.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(string[]))]
        public ArrayList mapTxtArrayList = new ArrayList();
        /// <summary>
        /// One int[] per map holding visited marks, all zero after loading. MiniMapUpdate fills it
        /// in, and the marks persist across map changes.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(int[]))]
        public ArrayList mapPropArrayList = new ArrayList();

        /// <summary>
        /// Denominator of the encounter chance per completed step, so 30 means 1 in 30. It drops by
        /// 1 on each step without a battle, never below 1, and resets to 35 after a battle.
        /// </summary>
        private int eEncount = 30;

        public bool scriptFlg;
        public bool battleFlg;
        public bool returnFlg;
        /// <summary>
        /// Position at the start of the current step. After snapping, it is compared with the new
        /// position so that a step ending on the same tile triggers nothing.
        /// </summary>
        private Vector3 pos_bk;

        /// <summary>
        /// Rebuilt at the end of every Update that is not skipped for a battle, and shared by every
        /// effect in DrawScene.
        /// </summary>
        public Matrix viewMatrix;

        /// <summary>
        /// Fog settings copied into every BasicEffect by DrawScene. With a start of 0 and an end of
        /// 5.5, geometry fades to black within about five tiles.
        /// </summary>
        public float fogStart;
        public bool fogEnabled = true;
        public Vector3 fogColor = new Vector3(0, 0, 0);
        public float fogEnd = 5.5f;

        public bool menuWindowFlg;

        /// <summary>
        /// Row stride of the flat map arrays: the index is z * MAP_X_MAX + x. dungeonTxt overwrites
        /// both sizes from the map list. DoRead lays out rows using whatever value is current when
        /// it runs, so that value must match the stride used later for indexes to line up.
        /// </summary>
        public int MAP_X_MAX = 20;
        public int MAP_Z_MAX = 20;

        /// <summary>
        /// Resets the bonus-step threshold and loads the minimap tile textures and the five
        /// per-level model sets into static Game1 fields. DoDraw later picks from these sets by
        /// DungeonLvNow.
        /// </summary>
        public Dungeon()
        {
            // The first gold bonus comes after bonusPPlus steps onto unvisited tiles.
            Game1.bonusPMax = Game1.bonusPPlus;

            // DoMapDsp uses the slots as follows: 0 visited floor, 1 horizontal wall edge, 2
            // vertical wall edge, 3 player arrow, 4 tiles marked 2, 5 tiles marked 3.
            Game1.readContent.Texture2D(ref Game1.AuMap[0], "gDunSys\\AuMap1");
            Game1.readContent.Texture2D(ref Game1.AuMap[1], "gDunSys\\AuMap2");
            Game1.readContent.Texture2D(ref Game1.AuMap[2], "gDunSys\\AuMap3");
            Game1.readContent.Texture2D(ref Game1.AuMap[3], "gDunSys\\AuMap4");
            Game1.readContent.Texture2D(ref Game1.AuMap[4], "gDunSys\\AuMap5");
            Game1.readContent.Texture2D(ref Game1.AuMap[5], "gDunSys\\AuMap6");

            // Each level 1–5 has its own block, floor, down, up and ceiling models, placed at
            // integer tile coordinates.
            Game1.readContent.Model(ref Game1.model1Block, "Models\\1_Block");
            Game1.readContent.Model(ref Game1.model1Floor, "Models\\1_Floor");
            Game1.readContent.Model(ref Game1.model1Down, "Models\\1_Down");
            Game1.readContent.Model(ref Game1.model1Up, "Models\\1_Up");
            Game1.readContent.Model(ref Game1.model1Ceiling, "Models\\1_Ceiling");

            Game1.readContent.Model(ref Game1.model2Block, "Models\\2_Block");
            Game1.readContent.Model(ref Game1.model2Floor, "Models\\2_Floor");
            Game1.readContent.Model(ref Game1.model2Down, "Models\\2_Down");
            Game1.readContent.Model(ref Game1.model2Up, "Models\\2_Up");
            Game1.readContent.Model(ref Game1.model2Ceiling, "Models\\2_Ceiling");

            Game1.readContent.Model(ref Game1.model3Block, "Models\\3_Block");
            Game1.readContent.Model(ref Game1.model3Floor, "Models\\3_Floor");
            Game1.readContent.Model(ref Game1.model3Down, "Models\\3_Down");
            Game1.readContent.Model(ref Game1.model3Up, "Models\\3_Up");
            Game1.readContent.Model(ref Game1.model3Ceiling, "Models\\3_Ceiling");

            Game1.readContent.Model(ref Game1.model4Block, "Models\\4_Block");
            Game1.readContent.Model(ref Game1.model4Floor, "Models\\4_Floor");
            Game1.readContent.Model(ref Game1.model4Down, "Models\\4_Down");
            Game1.readContent.Model(ref Game1.model4Up, "Models\\4_Up");
            Game1.readContent.Model(ref Game1.model4Ceiling, "Models\\4_Ceiling");

            Game1.readContent.Model(ref Game1.model5Block, "Models\\5_Block");
            Game1.readContent.Model(ref Game1.model5Floor, "Models\\5_Floor");
            Game1.readContent.Model(ref Game1.model5Up, "Models\\5_Up");
            Game1.readContent.Model(ref Game1.model5Down, "Models\\5_Down");
            Game1.readContent.Model(ref Game1.model5Ceiling, "Models\\5_Ceiling");
        }

        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="spriteBatch"></param>
        public void DoDraw(GraphicsDeviceManager graphics, SpriteBatch spriteBatch)
        {
            // Kept in fields because DrawScene and DoMapDsp use them outside this call.
            this.graphics = graphics;
            this.spriteBatch = spriteBatch;

            // Visits every cell of the current map. Cell (i, j) is drawn translated to (i, 0, j),
            // so one map cell spans one world unit.
            for (int i = 0; i < MAP_X_MAX; i++) // X
            {
                for (int j = 0; j < MAP_Z_MAX; j++) //Z
                {
                    // Only codes 1–6 produce geometry; 0 and any other code draw nothing. Going by
                    // BgCollision, 2 is a wall and the others are walkable.
                    if (Game1.gameData.map[j * MAP_X_MAX + i] == 1 || Game1.gameData.map[j * MAP_X_MAX + i] == 2 || Game1.gameData.map[j * MAP_X_MAX + i] == 3 || Game1.gameData.map[j * MAP_X_MAX + i] == 4 || Game1.gameData.map[j * MAP_X_MAX + i] == 5 || Game1.gameData.map[j * MAP_X_MAX + i] == 6)
                    {
                        // When DungeonLvNow is outside 1–5, no case matches and the cell stays
                        // empty. The same holds for every switch below.
                        if (Game1.gameData.map[j * MAP_X_MAX + i] == 2) //壁
                        {
                            switch (Game1.gameData.DungeonLvNow)
                            {
                                case 1:
                                    DrawScene(Game1.model1Block, new Vector3(i, 0, j));
                                    break;
                                case 2:
                                    DrawScene(Game1.model2Block, new Vector3(i, 0, j));
                                    break;
                                case 3:
                                    DrawScene(Game1.model3Block, new Vector3(i, 0, j));
                                    break;
                                case 4:
                                    DrawScene(Game1.model4Block, new Vector3(i, 0, j));
                                    break;
                                case 5:
                                    DrawScene(Game1.model5Block, new Vector3(i, 0, j));
                                    break;
                            }

                        }
                        // A plain passage gets both a floor and a ceiling model.
                        if (Game1.gameData.map[j * MAP_X_MAX + i] == 1) // 床																																					
                        {
                            switch (Game1.gameData.DungeonLvNow)
                            {
                                case 1:
                                    DrawScene(Game1.model1Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model1Ceiling, new Vector3(i, 0, j));
                                    break;
                                case 2:
                                    DrawScene(Game1.model2Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model2Ceiling, new Vector3(i, 0, j));
                                    break;
                                case 3:
                                    DrawScene(Game1.model3Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model3Ceiling, new Vector3(i, 0, j));
                                    break;
                                case 4:
                                    DrawScene(Game1.model4Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model4Ceiling, new Vector3(i, 0, j));
                                    break;
                                case 5:
                                    DrawScene(Game1.model5Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model5Ceiling, new Vector3(i, 0, j));
                                    break;
                            }


                        }
                        // Code 4 tiles (event tiles in BgCollision2) use the ceiling and down
                        // models on levels 1–4; level 5 draws its floor and up models instead.
                        if (Game1.gameData.map[j * MAP_X_MAX + i] == 4) //★
                        {
                            switch (Game1.gameData.DungeonLvNow)
                            {
                                case 1:
                                    DrawScene(Game1.model1Ceiling, new Vector3(i, 0, j));
                                    DrawScene(Game1.model1Down, new Vector3(i, 0, j));
                                    break;
                                case 2:
                                    DrawScene(Game1.model2Ceiling, new Vector3(i, 0, j));
                                    DrawScene(Game1.model2Down, new Vector3(i, 0, j));
                                    break;
                                case 3:
                                    DrawScene(Game1.model3Ceiling, new Vector3(i, 0, j));
                                    DrawScene(Game1.model3Down, new Vector3(i, 0, j));
                                    break;
                                case 4:
                                    DrawScene(Game1.model4Ceiling, new Vector3(i, 0, j));
                                    DrawScene(Game1.model4Down, new Vector3(i, 0, j));
                                    break;
                                case 5:
                                    DrawScene(Game1.model5Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model5Up, new Vector3(i, 0, j));
                                    break;
                            }


                        }
                        // Codes 5 and 6 share geometry here. They differ only in BgCollision2,
                        // where 5 opens a message and 6 exits the dungeon.
                        if (Game1.gameData.map[j * MAP_X_MAX + i] == 5 || Game1.gameData.map[j * MAP_X_MAX + i] == 6) //▼▲
                        {
                            switch (Game1.gameData.DungeonLvNow)
                            {
                                case 1:
                                    DrawScene(Game1.model1Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model1Up, new Vector3(i, 0, j));
                                    break;
                                case 2:
                                    DrawScene(Game1.model2Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model2Up, new Vector3(i, 0, j));
                                    break;
                                case 3:
                                    DrawScene(Game1.model3Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model3Up, new Vector3(i, 0, j));
                                    break;
                                case 4:
                                    DrawScene(Game1.model4Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model4Up, new Vector3(i, 0, j));
                                    break;
                                case 5:
                                    DrawScene(Game1.model5Down, new Vector3(i, 0, j));
                                    break;
                            }

                        }
                        // Code 3 looks exactly like a passage. Its difference lies in
                        // BgCollision2, which queues a tile script, and in the minimap mark.
                        if (Game1.gameData.map[j * MAP_X_MAX + i] == 3) //◇
                        {
                            switch (Game1.gameData.DungeonLvNow)
                            {
                                case 1:
                                    DrawScene(Game1.model1Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model1Ceiling, new Vector3(i, 0, j));
                                    break;
                                case 2:
                                    DrawScene(Game1.model2Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model2Ceiling, new Vector3(i, 0, j));
                                    break;
                                case 3:
                                    DrawScene(Game1.model3Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model3Ceiling, new Vector3(i, 0, j));
                                    break;
                                case 4:
                                    DrawScene(Game1.model4Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model4Ceiling, new Vector3(i, 0, j));
                                    break;
                                case 5:
                                    DrawScene(Game1.model5Floor, new Vector3(i, 0, j));
                                    DrawScene(Game1.model5Ceiling, new Vector3(i, 0, j));
                                    break;
                            }

                        }
                    }
                }
            }


        }

        /// <summary>
        /// 階段の描画
        /// </summary>
        /// <param name="model"></param>
        /// <param name="pos"></param>
        private void DrawStairs(Model model, Vector3 pos)
        {
            // ワールド行列を作成する
            world = Matrix.CreateTranslation(pos);

            // 射影行列を作成する
            Matrix projection = Matrix.CreatePerspectiveFieldOfView(
                MathHelper.ToRadians(40.0f),
                (float)graphics.GraphicsDevice.Viewport.Width / (float)graphics.GraphicsDevice.Viewport.Height,
                0.001f, 200.0f);

            // モデルの各パーツを指定された行列を使って描画する
            foreach (ModelMesh mesh in model.Meshes)
            {
                // The foreach casts each effect to BasicEffect, so a model built with any other
                // effect type throws InvalidCastException here.
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = world;
                    effect.View = viewMatrix;
                    effect.Projection = projection;
                }
                // Draws with the default lighting set above and without the fog that DrawScene
                // applies.
                mesh.Draw();

            }
        }

        /// <summary>
        /// 床・天井
        /// </summary>
        /// <param name="model"></param>
        /// <param name="pos"></param>
        private void DrawScene(Model model, Vector3 pos)
        {
            // Every BasicEffect of every mesh gets the fog settings, a translation to the tile,
            // the shared view and a 40° perspective. The perspective uses the viewport aspect
            // ratio and a 0.001–200 depth range.
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.FogEnabled = fogEnabled;
                    effect.FogColor = fogColor;
                    effect.FogStart = fogStart;
                    effect.FogEnd = fogEnd;
                    // ワールド行列を作成する
                    effect.World = Matrix.CreateTranslation(pos);
                    effect.View = viewMatrix;
                    effect.Projection =
                      Matrix.CreatePerspectiveFieldOfView(
                      MathHelper.ToRadians(40.0f),
                      (float)graphics.GraphicsDevice.Viewport.Width /
                      (float)graphics.GraphicsDevice.Viewport.Height,
                      0.001f, 200.0f);
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update()
        {
            // While a battle runs, nothing here is processed: no input, no movement and no camera
            // rebuild.
            if (Game1.gameData.battleFlg)
            {
                return;
            }

            int i;
            // Angle offsets tried in this order for each 0.05 micro-step: straight ahead, then
            // ±30, ±60 and ±90 degrees. A blocked straight move can therefore slide along a wall.
            int[] angu = { 0, 30, -30, 60, -60, 90, -90 };

            Vector3 newPosition = Game1.gameData.position;

            //キーボードの状態
            if (!Game1.mes.MesFlg)
            {
                KeyboardState keyState = Keyboard.GetState();
                KeyboardState oldState = Keyboard.GetState();
                MouseState mouseState = Microsoft.Xna.Framework.Input.Mouse.GetState();

                // Cancel opens the menu only between steps, never halfway through a tile move.
                if (Game1.keyInput("cancel", keyState, Game1.oldState, mouseState, Game1.mouseOldState))
                {
                    if (keyUpCount == 0)
                    {
                        Game1.SePlay("A1_19293");

                        Game1.gameData.menuWindowFig = true;

                        Game1.oldState = keyState;
                    }
                }

                //移動キーが押されたら
                if (Game1.keyInput("left1", keyState, Game1.oldState, mouseState, Game1.mouseOldState) || keyLeftCount > 0)
                {
                    if (keyUpCount == 0)
                    {

                        if (keyLeftCount == 0)
                        {
                            keyLeftCount = 45;
                        }
                        Game1.gameData.angle += 2;
                        // Keeps angle within 0–359 for the trigonometry and the minimap arrow.
                        if (Game1.gameData.angle >= 360)
                        {
                            Game1.gameData.angle -= 360;
                        }

                        keyLeftCount--;
                    }
                }

                //移動キーが押されたら
                if (Game1.keyInput("right1", keyState, Game1.oldState, mouseState, Game1.mouseOldState) || keyRightCount > 0)
                {
                    if (keyUpCount == 0)
                    {

                        if (keyRightCount == 0)
                        {
                            keyRightCount = 45;
                        }
                        Game1.gameData.angle -= 2;
                        if (Game1.gameData.angle < 0)
                        {
                            Game1.gameData.angle += 360;
                        }

                        keyRightCount--;
                    }
                }
                // Starts from 90 and subtracts 2 per frame, so it lasts 45 frames at -4 degrees
                // each, which is a -180 degree turn.
                if (Game1.keyInput("down1", keyState, Game1.oldState, mouseState, Game1.mouseOldState) || keyTurnCount > 0)
                {
                    if (keyUpCount == 0)
                    {

                        if (keyTurnCount == 0)
                        {
                            keyTurnCount = 90;
                        }
                        Game1.gameData.angle -= 4;
                        if (Game1.gameData.angle < 0)
                        {
                            Game1.gameData.angle += 360;
                        }

                        keyTurnCount -= 2;
                    }
                }
                // Visited mark of the destination tile. It is read before MiniMapUpdate marks the
                // tile, so 0 means the player has just entered a tile not seen before.
                int bMapProp = 0;
                //キーパッドの状態を{Up}を入力していたら・・・
                if (Game1.keyInput("up1", keyState, Game1.oldState, mouseState, Game1.mouseOldState) || keyUpCount > 0)
                {
                    // A step only starts or continues while no turn is animating, so the facing
                    // stays fixed for the whole step.
                    if (keyLeftCount == 0 && keyRightCount == 0 && keyTurnCount == 0)
                    {
                        // After the first frame keyUpCount is at most 19, so this stays true until
                        // the counter runs out. The result is 20 frames × 0.05 units = one tile.
                        if (Game1.keyInput("up1", keyState, Game1.oldState, mouseState, Game1.mouseOldState) || keyUpCount < 20)
                        {
                            newPosition = Game1.gameData.position;
                            Vector3 newPosition_1 = Game1.gameData.position;
                            //↑１ブロック先を事前に取得する
                            if (keyUpCount == 0)
                            {
                                pos_bk = newPosition;

                                keyUpCount = 20;

                                newPosition = Game1.gameData.position - new Vector3(1f * (float)Math.Sin(MathHelper.ToRadians(Game1.gameData.angle + angu[0])), 0f, 1f * (float)Math.Cos(MathHelper.ToRadians(Game1.gameData.angle + angu[0])));
                            }

                            //判定を投げて押したキーによって最良ルートを選択する。

                            for (i = 0; i < angu.Length; i++)
                            {
                                // The whole-tile probe is only tested on the first frame. If the
                                // next tile is blocked, the position stays put and keyUpCount
                                // becomes 1. The decrement below then ends the step in this same
                                // frame.
                                if (BgCollision(newPosition) && keyUpCount == 20)
                                {
                                    //ブロックが検知できたら位置を元に戻して終了する。
                                    Game1.gameData.position = newPosition_1;
                                    keyUpCount = 1;
                                    break;
                                }
                                else
                                {
                                    //なにもなかったら0.05加算した座標系を作り、その座標先が通れるか判定する。
                                    Vector3 newPosition2;
                                    // Tries a 0.05-unit move at each offset in turn and keeps the
                                    // first one that lands on a walkable cell. If all seven are
                                    // blocked, the position is unchanged this frame.
                                    newPosition2 = Game1.gameData.position - new Vector3(0.05f * (float)Math.Sin(MathHelper.ToRadians(Game1.gameData.angle + angu[i])), 0f, 0.05f * (float)Math.Cos(MathHelper.ToRadians(Game1.gameData.angle + angu[i])));

                                    if (!BgCollision(newPosition2))
                                    {
                                        Game1.gameData.position = newPosition2;
                                        break;
                                    }

                                }
                            }
                        }

                        // Uses up one frame of the step; when this reaches 0, the step finishes
                        // below.
                        keyUpCount--;

                        if (keyUpCount == 0)
                        {
                            // Snaps to the tile centre so that float drift does not build up.
                            // Example: 7.5 - 20 × 0.05 may come out as 6.4999, and (int)6 + 0.5
                            // gives 6.5. Truncating is enough because BgCollision rejects negative
                            // coordinates.
                            Game1.gameData.position = new Vector3(((int)Game1.gameData.position.X) + 0.5f, Game1.gameData.position.Y, ((int)Game1.gameData.position.Z) + 0.5f);

                            //一つ前と座標が違う場合のみ・・・
                            if (pos_bk == Game1.gameData.position)
                            {
                                return;
                            }

                            // Read before MiniMapUpdate below overwrites this tile's mark.
                            bMapProp = Game1.gameData.mapProp[((int)Game1.gameData.position.Z) * MAP_X_MAX + ((int)Game1.gameData.position.X)];

                            Console.WriteLine(bMapProp);
                            Console.WriteLine(Game1.gameData.map[((int)Game1.gameData.position.Z) * MAP_X_MAX + ((int)Game1.gameData.position.X)]);

                            //現在通路にいるときはエンカウント次の場合
                            if (Game1.gameData.map[((int)Game1.gameData.position.Z) * MAP_X_MAX + ((int)Game1.gameData.position.X)] == 1 && Game1.gameData.map[((int)newPosition.Z) * MAP_X_MAX + ((int)newPosition.X)] != 2)
                            {
                                //エンカウント確率を算出
                                Random rnd = new Random((int)(DateTime.Now.Ticks));
                                // Returns 0 to eEncount-1, so a battle starts with probability
                                // 1/eEncount. Example: from 30, after 29 steps without a battle
                                // the value reaches 1, and Next(1) always returns 0.
                                int a = rnd.Next(eEncount);

                                //確率がヒットしたらバトルへ
                                if (a == 0 && !(Game1.gameData.enemyOff))
                                {
                                    Game1.battle.battleNo = 0;
                                    Game1.battle.MonCount = 0;
                                    Game1.gameData.battleFlg = true;

                                    // After each battle the next encounter starts out less likely
                                    // (1 in 35) than the initial 1 in 30.
                                    eEncount = 35;

                                }
                                else
                                {
                                    eEncount--;
                                    if (eEncount < 1)
                                    {
                                        eEncount = 1;
                                    }
                                    Console.WriteLine(bMapProp);

                                    //マップチェンジ後に通路を通ったか
                                    if (bMapProp == 0)
                                    {
                                        Game1.bonusP++;

                                        // Equality test: bonusP must land exactly on the
                                        // threshold, which then moves up by bonusPPlus. Example:
                                        // if bonusPPlus is 10, payouts come at 10, 20, 30 … new
                                        // tiles.
                                        if (Game1.bonusP == Game1.bonusPMax)
                                        {
                                            Game1.mes.No = 6;
                                            Game1.mes.time = 30;

                                            // The multiplier goes up with each payout but is
                                            // capped at 3.
                                            if (Game1.bonusPLv < 3)
                                            {
                                                Game1.bonusPLv++;
                                            }

                                            // Finds the bonusGold entry for the current level and
                                            // floor, where the floor is the single digit at index
                                            // 5 of dungeonTxt. A shorter ID or a non-digit there
                                            // throws. Example: Gold 100 at bonusPLv 2 pays 200.
                                            for (int j = 0; j < 25; j++)
                                            {
                                                if (Game1.gameData.DungeonLvNow == Game1.bonusGold[j].Lv)
                                                {
                                                    if (int.Parse(Game1.gameData.dungeonTxt.Substring(5, 1)) == Game1.bonusGold[j].Floor)
                                                    {
                                                        Game1.mes.ini((Game1.bonusGold[j].Gold * Game1.bonusPLv) + "ゴールドを発見した");

                                                        Game1.gameData.TotalGold += (Game1.bonusGold[j].Gold * Game1.bonusPLv);

                                                        break;

                                                    }
                                                }
                                            }
                                            Game1.bonusPMax += Game1.bonusPPlus;
                                        }

                                    }

                                }

                            }

                            //壁判定がとれたところでブロック上にいた場合のメッセージ表示。
                            BgCollision2(Game1.gameData.position);
                            //MAP画面にマップ状態を反映
                            MiniMapUpdate(Game1.gameData.position);
                        }

                    }
                }
                // Saved for the next frame's keyInput calls. This only happens while no message is
                // shown and the step did not return early.
                Game1.oldState = keyState;

                Game1.mouseOldState = mouseState;
            }
            // Places the eye 0.7 units behind the position along (sin a, 0, cos a), looking at the
            // position. Example: at angle 0 the eye sits at +0.7 Z looking toward -Z, which is the
            // direction of travel.
            viewMatrix = Matrix.CreateLookAt(Game1.gameData.position + new Vector3((float)Math.Sin(MathHelper.ToRadians(Game1.gameData.angle)) * 0.7f, 0, (float)Math.Cos(MathHelper.ToRadians(Game1.gameData.angle)) * 0.7f), Game1.gameData.position, Vector3.Up);

            // Handles the answer to a message. An answer of 0 queues this tile's script, named
            // dungeonTxt plus two-digit X and Z (x 3, z 7 gives "…0307"). An answer of 1 leaves
            // the dungeon.
            if (Game1.mes.ret1 == 1)
            {
                Game1.mes.ret1 = 0;
                if (Game1.mes.ret2 == 0)
                {
                    Game1.gameData.stScriptFile = Game1.gameData.dungeonTxt + ((int)Game1.gameData.position.X).ToString("00") + ((int)Game1.gameData.position.Z).ToString("00");
                    Game1.gameData.dungeonX = (int)Game1.gameData.position.X;
                    Game1.gameData.dungeonZ = (int)Game1.gameData.position.Z;
                    Game1.gameData.scriptFlg = true; ;
                }

                if (Game1.mes.ret2 == 1)
                {
                    // Leaves the dungeon through the common1 script at a per-level label, then
                    // restores both party members. For levels outside 1–5, stArrayData2 keeps its
                    // previous value.
                    Game1.gameData.scene = Game1.Scene.Script;
                    Game1.gameData.dungeonFlg = false;
                    Game1.gameData.stScriptFile = "common1";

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
                    Game1.gameData.dungeon.returnFlg = true;

                    // Assumes pcArray[0] and [1] both hold Pc objects; if either does not, the
                    // as-cast gives null and the next line throws.
                    Pc priPc = Game1.gameData.pcArray[0] as Pc;
                    priPc.hp = priPc.MHp;
                    priPc.mp = priPc.MMp;
                    priPc.jyotai = 0;
                    Game1.gameData.pcArray[0] = priPc;

                    Pc subPc = Game1.gameData.pcArray[1] as Pc;
                    subPc.hp = subPc.MHp;
                    subPc.mp = subPc.MMp;
                    subPc.jyotai = 0;
                    Game1.gameData.pcArray[1] = subPc;

                }
            }
        }

        /// <summary>
        /// 壁の判定
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        private bool BgCollision(Vector3 pos)
        {
            //マップの範囲外……移動不可
            if (pos.X < 0 || pos.X >= MAP_X_MAX || pos.Z < 0 || pos.Z >= MAP_Z_MAX)
            {
                // Returns true when the point is blocked. The float check runs before truncation,
                // so -0.3 counts as outside even though (int)-0.3 would give 0.
                return true;
            }

            // Codes 1, 3, 4, 5 and 6 are walkable; 2, 0 and any other code block movement.
            if (Game1.gameData.map[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)] == 1) //通路
            {
                return false; //移動可能
            }
            else if (Game1.gameData.map[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)] == 4 || Game1.gameData.map[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)] == 5 || Game1.gameData.map[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)] == 6) //★▼▲
            {
                return false; //移動可能
            }
            else if (Game1.gameData.map[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)] == 3) //◇
            {
                return false; //移動可能
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// ブロック上の判定
        /// </summary>
        /// <param name="pos"></param>
        private void BgCollision2(Vector3 pos)
        {
            // Code 5 sets up message No 1 with comCount 2; Update later reads the answer from
            // mes.ret1 and ret2.
            if (Game1.gameData.map[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)] == 5)
            {
                Game1.mes.comCount = 2;
                Game1.mes.No = 1;
                Game1.mes.ini("");
            }
            if (Game1.gameData.map[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)] == 4)
            {
                // Names the tile script after the map ID plus zero-padded X and Z. dungeonX and
                // dungeonZ are kept so that dungeonModefy can later open this cell.
                Game1.gameData.stScriptFile = Game1.gameData.dungeonTxt + ((int)pos.X).ToString("00") + ((int)pos.Z).ToString("00");
                Game1.gameData.dungeonX = (int)pos.X;
                Game1.gameData.dungeonZ = (int)pos.Z;

                Game1.gameData.scriptFlg = true; ;
            }

            // Code 6 leaves the dungeon at once, just like answer 1 in Update, but does not set
            // returnFlg.
            if (Game1.gameData.map[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)] == 6)
            {
                Game1.gameData.scene = Game1.Scene.Script;
                Game1.gameData.dungeonFlg = false;
                Game1.gameData.stScriptFile = "common1";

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
                Pc priPc = Game1.gameData.pcArray[0] as Pc;
                priPc.hp = priPc.MHp;
                priPc.mp = priPc.MMp;
                priPc.jyotai = 0;
                Game1.gameData.pcArray[0] = priPc;

                Pc subPc = Game1.gameData.pcArray[1] as Pc;
                subPc.hp = subPc.MHp;
                subPc.mp = subPc.MMp;
                subPc.jyotai = 0;
                Game1.gameData.pcArray[1] = subPc;

                Game1.gameData.script.Goto("tAdv");
            }

            // Code 3 queues the tile script in the same way as code 4.
            if (Game1.gameData.map[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)] == 3)
            {
                Game1.gameData.stScriptFile = Game1.gameData.dungeonTxt + ((int)pos.X).ToString("00") + ((int)pos.Z).ToString("00");
                Game1.gameData.dungeonX = (int)pos.X;
                Game1.gameData.dungeonZ = (int)pos.Z;

                Game1.gameData.scriptFlg = true; ;
            }

        }

        /// <summary>
        /// 地図情報を更新する
        /// </summary>
        /// <param name="pos"></param>
        public void MiniMapUpdate(Vector3 pos)
        {
            // Marks the tile: 2 for codes 4 and 5, 3 for code 6, and 1 for anything else. Any
            // nonzero mark counts as visited, both in DoMapDsp and in Update's first-visit test.
            switch (Game1.gameData.map[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)])
            {
                case 4:
                    Game1.gameData.mapProp[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)] = 2;
                    break;
                case 5:
                    Game1.gameData.mapProp[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)] = 2;
                    break;
                case 6:
                    Game1.gameData.mapProp[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)] = 3;
                    break;
                default:
                    Game1.gameData.mapProp[((int)pos.Z) * MAP_X_MAX + ((int)pos.X)] = 1;
                    break;

            }
        }

        /// <summary>
        /// 地図情報の描画
        /// </summary>
        public void DoMapDsp()
        {

            // NonPremultiplied blending lets the alpha of 100 below draw the tiles translucently.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            int pX = 0;
            int pZ = 0;

            //メインキャラクターの現在位置周り9*9マスを取得する
            for (int l = ((int)Game1.gameData.position.X) - 4; l <= ((int)Game1.gameData.position.X) + 4; l++)
            {
                for (int j = ((int)Game1.gameData.position.Z) - 4; j <= ((int)Game1.gameData.position.Z) + 4; j++)
                {
                    // Off-map cells are skipped but still advance pZ, which keeps the window
                    // aligned with the player at the centre.
                    if (l >= 0 && j >= 0 && j < MAP_Z_MAX && l < MAP_X_MAX)
                    {

                        // Only visited cells are drawn, so the map reveals itself as the player
                        // walks.
                        if (Game1.gameData.mapProp[j * MAP_X_MAX + l] == 1 || Game1.gameData.mapProp[j * MAP_X_MAX + l] == 2 || Game1.gameData.mapProp[j * MAP_X_MAX + l] == 3)
                        {
                            if (Game1.gameData.mapProp[j * MAP_X_MAX + l] == 1) //床																																					
                            {
                                spriteBatch.Draw(Game1.AuMap[0], new Vector2(100 + 16 * pX, 200 + 16 * pZ), new Color(255, 255, 255, 100));
                            }

                            if (Game1.gameData.mapProp[j * MAP_X_MAX + l] == 2) //★
                            {
                                spriteBatch.Draw(Game1.AuMap[4], new Vector2(100 + 16 * pX, 200 + 16 * pZ), new Color(255, 255, 255, 100));
                            }
                            if (Game1.gameData.mapProp[j * MAP_X_MAX + l] == 3) //◇
                            {
                                spriteBatch.Draw(Game1.AuMap[5], new Vector2(100 + 16 * pX, 200 + 16 * pZ), new Color(255, 255, 255, 100));
                            }
                            // Draws an edge where the neighbour is a wall or the map border. The
                            // border checks short-circuit first, so the neighbour index never goes
                            // outside the array. Bottom and right edges are offset by one 16 px
                            // cell.
                            if (j == 0 || Game1.gameData.map[(j - 1) * MAP_X_MAX + l] == 2)  //上
                            {
                                spriteBatch.Draw(Game1.AuMap[1], new Vector2(100 + 16 * pX, 200 + 16 * pZ), new Color(255, 255, 255, 100));
                            }
                            if (j == MAP_Z_MAX - 1 || Game1.gameData.map[(j + 1) * MAP_X_MAX + l] == 2)  //下
                            {
                                spriteBatch.Draw(Game1.AuMap[1], new Vector2(100 + 16 * pX, 200 + 16 * 1 + 16 * pZ), new Color(255, 255, 255, 100));
                            }
                            if (l == 0 || Game1.gameData.map[j * MAP_X_MAX + (l - 1)] == 2) //左
                            {
                                spriteBatch.Draw(Game1.AuMap[2], new Vector2(100 + 16 * pX, 200 + 16 * pZ), new Color(255, 255, 255, 100));
                            }

                            if (l == MAP_X_MAX - 1 || Game1.gameData.map[j * MAP_X_MAX + (l + 1)] == 2) //右
                            {
                                spriteBatch.Draw(Game1.AuMap[2], new Vector2(100 + 16 * 1 + 16 * pX, 200 + 16 * pZ), new Color(255, 255, 255, 100));
                            }

                        }
                    }
                    pZ++;
                }
                pZ = 0;
                pX++;
            }

            //キャラクターの現在位置
            spriteBatch.Draw(Game1.AuMap[3], new Vector2(172f, 272f), null, Color.White, MathHelper.ToRadians(360.0f - Game1.gameData.angle), new Vector2(Game1.AuMap[3].Width / 2, Game1.AuMap[3].Height / 2), new Vector2(1f, 1f), SpriteEffects.None, 0);

            String strMapName = "";

            // Shows the three characters at index 3–5 of the map ID, or nothing when the ID is six
            // characters or fewer.
            if (Game1.gameData.dungeonTxt.Length > 5)
            {
                strMapName = Game1.gameData.dungeonTxt.Substring(3, 3);
            }
            // Black text drawn 1 px down-right under white text gives a drop shadow; the same is
            // done for the bonus multiplier.
            spriteBatch.DrawString(Game1.font, strMapName, new Vector2(11, 11), Color.Black);
            spriteBatch.DrawString(Game1.font, strMapName, new Vector2(10, 10), Color.White);

            spriteBatch.DrawString(Game1.font, "× " + Game1.bonusPLv.ToString(), new Vector2(741, 551), Color.Black);
            spriteBatch.DrawString(Game1.font, "× " + Game1.bonusPLv.ToString(), new Vector2(740, 550), Color.White);


            spriteBatch.End();
        }

        /// <summary>
        /// デバッグ用
        /// </summary>
        /// <param name="font"></param>
        public void DrawXZ(SpriteFont font)
        {

            float x = 1.5f;

            for (int i = 0; i < 20; i++)
            {
                x += 0.05f;
            }

        }


        /// <summary>
        /// マップリストのロード
        /// </summary>
        public void DoReadMapList()
        {
            // Joins all lines with commas and then splits on commas, so each line becomes one
            // mapList entry; a line that itself contains commas would split further. An empty file
            // yields one empty entry.
            file = OpenTitleFile(@"content2\tMap\mapList", FileMode.Open, FileAccess.Read);

            // Uses Shift_JIS so the map list and map files decode as that encoding.
            System.Text.Encoding code = System.Text.Encoding.GetEncoding("Shift_JIS");
            sr = new System.IO.StreamReader(file, code);
            string tLine;
            string st1 = "";
            string st2 = "";
            int cnt = 0;

            while ((tLine = sr.ReadLine()) != null)
            {
                st1 += st2;
                st1 += tLine;
                st2 = ",";
                cnt++;
            }

            System.Array.Resize(ref Game1.gameData.mapList, cnt);

            Game1.gameData.mapList = st1.Split(',');

            sr.Close();
            file.Close();

        }

        /// <summary>
        /// Resolves the path under the title's install location, with backslashes turned into
        /// forward slashes. File.Open throws if the file is missing.
        /// </summary>
        private System.IO.FileStream OpenTitleFile(string filename, System.IO.FileMode mode, System.IO.FileAccess access)
        {
            string titlePath = System.IO.Path.Combine(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation, filename.Replace('\\', '/'));
            return System.IO.File.Open(titlePath, mode, access);
        }

        /// <summary>
        /// マップ読み込み
        /// </summary>
        public void DoRead()
        {
            // Rebuilds all three lists from mapList, one entry per line and in the same order, so
            // a map's index is its line number.
            mapTxtArrayList.Clear();
            mapArrayList.Clear();
            mapPropArrayList.Clear();

            int pMapNo;
            for (pMapNo = 0; pMapNo < Game1.gameData.mapList.Length; pMapNo++)
            {

                string pMapData;
                pMapData = Game1.gameData.mapList[pMapNo];
                // Each line needs at least a file name and a size separated by spaces; otherwise
                // para[1] throws. dungeonTxt later also reads para[2].
                string[] para = pMapData.Split(' ');

                file = OpenTitleFile(@"content2\tMap\" + para[0], FileMode.Open, FileAccess.Read);

                int[] temp = new int[2];
                int[] temp2 = new int[2];

                System.Text.Encoding code = System.Text.Encoding.GetEncoding("Shift_JIS");
                sr = new System.IO.StreamReader(file, code);
                int mapWidth = int.Parse(para[1]);

                // 441 slots (21 × 21), zero-filled. temp2 is never written here, so every map
                // starts with no visited cells.
                System.Array.Resize(ref temp, 441);
                System.Array.Resize(ref temp2, 441);
                string tLine;
                int cnt = 0;
                int cnt2 = 0;

                // ReadToEnd returns a string rather than null. Stripping the line breaks leaves
                // the cell digits contiguous.
                if ((tLine = sr.ReadToEnd()) != null)
                {
                    tLine = tLine.Replace("\n", "");
                    tLine = tLine.Replace("\r", "");

                    // Reads mapWidth × mapWidth single-digit cells and leaves a gap after each row
                    // so that rows start at multiples of MAP_X_MAX. Example: width 10 with stride
                    // 20 puts row 1 at index 20. A width of 20 needs no gap.
                    for (int i = 0; i < mapWidth * mapWidth; i++)
                    {
                        string st = tLine.Substring(i, 1);
                        temp[cnt] = int.Parse(st);
                        cnt2++;
                        cnt++;
                        if (cnt2 == mapWidth)
                        {
                            for (int j = 0; j < MAP_X_MAX - mapWidth; j++)
                            {
                                cnt++;
                            }

                            cnt2 = 0;
                        }
                    }
                }

                mapTxtArrayList.Add(para);
                mapArrayList.Add(temp);
                mapPropArrayList.Add(temp2);

                sr.Close();
                file.Close();

            }
        }

        /// <summary>
        /// ダンジョンIDをセットする
        /// </summary>
        /// <param name="dungeonTxt"></param>
        public void dungeonTxt(String dungeonTxt)
        {
            // Finds the map-list entry whose ID matches. If none matches, pMapNo ends up equal to
            // the list count, and the loops below leave map and mapProp as they were.
            int pMapNo = 0;
            Game1.gameData.pDungeonTxt = dungeonTxt;
            Game1.gameData.dungeonTxt = dungeonTxt;

            foreach (string[] pTempArray in mapTxtArrayList)
            {
                if (dungeonTxt == pTempArray[0])
                {
                    // Sizes come from the map-list line and replace the stride used for all map
                    // indexing from here on.
                    MAP_X_MAX = int.Parse(pTempArray[1]);
                    MAP_Z_MAX = int.Parse(pTempArray[2]);
                    break;
                }
                pMapNo++;
            }

            Game1.gameData.dungeonMapNo = pMapNo;

            int pCnt = 0;
            foreach (int[] pTempArray in mapArrayList)
            {
                if (pMapNo == pCnt)
                {
                    // Arrays are references, so gameData.map and mapProp share storage with the
                    // list entries. Edits and visited marks therefore persist when this map is
                    // selected again.
                    Game1.gameData.map = pTempArray;
                    break;
                }
                pCnt++;
            }

            pCnt = 0;
            foreach (int[] pTempArray in mapPropArrayList)
            {
                if (pMapNo == pCnt)
                {
                    Game1.gameData.mapProp = pTempArray;
                    break;
                }
                pCnt++;
            }
        }

        /// <summary>
        /// ダンジョンの修正 - 移動不可場所が通れるように変更。
        /// </summary>
        /// <param name="dungeonTxt"></param>
        public void dungeonModefy(string dungeonTxt)
        {
            // Runs only when the flag is set, and clears it so that each request opens one cell.
            if (!Game1.gameData.dungeonModefy)
            {
                return;
            }
            // Turns the cell last recorded by a tile script (dungeonX, dungeonZ) into a passage
            // (code 1), which BgCollision and DoDraw then treat as walkable floor.
            Game1.gameData.map[int.Parse(Game1.gameData.dungeonZ.ToString()) * int.Parse(MAP_X_MAX.ToString()) + int.Parse(Game1.gameData.dungeonX.ToString())] = 1;

            // Stores the edited map back at its list index, so reselecting the map keeps the
            // opened cell.
            mapArrayList[Game1.gameData.dungeonMapNo] = Game1.gameData.map;

            Game1.gameData.dungeonModefy = false;
        }
    }
}
