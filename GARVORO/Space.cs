/*
 * Each update reads the keyboard and mouse; when the push input fires it returns at once, and
 * otherwise it stores both states as Game1's previous-input snapshots and runs the base update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GARVORO
{
	public class Space :
	Microsoft.Xna.Framework.GameComponent
	{
		public Space(Microsoft.Xna.Framework.Game game)
			: base(game) {
		}
		public override void Initialize()
		{
			base.Initialize();
		}
		public override void Update(GameTime gameTime)
		{
			KeyboardState kb = Keyboard.GetState();
			MouseState ms = Mouse.GetState();
			if (Game1.keyInput("push", kb, Game1.oldState, ms, Game1.mouseOldState)) {
				return;
			}
			Game1.oldState = kb;
			Game1.mouseOldState = ms;
			base.Update(gameTime);
		}
	}
}
