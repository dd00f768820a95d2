/*
 * Runs the in-game pause menu as a frame-by-frame state machine. DoUpdate reads keyboard and mouse
 * input and moves the integer prim between screens for items, magic, equipment, status, the
 * dungeon map and saving, and DoDraw renders whichever screen prim names. The two methods share
 * the cursor array primSelect, the candidate list arrayItemEq and the before/after stat fields, so
 * DoUpdate has to run before DoDraw in a frame for the equipment preview to match the highlighted
 * entry. Equipping is a chain of states: choose a character, choose a slot, build the candidate
 * list, browse it with a live stat comparison, then write the change into the Pc object and return
 * to slot selection. Characters, inventory and scene flags are read from and written to the static
 * Game1 and its gameData.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GARVORO
{
	/// <summary>
	/// Keeps only cursors, preview values and textures of its own. The drawing code reads
	/// pcArray[0] and pcArray[1] as Pc on every pass without a null check, so both entries must
	/// hold a Pc while the menu is open.
	/// </summary>
	public class MenuWindow
	{

		#region メニューウインドウ
		
		int SwNo;

		/// <summary>
		/// Borrowed from the caller; DoDraw wraps its own Begin and End around it, while StatusDraw
		/// draws into a batch the caller has already begun.
		/// </summary>
		SpriteBatch spriteBatch;	//文字表示用

		ContentManager Content;
		GraphicsDeviceManager graphics;
		SpriteFont font;

		Texture2D texMenuWindow;
		/// <summary>
		/// Fourteen slots, of which the constructor fills 0 through 9. The top menu draws them down
		/// the left column in the order 1, 2, 8, 0, 3, 5, 7, 9, so an array index is not the same
		/// as the menu row it appears on.
		/// </summary>
		Texture2D[] menuID=new Texture2D[14];


		
		public bool menuWindowFlg;
		/// <summary>
		/// Each field ending in 1 holds the character's current value and each field ending in 2
		/// the value the highlighted candidate would give; the prim 50 block of DoUpdate fills both
		/// sides and DoDraw prints a row only when the two differ.
		/// </summary>
		int PcBukiAtk1;
		int PcBukiAtk2;
		int PcProtector1;
		int PcProtector2;
		int PcHit1;
		int PcHit2;
		int PcCri1;
		int PcCri2;
		/// <summary>
		/// Index into the Pc protector arrays chosen while applying armour: 0 head, 1 body, 2
		/// shield, the same order DoDraw uses when it labels ProtectorName[0], [1] and [2].
		/// </summary>
		int ProtectorNo;
		
		int[] primY_Save=new int[5];
		int primY;

		int[] KeyNo=new int[2];

		/// <summary>
		/// Cursor positions per screen: [0] top menu row 0 to 7, [1] index handed to magicWindow in
		/// state 12, [2] which of the two characters (0 or 1), [3] equipment slot (0 weapon, 1
		/// shield, 2 head, 3 body), [4] and [5] row and column in the two-column candidate grid,
		/// and [6] the flat list index, moved together with them so it stays 2*[4]+[5].
		/// </summary>
		int[] primSelect = new int[7];

		/// <summary>
		/// Current screen. 0 is the top menu; 10 items, 20 and 22 magic, 30, 40, 45, 50 and 60 the
		/// equip flow, 70 and 80 status, 13 the dungeon map, 100 saving. DoUpdate and DoDraw each
		/// test it with separate ifs.
		/// </summary>
		public int prim;
		/// <summary>
		/// Colours for the comparison values: [0] attack, [1] defence, [2] hit, [3] critical, [4]
		/// to [6] the three weapon stat bonuses. Blue means the candidate raises the value, red
		/// lowers it, white leaves it unchanged.
		/// </summary>
		Color[] col = new Color[10]; 

		/// <summary>
		/// Weapon stat bonuses in the order dexterity, agility, intelligence, as DoDraw labels
		/// them; the 1 array is the current weapon and the 2 array the candidate.
		/// </summary>
		int[] PcBukiPlus1 = new int[3];
		int[] PcBukiPlus2 = new int[3];

		string ExplanationTop = "";
		string name = "";
 
		/// <summary>
		/// Candidates for the slot being equipped, cleared and refilled from gameData.arrayItem
		/// each time the prim 45 block runs. The grid cursor can sit past its last entry, and such
		/// a position selects a blank Item that empties the slot when applied.
		/// </summary>
		ArrayList arrayItemEq = new ArrayList();

		Texture2D MessWindow;
		int comSu;

		Magic magic = new Magic();
		
		#endregion


		/// <summary>
		/// Stores the shared drawing objects and loads every menu texture up front from the gDunSys
		/// content folder; ContentManager.Load throws if one of these assets is missing, so
		/// construction fails rather than the first draw.
		/// </summary>
		public MenuWindow(SpriteBatch spriteBatch, ContentManager Content, GraphicsDeviceManager graphics, SpriteFont font)
		{
			this.spriteBatch = spriteBatch;	//初期化
			this.Content = Content;
			this.graphics = graphics;
			this.font = font;


			#region メニューウインドウ


			MessWindow = Content.Load<Texture2D>("gDunSys\\MessWindow");	//メニューウインドウ
			
			
			texMenuWindow = Content.Load<Texture2D>("gDunSys\\menubkgr");	//メニューウインドウ
			menuID[0] = Content.Load<Texture2D>("gDunSys\\menu2");	//メニューウインドウ
			menuID[1] = Content.Load<Texture2D>("gDunSys\\menu3");	//メニューウインドウ
			menuID[2] = Content.Load<Texture2D>("gDunSys\\menu4");	//メニューウインドウ
			menuID[3] = Content.Load<Texture2D>("gDunSys\\area");	//メニューウインドウ
			menuID[4] = Content.Load<Texture2D>("gDunSys\\menu1");	//メニューウインドウ
			menuID[5] = Content.Load<Texture2D>("gDunSys\\menu5");	//メニューウインドウ
			menuID[6] = Content.Load<Texture2D>("gDunSys\\menu6");	//メニューウインドウ
			menuID[7] = Content.Load<Texture2D>("gDunSys\\menu7");	//メニューウインドウ
			menuID[8] = Content.Load<Texture2D>("gDunSys\\menu8");	//メニューウインドウ
			menuID[9] = Content.Load<Texture2D>("gDunSys\\menu9");	//メニューウインドウ
			
			#endregion
		}
		/// <summary>
		/// Refilled from pcArray at the start of every DoDraw, so drawing always uses the current
		/// party members.
		/// </summary>
		Pc[] player = new Pc[2];

		////更新//////////////////////////////////////////////////////////////////////////////////////////////
		/// <summary>内部処理</summary>
		////////////////////////////////////////////////////////////////////////////////////////////////
		public void DoUpdate()
        {
            comSu = 6;

			// Input is read once here and every block below compares it with Game1.oldState and
			// Game1.mouseOldState. The prim blocks are separate ifs, so a block that changes prim
			// lets a later block for the new value run in the same call; pushing on slot selection
			// moves 40 to 45, and the 45 block then builds the list and moves straight on to 50
			// before the method returns.
			KeyboardState keystate = Keyboard.GetState();
			MouseState mouseState = Mouse.GetState();

			//メニュー=========================================================

			if(prim==0)
			{
				// Up and down wrap around the eight rows: up from 0 goes to 7 and down from 7 goes
				// to 0.
				if(Game1.keyInput("up", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					if(primSelect[0]>0){primSelect[0]--;}else{primSelect[0]=7;}
				}
				if(Game1.keyInput("down", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					if(primSelect[0]<7){primSelect[0]++;}else{primSelect[0]=0;}
				}
				// Closing the menu puts the scene back according to whichever map flag is set. The
				// three checks run in order, so if more than one flag is true the last match wins
				// and Dungeon takes priority over both field maps.
				if(Game1.keyInput("cancel", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					Game1.SePlay("A1_18278");//キャンセル
					Game1.gameData.menuWindowFig=false;
					if(Game1.gameData.fldMapFlg==true)
					{
						Game1.gameData.scene=Game1.Scene.fldMap;
					}
					if(Game1.gameData.fldMapFlg2==true)
					{
						Game1.gameData.scene=Game1.Scene.fldMap2;
					}
					if(Game1.gameData.dungeonFlg==true)
					{
						Game1.gameData.scene=Game1.Scene.Dungeon;
					}
					// Resetting the row makes the menu reopen on its first entry.
					primSelect[0]=0;
				}
				if(Game1.keyInput("push", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					Game1.SePlay("A1_19293");//決定

					// Rows 0 to 3 and 5 open their screens by setting prim. Row 4 opens the map
					// only inside a dungeon and otherwise does nothing, which matches the grey map
					// icon DoDraw shows outside dungeons. Row 6 leaves for the Option scene and
					// row 7 sets Game1.mes to message number 7.
					switch(primSelect[0])
					{
						case 0:
							prim=10;
							break;
						case 1:
							prim=20;
							break;
						case 2:
							prim=30;
							break;
						case 3:
						    prim = 70;
                            break;
						case 4:
							if(Game1.gameData.dungeonFlg==true)
							{
								prim=13;
							}
							break;
						case 5:
							prim=100;
							break;
						case 6:
							Game1.gameData.scene = Game1.Scene.Option;
							break;
						case 7:
							Game1.mes.No=7;
							Game1.mes.ini("");
							break;
					}
					
					primY=0;
					// Storing this frame's input as the previous state here, before the newly
					// chosen screen's block runs later in this same call, makes that block compare
					// the input against itself.
					Game1.oldState=keystate;
					Game1.mouseOldState=mouseState;
				}
			}

			//セーブ========================================================

			if (prim == 100)
			{
				// DataSelect moves between 0 and 3 and stops at either end instead of wrapping.
				if (Game1.keyInput("up", keystate, Game1.oldState, mouseState, Game1.mouseOldState) && Game1.systemData.DataSelect > 0)
				{
					Game1.systemData.DataSelect--;
				}

				if (Game1.keyInput("down", keystate, Game1.oldState, mouseState, Game1.mouseOldState) && Game1.systemData.DataSelect < 3)
				{
					Game1.systemData.DataSelect++;
				}

				if (Game1.keyInput("cancel", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					prim = 0;
				}

				// Pushing writes the game data and then the system data and shows a completion
				// message through Game1.mes; prim stays 100, so the save screen stays open
				// afterwards.
				if (Game1.keyInput("push", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					StorageControl.DataSave();
					StorageControl.SystemSave();
					Game1.mes.No = 5; 
					Game1.mes.ini("セーブが完了しました");
				}
			}

			//アイテム======================================================

			if(prim==10)
			{
				Game1.itemWindow.Update(0);//引数　使用中ならば0
			}

			//魔法==========================================================

			if(prim==20)
			{
				// The character choice is clamped to 0 or 1, one per party member drawn in the
				// panel; confirming moves to 22 and carries primSelect[2] along as the chosen
				// character.
				if(Game1.keyInput("up", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					if(primSelect[2]>0){primSelect[2]-=1;}
				}
				if(Game1.keyInput("down", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					if(primSelect[2]<1){primSelect[2]+=1;}
				}
				if(Game1.keyInput("cancel", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					Game1.SePlay("A1_18278");//キャンセル
					prim=0;
				}
				if(Game1.keyInput("push", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					Game1.SePlay("A1_19293");//決定
					prim=22;
					Game1.oldState=keystate;
					Game1.mouseOldState=mouseState;
				}
			}

			if (prim == 22)
			{
				// While in state 22 the magic window is updated every frame with the index of the
				// character picked on the previous screen.
				Game1.magicWindow.Update(primSelect[2]);
			}

		    // Up and down still move primSelect[2] here, and DoDraw builds the status page from
		    // that index, so the page switches between the two characters while it is open. Cancel
		    // and push both return to the character list at 70; only cancel plays a sound.
		    if (prim == 80)  //自分のステータス
		    {
		        if (Game1.keyInput("up", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
		        {
		            if (primSelect[2] > 0)
		            {
		                primSelect[2] -= 1;
		            }
		        }
		        if (Game1.keyInput("down", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
		        {
		            if (primSelect[2] < 1)
		            {
		                primSelect[2] += 1;
		            }
		        }
		        if (Game1.keyInput("cancel", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
		        {
		            Game1.SePlay("A1_18278"); //キャンセル
		            prim = 70;
		            Game1.oldState = keystate;
		            Game1.mouseOldState = mouseState;
		        }
		        if (Game1.keyInput("push", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
		        {
		            prim = 70;
		            Game1.oldState = keystate;
		            Game1.mouseOldState = mouseState;
		        }
		    }

		    //ステータス====================================================

		    if(prim==70)
			{
				// Same two-entry character choice as the magic list; confirming opens the detailed
				// page at 80 for primSelect[2].
				if(Game1.keyInput("up", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					if(primSelect[2]>0){primSelect[2]-=1;}
				}
				if(Game1.keyInput("down", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					if(primSelect[2]<1){primSelect[2]+=1;}
				}
					if(Game1.keyInput("cancel", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
					{
						Game1.SePlay("A1_18278");//キャンセル
						prim=0;
					}
					if(Game1.keyInput("push", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
					{
						Game1.SePlay("A1_19293");//決定
						prim=80;
						Game1.oldState=keystate;
						Game1.mouseOldState=mouseState;
					}
			}

			//魔法02========================================================

			if(prim==12)
			{
				Game1.magicWindow.Update(primSelect[1]);

				// magicWindow.SwNo values 99 and 98 both end this state the same way, by setting
				// prim to 2.
				if(Game1.magicWindow.SwNo==99)
				{
					prim=2;
				}
				if(Game1.magicWindow.SwNo==98)
				{
					prim=2;
				}
			}

			//マップ=========================================================

			if(prim==13)
			{
				// The map screen reacts only to cancel, which returns to the top menu.
				if(Game1.keyInput("cancel", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					Game1.SePlay("A1_18278");//キャンセル
					prim=0;
				}
			}

			//装備===========================================================

			if(prim==30)
			{
				// Character choice for equipping; confirming enters slot selection at 40 with
				// primSelect[2] naming the character whose gear is changed.
				if(Game1.keyInput("up", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					if(primSelect[2]>0){primSelect[2]-=1;}
				}
				if(Game1.keyInput("down", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					if(primSelect[2]<1){primSelect[2]+=1;}
				}
					if(Game1.keyInput("cancel", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
					{
						Game1.SePlay("A1_18278");//キャンセル
						prim=0;
					}
					if(Game1.keyInput("push", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
					{
						Game1.SePlay("A1_19293");//決定
						prim=40;
						Game1.oldState=keystate;
						Game1.mouseOldState=mouseState;
					}
			}
			if(prim== 40 ) //可変
            {
				// Copies the character's current attack and defence into the before-side fields on
				// every frame of slot selection.
				Pc pc=Game1.gameData.pcArray[primSelect[2]] as Pc;
  				PcBukiAtk1 = pc.BukiAtk;
			
				
				PcProtector1=pc.def;
				// The keyboard is read again here, replacing the state read at the top of the
				// method for the rest of this call.
				keystate = Keyboard.GetState();

				if(Game1.keyInput("up", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					if(primSelect[3]>0){primSelect[3]--;}
				}
				if(Game1.keyInput("down", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					// Four slots, clamped at both ends without wrapping: 0 weapon, 1 shield, 2
					// head, 3 body.
					if(primSelect[3]<3){primSelect[3]++;}
				}
				if(Game1.keyInput("push", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{
					// Push moves on without a sound; because the 45 block comes later in this
					// method, the candidate list is built in this same call.
					prim=45;
				}
				if(Game1.keyInput("cancel", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
				{	
					prim=30;
				}
				// The previous states are stored on every frame spent in this state, not only when
				// a key moves the selection.
				Game1.oldState=keystate;
				Game1.mouseOldState=mouseState;
			}

			// Runs for a single frame: it empties arrayItemEq, refills it for the chosen slot and
			// character, and moves straight to 50, so the list reflects the inventory at the
			// moment the slot was picked.
			if(prim==45)
			{
                //装備できるやつを出す
				//装備できる武器は装備武器
                //装備できる鎧は装備鎧
                //装備できる盾は装備鎧
                arrayItemEq.Clear();
                // Weapons are items with Type3 1. The character's job is reduced to a class number
                // and an item is listed when its wClassNo flag for that class is set. Jobs 3, 4
                // and 5 share class 1, and job 0 maps to 99, which matches none of the three
                // flags, so that job is offered no weapons.
                if (primSelect[3] == 0)//装備が武器の場合
                {
                    foreach (Item item in Game1.gameData.arrayItem)
                    {
                        if (item.Type3 == 1)
                        {
                            int jobClass = 0;
                            Pc pc = Game1.gameData.pcArray[primSelect[2]] as Pc;
                            switch (pc.job)
                            {
                                case 0://ビショップ
                                    jobClass = 99;
                                    break;
                                case 1://ファイター
                                    jobClass = 0;
                                    break;
                                case 2://メイジー
                                    jobClass = 2;
                                    break;
                                case 3://モンク
                                    jobClass = 1;
                                    break;
                                case 4://ローグ
                                    jobClass = 1;
                                    break;
                                case 5://ロード
                                    jobClass = 1;
                                    break;
                            }
                            if ((item.weapon.wClassNo[0] == true && jobClass == 0) ||
                                (item.weapon.wClassNo[1] == true && jobClass == 1) ||
                                (item.weapon.wClassNo[2] == true && jobClass == 2))
                            {
                                arrayItemEq.Add(item);
                            }
                        }
                    }
                }
                // Armour is Type3 3 and has five class flags. Jobs 1, 3, 4, 5 and 2 map to classes
                // 0, 1, 2, 3 and 4 in that order, and job 0 again maps to 99 and matches nothing.
                if (primSelect[3] != 0)//装備が防具の場合
                {
                    foreach (Item item in Game1.gameData.arrayItem)
                    {
                        if (item.Type3 == 3)//防具なら
                        {
                            int jobClass = 0;
                            Pc pc = Game1.gameData.pcArray[primSelect[2]] as Pc;
                            switch (pc.job)
                            {
                                case 0://ビショップ
                                    jobClass = 99;
                                    break;
                                case 1://ファイター
                                    jobClass = 0;
                                    break;
                                case 2://メイジー
                                    jobClass = 4;
                                    break;
                                case 3://モンク
                                    jobClass = 1;
                                    break;
                                case 4://ローグ
                                    jobClass = 2;
                                    break;
                                case 5://ロード
                                    jobClass = 3;
                                    break;
                            }
                            if ((item.protector.wClassNo[0] == true && jobClass == 0) ||
                                (item.protector.wClassNo[1] == true && jobClass == 1) ||
                                (item.protector.wClassNo[2] == true && jobClass == 2) ||
                                (item.protector.wClassNo[3] == true && jobClass == 3) ||
                                (item.protector.wClassNo[4] == true && jobClass == 4))
                            {
                                // An item that passes the class check must also fit the slot: the
                                // shield slot takes wType 2, the head slot wType 0 and the body
                                // slot wType 1.
                                switch (primSelect[3])
                                {
                                    case 1: //盾装備選択時
                                        if (item.protector.wType == 2)
                                        {
                                            arrayItemEq.Add(item);
                                        }
                                        break;
                                    case 2://兜装備選択時
                                        if (item.protector.wType == 0)
                                        {
                                            arrayItemEq.Add(item);
                                        }
                                        break;
                                    case 3://鎧装備選択時
                                        if (item.protector.wType == 1)
                                        {
                                            arrayItemEq.Add(item);
                                        }
                                        break;
                                }


                            }
                        }
                    }
                }

                // Leaving 45 immediately keeps the list from being rebuilt on later frames, so the
                // grid cursor in state 50 indexes a stable list.
                prim = 50;

            }
		     // Navigates a two-column grid in which the flat index primSelect[6] moves with the
		     // row and column. Down requires Count+1 > index+2, so its target is at most Count;
		     // right from column 0 requires Count+1 > index. With Count 3: from index 0 down is
		     // allowed (4 > 2) and lands on 2; from 2 down is refused (4 > 4 fails) but right is
		     // allowed (4 > 2) and lands on 3, the blank entry past the last item.
		     if (prim == 50)
		    {
		        if (Game1.keyInput("up", keystate, Game1.oldState, mouseState, Game1.mouseOldState) &&
		            primSelect[4] > 0)
		        {
		            primSelect[6] -= 2;
		            primSelect[4]--;
		        }
		        if (Game1.keyInput("down", keystate, Game1.oldState, mouseState, Game1.mouseOldState) &&
		            arrayItemEq.Count + 1 > primSelect[6] + 2)
		        {
		            primSelect[6] += 2;
		            primSelect[4]++;
		        }
		        if (Game1.keyInput("right", keystate, Game1.oldState, mouseState, Game1.mouseOldState) &&
		            primSelect[5] == 0 && arrayItemEq.Count + 1 > primSelect[6])
		        {
		            primSelect[6]++;
		            primSelect[5]++;
		        }
		        if (Game1.keyInput("left", keystate, Game1.oldState, mouseState, Game1.mouseOldState) &&
		            primSelect[5] > 0)
		        {
		            primSelect[6]--;
		            primSelect[5]--;
		        }
		        // Push hands the highlighted entry to state 60, which comes later in this method
		        // and so applies it in this same call. Cancel returns to slot selection and leaves
		        // the grid cursor where it was.
		        if (Game1.keyInput("push", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
		        {
		            prim = 60;
		        }
		        if (Game1.keyInput("cancel", keystate, Game1.oldState, mouseState, Game1.mouseOldState))
		        {
		            prim = 40;
		        }
                // A cursor at or past the end of the list uses a freshly constructed Item, so the
                // preview compares against whatever a default Item holds.
                Item item;
                if (arrayItemEq.Count > primSelect[6])
                {
                    item = arrayItemEq[primSelect[6]] as Item;
                }
                else
                {
                    item = new Item();
                }

				// Both sides start from the character's current values so that any figure the
				// slot-specific code below leaves alone compares equal, is coloured white and is
				// not drawn by DoDraw.
				Pc pc = Game1.gameData.pcArray[primSelect[2]] as Pc;
                PcBukiAtk1 = pc.BukiAtk;
                PcBukiAtk2 = pc.BukiAtk;
                PcProtector1 = pc.ProtectorDef[0] + pc.ProtectorDef[1] + pc.ProtectorDef[2];
		        PcProtector2 = pc.ProtectorDef[0] + pc.ProtectorDef[1] + pc.ProtectorDef[2];
		        PcHit1 = pc.BukiHit;
				PcHit2 = pc.BukiHit;
		        PcCri1 = pc.BukiCri;
		        PcCri2 = pc.BukiCri;
		        PcBukiPlus1[0] = pc.BukiPlus[0];
				PcBukiPlus2[0] = pc.BukiPlus[0];
		        PcBukiPlus1[1] = pc.BukiPlus[1];
		        PcBukiPlus2[1] = pc.BukiPlus[1];
		        PcBukiPlus1[2] = pc.BukiPlus[2];
		        PcBukiPlus2[2] = pc.BukiPlus[2];


                #region ステータスのパラメーターを比較するのを作る
		        // For a weapon the candidate's attack, hit, critical and stat bonuses become the
		        // after side.
		        if (primSelect[3] == 0)
		        {
		            PcBukiAtk1 = pc.BukiAtk;
		            PcBukiAtk2 = item.weapon.wAtk;
		            PcHit1 = pc.BukiHit;
		            // Hit is floored at Game1.hitData[0].Hit0, and the floor is written onto the
		            // candidate item's weapon data before it is copied into PcHit2.
		            if (Game1.hitData[0].Hit0 > item.weapon.Hit)
		            {
		                item.weapon.Hit = Game1.hitData[0].Hit0;
		            }
		            PcHit2 = item.weapon.Hit;
		            PcCri1 = pc.BukiCri;
		            PcCri2 = item.weapon.Critical;
		            PcProtector1 = pc.ProtectorDef[0] + pc.ProtectorDef[1] + pc.ProtectorDef[2];
		            // A weapon of wType 5 leaves the shield slot ProtectorDef[2] out of the
		            // previewed defence, matching the apply step, which takes the shield off when
		            // such a weapon is equipped.
		            if (item.weapon.wType == 5)
		            {
		                PcProtector2 = pc.ProtectorDef[0] + pc.ProtectorDef[1];
		            }
		            else
		            {
		                PcProtector2 = pc.ProtectorDef[0] + pc.ProtectorDef[1] + pc.ProtectorDef[2];
		            }
		            PcBukiPlus1[0] = pc.BukiPlus[0];
		            PcBukiPlus2[0] = item.weapon.wPlus[0];
		            PcBukiPlus1[1] = pc.BukiPlus[1];
		            if (PcBukiPlus1[1] == 0 && PcBukiPlus2[1] < 0)
		            {
		                PcBukiPlus2[1] = 0;
		            }
		            else
		            {
		                PcBukiPlus2[1] = item.weapon.wPlus[1];
		            }
		            PcBukiPlus1[2] = pc.BukiPlus[2];
		            PcBukiPlus2[2] = item.weapon.wPlus[2];
		        }
		        if (primSelect[3] != 0)
		        {
		            // For armour the after side is the sum of the two other slots plus the
		            // candidate's wDef. Example: head 5, body 10 and shield 3 give 18 now; a head
		            // candidate with wDef 8 gives 10 + 3 + 8 = 21, which is larger and so shown in
		            // blue.
		            PcProtector1 = PcProtector2 = pc.ProtectorDef[0] + pc.ProtectorDef[1] + pc.ProtectorDef[2];
		            switch (primSelect[3])
		            {
		                case 1://たて
		                    PcProtector2 = pc.ProtectorDef[0] + pc.ProtectorDef[1];
		                    ExplanationTop="【たて】";
		                    break;
		                case 2://あたま
		                    PcProtector2 = pc.ProtectorDef[1] + pc.ProtectorDef[2];
		                    ExplanationTop = "【あたま】";
		                    break;
		                case 3://からだ
		                    PcProtector2 = pc.ProtectorDef[0] + pc.ProtectorDef[2];
		                    ExplanationTop = "【からだ】";
		                    break;
		            }

		            PcProtector2 += item.protector.wDef;
		            PcBukiAtk1 = pc.BukiAtk;
                    // A shield candidate while a wType 5 weapon is held previews attack and all
                    // three weapon bonuses as 0, since applying the shield removes that weapon.
                    if (item.protector.wType == 2 && pc.BukiType == 5)
		            {
		                PcBukiAtk2 = 0;
		                PcBukiPlus2[0] = 0;
		                PcBukiPlus2[1] = 0;
		                PcBukiPlus2[2] = 0;
		            }
		            else
		            {
		                PcBukiAtk1 = pc.BukiAtk;
		            }
		            PcBukiPlus1[0] = pc.BukiPlus[0];
		            PcBukiPlus1[1] = pc.BukiPlus[1];
		            PcBukiPlus1[2] = pc.BukiPlus[2];
		        }
                #endregion

                #region ステータスのパラメーターで大きいか小さいか同じか分類して文字の色を決める
				// Compares each before/after pair: a higher candidate value turns blue, a lower
				// one red and an equal one white. The three tests are exclusive, so each pass sets
				// exactly one colour.
				for(int i=0;i<4;i++)
				{
					int a=0;
					int b=0;
					switch(i)
					{
						case 0:
							a=PcBukiAtk1;
							b=PcBukiAtk2;
							break;
						case 1:
							a=PcProtector1;
							b=PcProtector2;
							break;
						case 2:
							a=PcHit1;
							b=PcHit2;
							break;
						case 3:
							a=PcCri1;
							b=PcCri2;
							break;
					}

					if(a<b){col[i]=new Color(0,0,255);}
					if(a>b){col[i]=new Color(255,0,0);}
					if(a==b){col[i]=new Color(255,255,255);}

					
				}
				// Fills col[4] to col[6] from the three bonus pairs with the same blue, red and
				// white rule.
				for(int i=0;i<3;i++)
				{
					switch(i)
					{
						case 0:
							name="きようさ";
							break;
						case 1:
							name="すばやさ";
							break;
						case 2:
							name="かしこさ";
							break;
					}
					for(int i2=4;i2<7;i2++)
					{
						int a=0;
						int b=0;
						a=PcBukiPlus1[i2-4];
						b=PcBukiPlus2[i2-4];


						if(a<b){col[i2]=new Color(0,0,255);}
						if(a>b){col[i2]=new Color(255,0,0);}
						if(a==b){col[i2]=new Color(255,255,255);}
					}
				}
                #endregion
            }
			// The previous input is stored before the apply step; state 60 reads no keys and acts
			// only on the selection already made.
			Game1.oldState=keystate;
			Game1.mouseOldState=mouseState;

            // Applies the highlighted entry to the character in one frame, then clears the grid
            // cursor and returns to slot selection at 40. Add and Del are called on the chosen
            // item object with type code 1 for weapons and 3 for armour, the same codes used as
            // Type3 when filtering the list.
            if (prim == 60)
            {
                Item item;
                if (arrayItemEq.Count > primSelect[6])
                {
                    item = arrayItemEq[primSelect[6]] as Item;
                }
                else
                {
                    item = new Item();
                }
						
				Pc pc=Game1.gameData.pcArray[primSelect[2]] as Pc;


				if(primSelect[3]==0)
				{
					// A held weapon's stat bonuses are subtracted first, so the old and new
					// weapons' bonuses are never added together; the old weapon number is then
					// passed to Add with type 1.
					if(pc.BukiNo!=0)
					{
						pc.Dex-=pc.BukiPlus[0];
						pc.Agi-=pc.BukiPlus[1];
                        pc.inte-=pc.BukiPlus[2];
                        
                        item.Add(1, pc.BukiNo);

					}
                    // A weapon of wType 5 removes any shield in slot 2, passes its number to Add
                    // with type 3, clears the slot and recomputes def as the sum of all three
                    // slots.
                    if (item.weapon.wType == 5)
				    {
                        if (pc.ProtectorDef[2] > 0)
                        {
                            item.Add(3, pc.ProtectorNo[2]);
                            pc.ProtectorNo[2]=0;
                            pc.ProtectorName[2] = "";
                            pc.ProtectorDef[2] = 0;
                            pc.def = pc.ProtectorDef[0] + pc.ProtectorDef[1] + pc.ProtectorDef[2];
                        }
				    }
					
					if(arrayItemEq.Count>primSelect[6])
					{
						pc.BukiNo=item.wNo;
						pc.BukiName=item.wName;
						pc.BukiAtk=item.weapon.wAtk;
						pc.BukiEffect=item.weapon.wEffect;
						pc.BukiType=item.weapon.wType;
						pc.BukiHit=item.weapon.Hit;
						pc.BukiCri=item.weapon.Critical;
						pc.BukiHani=item.weapon.wHani;
						// Each bonus is applied only while the stat stays above 0; otherwise the
						// stat becomes 0 and the bonus is recorded as minus the old stat, so
						// subtracting it on unequip restores the stat exactly. Example: Dex 30
						// with wPlus[0] -50 stores BukiPlus[0] = -30 and Dex 0; a later unequip
						// subtracts -30 and Dex is 30 again.
						if(pc.Dex+item.weapon.wPlus[0]>0)
						{
							pc.BukiPlus[0]=item.weapon.wPlus[0];
							pc.Dex+=item.weapon.wPlus[0];
						}else
						{
							pc.BukiPlus[0]=-pc.Dex;
							pc.Dex=0;
						}
						if(pc.Agi+item.weapon.wPlus[1]>0)
						{
							pc.BukiPlus[1]=item.weapon.wPlus[1];
							pc.Agi+=item.weapon.wPlus[1];
						}else
						{
							pc.BukiPlus[1]=-pc.Agi;
							pc.Agi=0;
						}
                        if (pc.inte + item.weapon.wPlus[2] > 0)
						{
                            pc.BukiPlus[2] = item.weapon.wPlus[2];
                            pc.inte += item.weapon.wPlus[2];
						}else
						{
							pc.BukiPlus[2]=-pc.inte;
							pc.inte=0;
						}
                        // Del is called with type 1 and the new weapon's number only after all of
                        // its values have been copied into the Pc.
                        item.Del(1, item.wNo);
					}else
					{
						pc.BukiNo=0;
						pc.BukiName="";
						pc.BukiAtk=0;
						pc.BukiEffect=0;
						pc.BukiType=0;
						pc.BukiHit=0;
						pc.BukiCri=0;
						pc.BukiHani=0;
						pc.BukiPlus[0]=0;
						pc.BukiPlus[1]=0;
                        pc.BukiPlus[2]=0;
                        pc.Dex=pc.Dex;
                        pc.Agi=pc.Agi;
                        pc.inte = pc.inte;
					}
				}
				if(primSelect[3]!=0)
				{
					switch(primSelect[3])
					{
						// The shield slot writes to protector index 2. A held wType 5 weapon is
						// taken off entirely here, its number passed to Add with type 1 and its
						// bonuses removed from the stats, mirroring the weapon branch that drops
						// the shield for that weapon type.
						case 1:
                            ProtectorNo=2;
						    if (pc.BukiType == 5)
						    {
                                item.Add(1, pc.BukiNo);
                                pc.BukiNo = 0;
                                pc.BukiName = "";
                                pc.BukiAtk = 0;
                                pc.BukiEffect = 0;
                                pc.BukiType = 0;
                                pc.BukiHit = 0;
                                pc.BukiCri = 0;
                                pc.BukiHani = 0;
                                pc.Dex -= pc.BukiPlus[0];
                                pc.Agi -= pc.BukiPlus[1];
                                pc.inte -= pc.BukiPlus[2];
                                pc.BukiPlus[0] = 0;
                                pc.BukiPlus[1] = 0;
                                pc.BukiPlus[2] = 0;


						    }
							break;
						case 2:
							ProtectorNo=0;
							break;
						case 3:
				    		ProtectorNo=1;
							break;
					}
				
					// The slot counts as occupied when its defence is nonzero, and only then is
					// its current number passed to Add with type 3.
					if(pc.ProtectorDef[ProtectorNo]!=0)
					{
                        item.Add(3,pc.ProtectorNo[ProtectorNo]);
					}
					
					if(arrayItemEq.Count>primSelect[6])
					{
						pc.ProtectorNo[ProtectorNo]=item.wNo;
						pc.ProtectorName[ProtectorNo]=item.wName;
						pc.ProtectorDef[ProtectorNo]=item.protector.wDef;
						// def is recomputed from all three slots rather than adjusted, so it
						// always equals the sum of ProtectorDef after this step.
						pc.def=pc.ProtectorDef[0]+pc.ProtectorDef[1]+pc.ProtectorDef[2];
                        item.Del(3, item.wNo);
					}
					else
					{
						pc.ProtectorNo[ProtectorNo]=0;
						pc.ProtectorName[ProtectorNo]="";
						pc.ProtectorDef[ProtectorNo]=0;
						pc.def=pc.ProtectorDef[0]+pc.ProtectorDef[1]+pc.ProtectorDef[2];
					}
				}
				// Clearing the grid cursor makes the next candidate list open on its first entry.
				primSelect[4]=0;
				primSelect[5]=0;
				primSelect[6]=0;
				prim=40;
			}
			Game1.oldState=keystate;
			Game1.mouseOldState=mouseState;
		}

        /// <summary>
        /// Draws the current screen inside one SpriteBatch Begin/End pair with non-premultiplied
        /// alpha. Each screen is its own if, and some share parts: the icon column and party panel
        /// appear for 0, 20, 30 and 70. Text is drawn twice throughout, black one pixel down and
        /// right as a shadow, then the real colour on top.
        /// </summary>
        public void DoDraw()
        {


            // Both party entries are cast to Pc with no null check, so pcArray must hold two Pc
            // objects whenever the menu is drawn.
            player[0] = Game1.gameData.pcArray[0] as Pc;
			player[1] = Game1.gameData.pcArray[1] as Pc;

			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

			spriteBatch.Draw(texMenuWindow,new Vector2(0,0),Color.White);	//メニューウインドウ

			if(prim==0 || prim==20)
			{
				// PadLeft(7) right-aligns the gold total in a seven-character field before the G
				// is appended, so 1500 prints as three spaces, 1500, then G.
				spriteBatch.DrawString(font, Game1.gameData.TotalGold.ToString().PadLeft(7)+"G", new Vector2(81, 551), Color.Black);
				spriteBatch.DrawString(font, Game1.gameData.TotalGold.ToString().PadLeft(7)+"G", new Vector2(80, 550), Color.White);
			}

			if(prim==0 ||prim==20 || prim==30 || prim==70)	//アイコンを表示
			{

				// Icons are spaced 30 px apart from y 30, matching the top menu cursor at 30 +
				// 30*primSelect[0], so cursor row n points at the nth icon drawn here.
				spriteBatch.Draw(menuID[1],new Vector2(60,30),Color.White);
				spriteBatch.Draw(menuID[2],new Vector2(60,60),Color.White);
			    spriteBatch.Draw(menuID[8], new Vector2(60, 90), Color.White);

				spriteBatch.Draw(menuID[0],new Vector2(60,120),Color.White);
				if(Game1.gameData.dungeonFlg==true)
				{
					spriteBatch.Draw(menuID[3],new Vector2(60,150),Color.White);	
				}else
				{
					// Outside a dungeon the map icon is tinted grey, matching DoUpdate, which
					// ignores that row unless dungeonFlg is set.
					spriteBatch.Draw(menuID[3],new Vector2(60,150),new Color(128,128,128));
				}
				spriteBatch.Draw(menuID[5],new Vector2(60,180),Color.White);
				spriteBatch.Draw(menuID[7],new Vector2(60,210),Color.White);
				spriteBatch.Draw(menuID[9],new Vector2(60,240),Color.White);

				spriteBatch.Draw(Game1.Window1,new Vector2(180,10),Color.White);	//顔ウインドウ
			
				// Each member gets a 150-pixel band. Level is stored in hundredths and HP and MP
				// in tenths, so lv 150 prints as 1.50 and hp 455 as 45.5.
				for(int i=0;i<2;i++)
				{
					spriteBatch.Draw(Game1.gra[player[i].charNo],new Vector2(230,30+i*150),Color.White);	//顔

					
					
					spriteBatch.DrawString(font, player[i].name, new Vector2(501, 30+i*150+1), Color.Black);
					spriteBatch.DrawString(font, player[i].name, new Vector2(500, 30+i*150), Color.White);
					spriteBatch.DrawString(font, "レベル", new Vector2(501, 60+i*150+1), Color.Black);
					spriteBatch.DrawString(font, "レベル", new Vector2(500, 60+i*150), Color.White);
					spriteBatch.DrawString(font, (player[i].lv/100.0f).ToString("0.00").PadLeft(4), new Vector2(601, 60+i*150+1), Color.Black);
					spriteBatch.DrawString(font, (player[i].lv/100.0f).ToString("0.00").PadLeft(4), new Vector2(600, 60+i*150), Color.White);
					spriteBatch.DrawString(font, player[i].jobName.ToString().PadLeft(5), new Vector2(231, 90+i*150+1), Color.Black);
					spriteBatch.DrawString(font, player[i].jobName.ToString().PadLeft(5), new Vector2(230, 90+i*150), Color.White);


					// The bar width is 210 px scaled by hp/MHp and floored at 0; hp 45 of MHp 90
					// gives 105 px. The full-width GraID[1] strip is drawn first as the empty
					// background and the coloured part over it.
					int s=(int)((float)(210)*player[i].hp/player[i].MHp);
					if(s<0){s=0;}
					spriteBatch.Draw(Game1.GraID[1],new Vector2(500,105+i*150),new Rectangle(0,0,210,10),Color.White);	//ＨＰが赤くなる
					spriteBatch.Draw(Game1.GraID[0],new Vector2(500,105+i*150),new Rectangle(0,0,s,10),Color.White);	//ＨＰが赤くなる
					
					spriteBatch.DrawString(font, "ＨＰ", new Vector2(501, 90+i*150+1), Color.Black);
					spriteBatch.DrawString(font, "ＨＰ", new Vector2(500, 90+i*150), Color.White);
					spriteBatch.DrawString(font, (player[i].hp/10.0f).ToString("0.0")+"/", new Vector2(601, 90+i*150+1), Color.Black);
					spriteBatch.DrawString(font, (player[i].hp/10.0f).ToString("0.0")+"/", new Vector2(600, 90+i*150), Color.White);
					spriteBatch.DrawString(font, (player[i].MHp/10.0f).ToString("0.0"), new Vector2(661, 90+i*150+1), Color.Black);
					spriteBatch.DrawString(font, (player[i].MHp/10.0f).ToString("0.0"), new Vector2(660, 90+i*150), Color.White);


					// Same arithmetic for MP, filled with GraID[2].
					int s2=(int)((float)(210)*player[i].mp/player[i].MMp);
					if(s2<0){s2=0;}
					spriteBatch.Draw(Game1.GraID[1],new Vector2(500,135+i*150),new Rectangle(0,0,210,10),Color.White);
					spriteBatch.Draw(Game1.GraID[2],new Vector2(500,135+i*150),new Rectangle(0,0,s2,10),Color.White);
				
					spriteBatch.DrawString(font, "ＭＰ", new Vector2(501, 120+i*150+1), Color.Black);
					spriteBatch.DrawString(font, "ＭＰ", new Vector2(500, 120+i*150), Color.White);
					spriteBatch.DrawString(font, (player[i].mp/10.0f).ToString("0.0")+"/", new Vector2(601, 120+i*150+1), Color.Black);
					spriteBatch.DrawString(font, (player[i].mp/10.0f).ToString("0.0")+"/", new Vector2(600, 120+i*150), Color.White);
					spriteBatch.DrawString(font, (player[i].MMp/10.0f).ToString("0.0"), new Vector2(661, 120+i*150+1), Color.Black);
					spriteBatch.DrawString(font, (player[i].MMp/10.0f).ToString("0.0"), new Vector2(660, 120+i*150), Color.White);


					

					// At level 30 the experience row is skipped, so NextExp is not indexed with
					// lv+1 for that level.
					if(player[i].lv!=30)
					{
						// The bar is 240 px scaled by Exp over the total needed for the next
						// level; the number printed beside it is that total minus Exp, padded to
						// six characters.
						int s3=(int)((float)(240)*player[i].Exp/player[i].exp.NextExp[player[i].lv+1]);
						if(s3<0){s3=0;}
						spriteBatch.Draw(Game1.GraID[1],new Vector2(470,165+i*150),new Rectangle(0,0,240,10),Color.White);
						spriteBatch.Draw(Game1.GraID[3],new Vector2(470,165+i*150),new Rectangle(0,0,s3,10),Color.White);


						spriteBatch.DrawString(font, "ＮＥＸＴ", new Vector2(471, 150+i*150+1), Color.Black);
						spriteBatch.DrawString(font, "ＮＥＸＴ", new Vector2(470, 150+i*150), Color.White);
						spriteBatch.DrawString(font, (player[i].exp.NextExp[player[i].lv+1]-player[i].Exp).ToString().PadLeft(6),
							new Vector2(636, 150+i*150), Color.Black);
						spriteBatch.DrawString(font, (player[i].exp.NextExp[player[i].lv+1]-player[i].Exp).ToString().PadLeft(6), new Vector2(635, 150+i*150), Color.White);
					}
				}
				if(prim==0)
				{
					spriteBatch.Draw(Game1.Cursole,new Vector2(30,30+primSelect[0]*30),Color.White);  
				}
			}

            if(prim==1)
            {
                // Cursor for state 1, 55 px per step from y 45.
                spriteBatch.Draw(Game1.Cursole,new Vector2(180,45+primSelect[1]*55),Color.White);	//選択された位置にくるカーソル
            }

            if (prim==10)//アイテム表示
            {
                Game1.itemWindow.Draw();
            }

			// The character cursor steps 150 px from y 45, one step per member band of the party
			// panel.
			if(prim== 20 || prim==30 || prim==70)//黄緑カーソル
			{
				spriteBatch.Draw(Game1.Cursole,new Vector2(200,45+primSelect[2]*150),Color.White);
			}

			if(prim==22)
			{
				Game1.magicWindow.Draw();
			}
		    if (prim == 80) //自分のステータス
		    {
                // The left column starts at x 50 with values at y (230); the right column starts
                // at q (400) with totals at yy (610). dy and dy2 advance 30 px per row.
                int dy=100;
		        int x = 50;
                int y = 230;
                int q = 400;
                int yy = 610;
				Pc pc=Game1.gameData.pcArray[primSelect[2]] as Pc;
				
				// The character's own status texture, selected by charNo, is drawn over the whole
				// screen as the page background.
				spriteBatch.Draw(Game1.CharaStatus[pc.charNo],new Vector2(0,0),Color.White);	//顔

				
				spriteBatch.DrawString(font, pc.name,				new Vector2(50+1,dy+1),Color.Black);
				spriteBatch.DrawString(font, pc.name,				new Vector2(50,dy),Color.White);
				dy+=30;
				spriteBatch.DrawString(font, "しょくぎょう:", new Vector2(x+1,dy+1),Color.Black);
				spriteBatch.DrawString(font, "しょくぎょう:", new Vector2(x,dy),Color.White);
				spriteBatch.DrawString(font, pc.jobName.ToString().PadLeft(5), new Vector2(y+1,dy+1),Color.Black);
				spriteBatch.DrawString(font, pc.jobName.ToString().PadLeft(5), new Vector2(y,dy),Color.White);
				dy+=30;
				spriteBatch.DrawString(font, "レベル:",								new Vector2(x+1,dy+1),Color.Black);
				spriteBatch.DrawString(font, "レベル:",								new Vector2(x+0,dy),Color.White);
				spriteBatch.DrawString(font, (pc.lv/100.0f).ToString("0.00").PadLeft(4),  new Vector2(y+1,dy+1),Color.Black);
				spriteBatch.DrawString(font, (pc.lv/100.0f).ToString("0.00").PadLeft(4),  new Vector2(y+0,dy),Color.White);
				dy+=30;
                spriteBatch.DrawString(font, "ちから:",								new Vector2(x+1,dy+1),Color.Black);
                spriteBatch.DrawString(font, "ちから:",								new Vector2(x+0,dy),Color.White);
                spriteBatch.DrawString(font, (pc.str/10.0f).ToString("0.0").PadLeft(4),	new Vector2(y+1,dy+1),Color.Black);
                spriteBatch.DrawString(font, (pc.str/10.0f).ToString("0.0").PadLeft(4),	new Vector2(y+0,dy),Color.White);
			    dy += 30;
                //-------------------------------------------------------------
                spriteBatch.DrawString(font, "かしこさ:", new Vector2(x + 1, dy + 1), Color.Black);
                spriteBatch.DrawString(font, "かしこさ:", new Vector2(x + 0, dy), Color.White);
			    spriteBatch.DrawString(font, (pc.inte / 10.0f).ToString("0.0").PadLeft(4), new Vector2(y + 1, dy + 1), Color.Black);
                spriteBatch.DrawString(font, (pc.inte / 10.0f).ToString("0.0").PadLeft(4), new Vector2(y + 0, dy), Color.White);

			    // Weapon bonuses appear in parentheses beside the stat, blue when positive and red
			    // when negative. The format '+0.0;-0.0' has separate positive and negative
			    // sections so the sign always shows: BukiPlus[2] of 15 prints (+1.5).
			    if (pc.BukiPlus[2] != 0)
			    {
			        if (pc.BukiPlus[2] > 0)
			        {
			            spriteBatch.DrawString(font, "(" + (pc.BukiPlus[2]/10.0f).ToString("+0.0;-0.0").PadLeft(4) + ")",
			                new Vector2(y + 70, dy), Color.Blue);
			        }
			        if (pc.BukiPlus[2] < 0)
			        {
			            spriteBatch.DrawString(font, "(" + (pc.BukiPlus[2]/10.0f).ToString("+0.0;-0.0").PadLeft(4) + ")",
			                new Vector2(y + 70, dy), Color.Red);
			        }
			    }

			    dy += 30;
                //-------------------------------------------------------------
                spriteBatch.DrawString(font, "きようさ:",							new Vector2(x+1,dy+1),Color.Black);
                spriteBatch.DrawString(font, "きようさ:",							new Vector2(x+0,dy),Color.White);
                spriteBatch.DrawString(font, (pc.Dex/10.0f).ToString("0.0").PadLeft(4),  new Vector2(y+1,dy+1),Color.Black);
                spriteBatch.DrawString(font, (pc.Dex/10.0f).ToString("0.0").PadLeft(4),  new Vector2(y+0,dy),Color.White);

			    if (pc.BukiPlus[0] != 0)
			    {
			        // Dexterity uses two decimals and also draws a black shadow first; a
			        // BukiPlus[0] of 15 prints (+1.50).
			        spriteBatch.DrawString(font, "(" + (pc.BukiPlus[0]/10.0f).ToString("+0.00;-0.00").PadLeft(4) + ")",
			            new Vector2(y + 70 + 1, dy + 1), Color.Black);
			        if (pc.BukiPlus[0] > 0)
			        {
			            spriteBatch.DrawString(font, "(" + (pc.BukiPlus[0]/10.0f).ToString("+0.00;-0.00").PadLeft(4) + ")",
			                new Vector2(y + 70, dy), Color.Blue);
			        }
			        if (pc.BukiPlus[0] < 0)
			        {
			            spriteBatch.DrawString(font, "(" + (pc.BukiPlus[0]/10.0f).ToString("+0.00;-0.00").PadLeft(4) + ")",
			                new Vector2(y + 70, dy), Color.Red);
			        }
			    }
			    dy+=30;
				spriteBatch.DrawString(font, "めいちゅう:",							new Vector2(x+1,dy+1),Color.Black);
				spriteBatch.DrawString(font, "めいちゅう:",							new Vector2(x+0,dy),Color.White);
				spriteBatch.DrawString(font, (pc.Hit/10.0f).ToString("0.0").PadLeft(4),	new Vector2(y+1,dy+1),Color.Black);
				spriteBatch.DrawString(font, (pc.Hit/10.0f).ToString("0.0").PadLeft(4),	new Vector2(y+0,dy),Color.White);
				dy+=30;
				spriteBatch.DrawString(font, "うんのよさ:",							new Vector2(x+1,dy+1),Color.Black);
				spriteBatch.DrawString(font, "うんのよさ:",							new Vector2(x+0,dy),Color.White);
				spriteBatch.DrawString(font, (pc.Luk/10.0f).ToString("0.0").PadLeft(4),	new Vector2(y+1,dy+1),Color.Black);
				spriteBatch.DrawString(font, (pc.Luk/10.0f).ToString("0.0").PadLeft(4),	new Vector2(y+0,dy),Color.White);
				dy+=30;
				spriteBatch.DrawString(font, "すばやさ:",							new Vector2(x+1,dy+1),Color.Black);
				spriteBatch.DrawString(font, "すばやさ:",							new Vector2(x+0,dy),Color.White);
				spriteBatch.DrawString(font, (pc.Agi/10.0f).ToString("0.0").PadLeft(4),	new Vector2(y+1,dy+1),Color.Black);
				spriteBatch.DrawString(font, (pc.Agi/10.0f).ToString("0.0").PadLeft(4),	new Vector2(y+0,dy),Color.White);
				

                if (pc.BukiPlus[1] != 0)
                {
                    if (pc.BukiPlus[1] > 0)
                    {
                        spriteBatch.DrawString(font, "(" + (pc.BukiPlus[1] / 10.0f).ToString("+0.0;-0.0").PadLeft(4) + ")",
                            new Vector2(y + 70, dy), Color.Blue);
                    }
                    if (pc.BukiPlus[1] < 0)
                    {
                        spriteBatch.DrawString(font, "(" + (pc.BukiPlus[1] / 10.0f).ToString("+0.0;-0.0").PadLeft(4) + ")",
                            new Vector2(y + 70, dy), Color.Red);
                    }
                }
				
                // The equipment column starts at y 160 on the right, with the item name at q+90
                // and its value at q+300, both in tenths.
                int dy2 = 160;
				spriteBatch.DrawString(font, "ぶき:",								new Vector2(q+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, "ぶき:",								new Vector2(q+0,dy2),Color.White);
				spriteBatch.DrawString(font, pc.BukiName,								new Vector2(q+90+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, pc.BukiName,								new Vector2(q+90,dy2),Color.White);
				spriteBatch.DrawString(font, (pc.BukiAtk/10.0f).ToString("0.0").PadLeft(4),		new Vector2(q+300+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, (pc.BukiAtk/10.0f).ToString("0.0").PadLeft(4),		new Vector2(q+300,dy2),Color.White);
				dy2+=30;
				spriteBatch.DrawString(font, "かぶと:",								new Vector2(q+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, "かぶと:",								new Vector2(q+0,dy2),Color.White);
				spriteBatch.DrawString(font, pc.ProtectorName[0],							new Vector2(q+90+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, pc.ProtectorName[0],							new Vector2(q+90,dy2),Color.White);
				spriteBatch.DrawString(font, (pc.ProtectorDef[0]/10.0f).ToString("0.0").PadLeft(4),	new Vector2(q+300+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, (pc.ProtectorDef[0]/10.0f).ToString("0.0").PadLeft(4),	new Vector2(q+300,dy2),Color.White);
				dy2+=30;
				spriteBatch.DrawString(font, "よろい:",								new Vector2(q+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, "よろい:",								new Vector2(q+0,dy2),Color.White);
				spriteBatch.DrawString(font, pc.ProtectorName[1],							new Vector2(q+90+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, pc.ProtectorName[1],							new Vector2(q+90,dy2),Color.White);
				spriteBatch.DrawString(font, (pc.ProtectorDef[1]/10.0f).ToString("0.0").PadLeft(4),	new Vector2(q+300+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, (pc.ProtectorDef[1]/10.0f).ToString("0.0").PadLeft(4),	new Vector2(q+300,dy2),Color.White);
				dy2+=30;
				spriteBatch.DrawString(font, "たて:",								new Vector2(q+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, "たて:",								new Vector2(q+0,dy2),Color.White);
                spriteBatch.DrawString(font, pc.ProtectorName[2],							new Vector2(q+90+1,dy2+1),Color.Black);
                spriteBatch.DrawString(font, pc.ProtectorName[2],							new Vector2(q+90,dy2),Color.White);
				spriteBatch.DrawString(font, (pc.ProtectorDef[2]/10.0f).ToString("0.0").PadLeft(4),	new Vector2(q+300+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, (pc.ProtectorDef[2]/10.0f).ToString("0.0").PadLeft(4),	new Vector2(q+300,dy2),Color.White);

				dy2+=30;
                // Attack and defence totals are read straight from the Pc; def is the slot sum
                // kept up to date by the apply step.
                spriteBatch.DrawString(font, "こうげきりょく:", new Vector2(q + 1, dy2 + 1), Color.Black);
                spriteBatch.DrawString(font, "こうげきりょく:", new Vector2(q + 0, dy2), Color.White);
				spriteBatch.DrawString(font, (pc.Atk/10.0f).ToString("0.0").PadLeft(4),	new Vector2(yy+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, (pc.Atk/10.0f).ToString("0.0").PadLeft(4),	new Vector2(yy+0,dy2),Color.White);
				dy2+=30;
                spriteBatch.DrawString(font, "ぼうぎょりょく:", new Vector2(q + 1, dy2 + 1), Color.Black);
                spriteBatch.DrawString(font, "ぼうぎょりょく:", new Vector2(q + 0, dy2), Color.White);
				spriteBatch.DrawString(font, (pc.def/10.0f).ToString("0.0").PadLeft(4),	new Vector2(yy+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, (pc.def/10.0f).ToString("0.0").PadLeft(4),	new Vector2(yy+0,dy2),Color.White);

				dy2+=30;				
				spriteBatch.DrawString(font, "ＨＰ:",								new Vector2(q+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, "ＨＰ:",								new Vector2(q+0,dy2),Color.White);
				// Current HP sits 85 px left of the total column and the slash with the maximum 15
				// px left of it.
				spriteBatch.DrawString(font, (pc.hp/10.0f).ToString("0.0").PadLeft(4),			new Vector2(yy+1-85,dy2+1),Color.Black);
				spriteBatch.DrawString(font, (pc.hp/10.0f).ToString("0.0").PadLeft(4),			new Vector2(yy+0-85,dy2),Color.White);
				spriteBatch.DrawString(font, "/"+(pc.MHp/10.0f).ToString("0.0").PadLeft(4),		new Vector2(yy+1-15,dy2+1),Color.Black);
				spriteBatch.DrawString(font, "/"+(pc.MHp/10.0f).ToString("0.0").PadLeft(4),		new Vector2(yy+0-15,dy2),Color.White);
				dy2+=30;
				spriteBatch.DrawString(font, "ＭＰ:",								new Vector2(q+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, "ＭＰ:",								new Vector2(q+0,dy2),Color.White);
				spriteBatch.DrawString(font, (pc.mp/10.0f).ToString("0.0").PadLeft(4),			new Vector2(yy+1-85,dy2+1),Color.Black);
				spriteBatch.DrawString(font, (pc.mp/10.0f).ToString("0.0").PadLeft(4),			new Vector2(yy+0-85,dy2),Color.White);
				spriteBatch.DrawString(font, "/"+(pc.MMp/10.0f).ToString("0.0").PadLeft(4),		new Vector2(yy+1-15,dy2+1),Color.Black);
				spriteBatch.DrawString(font, "/"+(pc.MMp/10.0f).ToString("0.0").PadLeft(4),		new Vector2(yy+0-15,dy2),Color.White);
					
				dy2+=30;
				spriteBatch.DrawString(font, "けいけんち:",							new Vector2(q+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, "けいけんち:",							new Vector2(q+0,dy2),Color.White);
				spriteBatch.DrawString(font, pc.Exp.ToString().PadLeft(5),						new Vector2(yy+1,dy2+1),Color.Black);
				spriteBatch.DrawString(font, pc.Exp.ToString().PadLeft(5),						new Vector2(yy+0,dy2),Color.White);
				dy2+=30;
				// Same level-30 guard as the party panel before NextExp is indexed.
				if(pc.lv!=30)
				{
					spriteBatch.DrawString(font, "つぎのレベルまで:",						new Vector2(q+1,dy2+1),Color.Black);
					spriteBatch.DrawString(font, "つぎのレベルまで:",						new Vector2(q+0,dy2),Color.White);
					spriteBatch.DrawString(font, (pc.exp.NextExp[pc.lv+1]-pc.Exp).ToString().PadLeft(5),	new Vector2(yy+1,dy2+1),Color.Black);
					spriteBatch.DrawString(font, (pc.exp.NextExp[pc.lv+1]-pc.Exp).ToString().PadLeft(5),	new Vector2(yy+0,dy2),Color.White);
				}
			}

			// States 11 and 12 draw their windows only inside a dungeon; state 12 calls AddMagic
			// on every frame before drawing the magic window.
			if(prim==11)
			{
				if(Game1.gameData.dungeonFlg==true)
				{
					Game1.itemWindow.Draw();
				}
			}

			if(prim==12)
			{
				if(Game1.gameData.dungeonFlg==true)
				{
					Game1.magicWindow.AddMagic();
					Game1.magicWindow.Draw();
				}
			}

			// Draws the dungeon at 16 px per cell from (50,50), indexing cells as z*MAP_X_MAX + x.
			// The loops run one past each size and the bounds check skips that extra row and
			// column. mapProp values 1, 2 and 3 pick tiles AuMap[0], [4] and [5]; any other value
			// draws nothing for that cell. Every tile uses alpha 100 out of 255.
			if(prim==13)
			{
				int xx=0;
				int yy=0;
				for(int x=0;x<((Game1.gameData.dungeon.MAP_X_MAX+1));x++)
				{
					for(int y=0;y<((Game1.gameData.dungeon.MAP_Z_MAX+1));y++)
					{
						Vector3 pos=new Vector3(x,0,y);
						if(pos.X>=0 && pos.Z>=0 && pos.Z<Game1.gameData.dungeon.MAP_Z_MAX && pos.X<Game1.gameData.dungeon.MAP_X_MAX)
						{
							if(Game1.gameData.mapProp[(int)pos.Z*Game1.gameData.dungeon.MAP_X_MAX+(int)pos.X]==1 ||
								Game1.gameData.mapProp[(int)pos.Z*Game1.gameData.dungeon.MAP_X_MAX+(int)pos.X]==2 ||
								Game1.gameData.mapProp[(int)pos.Z*Game1.gameData.dungeon.MAP_X_MAX+(int)pos.X]==3)
							{
								if(Game1.gameData.mapProp[(int)pos.Z*Game1.gameData.dungeon.MAP_X_MAX+(int)pos.X]==1)
								{
									spriteBatch.Draw(Game1.AuMap[0],new Vector2(50+16*xx,50+16*yy),new Color(255,255,255,100));
								}
								if(Game1.gameData.mapProp[(int)pos.Z*Game1.gameData.dungeon.MAP_X_MAX+(int)pos.X]==2)
								{
									spriteBatch.Draw(Game1.AuMap[4],new Vector2(50+16*xx,50+16*yy),new Color(255,255,255,100));
								}
								if(Game1.gameData.mapProp[(int)pos.Z*Game1.gameData.dungeon.MAP_X_MAX+(int)pos.X]==3)
								{
									spriteBatch.Draw(Game1.AuMap[5],new Vector2(50+16*xx,50+16*yy),new Color(255,255,255,100));
								}
								// Edge lines are drawn where the neighbouring map cell is 2 or the
								// cell lies on the outer border: AuMap[1] above and below,
								// AuMap[2] left and right. Testing the border first short-circuits
								// the ||, so a row-0 cell never reads map at a negative index and
								// a border column never reads its neighbour from the adjacent row.
								if(pos.Z==0 || Game1.gameData.map[(int)(pos.Z-1)*Game1.gameData.dungeon.MAP_X_MAX+(int)pos.X]==2)
								{
									spriteBatch.Draw(Game1.AuMap[1],new Vector2(50+16*xx,50+16*yy),new Color(255,255,255,100));
								}
								if(pos.Z==Game1.gameData.dungeon.MAP_Z_MAX-1 || Game1.gameData.map[(int)(pos.Z+1)*Game1.gameData.dungeon.MAP_X_MAX+(int)pos.X]==2)
								{
									spriteBatch.Draw(Game1.AuMap[1],new Vector2(50+16*xx,50+16*yy+16),new Color(255,255,255,100));
								}
								if(pos.X==0 || Game1.gameData.map[(int)pos.Z*Game1.gameData.dungeon.MAP_X_MAX+(int)(pos.X-1)]==2)
								{
									spriteBatch.Draw(Game1.AuMap[2],new Vector2(50+16*xx,50+16*yy),new Color(255,255,255,100));
								}
								if(pos.X==Game1.gameData.dungeon.MAP_X_MAX-1 || Game1.gameData.map[(int)pos.Z*Game1.gameData.dungeon.MAP_X_MAX+(int)(pos.X+1)]==2)
								{
									spriteBatch.Draw(Game1.AuMap[2],new Vector2(50+16*xx+16,50+16*yy),new Color(255,255,255,100));
								}
							}
						}
						yy++;
					}
					yy=0;
					xx++;
				}
				// The party marker is placed at the centre of its cell (+8 px) after truncating
				// the position to whole cells, and rotated by 360 minus angle in degrees,
				// converted to radians, about the texture's centre.
				spriteBatch.Draw(Game1.AuMap[3],new Vector2(50+16*(int)Game1.gameData.position.X+8,50+16*(int)Game1.gameData.position.Z+8),null,Color.White,
					MathHelper.ToRadians((360-Game1.gameData.angle)),new Vector2(Game1.AuMap[3].Width/2,Game1.AuMap[3].Height/2),new Vector2(1,1),SpriteEffects.None,0);
			}

 
				//*****************************************************
				#region 「装備」ウインドウ
				if(prim==50)
				{
					// Lays out arrayItemEq row by row, two entries per row: n counts up as y picks
					// the column (290 px apart) and x the row (30 px apart), so at most 20 entries
					// fit. The break leaves only the inner loop, so once n reaches Count the
					// remaining rows draw nothing.
					int n=0;
					for(int x=0;x<10;x++)
					{
						for(int y=0;y<2;y++)
						{
							if(arrayItemEq.Count<=n)
							{
								break;
							}
							Item item=arrayItemEq[n] as Item;
							spriteBatch.DrawString(font, item.wName,		new Vector2(140+y*290+1, 310+x*30+1), Color.Black);
							spriteBatch.DrawString(font, item.wName,		new Vector2(140+y*290, 310+x*30), Color.White);
							spriteBatch.DrawString(font, "："+item.Amount.ToString().PadLeft(2),	new Vector2(350+y*290+1, 310+x*30+1), Color.Black);
							spriteBatch.DrawString(font, "："+item.Amount.ToString().PadLeft(2),	new Vector2(350+y*290, 310+x*30), Color.White);
							n++;
							
						}
					}
					// The grid cursor uses the same row and column as DoUpdate's navigation,
					// offset slightly left and down from the item text.
					spriteBatch.Draw(Game1.Cursole,new Vector2(110+primSelect[5]*290,315+primSelect[4]*30),Color.White);
				}
				#endregion
				//*****************************************************

			#region 「装備」ウインドウ
			if(prim== 40 || prim==45 || prim==50)  //装備する時に出てくる表示の結果
			{
				// Shown throughout the equip flow: current gear per slot, with protector defence
				// printed raw in brackets rather than divided by 10, and the slot cursor at 115 +
				// 30*primSelect[3], which lines up with the weapon, shield, head and body rows in
				// that order.
				Pc pc=Game1.gameData.pcArray[primSelect[2]] as Pc;

				Game1.spriteBatch.DrawString(Game1.font, pc.name,				new Vector2(31, 51), Color.Black);
				Game1.spriteBatch.DrawString(Game1.font, pc.name,				new Vector2(30, 50), Color.White);
				spriteBatch.DrawString(font, "ぶき " + pc.BukiName, new Vector2(450, 110), Color.White);
				spriteBatch.DrawString(font, "たて " + pc.ProtectorName[2]+"【"+pc.ProtectorDef[2]+"】", new Vector2(450, 140), Color.White);
				spriteBatch.DrawString(font, "あたま " + pc.ProtectorName[0]+"【"+pc.ProtectorDef[0]+"】", new Vector2(450, 170), Color.White);
				spriteBatch.DrawString(font, "からだ " + pc.ProtectorName[1]+"【"+pc.ProtectorDef[1]+"】", new Vector2(450, 200), Color.White);
				spriteBatch.Draw(Game1.Cursole,new Vector2(420,115+primSelect[3]*30),Color.White);	//選択された位置にくるカーソル
			}

			if(prim==50)
			{
				Pc pc=Game1.gameData.pcArray[primSelect[2]] as Pc;
				int yy=80;
				// Only pairs that differ get a row, and yy advances 30 px per drawn row, so the
				// rows stack without gaps. Attack and defence print in tenths, hit and critical in
				// hundredths, and the new value takes the colour computed in DoUpdate.
				if(PcBukiAtk1!=PcBukiAtk2)
				{	//攻撃力のパラメーター変化
					Game1.spriteBatch.DrawString(Game1.font, "こうげきりょく",			new Vector2(31, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, "こうげきりょく",			new Vector2(30, yy), Color.White);
					Game1.spriteBatch.DrawString(Game1.font, (PcBukiAtk1/10.0f).ToString("0.0"),new Vector2(211, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, (PcBukiAtk1/10.0f).ToString("0.0"),new Vector2(210, yy), Color.White);
					Game1.spriteBatch.DrawString(Game1.font, "→",									new Vector2(271, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, "→",									new Vector2(270, yy), Color.White);
					Game1.spriteBatch.DrawString(Game1.font, (PcBukiAtk2/10.0f).ToString("0.0"),new Vector2(311, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, (PcBukiAtk2/10.0f).ToString("0.0"),new Vector2(310, yy), col[0]);
					yy+=30;
				}

				if(PcProtector1!=PcProtector2)
				{//守備力のパラメーター変化
					Game1.spriteBatch.DrawString(Game1.font, "ぼうぎょりょく",		new Vector2(31, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, "ぼうぎょりょく",		new Vector2(30, yy), Color.White);
					Game1.spriteBatch.DrawString(Game1.font, (PcProtector1/10.0f).ToString("0.0"),new Vector2(211, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, (PcProtector1/10.0f).ToString("0.0"),new Vector2(210, yy), Color.White);
					Game1.spriteBatch.DrawString(Game1.font, "→",									new Vector2(271, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, "→",									new Vector2(270, yy), Color.White);
					Game1.spriteBatch.DrawString(Game1.font, (PcProtector2/10.0f).ToString("0.0"),new Vector2(311, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, (PcProtector2/10.0f).ToString("0.0"),new Vector2(310, yy), col[1]);
					yy+=30;
				}
				if(PcHit1!=PcHit2)
				{	//命中のパラメーター変化
					Game1.spriteBatch.DrawString(Game1.font, "ヒット",					new Vector2(31, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, "ヒット",					new Vector2(30, yy), Color.White);
					Game1.spriteBatch.DrawString(Game1.font, (PcHit1/100.0f).ToString("0.00"),	new Vector2(211, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, (PcHit1/100.0f).ToString("0.00"),	new Vector2(210, yy), Color.White);
					Game1.spriteBatch.DrawString(Game1.font, "→",									new Vector2(271, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, "→",									new Vector2(270, yy), Color.White);
					Game1.spriteBatch.DrawString(Game1.font, (PcHit2/100.0f).ToString("0.00"),	new Vector2(311, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, (PcHit2/100.0f).ToString("0.00"),	new Vector2(310, yy), col[2]);
					yy+=30;
				}
				if(PcCri1!=PcCri2)
				{	//クリティカルのパラメーター変化
					Game1.spriteBatch.DrawString(Game1.font, "クリティカル",			new Vector2(31, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, "クリティカル",			new Vector2(30, yy), Color.White);
					Game1.spriteBatch.DrawString(Game1.font, (PcCri1/100.0f).ToString("0.00"),	new Vector2(211, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, (PcCri1/100.0f).ToString("0.00"),	new Vector2(210, yy), Color.White);
					Game1.spriteBatch.DrawString(Game1.font, "→",									new Vector2(271, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, "→",									new Vector2(270, yy), Color.White);
					Game1.spriteBatch.DrawString(Game1.font, (PcCri2/100.0f).ToString("0.00"),	new Vector2(311, yy+1), Color.Black);
					Game1.spriteBatch.DrawString(Game1.font, (PcCri2/100.0f).ToString("0.00"),	new Vector2(310, yy), col[3]);
					yy+=30;
				}
			
				// Bonus rows follow the same pattern, labelled dexterity, agility and intelligence
				// for indices 0, 1 and 2, and coloured from col[4] to col[6].
				for(int x=0;x<3;x++)
				{
					if(PcBukiPlus1[x]!=PcBukiPlus2[x])
					{	//能力値のパラメーター変化
						switch(x)
						{
							case 0:
								Game1.spriteBatch.DrawString(Game1.font, "きようさ",	new Vector2(31, 1+yy), Color.Black);
								Game1.spriteBatch.DrawString(Game1.font, "きようさ",	new Vector2(30, yy), Color.White);
								// The draw pass also clamps the candidate bonus to minus the
								// current stat, the same floor the apply step uses; Dex 20 with a
								// -35 bonus shows -2.0. This writes into PcBukiPlus2, which
								// DoUpdate refills on every frame spent in state 50.
								if(pc.Dex+PcBukiPlus2[x]<0)
								{
									PcBukiPlus2[x]=-pc.Dex;
								}
								break;
							case 1:
								Game1.spriteBatch.DrawString(Game1.font, "すばやさ",	new Vector2(31, 1+yy), Color.Black);
								Game1.spriteBatch.DrawString(Game1.font, "すばやさ",	new Vector2(30, yy), Color.White);
								if(pc.Agi+PcBukiPlus2[x]<0)
								{
									PcBukiPlus2[x]=-pc.Agi;
								}
								break;
							case 2:
								Game1.spriteBatch.DrawString(Game1.font, "かしこさ",	new Vector2(31, 1+yy), Color.Black);
								Game1.spriteBatch.DrawString(Game1.font, "かしこさ",	new Vector2(30, yy), Color.White);
								if(pc.inte+PcBukiPlus2[x]<0)
								{
									PcBukiPlus2[x]=-pc.inte;
								}
								break;
						}
						Game1.spriteBatch.DrawString(Game1.font, (PcBukiPlus1[x]/10.0f).ToString("0.0"),new Vector2(211, 1+yy), Color.Black);
						Game1.spriteBatch.DrawString(Game1.font, (PcBukiPlus1[x]/10.0f).ToString("0.0"),new Vector2(210, yy), Color.White);
						Game1.spriteBatch.DrawString(Game1.font, "→",									new Vector2(271, 1+yy), Color.Black);
						Game1.spriteBatch.DrawString(Game1.font, "→",									new Vector2(270,     yy), Color.White);
						Game1.spriteBatch.DrawString(Game1.font, (PcBukiPlus2[x]/10.0f).ToString("0.0"),
							new Vector2(311, 1+yy), Color.Black);
						Game1.spriteBatch.DrawString(Game1.font, (PcBukiPlus2[x]/10.0f).ToString("0.0"),
							new Vector2(310, 0+yy), col[x+4]);
						yy+=30;
					}
					
				}
			}
			#endregion
			//*****************************************************

			if(prim==100)
			{
				// The save-slot screen is drawn entirely by StorageControl, which reads the slot
				// DoUpdate moves through Game1.systemData.DataSelect.
				StorageControl.DataSystemDraw();
			}

			spriteBatch.End();
		}

		#region StatusDraw
		/// <summary>
		/// Draws the two-member party panel and a character cursor for use inside another screen's
		/// drawing; it calls neither Begin nor End, so the caller must already have begun
		/// spriteBatch. Type2 equal to 2 puts the cursor on both members at once; any other value
		/// puts it on member Cur.
		/// </summary>
		public void StatusDraw(int Cur,int Type2)
		{
			Pc[] player=new Pc[2];
			player[0]=Game1.gameData.pcArray[0] as Pc;
			player[1]=Game1.gameData.pcArray[1] as Pc;

			spriteBatch.Draw(Game1.Window1, new Vector2(180, 10), Color.White);	//顔ウインドウ

			for (int i = 0; i < 2; i++)
			{
				spriteBatch.DrawString(font, player[i].name, new Vector2(501, 30 + i * 150 + 1), Color.Black);
				spriteBatch.DrawString(font, player[i].name, new Vector2(500, 30 + i * 150), Color.White);

				spriteBatch.Draw(Game1.gra[player[i].charNo], new Vector2(230, 30 + i * 150), Color.White);	//顔
				spriteBatch.DrawString(font, "レベル", new Vector2(501, 60 + i * 150 + 1), Color.Black);
				spriteBatch.DrawString(font, "レベル", new Vector2(500, 60 + i * 150), Color.White);
				spriteBatch.DrawString(font, (player[i].lv / 100.0f).ToString("0.00").PadLeft(4), new Vector2(601, 60 + i * 150 + 1), Color.Black);
				spriteBatch.DrawString(font, (player[i].lv / 100.0f).ToString("0.00").PadLeft(4), new Vector2(600, 60 + i * 150), Color.White);


				spriteBatch.DrawString(font, player[i].jobName.ToString().PadLeft(5), new Vector2(231, 90 + i * 150 + 1), Color.Black);
				spriteBatch.DrawString(font, player[i].jobName.ToString().PadLeft(5), new Vector2(230, 90 + i * 150), Color.White);

				// Same bar arithmetic as the top menu panel: 210 px scaled by the
				// current-to-maximum ratio and floored at 0.
				int s = (int)((float)(210) * player[i].hp / player[i].MHp);
				if (s < 0) { s = 0; }
				spriteBatch.Draw(Game1.GraID[1], new Vector2(500, 105 + i * 150), new Rectangle(0, 0, 210, 10), Color.White);	//ＨＰが赤くなる
				spriteBatch.Draw(Game1.GraID[0], new Vector2(500, 105 + i * 150), new Rectangle(0, 0, s, 10), Color.White);	//ＨＰが赤くなる

				spriteBatch.DrawString(font, "ＨＰ", new Vector2(501, 90 + i * 150 + 1), Color.Black);
				spriteBatch.DrawString(font, "ＨＰ", new Vector2(500, 90 + i * 150), Color.White);
				spriteBatch.DrawString(font, (player[i].hp / 10.0f).ToString("0.0") + "/", new Vector2(601, 90 + i * 150 + 1), Color.Black);
				spriteBatch.DrawString(font, (player[i].hp / 10.0f).ToString("0.0") + "/", new Vector2(600, 90 + i * 150), Color.White);
				spriteBatch.DrawString(font, (player[i].MHp / 10.0f).ToString("0.0"), new Vector2(661, 90 + i * 150 + 1), Color.Black);
				spriteBatch.DrawString(font, (player[i].MHp / 10.0f).ToString("0.0"), new Vector2(660, 90 + i * 150), Color.White);

				int s2 = (int)((float)(210) * player[i].mp / player[i].MMp);
				if (s2 < 0) { s2 = 0; }
				spriteBatch.Draw(Game1.GraID[1], new Vector2(500, 135 + i * 150), new Rectangle(0, 0, 210, 10), Color.White);
				spriteBatch.Draw(Game1.GraID[2], new Vector2(500, 135 + i * 150), new Rectangle(0, 0, s2, 10), Color.White);

				spriteBatch.DrawString(font, "ＭＰ", new Vector2(501, 120 + i * 150 + 1), Color.Black);
				spriteBatch.DrawString(font, "ＭＰ", new Vector2(500, 120 + i * 150), Color.White);
				spriteBatch.DrawString(font, (player[i].mp / 10.0f).ToString("0.0") + "/", new Vector2(601, 120 + i * 150 + 1), Color.Black);
				spriteBatch.DrawString(font, (player[i].mp / 10.0f).ToString("0.0") + "/", new Vector2(600, 120 + i * 150), Color.White);
				spriteBatch.DrawString(font, (player[i].MMp / 10.0f).ToString("0.0"), new Vector2(661, 120 + i * 150 + 1), Color.Black);
				spriteBatch.DrawString(font, (player[i].MMp / 10.0f).ToString("0.0"), new Vector2(660, 120 + i * 150), Color.White);
			}
			/////////////////////////////
			if(Type2==2)
			{
				spriteBatch.Draw(Game1.Cursole,new Vector2(200, 45),Color.White);	//選択された位置にくるカーソル
				spriteBatch.Draw(Game1.Cursole, new Vector2(200, 195), Color.White);	//選択された位置にくるカーソル
			}else
			{
				spriteBatch.Draw(Game1.Cursole,new Vector2(200, 45+ Cur*150),Color.White);	//選択された位置にくるカーソル
			}
		}
		#endregion
	}

}
