using System;
namespace Elronex.AlphaControl.Services.Media
{
    /// <summary>
    /// Plays system notification sounds.
    /// </summary>
    public interface ISystemSounds
    {
        void PlayQuestion();
    }

    /// <summary>
    /// Flag values for the Windows sound playing calls, combined with a bitwise OR.
    /// </summary>
    [Flags]
    public enum SoundFlags
    {
        /// <summary>
        /// play synchronously (default)
        /// </summary>
        SND_SYNC = 0x0000,

        /// <summary>
        /// play asynchronously
        /// </summary>
        SND_ASYNC = 0x0001,

        /// <summary>
        /// silence (!default) if sound not found
        /// </summary>
        SND_NODEFAULT = 0x0002,

        /// <summary>
        /// pszSound points to a memory file
        /// </summary>
        SND_MEMORY = 0x0004,

        /// <summary>
        /// loop the sound until next sndPlaySound
        /// </summary>
        SND_LOOP = 0x0008,

        /// <summary>
        /// don't stop any currently playing sound
        /// </summary>
        SND_NOSTOP = 0x0010,

        /// <summary>
        /// Stop Playing Wave
        /// </summary>
        SND_PURGE = 0x40,

        /// <summary>
        /// don't block playing of uninstalled wave
        /// </summary>
        SND_NOWAIT = 0x00002000,

        /// <summary>
        /// name is a registry alias
        /// </summary>
        SND_ALIAS = 0x00010000,

        /// <summary>
        /// alias is a predefined id
        /// </summary>
        SND_ALIAS_ID = 0x00110000,

        /// <summary>
        /// name is file name
        /// </summary>
        SND_FILENAME = 0x00020000,

        /// <summary>
        /// name is resource name or atom
        /// </summary>
        SND_RESOURCE = 0x00040004,

        /// <summary>
        /// Application loaded sound
        /// </summary>
        SND_APPLICATION = 0x80
    }
}
