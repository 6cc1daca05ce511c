// Stand-in for the host's video interfaces (VL.Lib.Basics.Video IVideoSource, IVideoPlayer; VL.Lib.Video
// VideoSourceToImage): the host program that loads this library is not available here. Called members only, doing
// the real work.
using System;
using VL.Core;
using VL.Lib.Basics.Imaging;
using VL.Lib.Basics.Video;

namespace VL.Lib.Basics.Video
{
    /// <summary>A source of video frames, e.g. a camera or a file: Start gives a player of its frames.</summary>
    public interface IVideoSource
    {
        IVideoPlayer Start();
    }

    /// <summary>
    /// A running video source. Frames are either pulled (GrabVideoFrame gives the latest new frame or null), or pushed
    /// on Frames (null where the player does not push).
    /// </summary>
    public interface IVideoPlayer : IDisposable
    {
        IImage GrabVideoFrame();
        IObservable<IImage> Frames { get; }
    }
}

namespace VL.Lib.Video
{
    /// <summary>
    /// Turns the frames of a video source into images of a library: starts a player of the source, takes its frames
    /// (pushed where asked and offered, else pulled on each update), converts each new frame and hands out the latest
    /// one, or the fallback image where there is none.
    /// </summary>
    public abstract class VideoSourceToImage<TImage> : IDisposable where TImage : class
    {
        readonly object gate = new object();
        IVideoSource source;
        IVideoPlayer player;
        IDisposable subscription;
        TImage latest;

        protected VideoSourceToImage(NodeContext nodeContext) { }

        /// <summary>Makes an image of the library from a frame (the frame's data need not outlive this call).</summary>
        protected abstract TImage Convert(IImage frame);

        /// <summary>Frees an image that is no longer handed out.</summary>
        protected virtual void Release(TImage image) { }

        /// <summary>
        /// The latest frame. A changed source (or Enabled off) stops the player; <paramref name="keepLastFrame"/> keeps
        /// the last frame of the stopped source instead of going back to the fallback.
        /// </summary>
        public TImage Update(IVideoSource source, TImage fallback, bool keepLastFrame, bool preferPush, bool enabled)
        {
            if (!enabled)
                source = null;
            if (!ReferenceEquals(source, this.source))
            {
                Stop(keepLastFrame);
                this.source = source;
                player = source?.Start();
                if (preferPush && player?.Frames != null)
                    subscription = player.Frames.Subscribe(frame => Set(Convert(frame)));
            }
            if (player != null && subscription == null)
            {
                var frame = player.GrabVideoFrame();
                if (frame != null)
                    Set(Convert(frame));
            }
            lock (gate)
                return latest ?? fallback;
        }

        void Set(TImage image)
        {
            lock (gate)
            {
                if (latest != null)
                    Release(latest);
                latest = image;
            }
        }

        void Stop(bool keepLastFrame)
        {
            subscription?.Dispose();
            subscription = null;
            player?.Dispose();
            player = null;
            if (!keepLastFrame)
                Set(null);
        }

        public void Dispose() => Stop(false);
    }
}
