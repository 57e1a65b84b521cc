// Stand-in for SFML.Net's Audio module (sound buffers and sounds) over CSFML 2.5.
using System;
using System.IO;
using static SFML.Native;

namespace SFML.Audio
{
    public class SoundBuffer : IDisposable
    {
        private IntPtr mCPtr;

        /// <summary>
        /// A missing file throws a .NET file exception in this stub; SFML.Net throws
        /// LoadingFailedException.
        /// </summary>
        public SoundBuffer(string filename)
        {
            byte[] data = File.ReadAllBytes(filename);
            mCPtr = Check(sfSoundBuffer_createFromMemory(data, (UIntPtr)data.Length), filename);
        }

        internal IntPtr CPointer => mCPtr;

        public void Dispose() => Free(ref mCPtr, sfSoundBuffer_destroy);
    }

    public class Sound : IDisposable
    {
        private IntPtr mCPtr;

        public Sound(SoundBuffer buffer)
        {
            mCPtr = Check(sfSound_create(), "sound");
            if (buffer != null)
            {
                sfSound_setBuffer(mCPtr, buffer.CPointer);
            }
        }

        public void Play() => sfSound_play(mCPtr);

        public void Dispose() => Free(ref mCPtr, sfSound_destroy);
    }
}
