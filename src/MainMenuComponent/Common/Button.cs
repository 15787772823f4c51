/*
 * Draws a menu button as a texture region, a text label, or both, and tracks whether it is hovered
 * or selected. The constructor stores the sprite batch, the on and off textures with their source
 * rectangles, and the positions, and derives the hit rectangle from the location and the on
 * rectangle's size. OnMouseMove and OnMouseClick update IsSelectedItem through a strict-inequality
 * hit test. A click inside the button, or while it is selected, raises ButtonClick. Draw reads
 * IsSelectedItem to choose the on or off texture, font color and font position, and most other
 * members are settings annotated for a property grid.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using System.ComponentModel;
using MainMenuComponent.Common.CustomConverters;



namespace MainMenuComponent.Common
{
    /// <summary>
    /// This class represents a Button with an Image layered above it.
    /// </summary>
    public class Button
    {
        #region Event Handler Datatypes

        /// <summary>
        /// Receives the clicked button twice: once as the event source and once as the typed button
        /// argument.
        /// </summary>
        public delegate void ButtonClickHandler(object source, Button b);

        #endregion

        #region ButtonItemType

        /// <summary>
        /// Defines the type of button to use.
        /// </summary>
        public enum ButtonItemType
        {
            /// <summary>
            /// Draws the texture region and then the text over it; as the first member, with value
            /// zero, it is also what an unassigned buttonType holds.
            /// </summary>
            ImageWithFont,
            ImageOnly,
            FontOnly,
        };

        #endregion

        #region Declarations

        /// <summary>
        /// Backing delegate for ButtonClick; it stays null until a handler is added, which is why
        /// OnMouseClick checks it before invoking.
        /// </summary>
        private ButtonClickHandler _buttonClickHandler;

        private ButtonItemType buttonType;
        private BitmapFontClass.BitmapFont font;
        private Rectangle buttonRect;
        private Vector2 buttonLocation;
        private Vector2 fontLocation;
        private SpriteBatch buttonBatch;
        private Texture2D buttonOn; // Hover
        private int textureOnRectX;
        private Texture2D buttonOff; // Off
        private int textureOffRectX;
        private int textureOffRectY;
        private Rectangle onRect;
        private Rectangle offRect;
        private bool isSelectedItem;

        // Sets
        private string buttonText = "";
        private int buttonWidth = 150; // Texture Rectangle - Width
        private int buttonHeight = 50;// Texture Rectangle - Height
        private string buttonClickSound = "";
        private string buttonHoverSound = "";
        // Fonts
        private Color onFontColor = Color.Blue; // Font Hover Color 
        private Color offFontColor = Color.Black;// Font Off Color       
        private int fontOffsetX = 5; // Amount of pixel to move the font when selected - Texture Rectangle
        private int fontOffsetY = 5; // Amount of pixel to move the font when selected - Texture Rectangle
        // Button
        private int textureOnRectY = 50; // Y position on Texture for Hover/On   // *Default overide

        #endregion

        #region events


        /// <summary>
        /// Explicit add and remove accessors route subscriptions into _buttonClickHandler, so
        /// OnMouseClick can invoke the combined delegate directly.
        /// </summary>
        public event ButtonClickHandler ButtonClick
        {
            add
            {
                _buttonClickHandler += value;
            }
            remove
            {
                _buttonClickHandler -= value;
            }
        }

        #endregion

        /// <summary>
        /// Leaves the sprite batch, textures and rectangles unset; Draw skips the image part while
        /// either texture is null, so set ButtonBatch together with the textures before drawing an
        /// image button.
        /// </summary>
        public Button()
        {
        }


        /// <summary>
        /// INITIALIZE 
        /// </summary>
        public Button(SpriteBatch Batch, Texture2D TextureOn, Texture2D TextureOff, Rectangle RectOn, Rectangle RectOff, Vector2 Location, Vector2 FontLocation)
        {

            ButtonBatch = Batch;

            ButtonOn = TextureOn;
            ButtonOff = TextureOff;

            OnRect = RectOn;
            OffRect = RectOff;

            ButtonLocation = Location; 
            fontLocation = FontLocation;

            // The hit rectangle takes its size from RectOn, not from ButtonWidth or ButtonHeight,
            // and is computed only here, so setting ButtonLocation later does not move the
            // clickable area; Location (10,20) with a 150x50 RectOn gives a rectangle from (10,20)
            // to (160,70).
            ButtonRect = new Rectangle((int)ButtonLocation.X, (int)ButtonLocation.Y, OnRect.Width, OnRect.Height);
        }

        #region Properties


        #region Props: Buttons

        /// <summary>
        /// Category and Description only affect how a property grid shows this setting; Draw
        /// renders the text for FontOnly and ImageWithFont buttons.
        /// </summary>
        [Category("Button"), Description("Specifies the Text to be diplayed as a button or overlayed on top of a button image.")]
        public string ButtonText
        {
            get
            {
                return buttonText;
            }
            set
            {
                buttonText = value;
            }

        }


        [Category("Button"), Description("Specifies the width in pixels of the button image.")]
        public int ButtonWidth
        {
            get { return buttonWidth; }
            set { buttonWidth = value; }
        }

        [Category("Button"), Description("Specifies the height in pixels of the button image.")]
        public int ButtonHeight
        {
            get { return buttonHeight; }
            set { buttonHeight = value; }
        }


        [Category("Button"), Description("Specifies the button types to be drawn.")]
        public ButtonItemType ButtonType
        {
            get { return buttonType; }
            set { buttonType = value; }
        }


        [Category("Button"), Description("Specifies the XACT sound to be played when the button is clicked.")]
        public string ButtonClickSound
        {
            get { return buttonClickSound; }
            set { buttonClickSound = value; }
        }


        [Category("Button"), Description("Specifies the XACT sound to be played when the button is hovered/focused ( not clicked ).")]
        public string ButtonHoverSound
        {
            get { return buttonHoverSound; }
            set { buttonHoverSound = value; }
        }

        #endregion

        #region Props: Fonts

        /// <summary>
        /// Browsable(false) hides the font from the property grid; while it is null, Draw skips the
        /// text entirely.
        /// </summary>
        [Category("Font"), Browsable(false)]
        public BitmapFontClass.BitmapFont Font
        {
            set { font = value; }
            get { return font; }
        }


        /// <summary>
        /// The TypeConverter lets a property grid edit the XNA Color; Draw uses this color only
        /// while IsSelectedItem is true.
        /// </summary>
        [Category("Font"), Description("Specifies the Color of the Font on Mouse over or Selection."), Browsable(true), TypeConverter(typeof(XNAColorConverter))]
        public Color OnFontColor
        {
            set { onFontColor = value; }
            get { return onFontColor; }
        }

        [Category("Font"), Description("Specifies the Color of the Font."), Browsable(true), TypeConverter(typeof(XNAColorConverter))]
        public Color OffFontColor
        {
            set { offFontColor = value; }
            get { return offFontColor; }
        }


        [Category("Font"), Description("Specifies the amount of pixels to move the font when selected in the X direction.")]
        public int FontOffsetX
        {
            get { return fontOffsetX; }
            set { fontOffsetX = value; }
        }

        [Category("Font"), Description("Specifies the amount of pixels to move the font when selected in the Y direction.")]
        public int FontOffsetY
        {
            get { return fontOffsetY; }
            set { fontOffsetY = value; }
        }

        #endregion

        #region Props: Image


        /// <summary>
        /// Contains tests against this rectangle, so assigning it directly moves the clickable area
        /// without moving where the image is drawn.
        /// </summary>
        [Category("Button"), Description("Specifies the rectangle that bounds the button."), Browsable(false)]
        public Rectangle ButtonRect
        {
            set { buttonRect = value; }
            get { return buttonRect; }
        }

        [Category("Button"), Description("Specifies the Vector2 (X,Y) position of the button."), Browsable(true), TypeConverter(typeof(Vector2Converter))]
        public Vector2 ButtonLocation
        {
            set { buttonLocation = value; }
            get { return buttonLocation; }
        }

        [Browsable(false)]
        public Vector2 FontLocation
        {
            set { fontLocation = value; }
            get { return fontLocation; }
        }

        [Browsable(false)]
        public SpriteBatch ButtonBatch
        {
            set { buttonBatch = value; }
            get { return buttonBatch; }
        }

        [Browsable(false)]
        public Texture2D ButtonOn
        {
            set { buttonOn = value; }
            get { return buttonOn; }
        }

        [Category("Button"), Description("Specifies the Button Texture Rectangle X position for the Hover/On image."), Browsable(true)]
        public int TextureOnRectX
        {
            get { return textureOnRectX; }
            set { textureOnRectX = value; }
        }

        [Category("Button"), Description("Specifies the Button Texture Rectangle Y position for the Hover/On image."), Browsable(true)]
        public int TextureOnRectY
        {
            get { return textureOnRectY; }
            set { textureOnRectY = value; }
        }

        [Browsable(false)]
        public Texture2D ButtonOff
        {
            set { buttonOff = value; }
            get { return buttonOff; }
        }

        [Category("Button"), Description("Specifies the Button Texture Rectangle X position for the Off immage."), Browsable(true)]
        public int TextureOffRectX
        {
            get { return textureOffRectX; }
            set { textureOffRectX = value; }
        }

        [Category("Button"), Description("Specifies the Button Texture Rectangle Y position. for the Off image."), Browsable(true)]
        public int TextureOffRectY
        {
            get { return textureOffRectY; }
            set { textureOffRectY = value; }
        }

        [Browsable(false)]
        public Rectangle OnRect
        {
            set { onRect = value; }
            get { return onRect; }
        }

        [Browsable(false)]
        public Rectangle OffRect
        {
            set { offRect = value; }
            get { return offRect; }
        }

        /// <summary>
        /// Chooses between the on and off texture, font color and font position in Draw;
        /// OnMouseMove and OnMouseClick overwrite it.
        /// </summary>
        [Browsable(false)]
        public bool IsSelectedItem
        {
            set { isSelectedItem = value; }
            get { return isSelectedItem; }
        }

        #endregion

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Draws the image layer first and the text second, so the label lands on top of the
        /// texture.
        /// </summary>
        public void Draw()
        {
            if (ButtonType == ButtonItemType.ImageOnly || ButtonType == ButtonItemType.ImageWithFont)
            {
                if ((ButtonOn != null) && (ButtonOff != null))
                {
                    // Each image draw opens and closes its own batch, so Draw must be called while
                    // ButtonBatch is not already between Begin and End.
                    ButtonBatch.Begin();

                    if (IsSelectedItem)
                    {
                        // Only the OnRect region of the on texture is drawn, with its top-left
                        // corner at ButtonLocation.
                        ButtonBatch.Draw(ButtonOn, ButtonLocation, OnRect, Color.White);
                    }
                    else
                    {
                        ButtonBatch.Draw(ButtonOff, ButtonLocation, OffRect, Color.White);
                    }

                    ButtonBatch.End();

                }
            }

            if (ButtonType == ButtonItemType.FontOnly || ButtonType == ButtonItemType.ImageWithFont)
            {
                if (Font != null)
                {
                    if (IsSelectedItem)
                    {
                        // Selected text is shifted by the offsets; with FontLocation (100,200) and
                        // the default offsets of 5, it is drawn at (105,205) instead of (100,200).
                        Font.DrawString(FontLocation.X + FontOffsetX, FontLocation.Y + FontOffsetY, OnFontColor, "{0}", ButtonText);
                    }
                    else
                    {
                        Font.DrawString(FontLocation.X, FontLocation.Y, OffFontColor, "{0}", ButtonText);
                    }

                }
            }
        }

        /// <summary>
        /// Uses strict comparisons, so points on the edges count as outside; for a rectangle with
        /// Left 10 and Right 160, x values 10 and 160 miss while 11 and 159 hit.
        /// </summary>
        private bool Contains(int x, int y)
        {
            return x > ButtonRect.Left && x < ButtonRect.Right && y < ButtonRect.Bottom && y > ButtonRect.Top;
        }



        /// <summary>
        /// Sets and clears selection on every move, so a button selected by other means loses that
        /// selection as soon as the pointer moves anywhere off its rectangle.
        /// </summary>
        public void OnMouseMove(int x, int y)
        {
            IsSelectedItem = this.Contains(x, y);
        }

        public void OnMouseClick(int x, int y)
        {
            // A click also fires when the pointer is outside but the button is already selected,
            // so a button left selected responds to a click anywhere.
            if (this.Contains(x, y) || IsSelectedItem)
            {
                IsSelectedItem = true;

                // With no subscribers the delegate is null, and this check avoids invoking it.
                if (_buttonClickHandler != null)
                {
                    _buttonClickHandler(this, this);
                }
            }
        }

        #endregion Public Methods




    }
}
