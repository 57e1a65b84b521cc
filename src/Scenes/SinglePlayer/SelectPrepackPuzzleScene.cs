/*
 * Builds a carousel picker for prepackaged puzzle images. Every thumbnail button is created up
 * front from the prepackager's categories and stacked at the same centred spot, and Draw and
 * Update touch only the selected one. Two flags switch between browsing category covers and
 * browsing the images of the chosen category. Images from all categories sit in one flat
 * dictionary in load order, so a category's images are found by summing the counts of the
 * categories before it. Pressing the shown image requests a jigsaw puzzle scene for that file.
 */
using System.Collections.Generic;
using System.Linq;
using Puzzler.Prepackaging;
using Puzzler.Scenes.Menus;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Extensions;
using SimplyCode.SFML.Games.Gui;
using SimplyCode.SFML.Games.Scenes;
using SimplyCode.SFML.Games.Graphics;
using Puzzler.Puzzlers;

namespace Puzzler.Scenes.SinglePlayer
{
    public class SelectPrepackPuzzleScene: Scene
    {
        private IPrepackager mPrepackager;
        private SFML.Window.Window mParentWindow;
        /// <summary>
        /// Starts true so the scene opens on category covers. Only the two mode-switch handlers
        /// write this flag and mChoosingImage, and they always set the two to opposite values.
        /// </summary>
        private bool mChoosingCategory = true;
        private TextButton mReturnButton;

        private SpriteButton mBackToCategoryButton;
        private SpriteButton mChooseCategoryLeft;
        private SpriteButton mChooseCategoryRight;
        private SpriteButton mChooseImageLeft;
        private SpriteButton mChooseImageRight;

        /// <summary>
        /// Holds every image of every category in the order they were loaded. mCurrentImageIndex
        /// reaches into it through ElementAt, so positions depend on the dictionary enumerating in
        /// that load order.
        /// </summary>
        private IDictionary<PrepackagedImage, SpriteButton> mImages = new Dictionary<PrepackagedImage, SpriteButton>();
        /// <summary>
        /// Holds one cover button per category that has at least one image. mCurrentCategoryIndex
        /// reaches into it through ElementAt.
        /// </summary>
        private IDictionary<PrepackagedCategory, SpriteButton> mCategories = new Dictionary<PrepackagedCategory, SpriteButton>();
        private Text mTitle;
        private bool mChoosingImage;
        private PuzzleBackground mBackground;
        private int mCurrentCategoryIndex;
        /// <summary>
        /// This is an index into the flat mImages, not into the current category. The arrow
        /// handlers keep it between GetBeginningIndexCurrentImage and that value plus the
        /// category's Count minus one.
        /// </summary>
        private int mCurrentImageIndex;
        public SelectPrepackPuzzleScene(SFML.Window.Window parentWindow, IGameResources resources, IPrepackager prepackage)
        {
            this.mParentWindow = parentWindow;
            this.mReturnButton = parentWindow.CreateTextButtonCentered(resources, "Return", 100);
            this.mReturnButton.OnPress += ReturnToPreviousMenuPressed;
            this.mPrepackager = prepackage;

            var categories = this.mPrepackager.Load();
            var currentYPosition = 0f;
            // Every thumbnail is 400 by 250 and centred in the window. With a 1280 by 720 window
            // it lands at (440, 235).
            var thumbnailSize = new Vector2u(400, 250);
            // create buttons for each category that will be saved in order and thumbnails built
            foreach (PrepackagedCategory category in categories)
            {
                // This turns true once the category's thumbnail button has been made, so only the
                // first image becomes the category's cover. A category with no images gets no entry
                // in mCategories.
                var hasCover = false;
                foreach (var image in category)
                {
                    // The full-size texture is loaded once per image and resized separately for
                    // the cover and for the image button, so the cover and the first image own
                    // different textures.
                    var imageTexture = new Texture(image.FullFilePath);
                    if (!hasCover)
                    {
                        var categoryButton = new SpriteButton(imageTexture.Resize(thumbnailSize), parentWindow)
                        {
                            Position = new Vector2f((parentWindow.Size.X / 2) - (thumbnailSize.X / 2), (parentWindow.Size.Y / 2) - (thumbnailSize.Y / 2)),
                        };
                        mCategories.Add(category, categoryButton);
                        categoryButton.OnPress += CategoryChosenPressed;
                        hasCover = true;
                    }

                    var imageButton = new SpriteButton(imageTexture.Resize(thumbnailSize), parentWindow)
                    {
                        Position = new Vector2f((parentWindow.Size.X / 2) - (thumbnailSize.X / 2), (parentWindow.Size.Y / 2) - (thumbnailSize.Y / 2)),
                    };
                    imageButton.OnPress += OnImageSelected;
                    // Add throws if the same image is loaded twice, as does the Add on mCategories
                    // for a repeated category.
                    mImages.Add(image, imageButton);

                    // Only the resized copies are kept.
                    imageTexture.Dispose();

                    // Every button has the same centred Y, so after the loops this holds that Y
                    // (235 in the example above), or 0 if no category had images. The title and
                    // back button are placed from it.
                    currentYPosition = imageButton.Position.Y;
                }
            }

            mBackground = new PuzzleBackground((int)parentWindow.Size.X, (int)parentWindow.Size.Y, resources, 35);
            var titleString = this.BuildTitleForChoosing();
            // The title sits 100 pixels above the thumbnails, at 135 in the example.
            this.mTitle = parentWindow.CreateTextCentered(resources, titleString, (int)(currentYPosition - 100f));

            var backButtonTexture = resources.GetTexture("BackButton.png");
            var arrowLeft = resources.GetTexture("Arrow_Left.png");
            var arrowRight = resources.GetTexture("Arrow_Right.png");

            var arrowYDistance = 350;
            var xDistance = 50;
            // The right arrow's right edge stays 50 pixels from the window's right edge. Both
            // arrows use a fixed Y of 350 rather than following the thumbnail.
            var xDistanceFromEdge = parentWindow.Size.X - arrowRight.Size.X - xDistance;

            // The back button goes 50 pixels under the thumbnail's bottom edge (235 + 250 + 50 =
            // 535 in the example) and is then centred horizontally.
            this.mBackToCategoryButton = new SpriteButton(backButtonTexture, parentWindow)
            {
                Position = new Vector2f(0, currentYPosition + thumbnailSize.Y + 50f),
            };
            mBackToCategoryButton.Picture.CenterX(mBackToCategoryButton.Picture.GetGlobalBounds(), parentWindow);
            mBackToCategoryButton.OnPress += BackToSelectCategoriesPress;

            mChooseCategoryLeft = new SpriteButton(arrowLeft, parentWindow)
            {
                Position = new Vector2f(xDistance, arrowYDistance)
            };
            mChooseCategoryRight = new SpriteButton(arrowRight, parentWindow)
            {
                Position = new Vector2f(xDistanceFromEdge, arrowYDistance)
            };
            // The image arrows reuse the category arrows' textures and positions. Separate buttons
            // let each mode wire its own handlers and update only its own pair.
            this.mChooseImageLeft = new SpriteButton(arrowLeft, parentWindow)
            {
                Position = new Vector2f(xDistance, arrowYDistance)
            };
            mChooseImageRight = new SpriteButton(arrowRight, parentWindow)
            {
                Position = new Vector2f(xDistanceFromEdge, arrowYDistance)
            };

            mChooseCategoryLeft.OnPress += ChooseCategoryLeftPressed;
            mChooseCategoryRight.OnPress += ChooseCategoryRightPressed;
            mChooseImageLeft.OnPress += ChooseImageLeftPressed;
            mChooseImageRight.OnPress += ChooseImageRightPressed;
        }

        /// <summary>
        /// Goes back to covers, keeping mCurrentCategoryIndex, and moves the image index to that
        /// category's first image. The title is re-centred because its text changes length.
        /// </summary>
        private void BackToSelectCategoriesPress()
        {
            mCurrentImageIndex = GetBeginningIndexCurrentImage();
            mChoosingCategory = true;
            mChoosingImage = false;
            this.mTitle.DisplayedString = this.BuildTitleForChoosing();
            this.mTitle.CenterX(this.mTitle.GetGlobalBounds(), this.mParentWindow);
        }

        /// <summary>
        /// Steps one image back but never before the current category's first image, so a press at
        /// the start leaves the index where it was.
        /// </summary>
        private void ChooseImageLeftPressed()
        {
            mCurrentImageIndex--;
            var beginningIndex = GetBeginningIndexCurrentImage();
            if (mCurrentImageIndex < beginningIndex)
            {
                mCurrentImageIndex = beginningIndex;
            }
            this.mTitle.DisplayedString = this.BuildTitleForChoosing();
        }

        private void ChooseImageRightPressed()
        {
            mCurrentImageIndex++;
            var beginningIndex = GetBeginningIndexCurrentImage();
            // This is the current category's last index. With counts 3, 5 and 2 and category 2
            // chosen, the begin index is 8 and the end is 8 + 2 - 1 = 9, so pressing right at 9
            // stays at 9.
            var endIndex = beginningIndex + mCategories.ElementAt(mCurrentCategoryIndex).Key.Count - 1;
            if (mCurrentImageIndex > endIndex)
            {
                mCurrentImageIndex = endIndex;
            }
            this.mTitle.DisplayedString = this.BuildTitleForChoosing();
        }

        /// <summary>
        /// The category arrows clamp to 0 and mCategories.Count - 1 instead of wrapping. The title
        /// text does not change within a mode, so it is not re-centred here.
        /// </summary>
        private void ChooseCategoryLeftPressed()
        {
            mCurrentCategoryIndex--;
            if (mCurrentCategoryIndex < 0)
            {
                mCurrentCategoryIndex = 0;
            }
            this.mTitle.DisplayedString = this.BuildTitleForChoosing();
        }

        private void ChooseCategoryRightPressed()
        {
            mCurrentCategoryIndex++;
            if (mCurrentCategoryIndex > this.mCategories.Count - 1)
            {
                mCurrentCategoryIndex = this.mCategories.Count - 1;
            }
            this.mTitle.DisplayedString = this.BuildTitleForChoosing();
        }

        /// <summary>
        /// The flags are flipped before the title is built because BuildTitleForChoosing reads
        /// mChoosingCategory. The category entered is the one at mCurrentCategoryIndex, not looked
        /// up from the pressed button, and the image index then jumps to its first image.
        /// </summary>
        private void CategoryChosenPressed()
        {
            this.mChoosingCategory = false;
            this.mChoosingImage = true;
            this.mTitle.DisplayedString = this.BuildTitleForChoosing();
            this.mTitle.CenterX(this.mTitle.GetGlobalBounds(), this.mParentWindow);
            mCurrentImageIndex = GetBeginningIndexCurrentImage();
        }

        private void ReturnToPreviousMenuPressed()
        {
            // Requests a change whose generic arguments name SelectPuzzleScene and this scene.
            this.RaiseOnSceneChangeRequest(new SceneChangeState<SelectPuzzleScene, SelectPrepackPuzzleScene>());
        }

        private void OnImageSelected()
        {
            // The image is taken from mCurrentImageIndex rather than from the pressed button; only
            // the button at that index is drawn and updated. The puzzle size is fixed at 33 by 33
            // jigsaw pieces.
            var image = this.mImages.ElementAt(mCurrentImageIndex);
            var fullPath = image.Key.FullFilePath;
            this.RaiseOnSceneChangeRequest(new SelectedPuzzleSceneState
            {
                PictureFilePath = fullPath,
                WidthPieces = 33,
                HeightPieces = 33,
                GenerationType = PuzzleGeneratorType.Jigsaw
            });
        }

        public override void Draw(RenderTarget target, RenderStates states)
        {
            target.Draw(this.mBackground, states);

            // Only the entry at the current index is drawn, so the stacked thumbnails never
            // overlap on screen.
            if (this.mChoosingCategory)
            {
                var sprite = this.mCategories.ElementAt(mCurrentCategoryIndex);
                target.Draw(sprite.Value);
                target.Draw(this.mChooseCategoryLeft, states);
                target.Draw(this.mChooseCategoryRight, states);
            }
            else if (this.mChoosingImage)
            {
                var sprite = this.mImages.ElementAt(mCurrentImageIndex);
                target.Draw(sprite.Value);
                target.Draw(this.mChooseImageLeft, states);
                target.Draw(this.mChooseImageRight, states);
            }
            // Return, back and title are drawn in both modes. The back button only changes state,
            // so pressing it while already on covers just resets the image index.
            target.Draw(this.mReturnButton, states);
            target.Draw(this.mBackToCategoryButton, states);
            target.Draw(this.mTitle, states);
        }

        public override void Update(Time timeElapsed)
        {
            this.mBackground.Update(timeElapsed);
            // Update mirrors Draw. The thumbnail at the current index and the current mode's
            // arrows receive the elapsed time, and the hidden ones do not.
            if (this.mChoosingCategory)
            {
                this.mCategories.ElementAt(mCurrentCategoryIndex).Value.Update(timeElapsed);
                mChooseCategoryLeft.Update(timeElapsed);
                mChooseCategoryRight.Update(timeElapsed);
            }
            else if (this.mChoosingImage)
            {
                this.mImages.ElementAt(mCurrentImageIndex).Value.Update(timeElapsed);
                mChooseImageLeft.Update(timeElapsed);
                mChooseImageRight.Update(timeElapsed);
            }
            mReturnButton.Update(timeElapsed);
            this.mBackToCategoryButton.Update(timeElapsed);
        }

        public override void Switched(SceneChangeState state)
        {

        }

        /// <summary>
        /// Thumbnail textures are disposed along with their buttons because each one is a resized
        /// copy made in the constructor. The arrow and back button textures come from resources and
        /// are left alone.
        /// </summary>
        public override void Dispose()
        {
            this.mPrepackager = null;
            this.mParentWindow = null;
            this.mReturnButton.Dispose();
            this.mReturnButton = null;
            this.mBackToCategoryButton.Dispose();
            this.mBackToCategoryButton = null;
            this.mChooseCategoryLeft.Dispose();
            this.mChooseCategoryLeft = null;
            this.mChooseCategoryRight.Dispose();
            this.mChooseCategoryRight = null;
            this.mChooseImageLeft.Dispose();
            this.mChooseImageLeft = null;
            this.mChooseImageRight.Dispose();
            this.mChooseImageRight = null;
            this.mTitle.Dispose();
            this.mTitle = null;
            this.mBackground.Dispose();
            this.mBackground = null;
            foreach (var button in this.mCategories.Values)
            {
                button.OnPress -= CategoryChosenPressed;
                button.Picture.Texture.Dispose();
                button.Dispose();
            }
            foreach (var button in this.mImages.Values)
            {
                button.OnPress -= OnImageSelected;
                button.Picture.Texture.Dispose();
                button.Dispose();
            }
        }

        private string BuildTitleForChoosing()
        {
            if (this.mChoosingCategory)
            {
                return "Category";
            }
            return "Image";
        }

        /// <summary>
        /// Sums the image counts of all categories before the current one to find where its images
        /// begin in mImages. With counts 3, 5 and 2, category 0 begins at 0, category 1 at 3 and
        /// category 2 at 8. The loop walks the dictionary again on every call.
        /// </summary>
        private int GetBeginningIndexCurrentImage()
        {
            var imageBeginIndex = 0;
            for (var i = 0; i < mCurrentCategoryIndex; i++)
            {
                imageBeginIndex += mCategories.ElementAt(i).Key.Count;
            }
            return imageBeginIndex;
        }
    }
}
