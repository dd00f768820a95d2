/*
 * Follows startup from Title0 to the title menu, recording each scene once as it changes, and then
 * checks the title cursor and the trip to the load screen and back. The option test checks the
 * defaults that apply when no option file exists and that a saved change reads back.
 */
using System.Collections.Generic;
using System.IO;
using GARVORO;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("game")]
public class StartTests
{
    private readonly GameHost host;

    public StartTests(GameHost host)
    {
        this.host = host;
    }

    [Fact]
    public void StartGoesThroughTitleWarningAndClipToTheTitleMenu()
    {
        var seen = new List<Game1.Scene>();
        host.Do(() => { Game1.gameData.scene = Game1.Scene.Title0; });
        Assert.True(host.Until(() =>
        {
            // A scene is added only when it differs from the last one, so the list records the
            // order of scenes, not one entry per frame; the 1500 bounds the wait.
            if (seen.Count == 0 || seen[seen.Count - 1] != Game1.gameData.scene) seen.Add(Game1.gameData.scene);
            return Game1.gameData.scene == Game1.Scene.Title2;
        }, 1500));
        Assert.Equal(new[] { Game1.Scene.Title0, Game1.Scene.Title, Game1.Scene.Warning, Game1.Scene.TitleOp,
                             Game1.Scene.TitleOp2, Game1.Scene.Title2_INI, Game1.Scene.Title2 }, seen);

        // the cursor moves start -> load -> exit -> load, and push opens the load screen; cancel comes back
        host.Press(Keys.Down);
        host.Press(Keys.Down);
        host.Press(Keys.Up);
        host.Press(Keys.Space);
        Assert.Equal(Game1.Scene.Load, host.Do(() => Game1.gameData.scene));
        host.Press(Keys.Escape);
        Assert.True(host.Until(() => Game1.gameData.scene == Game1.Scene.Title2, 10));
    }

    [Fact]
    public void OptionsAreFullWithoutAFileAndASavedOneIsReadBack()
    {
        host.Do(() =>
        {
            // With no file, SystemLoadOption leaves the defaults: every volume at 1.0 and every
            // opt value at 10.
            File.Delete(Path.Combine(host.SaveRoot, "GARVORO", "GARVOROData", "systemdataOption.xml"));
            Game1.systemDataOption = new SystemDataOption();
            StorageControl.SystemLoadOption();
            Assert.Equal(1.0f, Game1.systemDataOption.volumeBgm);
            Assert.Equal(1.0f, Game1.systemDataOption.volumeSe);
            Assert.Equal(1.0f, Game1.systemDataOption.volumeVoice);
            Assert.Equal(new[] { 10, 10, 10 }, new[] { Game1.systemDataOption.optBGM, Game1.systemDataOption.optSE, Game1.systemDataOption.optVOICE });

            // optSE and volumeSe are set together so they agree, 14 with 1.4, as 10 goes with 1.0.
            Game1.systemDataOption.optSE = 14;
            Game1.systemDataOption.volumeSe = 1.4f;
            StorageControl.SystemSaveOption();
            // A fresh object means the values checked next can only come from the file just
            // written.
            Game1.systemDataOption = new SystemDataOption();
            StorageControl.SystemLoadOption();
            Assert.Equal(14, Game1.systemDataOption.optSE);
            Assert.Equal(1.4f, Game1.systemDataOption.volumeSe);
            Assert.Equal(10, Game1.systemDataOption.optBGM);
        });
    }
}
