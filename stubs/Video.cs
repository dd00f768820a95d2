// Stand-in for Microsoft.Xna.Framework.Media.Video and VideoPlayer: MonoGame's DesktopGL build throws
// NotImplementedException from both, so these take their place (CS0436). A clip is a placeholder with a
// length and a blank frame; Content.Load<Video> reads it from movie/*.xnb through VideoReader below.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public class Video
    {
        public TimeSpan Duration { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        internal Texture2D Frame;
    }

    public class VideoPlayer
    {
        private Video video;
        private readonly Stopwatch clock = new Stopwatch();

        public float Volume { get; set; }

        public MediaState State
        {
            get { return video != null && clock.Elapsed < video.Duration ? MediaState.Playing : MediaState.Stopped; }
        }

        public void Play(Video video)
        {
            this.video = video;
            clock.Restart();
        }

        public void Stop()
        {
            video = null;
        }

        public Texture2D GetTexture()
        {
            return video == null ? null : video.Frame;
        }
    }

    // Reads a placeholder clip: its length in milliseconds, its width and its height.
    public class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            Video video = new Video();
            video.Duration = TimeSpan.FromMilliseconds(input.ReadInt32());
            video.Width = input.ReadInt32();
            video.Height = input.ReadInt32();
            GraphicsDevice device = ((IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService))).GraphicsDevice;
            video.Frame = new Texture2D(device, video.Width, video.Height);
            Color[] black = new Color[video.Width * video.Height];
            Array.Fill(black, Color.Black);
            video.Frame.SetData(black);
            return video;
        }
    }
}
