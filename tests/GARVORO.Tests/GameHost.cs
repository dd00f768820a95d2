using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GARVORO;
using Microsoft.Xna.Framework.Input;
using Xunit;

// One Game1 for the whole run, on a thread of its own: MonoGame's GL context belongs to the thread that made it.
// Tests run their code on that thread with Do(), step frames with Frames(), and press keys through MonoGame's
// keyboard state (the SDL event loop does not run under RunOneFrame, so the keys set here are the keys Game1 sees).
public sealed class GameHost : IDisposable
{
    /// <summary>
    /// One folder per test process, so runs side by side never share save files. XDG_DATA_HOME
    /// points the game's save folder under it (the tests find it at SaveRoot/GARVORO/GARVORODATA).
    /// </summary>
    public readonly string SaveRoot = Path.Combine(Path.GetTempPath(), "garvoro-tests-" + Environment.ProcessId);
    private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
    private readonly Thread thread;
    private readonly List<Keys> keys = new List<Keys>();
    public Game1 Game { get; private set; }

    public GameHost()
    {
        // Both variables are set before Game1 is made on the game thread. The null OpenAL Soft
        // driver lets sound start without an audio device.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", SaveRoot);
        Environment.SetEnvironmentVariable("ALSOFT_DRIVERS", "null");
        // The game thread runs the queued actions one at a time, in order, until Dispose calls
        // CompleteAdding.
        thread = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); });
        thread.Start();
        Do(() =>
        {
            Game = new Game1();
            // Hold changes this same list in place and never replaces it, so this one call is all
            // the wiring the key presses need.
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { keys });
            // A first frame so the game's own setup has run before any test, or NewGame, reads
            // Game1's statics.
            Game.RunOneFrame();
        });
    }

    public T Do<T>(Func<T> f)
    {
        T result = default(T);
        Exception error = null;
        using (var done = new ManualResetEventSlim())
        {
            // The catch keeps the game thread alive and always reaches done.Set; an escaping
            // exception would kill the loop and hang every later Do.
            work.Add(() => { try { result = f(); } catch (Exception e) { error = e; } done.Set(); });
            // Do blocks until the action has run. Calling Do from inside a Do would deadlock,
            // since the one consumer thread would be waiting on itself.
            done.Wait();
        }
        // The game thread's exception is kept as InnerException, so its stack trace survives.
        if (error != null) throw new Exception("on the game thread", error);
        return result;
    }

    public void Do(Action a) { Do(() => { a(); return 0; }); }

    public void Frames(int n) { Do(() => { for (int i = 0; i < n; i++) Game.RunOneFrame(); }); }

    // Runs frames until the condition holds; false if it never does.
    public bool Until(Func<bool> condition, int maxFrames = 1200)
    {
        return Do(() =>
        {
            // The condition is checked before each frame, so a condition that already holds costs
            // no frame.
            for (int i = 0; i < maxFrames && !condition(); i++) Game.RunOneFrame();
            // Checked once more, so a condition met on the last of the maxFrames frames still
            // counts.
            return condition();
        });
    }

    /// <summary>
    /// With no arguments this releases every key. It runs on the game thread so the list never
    /// changes in the middle of a frame.
    /// </summary>
    public void Hold(params Keys[] held) { Do(() => { keys.Clear(); keys.AddRange(held); }); }

    // Holds the keys for two frames, then lets go for two.
    public void Press(params Keys[] pressed)
    {
        Hold(pressed);
        Frames(2);
        // Two released frames before returning keep consecutive Press calls apart as separate
        // presses rather than one long hold.
        Hold();
        Frames(2);
    }

    // A new game's state, as LoadContent and Initialize leave it. The old state's script may still hold a file open
    // (File.Open locks it); collecting lets its finalizer close it, as it would in a long game.
    public void NewGame()
    {
        Do(() =>
        {
            // Clearing the reference first makes the old state unreachable; only then can the
            // collection and finalizers close its file before the new state opens it.
            Game1.gameData = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Game1.gameData = new GameData(Game.Content);
            Game1.gameData.TotalGold = 50;
            Game1.gameData.angle = 180;
            Game1.gameData.position = new Microsoft.Xna.Framework.Vector3(1.5f, 0.5f, 1.5f);
            Game1.gameData.dungeon.DoReadMapList();
            Game1.gameData.dungeon.DoRead();
            Game1.mes = new Mes();
            Game1.oIns = new cIns();
            // These windows take Game1's sprite batch, graphics and fonts, which exist only after
            // the first frame in the constructor.
            Game1.battle = new Battle(Game1.spriteBatch, Game.Content, Game1.graphics, Game1.font, Game1.font2);
            Game1.menuWindow = new MenuWindow(Game1.spriteBatch, Game.Content, Game1.graphics, Game1.font);
            Game1.itemWindow = new ItemWindow();
            Game1.magicWindow = new MagicWindow(Game.Content);
        });
    }

    // How many of an item (Type3, No) the party owns.
    public static int Owned(int type3, int no)
    {
        // Sums over every stack of the item; 0 when the party has none.
        return Game1.gameData.arrayItem.Cast<Item>().Where(i => i.Type3 == type3 && i.wNo == no).Sum(i => i.Amount);
    }

    // A private field of the game's object, read as the tests need it.
    public static object Field(object o, string name)
    {
        // Only fields declared on the object's own type are found; a missing name gives null and
        // the GetValue call throws.
        return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    // The party as #PC_SET forms it: character data numbers, leader first.
    public void SetParty(params int[] characterNos)
    {
        Do(() =>
        {
            // Replaces the whole party; an empty list of numbers leaves no members.
            Game1.gameData.pcArray.Clear();
            foreach (int no in characterNos)
            {
                var pc = new Pc();
                pc.Set(no);
                Game1.gameData.pcArray.Add(pc);
            }
        });
    }

    // From the world map into dungeon n through common1's *DunN_Enter, random encounters off (#ENEMY_OFF's switch).
    public void EnterDungeon(int n)
    {
        Do(() =>
        {
            // Math.Max, so entering a lower dungeon never lowers how far the party has reached.
            Game1.gameData.DungeonLv = Math.Max(Game1.gameData.DungeonLv, n);
            Game1.gameData.enemyOff = true;
            Game1.gameData.scene = Game1.Scene.fldMap;
            Game1.oIns.InsNo[0] = n;
        });
        // Space on the field map takes the entry in InsNo[0].
        Press(Keys.Space);
        Assert.True(PushUntil(() => Game1.gameData.scene == Game1.Scene.Dungeon));
        Frames(2);
    }

    // Presses Space until the condition holds (the script's page waits and the like); false if it never does.
    public bool PushUntil(Func<bool> condition, int maxPresses = 60)
    {
        for (int i = 0; i < maxPresses; i++)
        {
            // Checked before each press, so a condition that already holds costs no press.
            if (Do(condition)) return true;
            Press(Keys.Space);
            Frames(4);
        }
        return Do(condition);
    }

    public void Dispose()
    {
        // CompleteAdding lets the queued work finish, then ends the loop; Join waits for that.
        work.CompleteAdding();
        thread.Join();
        // A missing folder raises DirectoryNotFoundException, an IOException, so it is ignored as
        // well.
        try { Directory.Delete(SaveRoot, true); } catch (IOException) { }
    }
}

/// <summary>
/// Every class in this collection shares one GameHost. xUnit runs the tests of a collection one
/// after another, which the shared static Game1 state needs.
/// </summary>
[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameHost>
{
}
