/*
 * Plays a video file as a node whose state has two parts: a reactive player and a frame holder.
 * The reactive player turns the file and playback inputs into a stream of frames plus timing
 * values. Each Update call first advances the reactive player, then passes its frame stream to the
 * holder. It outputs the frame the holder returns, together with the player's FPS, duration,
 * position and finished flag. Create builds both parts from sub-contexts of the given node context
 * before any Update.
 */
using System;
using OpenCvSharp;
using VL.Lib.Basics.Resources;
using VL.Core;
using VL.AppServices.CompilerServices;
using VL.Lib.Collections;
using VL.OpenCV;
using VL.Lib.IO;
using VideoPlayerReactive = _VL_OpenCV_.OpenCV.Source.VideoPlayer_CKH3yV0V7qxLAgSKkQ7GId;
using CvImageOperations = _VL_OpenCV_.OpenCV.Utils.CvImage._Operations_;
using HoldLatestCopyOperations = _VL_OpenCV_.OpenCV.Utils.HoldLatestCopy._Operations_;

namespace VL.OpenCV
{
    [Serializable]
    public sealed class VideoPlayer : IDisposable
    {
        VideoPlayerReactive ReactivePlayer;

        HoldLatestCopy SampledFrames;

        VideoPlayer()
        {
        }

        public static VideoPlayer Create(NodeContext nodeContext)
        {
            nodeContext = nodeContext.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "B14hVaCMW7vUYUM5PRe3oR");
            var player = new VideoPlayer();

            var holdContext = nodeContext.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "HLojpSACWvZMKyWxxzOXuC");
            var initialImage = CvImageOperations.CreateDefault();
            // The holder is seeded with a default image and written into the new player's field
            // through the out argument.
            HoldLatestCopyOperations.Create_H(holdContext, initialImage, out player.SampledFrames);

            player.ReactivePlayer = VideoPlayerReactive.Create(nodeContext.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "FxbidqTutxnLYm8imbCXoe"));
            return player;
        }

        public static VideoPlayer CreateDefault()
        {
            var player = new VideoPlayer();
            player.ReactivePlayer = VideoPlayerReactive.CreateDefault();
            player.SampledFrames = null;
            return player;
        }

        public VideoPlayer Update(Path Filename, 
            bool Reload, 
            [SerializedDefaultValue("1", false)] double Speed, 
            [SerializedDefaultValue("True", false)] bool Loop, 
            bool Seek,
            [SerializedDefaultValue("True", false)] bool Play,
            out CvImage Image, 
            out int FPS, 
            out bool Finished, 
            out float Duration, 
            out float Position)
        {
            IObservable<CvImage> frames;
            int fps;
            float duration, position;
            bool finished;
            // The player's Update returns the instance to keep, so the field is reassigned on
            // every call rather than left pointing at the previous one.
            ReactivePlayer = ReactivePlayer.Update(Filename, Reload, Speed, Loop, Seek, Play, out frames, out fps, out duration, out position, out finished);
            
            int count, dropped;
            // The holder's count and dropped outputs are read here but never passed on.
            var image = SampledFrames.Update(frames, 0, false, out count, out dropped);
            
            Image = image;
            FPS = fps;
            Finished = finished;
            Duration = duration;
            Position = position;
            return this;
        }

        public void Dispose()
        {
            // The finally block disposes the holder even if disposing the reactive player throws,
            // and the null checks let a partly built instance be disposed.
            try
            {
                ReactivePlayer?.Dispose();
            }
            finally
            {
                SampledFrames?.Dispose();
            }
        }
    }
}
