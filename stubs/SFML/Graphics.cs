// Stand-in for SFML.Net's Graphics module (render window, images, textures, sprites, text, shapes, views, shaders) over CSFML 2.5.
using System;
using System.IO;
using System.Runtime.InteropServices;
using SFML.System;
using SFML.Window;
using static SFML.Native;

namespace SFML.Graphics
{
    public interface Drawable
    {
        void Draw(RenderTarget target, RenderStates states);
    }

    public interface RenderTarget
    {
        void Clear(Color color);
        void Draw(Drawable drawable);
        void Draw(Drawable drawable, RenderStates states);
    }

    public class RenderWindow : SFML.Window.Window, RenderTarget
    {
        public RenderWindow(VideoMode mode, string title, Styles style)
            : base(Check(sfRenderWindow_createUnicode(mode, ToUtf32(title), (uint)style, IntPtr.Zero), "window"))
        {
        }

        public void Clear() => Clear(Color.Black);

        public void Clear(Color color) => sfRenderWindow_clear(CPointer, color);

        public void Draw(Drawable drawable) => drawable.Draw(this, RenderStates.Default);

        public void Draw(Drawable drawable, RenderStates states) => drawable.Draw(this, states);

        /// <summary>Returns a copy of the current view; change it and hand it back with SetView.</summary>
        public View GetView() => new View(sfView_copy(sfRenderWindow_getView(CPointer)));

        public void SetView(View view) => sfRenderWindow_setView(CPointer, view.CPointer);

        public Vector2f MapPixelToCoords(Vector2i point) =>
            sfRenderWindow_mapPixelToCoords(CPointer, point, sfRenderWindow_getView(CPointer));

        /// <summary>Draws a native object: 0 sprite, 1 text, 2 circle shape, 3 rectangle shape.</summary>
        internal void DrawNative(int kind, IntPtr drawable, RenderStates states)
        {
            var native = new NativeRenderStates(states);
            switch (kind)
            {
                case 0:
                    sfRenderWindow_drawSprite(CPointer, drawable, ref native);
                    break;
                case 1:
                    sfRenderWindow_drawText(CPointer, drawable, ref native);
                    break;
                case 2:
                    sfRenderWindow_drawCircleShape(CPointer, drawable, ref native);
                    break;
                default:
                    sfRenderWindow_drawRectangleShape(CPointer, drawable, ref native);
                    break;
            }
        }
    }

    /// <summary>sfBlendMode: colour and alpha factors and equations.</summary>
    internal struct BlendMode
    {
        private int mColorSrcFactor, mColorDstFactor, mColorEquation, mAlphaSrcFactor, mAlphaDstFactor, mAlphaEquation;

        internal static BlendMode Alpha => new BlendMode { mColorSrcFactor = 6, mColorDstFactor = 7, mAlphaSrcFactor = 1, mAlphaDstFactor = 7 };
    }

    public struct RenderStates
    {
        internal BlendMode BlendMode;
        internal Transform Transform;
        public Shader Shader;

        public RenderStates(RenderStates copy)
        {
            BlendMode = copy.BlendMode;
            Transform = copy.Transform;
            Shader = copy.Shader;
        }

        internal static RenderStates Default => new RenderStates { BlendMode = BlendMode.Alpha, Transform = Transform.Identity };
    }

    /// <summary>A 3x3 affine matrix, row-major like sfTransform.</summary>
    public struct Transform
    {
        private float mA00, mA01, mA02, mA10, mA11, mA12, mA20, mA21, mA22;

        internal Transform(float a00, float a01, float a02, float a10, float a11, float a12)
        {
            mA00 = a00;
            mA01 = a01;
            mA02 = a02;
            mA10 = a10;
            mA11 = a11;
            mA12 = a12;
            mA20 = 0;
            mA21 = 0;
            mA22 = 1;
        }

        internal static Transform Identity => new Transform(1, 0, 0, 0, 1, 0);

        public Transform Translate(float x, float y) => Combine(new Transform(1, 0, x, 0, 1, y));

        /// <summary>Multiplies this (affine) transform by another one, applied first; stores and returns the result.</summary>
        internal Transform Combine(Transform o)
        {
            Transform t = this;
            mA00 = t.mA00 * o.mA00 + t.mA01 * o.mA10;
            mA01 = t.mA00 * o.mA01 + t.mA01 * o.mA11;
            mA02 = t.mA00 * o.mA02 + t.mA01 * o.mA12 + t.mA02;
            mA10 = t.mA10 * o.mA00 + t.mA11 * o.mA10;
            mA11 = t.mA10 * o.mA01 + t.mA11 * o.mA11;
            mA12 = t.mA10 * o.mA02 + t.mA11 * o.mA12 + t.mA12;
            return this;
        }
    }

    /// <summary>Position, rotation, scale and origin, kept here and pushed to the native object before it is used.</summary>
    public abstract class Transformable : IDisposable
    {
        private Vector2f mPosition;
        private float mRotation;
        private Vector2f mScale = new Vector2f(1, 1);
        private Vector2f mOrigin;
        private bool mDirty;

        private protected Transformable()
        {
        }

        public Vector2f Position
        {
            get => mPosition;
            set { mPosition = value; mDirty = true; }
        }

        public float Rotation
        {
            get => mRotation;
            set { mRotation = (value % 360 + 360) % 360; mDirty = true; }
        }

        public Vector2f Scale
        {
            get => mScale;
            set { mScale = value; mDirty = true; }
        }

        public Vector2f Origin
        {
            get => mOrigin;
            set { mOrigin = value; mDirty = true; }
        }

        public Transform Transform
        {
            get
            {
                double angle = -mRotation * Math.PI / 180;
                float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
                float sxc = mScale.X * cos, syc = mScale.Y * cos, sxs = mScale.X * sin, sys = mScale.Y * sin;
                float tx = -mOrigin.X * sxc - mOrigin.Y * sys + mPosition.X;
                float ty = mOrigin.X * sxs - mOrigin.Y * syc + mPosition.Y;
                return new Transform(sxc, sys, tx, -sxs, syc, ty);
            }
        }

        public abstract void Dispose();

        private protected void Sync()
        {
            if (mDirty)
            {
                mDirty = false;
                Apply(mPosition, mRotation, mScale, mOrigin);
            }
        }

        private protected abstract void Apply(Vector2f position, float rotation, Vector2f scale, Vector2f origin);
    }

    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte r, byte g, byte b) : this(r, g, b, 255)
        {
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color White = new Color(255, 255, 255);
        public static readonly Color Red = new Color(255, 0, 0);
        public static readonly Color Green = new Color(0, 255, 0);
        public static readonly Color Blue = new Color(0, 0, 255);
        public static readonly Color Yellow = new Color(255, 255, 0);
        public static readonly Color Magenta = new Color(255, 0, 255);
        public static readonly Color Cyan = new Color(0, 255, 255);
        public static readonly Color Transparent = new Color(0, 0, 0, 0);

        public static bool operator ==(Color a, Color b) => a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A;
        public static bool operator !=(Color a, Color b) => !(a == b);
        public override bool Equals(object obj) => obj is Color c && c == this;
        public override int GetHashCode() => (R << 24) | (G << 16) | (B << 8) | A;
    }

    public struct FloatRect
    {
        public float Left;
        public float Top;
        public float Width;
        public float Height;

        public FloatRect(float left, float top, float width, float height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public bool Contains(float x, float y) =>
            x >= Math.Min(Left, Left + Width) && x < Math.Max(Left, Left + Width) &&
            y >= Math.Min(Top, Top + Height) && y < Math.Max(Top, Top + Height);
    }

    public struct IntRect
    {
        public int Left;
        public int Top;
        public int Width;
        public int Height;
    }

    public class Image : IDisposable
    {
        private IntPtr mCPtr;

        internal Image(IntPtr pointer)
        {
            mCPtr = Check(pointer, "image");
        }

        /// <summary>
        /// The file is read into memory first, so a missing file throws a .NET file exception in
        /// this stub, where SFML.Net throws LoadingFailedException.
        /// </summary>
        public Image(string filename) : this(FromMemory(File.ReadAllBytes(filename)))
        {
        }

        public Image(uint width, uint height, Color color) : this(sfImage_createFromColor(width, height, color))
        {
        }

        public Image(uint width, uint height, byte[] pixels) : this(sfImage_createFromPixels(width, height, pixels))
        {
        }

        /// <summary>Makes an image from pixels[x, y]; the first dimension is the width.</summary>
        public Image(Color[,] pixels) : this(FromColors(pixels))
        {
        }

        internal IntPtr CPointer => mCPtr;

        public Vector2u Size => sfImage_getSize(mCPtr);

        /// <summary>A copy of the RGBA pixels, row by row.</summary>
        public byte[] Pixels
        {
            get
            {
                Vector2u size = Size;
                var result = new byte[size.X * size.Y * 4];
                if (result.Length > 0)
                {
                    Marshal.Copy(sfImage_getPixelsPtr(mCPtr), result, 0, result.Length);
                }
                return result;
            }
        }

        public Color GetPixel(uint x, uint y) => sfImage_getPixel(mCPtr, x, y);

        public void SetPixel(uint x, uint y, Color color) => sfImage_setPixel(mCPtr, x, y, color);

        public bool SaveToFile(string filename) => sfImage_saveToFile(mCPtr, filename);

        public void Dispose() => Free(ref mCPtr, sfImage_destroy);

        private static IntPtr FromMemory(byte[] data) => sfImage_createFromMemory(data, (UIntPtr)data.Length);

        private static IntPtr FromColors(Color[,] pixels)
        {
            int width = pixels.GetLength(0), height = pixels.GetLength(1);
            var bytes = new byte[width * height * 4];
            for (int y = 0, i = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++, i += 4)
                {
                    Color c = pixels[x, y];
                    bytes[i] = c.R;
                    bytes[i + 1] = c.G;
                    bytes[i + 2] = c.B;
                    bytes[i + 3] = c.A;
                }
            }
            return sfImage_createFromPixels((uint)width, (uint)height, bytes);
        }
    }

    public class Texture : IDisposable
    {
        private IntPtr mCPtr;

        private Texture(IntPtr pointer)
        {
            mCPtr = Check(pointer, "texture");
        }

        /// <summary>
        /// As with Image, a missing file throws a .NET file exception here, not SFML.Net's
        /// LoadingFailedException.
        /// </summary>
        public Texture(string filename) : this(FromMemory(File.ReadAllBytes(filename)))
        {
        }

        public Texture(Image image) : this(sfTexture_createFromImage(image.CPointer, IntPtr.Zero))
        {
        }

        internal IntPtr CPointer => mCPtr;

        public Vector2u Size => sfTexture_getSize(mCPtr);

        public Image CopyToImage() => new Image(sfTexture_copyToImage(mCPtr));

        public void Dispose() => Free(ref mCPtr, sfTexture_destroy);

        private static IntPtr FromMemory(byte[] data) => sfTexture_createFromMemory(data, (UIntPtr)data.Length, IntPtr.Zero);
    }

    public class Sprite : Transformable, Drawable
    {
        private IntPtr mCPtr;
        private Texture mTexture;

        public Sprite(Texture texture)
        {
            mCPtr = sfSprite_create();
            Texture = texture;
        }

        public Texture Texture
        {
            get => mTexture;
            set
            {
                mTexture = value;
                // A null texture leaves the native sprite's previous texture in place in this
                // stub, while SFML.Net clears it.
                if (value != null)
                {
                    sfSprite_setTexture(mCPtr, value.CPointer, false);
                }
            }
        }

        public IntRect TextureRect
        {
            get => sfSprite_getTextureRect(mCPtr);
            set => sfSprite_setTextureRect(mCPtr, value);
        }

        public Color Color
        {
            get => sfSprite_getColor(mCPtr);
            set => sfSprite_setColor(mCPtr, value);
        }

        public FloatRect GetGlobalBounds()
        {
            Sync();
            return sfSprite_getGlobalBounds(mCPtr);
        }

        /// <summary>
        /// Drawing casts the target to RenderWindow, so any other RenderTarget throws
        /// InvalidCastException in this stub; SFML.Net can also draw into a RenderTexture.
        /// </summary>
        public void Draw(RenderTarget target, RenderStates states)
        {
            Sync();
            ((RenderWindow)target).DrawNative(0, mCPtr, states);
        }

        public override void Dispose() => Free(ref mCPtr, sfSprite_destroy);

        private protected override void Apply(Vector2f position, float rotation, Vector2f scale, Vector2f origin)
        {
            sfSprite_setPosition(mCPtr, position);
            sfSprite_setRotation(mCPtr, rotation);
            sfSprite_setScale(mCPtr, scale);
            sfSprite_setOrigin(mCPtr, origin);
        }
    }

    /// <summary>A font read from memory; the memory is kept until the font is disposed.</summary>
    public class Font : IDisposable
    {
        private IntPtr mCPtr;
        private IntPtr mMemory;

        public Font(string filename) : this(File.ReadAllBytes(filename))
        {
        }

        /// <summary>
        /// A font that fails to load throws a plain Exception in this stub; SFML.Net throws
        /// LoadingFailedException.
        /// </summary>
        private Font(byte[] bytes)
        {
            mMemory = Marshal.AllocHGlobal(bytes.Length);
            Marshal.Copy(bytes, 0, mMemory, bytes.Length);
            mCPtr = sfFont_createFromMemory(mMemory, (UIntPtr)bytes.Length);
            if (mCPtr == IntPtr.Zero)
            {
                Dispose();
                throw new Exception("Failed to load font");
            }
        }

        internal IntPtr CPointer => mCPtr;

        public void Dispose()
        {
            Free(ref mCPtr, sfFont_destroy);
            Free(ref mMemory, Marshal.FreeHGlobal);
        }
    }

    public class Text : Transformable, Drawable
    {
        private IntPtr mCPtr;
        private string mString = "";

        public Text(string text, Font font) : this(text, font, 30)
        {
        }

        public Text(string text, Font font, uint characterSize)
        {
            mCPtr = sfText_create();
            DisplayedString = text;
            if (font != null)
            {
                sfText_setFont(mCPtr, font.CPointer);
            }
            sfText_setCharacterSize(mCPtr, characterSize);
        }

        public string DisplayedString
        {
            get => mString;
            set
            {
                mString = value ?? "";
                sfText_setUnicodeString(mCPtr, ToUtf32(mString));
            }
        }

        public Color FillColor
        {
            get => sfText_getFillColor(mCPtr);
            set => sfText_setFillColor(mCPtr, value);
        }

        public Color OutlineColor
        {
            get => sfText_getOutlineColor(mCPtr);
            set => sfText_setOutlineColor(mCPtr, value);
        }

        public FloatRect GetGlobalBounds()
        {
            Sync();
            return sfText_getGlobalBounds(mCPtr);
        }

        /// <summary>
        /// As with Sprite, only a RenderWindow can be drawn to in this stub.
        /// </summary>
        public void Draw(RenderTarget target, RenderStates states)
        {
            Sync();
            ((RenderWindow)target).DrawNative(1, mCPtr, states);
        }

        public override void Dispose() => Free(ref mCPtr, sfText_destroy);

        private protected override void Apply(Vector2f position, float rotation, Vector2f scale, Vector2f origin)
        {
            sfText_setPosition(mCPtr, position);
            sfText_setRotation(mCPtr, rotation);
            sfText_setScale(mCPtr, scale);
            sfText_setOrigin(mCPtr, origin);
        }
    }

    public class Shader : IDisposable
    {
        private IntPtr mCPtr;

        private Shader(IntPtr pointer)
        {
            mCPtr = Check(pointer, "shader");
        }

        /// <summary>Loads a shader from source files; any of them may be null.</summary>
        public Shader(string vertexShaderFilename, string geometryShaderFilename, string fragmentShaderFilename)
            : this(sfShader_createFromMemory(Read(vertexShaderFilename), Read(geometryShaderFilename), Read(fragmentShaderFilename)))
        {
        }

        internal IntPtr CPointer => mCPtr;

        public void SetUniform(string name, Texture texture) => sfShader_setTextureUniform(mCPtr, name, texture.CPointer);

        public void Dispose() => Free(ref mCPtr, sfShader_destroy);

        /// <summary>
        /// A missing shader file throws a .NET file exception here rather than SFML.Net's
        /// LoadingFailedException.
        /// </summary>
        private static string Read(string filename) => filename != null ? File.ReadAllText(filename) : null;
    }

    /// <summary>Base of the two CSFML shapes used here: an sfCircleShape or an sfRectangleShape.</summary>
    public abstract class Shape : Transformable, Drawable
    {
        private protected IntPtr mCPtr;
        private readonly bool mCircle;
        private Color mFillColor = Color.White;
        private Color mOutlineColor = Color.White;
        private float mOutlineThickness;

        private protected Shape(IntPtr pointer, bool circle)
        {
            mCPtr = pointer;
            mCircle = circle;
        }

        public Color FillColor
        {
            get => mFillColor;
            set
            {
                mFillColor = value;
                if (mCircle) sfCircleShape_setFillColor(mCPtr, value);
                else sfRectangleShape_setFillColor(mCPtr, value);
            }
        }

        public Color OutlineColor
        {
            get => mOutlineColor;
            set
            {
                mOutlineColor = value;
                if (mCircle) sfCircleShape_setOutlineColor(mCPtr, value);
                else sfRectangleShape_setOutlineColor(mCPtr, value);
            }
        }

        public float OutlineThickness
        {
            get => mOutlineThickness;
            set
            {
                mOutlineThickness = value;
                if (mCircle) sfCircleShape_setOutlineThickness(mCPtr, value);
                else sfRectangleShape_setOutlineThickness(mCPtr, value);
            }
        }

        public FloatRect GetGlobalBounds()
        {
            Sync();
            return mCircle ? sfCircleShape_getGlobalBounds(mCPtr) : sfRectangleShape_getGlobalBounds(mCPtr);
        }

        /// <summary>
        /// As with Sprite, only a RenderWindow can be drawn to in this stub.
        /// </summary>
        public void Draw(RenderTarget target, RenderStates states)
        {
            Sync();
            ((RenderWindow)target).DrawNative(mCircle ? 2 : 3, mCPtr, states);
        }

        public override void Dispose() =>
            Free(ref mCPtr, mCircle ? (Action<IntPtr>)sfCircleShape_destroy : sfRectangleShape_destroy);

        private protected override void Apply(Vector2f position, float rotation, Vector2f scale, Vector2f origin)
        {
            if (mCircle)
            {
                sfCircleShape_setPosition(mCPtr, position);
                sfCircleShape_setRotation(mCPtr, rotation);
                sfCircleShape_setScale(mCPtr, scale);
                sfCircleShape_setOrigin(mCPtr, origin);
            }
            else
            {
                sfRectangleShape_setPosition(mCPtr, position);
                sfRectangleShape_setRotation(mCPtr, rotation);
                sfRectangleShape_setScale(mCPtr, scale);
                sfRectangleShape_setOrigin(mCPtr, origin);
            }
        }
    }

    public class CircleShape : Shape
    {
        public CircleShape(float radius) : this(radius, 30)
        {
        }

        public CircleShape(float radius, uint pointCount) : base(sfCircleShape_create(), true)
        {
            sfCircleShape_setRadius(mCPtr, radius);
            sfCircleShape_setPointCount(mCPtr, (UIntPtr)pointCount);
        }
    }

    public class RectangleShape : Shape
    {
        public RectangleShape(Vector2f size) : base(sfRectangleShape_create(), false)
        {
            sfRectangleShape_setSize(mCPtr, size);
        }
    }

    public class View : IDisposable
    {
        private IntPtr mCPtr;

        internal View(IntPtr pointer)
        {
            mCPtr = Check(pointer, "view");
        }

        public View(View copy) : this(sfView_copy(copy.mCPtr))
        {
        }

        internal IntPtr CPointer => mCPtr;

        public Vector2f Center
        {
            get => sfView_getCenter(mCPtr);
            set => sfView_setCenter(mCPtr, value);
        }

        public Vector2f Size
        {
            get => sfView_getSize(mCPtr);
            set => sfView_setSize(mCPtr, value);
        }

        public void Move(Vector2f offset) => sfView_move(mCPtr, offset);

        public void Zoom(float factor) => sfView_zoom(mCPtr, factor);

        public void Dispose() => Free(ref mCPtr, sfView_destroy);

        /// <summary>GetView hands out copies that callers drop, so a copy is freed once it is collected.</summary>
        ~View() => Dispose();
    }
}
