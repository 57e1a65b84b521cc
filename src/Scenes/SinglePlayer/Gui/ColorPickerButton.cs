/*
 * A sprite button that shows one swatch color and, when pressed, sets the rendered game's clear
 * color to it; this is how the picker changes the background.
 */
using SFML.Graphics;
using SFML.Window;
using SimplyCode.SFML.Games.Abstract;
using SimplyCode.SFML.Games.Graphics;
using SimplyCode.SFML.Games.Gui;



namespace Puzzler.Scenes.SinglePlayer.Gui
{
    public class ColorPickerButton : SpriteButton
    {
        private Color mColorToPick;
        readonly IRenderedGame mRender;
        public ColorPickerButton(IRenderedGame render ,RenderWindow window, Texture texture, Color color) :
            base(texture, window)
        {
            mRender = render;
            // The shown sprite uses the texture ChangeColor returns for Color.Blue and the swatch
            // color; BackgroundColorPicker.Dispose disposes that texture.
            var pressedTexture = texture.ChangeColor(Color.Blue, color);
            mPicture = new Sprite(pressedTexture);
            mColorToPick = color;
        }
        protected override void DoOnPress()
        {
            mRender.ChangeClearColor(mColorToPick);
            base.DoOnRelease();
        }
    }
}
