/*
 * Game component that lays out a list of Button objects, loads their font, button image and a
 * background, and feeds mouse or keyboard input to them. LoadContent calls Start, which positions
 * each button and wires its texture regions, font, shared SpriteBatch and click handler, so
 * Buttons and the path properties must be set before the component loads content. Update only
 * polls input into fields: mouse position, the IsClicked flag and the keyboard selection index.
 * Draw then applies that state to every button before drawing it, and a button's click comes back
 * through MainMenu_ButtonClick, which raises OnMenuItemClick.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using BitmapFontClass;
namespace MainMenuComponent
{
    public class MainMenu : Microsoft.Xna.Framework.DrawableGameComponent
    {
        #region MenuPositionType enum
        // Contains the options for where to place the menu in the game window
        public enum MenuPositionType
        {
            /// <summary>
            /// CenterDown has no case in GetMenuPosition and is laid out by the default branch; as
            /// value 0 it is also what MenuPosition holds when never set.
            /// </summary>
            CenterDown = 0,
            CenterUp = 1,
            TopLeft = 2,
            TopRight = 3,
            BottomLeft = 4,
            BottomRight = 5,
            UserDefined = 6
        }
        #endregion

        #region Delegate for Button selected
        public delegate void MenuItemHandler(object source, Common.Button b);
        public event MenuItemHandler OnMenuItemClick;
        #endregion

        #region Varaibles and Properties

        const int SCREEN_EDGE_PADDING = 5;
        /// <summary>
        /// Keyboard selection index; -1 means nothing is selected yet, and Draw uses it only in
        /// keyboard mode.
        /// </summary>
        int CurrentMenuItem = -1;

        ContentManager content;
        private List<Common.Button> buttons = new List<Common.Button>();
        public List<Common.Button> Buttons
        {
            get { return buttons; }
            set { buttons = value; }
        }

        SpriteBatch ButtonBatch;
        private string fontPath = @"Content\Fonts\segoePrint.xml";
        public string FontPath
        {
            get { return fontPath; }
            set { fontPath = value; }
        }

        private string buttonImagePath = @"Content\Textures\Buttons";
        public string ButtonImagePath
        {
            get { return buttonImagePath; }
            set { buttonImagePath = value; }
        }
        private int menuItemSpacing = 100;
        public int MenuItemSpacing
        {
            get { return menuItemSpacing; }
            set { menuItemSpacing = value; }
        }
        private MenuPositionType menuPosition;
        public MenuPositionType MenuPosition
        {
            get { return menuPosition; }
            set { menuPosition = value; }
        }

        private string backgroundImagePath = @"Content\Textures\MainMenu_Light";
        public string BackgroundImagePath
        {
            get { return backgroundImagePath; }
            set { backgroundImagePath = value; }
        }

        private string backgroundMusic = "";
        public string BackgroundMusic
        {
            get { return backgroundMusic; }
            set { backgroundMusic = value; }
        }
        private bool isEnabled = true;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }
        

        /// <summary>
        /// Set when Up or Down is acted on and cleared only when both keys are up, so a held key
        /// moves the selection by one item.
        /// </summary>
        bool IsKeyProcessed = false;
        bool IsClicked = false;

        int MouseX = 0;
        int MouseY = 0;


        private bool isUseKeyboard;
        public bool IsUseKeyboard
        {
            get { return isUseKeyboard; }
            set { isUseKeyboard = value; }
        }

        BitmapFont Font;
        SpriteFont sFont;
        Texture2D background;
        Texture2D TitleLogo;
        float RunningTime = 0.0f; // Need this so that mouse moves do not overwrite keyboard selection


        #endregion

        #region Constructors

        public MainMenu(Microsoft.Xna.Framework.Game game) :
           base(game)
        { }

        #endregion

        #region Loads, Starts, Updates and Draws Content
        public override void Initialize()
        {
            // Created before base.Initialize, which in XNA calls LoadContent and so Start, which
            // loads through this manager.
            content = new ContentManager(Game.Services);
            base.Initialize();

        }
        protected override void LoadContent()
        {
            Start();
        }

        protected override void UnloadContent()
        {
            // Releases every asset loaded through this manager, including the fonts, button image
            // and background.
            content.Unload();
        }
        

        /// <summary>
        /// Computes the top-left of button Counter for the chosen layout. For the default case with
        /// an 800x600 window, a 200-wide button and spacing 100, ItemX is (800-200)/2 = 300 and
        /// ItemY is (600+100*Counter)/2, giving 300, 350, 400, so items sit MenuItemSpacing/2 apart
        /// going down.
        /// </summary>
        private void GetMenuPosition(Common.Button CurrentButton, int Counter, out int ItemX, out int ItemY)
        {
            switch (MenuPosition)
            {
                case MenuPositionType.CenterUp:

                    ItemX = (Game.Window.ClientBounds.Width - CurrentButton.ButtonWidth) / 2;
                    // Subtracting the spacing stacks items upward from the middle: with height 600
                    // and spacing 100, Counter 0, 1, 2 give 300, 250, 200.
                    ItemY = (Game.Window.ClientBounds.Height - (MenuItemSpacing * Counter)) / 2;
                    break;
                case MenuPositionType.BottomLeft:
                    ItemX = 0;
                    // Items stack upward from the bottom edge with no gap: height 600 and button
                    // height 50 give 550, 500, 450.
                    ItemY = Game.Window.ClientBounds.Height - (CurrentButton.ButtonHeight * (Counter + 1));
                    break;
                case MenuPositionType.BottomRight:
                    ItemX = Game.Window.ClientBounds.Width - CurrentButton.ButtonWidth;
                    ItemY = Game.Window.ClientBounds.Height - (CurrentButton.ButtonHeight * (Counter + 1));
                    break;
                case MenuPositionType.TopRight:
                    ItemX = Game.Window.ClientBounds.Width - CurrentButton.ButtonWidth;
                    // Items stack downward from the top edge with no gap, one button height apart.
                    ItemY = CurrentButton.ButtonHeight * Counter;
                    break;
                case MenuPositionType.TopLeft:
                    ItemX = 0;
                    ItemY = CurrentButton.ButtonHeight * Counter;
                    break;
                case MenuPositionType.UserDefined:
                    // The button keeps the location it already holds.
                    ItemX = (int)CurrentButton.ButtonLocation.X;
                    ItemY = (int)CurrentButton.ButtonLocation.Y;
                    break;
                default:
                    ItemX = (Game.Window.ClientBounds.Width - CurrentButton.ButtonWidth) / 2;
                    ItemY = (Game.Window.ClientBounds.Height + (MenuItemSpacing * Counter) ) / 2;
                    break;
            }
        }
        private void SetupMenuItems(int i, Texture2D ButtonsImage)
        {   

            #region Setup Button Text Location
                int itemX = 0;
                int itemY = 0;
                int fontX = 0;
                int fontY = 0;

                // The button index doubles as the layout counter, so order in Buttons decides
                // position.
                GetMenuPosition(Buttons[i], i, out itemX, out itemY);

                int textCenterX = itemX + (Buttons[i].ButtonWidth / 2);
                int textCenterY = itemY + (Buttons[i].ButtonHeight / 2);

                if (Font != null)
                {
                    // Centres the text on the button: a button at (300, 300) sized 200x50 with
                    // text 80 wide and line height 20 gives a font location of (360, 315). Without
                    // a font both values stay 0.
                    fontX = textCenterX - (Font.MeasureString("{0}", Buttons[i].ButtonText) / 2);
                    fontY = textCenterY - (Font.LineHeight / 2);
                }
            #endregion
                
           

                Buttons[i].ButtonBatch = ButtonBatch;
                // Both states use the same sheet; OnRect and OffRect pick the two regions from
                // each button's texture offsets.
                Buttons[i].ButtonOn = ButtonsImage;
                Buttons[i].ButtonOff = ButtonsImage;

                Buttons[i].OnRect = new Rectangle(Buttons[i].TextureOnRectX, Buttons[i].TextureOnRectY, 
                    Buttons[i].ButtonWidth, Buttons[i].ButtonHeight);
                Buttons[i].OffRect = new Rectangle(Buttons[i].TextureOffRectX, Buttons[i].TextureOffRectY, 
                    Buttons[i].ButtonWidth, Buttons[i].ButtonHeight);

                Buttons[i].ButtonLocation = new Vector2(itemX, itemY);
                Buttons[i].FontLocation = new Vector2(fontX, fontY);
                Buttons[i].Font = Font;
                Buttons[i].ButtonRect = new Rectangle(itemX, itemY, Buttons[i].ButtonWidth, Buttons[i].ButtonHeight); // For Highlighting

                // Each call adds another subscription, so running Start again on the same buttons
                // attaches the handler again.
                Buttons[i].ButtonClick += new Common.Button.ButtonClickHandler(MainMenu_ButtonClick);

            

        }

        // This starts up the menu components, and loads any assets needed (sounds, sprites etc)
        public void Start()
        {
            // Only shows the mouse; keyboard mode does not hide a cursor that is already visible.
            if (!IsUseKeyboard)
                Game.IsMouseVisible = true;


            // One batch is shared by the bitmap font and every button.
            ButtonBatch = new SpriteBatch(GraphicsDevice);

            #region Get Bitmap Font
            // An empty FontPath leaves Font null, so the button text positions stay at 0.
            if (FontPath != "")
                {   
                    // Any non-empty FontPath loads the same SpriteFont; the buttons' labels are
                    // drawn with the bitmap font FontPath names.
                    sFont = content.Load<SpriteFont>(@"Content\Fonts\Courier New");
                    Font = new BitmapFont(content, FontPath);
                    Font.Reset(ButtonBatch);

                }
            #endregion

            #region GetButton Image
            Texture2D CurrentButtonsImage = null;

                // An empty path leaves the image null, and that null is still handed to every
                // button.
                if (ButtonImagePath != "")
                {
                    CurrentButtonsImage = content.Load<Texture2D>(ButtonImagePath);
                }
            #endregion

            // An empty background path leaves background null, which makes Draw skip the
            // background.
            if (backgroundImagePath != "")
            {
                background = content.Load<Texture2D>(backgroundImagePath);
            }
            
            for(int i=0; i<Buttons.Count; i++)
            {   
                SetupMenuItems(i, CurrentButtonsImage);
                
            }
            

        }
        // This is run each by loop by the game and does the measurement for mouse movement and breat.
        public override void Update(GameTime gameTime)
        {
            RunningTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
            base.Update(gameTime);
            MouseState MouseState = Mouse.GetState();

            MouseX = MouseState.X;
            MouseY = MouseState.Y;



            if (!IsUseKeyboard)
            {
                RunningTime = 0.0f;
                // In mouse mode IsClicked mirrors the left button every frame.
                if (MouseState.LeftButton == ButtonState.Released)
                    IsClicked = false;
                if (MouseState.LeftButton == ButtonState.Pressed)
                    IsClicked = true;
            }

            KeyboardState keyboardState = Keyboard.GetState();

            // if down key is pressed we are moving to the next item in the menu to the hightlight it
            // if it is at the end of the menu the selection moves back to the top of the menu
            if (keyboardState.IsKeyDown(Keys.Down) && !this.IsKeyProcessed)
            {
                // Wraps past the end: with 3 buttons, Down from 2 gives 0, and from the starting
                // -1 it gives 0. With no buttons it also gives 0.
                if (CurrentMenuItem < Buttons.Count - 1)
                    CurrentMenuItem = CurrentMenuItem + 1;
                else
                    CurrentMenuItem = 0;
                this.IsKeyProcessed = true;
            }

            // if up key is pressed we are moving up to the next item in the menu to the hightlight it
            // if it is at the top of the menu the selection moves back to the bottom of the menu
            if (keyboardState.IsKeyDown(Keys.Up) && !IsKeyProcessed)
            {
                // Up from the starting -1 goes to the last item, for example 2 of 3; with no
                // buttons it gives -1.
                if (CurrentMenuItem > 0)
                    CurrentMenuItem = CurrentMenuItem - 1;
                else
                    CurrentMenuItem = Buttons.Count - 1;
                IsKeyProcessed = true;
            }

            // is Enter key pressed then test for the menu item selected and run appropriate event
            if (IsUseKeyboard)
            {
                // Arrow keys move the selection in either mode, but Enter drives IsClicked only in
                // keyboard mode.
                if (keyboardState.IsKeyDown(Keys.Enter))
                    IsClicked = true;
                if (keyboardState.IsKeyUp(Keys.Enter))
                    IsClicked = false;
            }
            if (keyboardState.IsKeyUp(Keys.Up) && keyboardState.IsKeyUp(Keys.Down))
                IsKeyProcessed = false;

        }

        // and display it
        public override void Draw(GameTime gameTime)
        {
                // Draw background image
                if (background != null)
                {
                    ButtonBatch.Begin();
                    // The background is stretched to the window's current client size.
                    ButtonBatch.Draw(background, new Rectangle(0, 0, Game.Window.ClientBounds.Width, Game.Window.ClientBounds.Height), Color.White);
                    GraphicsDevice.BlendState = BlendState.NonPremultiplied;
                    ButtonBatch.End();
                }

                #region Handle mouse & keyboard
                // step through the menu items and test for mouse over to enable hightlight
                for (int i = 0; i < Buttons.Count; i++)
                {
                    // Keyboard mode highlights by the selection index, and mouse mode by the
                    // cursor position polled in Update.
                    if (IsUseKeyboard) // If keyboard is being high lite that item
                        Buttons[i].IsSelectedItem = CurrentMenuItem == i;
                    else //Otherwise the mousemove indicator or total sent over to do it
                        Buttons[i].OnMouseMove(MouseX, MouseY);

                    // IsClicked comes from Update, so the click is tested against the mouse
                    // position polled there.
                    if (IsClicked)
                        Buttons[i].OnMouseClick(MouseX, MouseY);
                    Buttons[i].Draw();

              }
                #endregion
        }
        #endregion

        #region Button Click Event Handling
        public void MainMenu_ButtonClick(object sender, Common.Button b)
        {
            // The click is used up here, so a menu shown again before its next Update does not
            // replay it.
            IsClicked = false;
            // Nothing is raised when no listener is attached.
            if (OnMenuItemClick != null)
                OnMenuItemClick(this, b);
        }
        #endregion

    }
}
