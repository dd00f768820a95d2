/*
 * Starts the background music: gets the cue from the shared BGM sound bank into Game1.bgm, sets
 * the passed category to the saved option volume, then plays the cue.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace GARVORO
{
	public class BgmC
	{
		public void bgm1(AudioCategory audioCategoryBgm) 
        {
			Game1.bgm = Game1.soundBankBgm.GetCue("hikari");
			audioCategoryBgm.SetVolume(Game1.systemDataOption.volumeBgm); 
			Game1.bgm.Play();
        }
	}
}
