// Stand-in for video playback (Microsoft.Xna.Framework.Media.Video and VideoPlayer). MonoGame's DesktopGL has
// these types without playback (new VideoPlayer() throws), and decoding video is a renderer's work that is not
// rebuilt here. These types are compiled into the game in place of MonoGame's. A Video is the description that
// Content/video.xnb gives, read by VideoReader below; while it plays, the player hands out a blank (black)
// frame of the video's size.
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

#pragma warning disable CS0436

namespace Microsoft.Xna.Framework.Media
{
	public sealed class Video
	{
		internal GraphicsDevice GraphicsDevice;

		public TimeSpan Duration { get; internal set; }
		public int Width { get; internal set; }
		public int Height { get; internal set; }
		public float FramesPerSecond { get; internal set; }
		public VideoSoundtrackType VideoSoundtrackType { get; internal set; }
	}

	public sealed class VideoPlayer
	{
		Video Video;
		Texture2D Frame;

		public MediaState State { get; private set; }

		public float Volume { get; set; }

		public VideoPlayer()
		{
			Volume = 1;
		}

		public void Play(Video video)
		{
			if (Video != video)
			{
				Frame = new Texture2D(video.GraphicsDevice, video.Width, video.Height);
				Color[] black = new Color[video.Width * video.Height];
				for (int i = 0; i < black.Length; i++)
					black[i] = Color.Black;
				Frame.SetData(black);
				Video = video;
			}
			State = MediaState.Playing;
		}

		public void Stop()
		{
			State = MediaState.Stopped;
		}

		public Texture2D GetTexture()
		{
			return Frame;
		}
	}

	/// <summary>
	/// Reads Content/video.xnb: duration in milliseconds, width, height, frames per second and soundtrack type.
	/// </summary>
	public sealed class VideoReader : ContentTypeReader<Video>
	{
		protected override Video Read(ContentReader input, Video existingInstance)
		{
			Video video = new Video();
			video.GraphicsDevice = ((IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService))).GraphicsDevice;
			video.Duration = TimeSpan.FromMilliseconds(input.ReadInt32());
			video.Width = input.ReadInt32();
			video.Height = input.ReadInt32();
			video.FramesPerSecond = input.ReadSingle();
			video.VideoSoundtrackType = (VideoSoundtrackType)input.ReadInt32();
			return video;
		}
	}
}
