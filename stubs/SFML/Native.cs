// Stand-in for SFML.Net's native bindings over CSFML 2.5: the P/Invoke declarations and marshalling helpers.
using System;
using System.Runtime.InteropServices;
using System.Text;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace SFML
{
    /// <summary>sfEvent union (24 bytes in CSFML 2.5) read by field offset.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    internal struct NativeEvent
    {
        /// <summary>
        /// Only three offsets are read: the event type, the int after it and the float at offset 8.
        /// SFML.Net's Event instead overlays a struct for every event kind.
        /// </summary>
        [FieldOffset(0)] public int Type;
        [FieldOffset(4)] public int I4;
        [FieldOffset(8)] public float F8;
    }

    /// <summary>sfRenderStates: sfBlendMode, sfTransform, const sfTexture*, const sfShader*.</summary>
    internal struct NativeRenderStates
    {
        public BlendMode BlendMode;
        public Transform Transform;
        public IntPtr Texture;
        public IntPtr Shader;

        public NativeRenderStates(RenderStates states)
        {
            BlendMode = states.BlendMode;
            Transform = states.Transform;
            // The texture is always dropped, so a texture set in RenderStates never reaches CSFML.
            // SFML.Net passes the texture's native pointer here whenever one is set.
            Texture = IntPtr.Zero;
            Shader = states.Shader != null ? states.Shader.CPointer : IntPtr.Zero;
        }
    }

    internal static class Native
    {
        /// <summary>
        /// The libraries are fixed Linux sonames for version 2.5. SFML.Net imports csfml-graphics,
        /// csfml-window and csfml-audio by base name, with no platform suffix or version.
        /// </summary>
        private const string G = "libcsfml-graphics.so.2.5";
        private const string W = "libcsfml-window.so.2.5";
        private const string A = "libcsfml-audio.so.2.5";
        private const CallingConvention C = CallingConvention.Cdecl;

        /// <summary>Null-terminated UTF-32 code points of a string.</summary>
        public static uint[] ToUtf32(string text)
        {
            byte[] bytes = Encoding.UTF32.GetBytes(text ?? "");
            var result = new uint[bytes.Length / 4 + 1];
            Buffer.BlockCopy(bytes, 0, result, 0, bytes.Length);
            return result;
        }

        /// <summary>Destroys a native object once and clears its pointer.</summary>
        public static void Free(ref IntPtr pointer, Action<IntPtr> destroy)
        {
            if (pointer != IntPtr.Zero)
            {
                destroy(pointer);
                pointer = IntPtr.Zero;
            }
        }

        /// <summary>
        /// A null pointer throws a plain Exception here, while SFML.Net reports failed loads with
        /// its LoadingFailedException.
        /// </summary>
        public static IntPtr Check(IntPtr pointer, string what)
        {
            if (pointer == IntPtr.Zero)
            {
                throw new Exception("Failed to load " + what);
            }
            return pointer;
        }

        // Window
        [DllImport(W, CallingConvention = C)] public static extern VideoMode sfVideoMode_getDesktopMode();
        [DllImport(W, CallingConvention = C)] public static extern bool sfKeyboard_isKeyPressed(Keyboard.Key key);
        [DllImport(W, CallingConvention = C)] public static extern bool sfMouse_isButtonPressed(Mouse.Button button);
        [DllImport(W, CallingConvention = C)] public static extern IntPtr sfCursor_createFromPixels(byte[] pixels, Vector2u size, Vector2u hotspot);
        [DllImport(W, CallingConvention = C)] public static extern void sfCursor_destroy(IntPtr cursor);

        // RenderWindow
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfRenderWindow_createUnicode(VideoMode mode, uint[] title, uint style, IntPtr settings);
        [DllImport(G, CallingConvention = C)] public static extern void sfRenderWindow_destroy(IntPtr window);
        [DllImport(G, CallingConvention = C)] public static extern void sfRenderWindow_close(IntPtr window);
        [DllImport(G, CallingConvention = C)] public static extern bool sfRenderWindow_isOpen(IntPtr window);
        [DllImport(G, CallingConvention = C)] public static extern bool sfRenderWindow_pollEvent(IntPtr window, out NativeEvent e);
        [DllImport(G, CallingConvention = C)] public static extern Vector2u sfRenderWindow_getSize(IntPtr window);
        [DllImport(G, CallingConvention = C)] public static extern void sfRenderWindow_setMouseCursorVisible(IntPtr window, bool show);
        [DllImport(G, CallingConvention = C)] public static extern void sfRenderWindow_setMouseCursorGrabbed(IntPtr window, bool grabbed);
        [DllImport(G, CallingConvention = C)] public static extern void sfRenderWindow_setMouseCursor(IntPtr window, IntPtr cursor);
        [DllImport(G, CallingConvention = C)] public static extern void sfRenderWindow_setFramerateLimit(IntPtr window, uint limit);
        [DllImport(G, CallingConvention = C)] public static extern void sfRenderWindow_display(IntPtr window);
        [DllImport(G, CallingConvention = C)] public static extern void sfRenderWindow_clear(IntPtr window, Color color);
        [DllImport(G, CallingConvention = C)] public static extern void sfRenderWindow_setView(IntPtr window, IntPtr view);
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfRenderWindow_getView(IntPtr window);
        [DllImport(G, CallingConvention = C)] public static extern Vector2f sfRenderWindow_mapPixelToCoords(IntPtr window, Vector2i point, IntPtr view);
        [DllImport(G, CallingConvention = C)] public static extern void sfRenderWindow_drawSprite(IntPtr window, IntPtr sprite, ref NativeRenderStates states);
        [DllImport(G, CallingConvention = C)] public static extern void sfRenderWindow_drawText(IntPtr window, IntPtr text, ref NativeRenderStates states);
        [DllImport(G, CallingConvention = C)] public static extern void sfRenderWindow_drawCircleShape(IntPtr window, IntPtr shape, ref NativeRenderStates states);
        [DllImport(G, CallingConvention = C)] public static extern void sfRenderWindow_drawRectangleShape(IntPtr window, IntPtr shape, ref NativeRenderStates states);
        [DllImport(G, CallingConvention = C)] public static extern Vector2i sfMouse_getPositionRenderWindow(IntPtr window);

        // Image
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfImage_createFromColor(uint width, uint height, Color color);
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfImage_createFromPixels(uint width, uint height, byte[] pixels);
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfImage_createFromMemory(byte[] data, UIntPtr size);
        [DllImport(G, CallingConvention = C)] public static extern void sfImage_destroy(IntPtr image);
        [DllImport(G, CallingConvention = C)] public static extern bool sfImage_saveToFile(IntPtr image, string filename);
        [DllImport(G, CallingConvention = C)] public static extern Vector2u sfImage_getSize(IntPtr image);
        [DllImport(G, CallingConvention = C)] public static extern void sfImage_setPixel(IntPtr image, uint x, uint y, Color color);
        [DllImport(G, CallingConvention = C)] public static extern Color sfImage_getPixel(IntPtr image, uint x, uint y);
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfImage_getPixelsPtr(IntPtr image);

        // Texture
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfTexture_createFromMemory(byte[] data, UIntPtr size, IntPtr area);
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfTexture_createFromImage(IntPtr image, IntPtr area);
        [DllImport(G, CallingConvention = C)] public static extern void sfTexture_destroy(IntPtr texture);
        [DllImport(G, CallingConvention = C)] public static extern Vector2u sfTexture_getSize(IntPtr texture);
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfTexture_copyToImage(IntPtr texture);

        // Sprite
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfSprite_create();
        [DllImport(G, CallingConvention = C)] public static extern void sfSprite_destroy(IntPtr sprite);
        [DllImport(G, CallingConvention = C)] public static extern void sfSprite_setPosition(IntPtr sprite, Vector2f position);
        [DllImport(G, CallingConvention = C)] public static extern void sfSprite_setRotation(IntPtr sprite, float angle);
        [DllImport(G, CallingConvention = C)] public static extern void sfSprite_setScale(IntPtr sprite, Vector2f scale);
        [DllImport(G, CallingConvention = C)] public static extern void sfSprite_setOrigin(IntPtr sprite, Vector2f origin);
        [DllImport(G, CallingConvention = C)] public static extern void sfSprite_setTexture(IntPtr sprite, IntPtr texture, bool resetRect);
        [DllImport(G, CallingConvention = C)] public static extern void sfSprite_setTextureRect(IntPtr sprite, IntRect rectangle);
        [DllImport(G, CallingConvention = C)] public static extern IntRect sfSprite_getTextureRect(IntPtr sprite);
        [DllImport(G, CallingConvention = C)] public static extern void sfSprite_setColor(IntPtr sprite, Color color);
        [DllImport(G, CallingConvention = C)] public static extern Color sfSprite_getColor(IntPtr sprite);
        [DllImport(G, CallingConvention = C)] public static extern FloatRect sfSprite_getGlobalBounds(IntPtr sprite);

        // Font and Text
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfFont_createFromMemory(IntPtr data, UIntPtr size);
        [DllImport(G, CallingConvention = C)] public static extern void sfFont_destroy(IntPtr font);
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfText_create();
        [DllImport(G, CallingConvention = C)] public static extern void sfText_destroy(IntPtr text);
        [DllImport(G, CallingConvention = C)] public static extern void sfText_setPosition(IntPtr text, Vector2f position);
        [DllImport(G, CallingConvention = C)] public static extern void sfText_setRotation(IntPtr text, float angle);
        [DllImport(G, CallingConvention = C)] public static extern void sfText_setScale(IntPtr text, Vector2f scale);
        [DllImport(G, CallingConvention = C)] public static extern void sfText_setOrigin(IntPtr text, Vector2f origin);
        [DllImport(G, CallingConvention = C)] public static extern void sfText_setUnicodeString(IntPtr text, uint[] value);
        [DllImport(G, CallingConvention = C)] public static extern void sfText_setFont(IntPtr text, IntPtr font);
        [DllImport(G, CallingConvention = C)] public static extern void sfText_setCharacterSize(IntPtr text, uint size);
        [DllImport(G, CallingConvention = C)] public static extern void sfText_setFillColor(IntPtr text, Color color);
        [DllImport(G, CallingConvention = C)] public static extern Color sfText_getFillColor(IntPtr text);
        [DllImport(G, CallingConvention = C)] public static extern void sfText_setOutlineColor(IntPtr text, Color color);
        [DllImport(G, CallingConvention = C)] public static extern Color sfText_getOutlineColor(IntPtr text);
        [DllImport(G, CallingConvention = C)] public static extern FloatRect sfText_getGlobalBounds(IntPtr text);

        // Shader
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfShader_createFromMemory(string vertex, string geometry, string fragment);
        [DllImport(G, CallingConvention = C)] public static extern void sfShader_destroy(IntPtr shader);
        [DllImport(G, CallingConvention = C)] public static extern void sfShader_setTextureUniform(IntPtr shader, string name, IntPtr texture);

        // CircleShape
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfCircleShape_create();
        [DllImport(G, CallingConvention = C)] public static extern void sfCircleShape_destroy(IntPtr shape);
        [DllImport(G, CallingConvention = C)] public static extern void sfCircleShape_setPosition(IntPtr shape, Vector2f position);
        [DllImport(G, CallingConvention = C)] public static extern void sfCircleShape_setRotation(IntPtr shape, float angle);
        [DllImport(G, CallingConvention = C)] public static extern void sfCircleShape_setScale(IntPtr shape, Vector2f scale);
        [DllImport(G, CallingConvention = C)] public static extern void sfCircleShape_setOrigin(IntPtr shape, Vector2f origin);
        [DllImport(G, CallingConvention = C)] public static extern void sfCircleShape_setFillColor(IntPtr shape, Color color);
        [DllImport(G, CallingConvention = C)] public static extern void sfCircleShape_setOutlineColor(IntPtr shape, Color color);
        [DllImport(G, CallingConvention = C)] public static extern void sfCircleShape_setOutlineThickness(IntPtr shape, float thickness);
        [DllImport(G, CallingConvention = C)] public static extern void sfCircleShape_setRadius(IntPtr shape, float radius);
        [DllImport(G, CallingConvention = C)] public static extern void sfCircleShape_setPointCount(IntPtr shape, UIntPtr count);
        [DllImport(G, CallingConvention = C)] public static extern FloatRect sfCircleShape_getGlobalBounds(IntPtr shape);

        // RectangleShape
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfRectangleShape_create();
        [DllImport(G, CallingConvention = C)] public static extern void sfRectangleShape_destroy(IntPtr shape);
        [DllImport(G, CallingConvention = C)] public static extern void sfRectangleShape_setPosition(IntPtr shape, Vector2f position);
        [DllImport(G, CallingConvention = C)] public static extern void sfRectangleShape_setRotation(IntPtr shape, float angle);
        [DllImport(G, CallingConvention = C)] public static extern void sfRectangleShape_setScale(IntPtr shape, Vector2f scale);
        [DllImport(G, CallingConvention = C)] public static extern void sfRectangleShape_setOrigin(IntPtr shape, Vector2f origin);
        [DllImport(G, CallingConvention = C)] public static extern void sfRectangleShape_setFillColor(IntPtr shape, Color color);
        [DllImport(G, CallingConvention = C)] public static extern void sfRectangleShape_setOutlineColor(IntPtr shape, Color color);
        [DllImport(G, CallingConvention = C)] public static extern void sfRectangleShape_setOutlineThickness(IntPtr shape, float thickness);
        [DllImport(G, CallingConvention = C)] public static extern void sfRectangleShape_setSize(IntPtr shape, Vector2f size);
        [DllImport(G, CallingConvention = C)] public static extern FloatRect sfRectangleShape_getGlobalBounds(IntPtr shape);

        // View
        [DllImport(G, CallingConvention = C)] public static extern IntPtr sfView_copy(IntPtr view);
        [DllImport(G, CallingConvention = C)] public static extern void sfView_destroy(IntPtr view);
        [DllImport(G, CallingConvention = C)] public static extern void sfView_setCenter(IntPtr view, Vector2f center);
        [DllImport(G, CallingConvention = C)] public static extern void sfView_setSize(IntPtr view, Vector2f size);
        [DllImport(G, CallingConvention = C)] public static extern Vector2f sfView_getCenter(IntPtr view);
        [DllImport(G, CallingConvention = C)] public static extern Vector2f sfView_getSize(IntPtr view);
        [DllImport(G, CallingConvention = C)] public static extern void sfView_move(IntPtr view, Vector2f offset);
        [DllImport(G, CallingConvention = C)] public static extern void sfView_zoom(IntPtr view, float factor);

        // Audio
        [DllImport(A, CallingConvention = C)] public static extern IntPtr sfSoundBuffer_createFromMemory(byte[] data, UIntPtr size);
        [DllImport(A, CallingConvention = C)] public static extern void sfSoundBuffer_destroy(IntPtr buffer);
        [DllImport(A, CallingConvention = C)] public static extern IntPtr sfSound_create();
        [DllImport(A, CallingConvention = C)] public static extern void sfSound_destroy(IntPtr sound);
        [DllImport(A, CallingConvention = C)] public static extern void sfSound_play(IntPtr sound);
        [DllImport(A, CallingConvention = C)] public static extern void sfSound_setBuffer(IntPtr sound, IntPtr buffer);
    }
}
