// Stand-in for SFML.Net's System module (vectors, time, clock) over CSFML 2.5; plain C# here.
using System.Diagnostics;

namespace SFML.System
{
    public struct Vector2f
    {
        public float X;
        public float Y;

        public Vector2f(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2f operator +(Vector2f a, Vector2f b) => new Vector2f(a.X + b.X, a.Y + b.Y);
        public static Vector2f operator -(Vector2f a, Vector2f b) => new Vector2f(a.X - b.X, a.Y - b.Y);
        public static Vector2f operator *(Vector2f v, float f) => new Vector2f(v.X * f, v.Y * f);
        public static Vector2f operator /(Vector2f v, float f) => new Vector2f(v.X / f, v.Y / f);
        public override bool Equals(object obj) => obj is Vector2f v && v.X == X && v.Y == Y;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397);
    }

    public struct Vector2i
    {
        public int X;
        public int Y;

        public Vector2i(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static Vector2i operator -(Vector2i a, Vector2i b) => new Vector2i(a.X - b.X, a.Y - b.Y);
    }

    public struct Vector2u
    {
        public uint X;
        public uint Y;

        public Vector2u(uint x, uint y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>A span of time, kept in microseconds like sfTime.</summary>
    public struct Time
    {
        private readonly long mMicroseconds;

        private Time(long microseconds)
        {
            mMicroseconds = microseconds;
        }

        public static Time Zero => default;
        public static Time FromSeconds(float seconds) => new Time((long)(seconds * 1000000.0));
        public static Time FromMilliseconds(int milliseconds) => new Time(milliseconds * 1000L);
        /// <summary>
        /// FromMicroseconds is internal in this stub, while SFML.Net makes it public.
        /// </summary>
        internal static Time FromMicroseconds(long microseconds) => new Time(microseconds);

        public float AsSeconds() => mMicroseconds / 1000000f;
        public int AsMilliseconds() => (int)(mMicroseconds / 1000);
        public long AsMicroseconds() => mMicroseconds;

        public static Time operator +(Time a, Time b) => new Time(a.mMicroseconds + b.mMicroseconds);
        public static Time operator -(Time a, Time b) => new Time(a.mMicroseconds - b.mMicroseconds);
        public static bool operator <(Time a, Time b) => a.mMicroseconds < b.mMicroseconds;
        public static bool operator >(Time a, Time b) => a.mMicroseconds > b.mMicroseconds;
        public static bool operator <=(Time a, Time b) => a.mMicroseconds <= b.mMicroseconds;
        public static bool operator >=(Time a, Time b) => a.mMicroseconds >= b.mMicroseconds;
        public static bool operator ==(Time a, Time b) => a.mMicroseconds == b.mMicroseconds;
        public static bool operator !=(Time a, Time b) => a.mMicroseconds != b.mMicroseconds;
        public override bool Equals(object obj) => obj is Time t && t == this;
        public override int GetHashCode() => mMicroseconds.GetHashCode();
    }

    public class Clock
    {
        private readonly Stopwatch mWatch = Stopwatch.StartNew();

        /// <summary>
        /// Elapsed time is private here and read from a Stopwatch. SFML.Net's Clock exposes
        /// ElapsedTime publicly and reads it from the native sfClock.
        /// </summary>
        private Time ElapsedTime => Time.FromMicroseconds((long)(mWatch.ElapsedTicks * (1000000.0 / Stopwatch.Frequency)));

        public Time Restart()
        {
            Time elapsed = ElapsedTime;
            mWatch.Restart();
            return elapsed;
        }
    }
}
