/*
 * Plays WAV files asynchronously through the winmm PlaySound API, with optional looping.
 * Play(file) records the path in URL and starts playback only if the file exists; Play() replays
 * that stored URL. IsLoopMode must be set before Play, since it is read only when flags are built.
 * IsPlaying is set only by Play and Stop, and Dispose just calls Stop.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Elronex.AlphaControl.Services.Media
{
    public class WinApiMediaPlayer : IDisposable
    {
        private bool _isLoopMode;

        [DllImport("winmm.dll", SetLastError = true)]
        static extern bool PlaySound(string pszSound, UIntPtr hmod, UInt32 fdwSound);

        [DllImport("winmm.dll", SetLastError = true)]
        static extern bool PlaySound(byte[] pszSound, IntPtr hmod, SoundFlags fdwSound);

        public WinApiMediaPlayer()
        { }

        public bool IsLoopMode
        {
            get { return _isLoopMode; }
            set { _isLoopMode = value; }
        }

        public bool IsPlaying
        {
            get; set;
        }

        public string URL
        {
            get; set;
        }

        public void Play(string file)
        {
            if (File.Exists(file))
            {
                URL = file;

                // SND_ASYNC makes PlaySound return at once instead of blocking until the sound
                // ends; SND_FILENAME tells it the string is a file path.
                SoundFlags flags = SoundFlags.SND_ASYNC | SoundFlags.SND_FILENAME;

                if (IsLoopMode)
                {
                    flags = flags | SoundFlags.SND_LOOP;
                }

                // The return value of PlaySound is not checked, so IsPlaying becomes true even if
                // winmm could not play the file.
                PlaySound(URL, (UIntPtr)0, (uint)flags);
                IsPlaying = true;
            }

        }

        public void Play()
        {
            // With a null or missing URL, File.Exists returns false and nothing is played.
            Play(URL);
        }

        public void Stop()
        {
            if (IsPlaying)
            {
                // Passing a null sound to PlaySound stops the sound winmm is currently playing;
                // the call is skipped when this object has not marked itself as playing.
                PlaySound(null, (UIntPtr)0, (uint)0);
                IsPlaying = false;
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
