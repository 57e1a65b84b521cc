// Stand-in for SFML.Net's Audio module (sound buffers and sounds) over CSFML 2.5.
using System;
using System.IO;
using SFML.System;
using static SFML.Native;

namespace SFML.Audio;

public enum SoundStatus
{
    Stopped,
    Paused,
    Playing
}

public class SoundBuffer : IDisposable
{
    private IntPtr mCPtr;

    public SoundBuffer(string filename)
    {
        byte[] data = File.ReadAllBytes(filename);
        mCPtr = Check(sfSoundBuffer_createFromMemory(data, (UIntPtr)data.Length), filename);
    }

    internal IntPtr CPointer => mCPtr;

    public Time Duration => Time.FromMicroseconds(sfSoundBuffer_getDuration(mCPtr));

    public void Dispose() => Free(ref mCPtr, sfSoundBuffer_destroy);
}

public class Sound : IDisposable
{
    private IntPtr mCPtr;
    private SoundBuffer mBuffer;

    public Sound()
    {
        mCPtr = Check(sfSound_create(), "sound");
    }

    public Sound(SoundBuffer buffer) : this()
    {
        SoundBuffer = buffer;
    }

    public SoundBuffer SoundBuffer
    {
        get => mBuffer;
        set
        {
            mBuffer = value;
            if (value != null)
            {
                sfSound_setBuffer(mCPtr, value.CPointer);
            }
        }
    }

    public SoundStatus Status => (SoundStatus)sfSound_getStatus(mCPtr);

    public float Volume
    {
        get => sfSound_getVolume(mCPtr);
        set => sfSound_setVolume(mCPtr, value);
    }

    public void Play() => sfSound_play(mCPtr);

    public void Pause() => sfSound_pause(mCPtr);

    public void Stop() => sfSound_stop(mCPtr);

    public void Dispose() => Free(ref mCPtr, sfSound_destroy);
}
