/*
 * Shows either a list of text credits or a single image screen over a background, and tells the
 * game through the CreditsExc event when the player leaves it. The caller fills CreditList, or
 * sets TextImage and Background, and sets CreditStyle and the scroll speed. Start then reads the
 * window size, lays out the current credit or positions the image, and enables the component. Each
 * Update moves the positions by ScrollSpeed, advances the fade counter into the three colours and
 * checks for exit input. Draw picks a drawing routine from CreditStyle and uses those positions
 * and colours.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MainMenuComponent.Common;

#endregion

namespace MainMenuComponent
{
    /// <summary>
    /// Constructed disabled and invisible, so neither Update nor Draw runs until Start is called.
    /// </summary>
    public class Credits :  DrawableGameComponent 
    {
        #region Fields

        private ContentManager m_content;
        private Texture2D CreditMapTexture;
        private Texture2D BackgroundTexture;

        private SpriteBatch spritebatch;       

        private KeyboardState KeyState;
        private MouseState MouseState;
        private BitmapFontClass.BitmapFont TitleFont;
        private BitmapFontClass.BitmapFont GroupFont;
        private BitmapFontClass.BitmapFont NameFont;

        /// <summary>
        /// Pixels moved per Update call. Start checks for exactly 0 to centre an image vertically
        /// instead of placing it at the bottom edge.
        /// </summary>
        private float ScrollSpeed = 1.5f;

        private Color TitleColor;
        private Color GroupColor;
        private Color NameColor;

        /// <summary>
        /// Fade counter. In ScrollAndFade it climbs 1..255 and then falls back to 1, and the alpha
        /// roughly equals it. In the other styles it climbs to 254 and is used directly as the
        /// alpha of white.
        /// </summary>
        private int Tint = 1;

        private float TitleHorzCenter;
        private float TitleVertCenter;
        private float NameHorzCenter;
        private float NameVertCenter;
        private float GroupHorzCenter;
        private float GroupVertCenter;

        private float ScreenWidth;
        private float ScreenHeight;

        private float TitleVertStart;
        private float NameVertStart;
        private float GroupVertStart;

        /// <summary>
        /// Seconds since the last Start. In GameInfo a left click is only accepted once this passes
        /// 3.0, so a click in the first three seconds is ignored.
        /// </summary>
        private float RunningTIme = 0;

        private bool IsFadeIn = true;
        /// <summary>
        /// Index into CreditList of the credit being shown. Start does not reset it, so a new Start
        /// lays out the credit at the last index reached.
        /// </summary>
        private int CurrentCredit;

        //delegate
        public delegate void ExitCredits();
        /// <summary>
        /// Update invokes this directly, so at least one handler must be attached whenever the
        /// component is enabled and Escape or a GameInfo click can occur.
        /// </summary>
        public event ExitCredits CreditsExc;
        private CreditType creditStyle;

        private List<Credit> creditList = new List<Credit>();

        //same as enabled component, used to enable update and draw
        private bool isEnabled;

        //enum
        public enum CreditType
        {
            Scrolling,
            Fading,
            ScrollAndFade,
            Help,
            GameInfo
        }

        public List<Credit> CreditList
        {
            get { return creditList; }
            set { creditList = value; }
        }

        public CreditType CreditStyle
        {
            get { return creditStyle; }
            set { creditStyle = value; }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public float SetScrollSpeed
        {
            set { ScrollSpeed = value; }
        }

        public Texture2D TextImage
        {
            set { CreditMapTexture = value; }
        }
        public Texture2D Background
        {
            set { BackgroundTexture = value; }
        }
        #endregion

        #region Constructor

        public Credits(Game game)
            : base(game)
        {
            //initialize Credits component to disabled and not visible
            Enabled = false;
            Visible = false;
        }
        #endregion

        #region Create Content

        /// <summary>
        /// The content manager is created before base.Initialize, which leads to LoadContent
        /// creating the sprite batch; InitCreditPositions needs both to load and reset the fonts.
        /// </summary>
        public override void Initialize()
        {

            m_content = new ContentManager(Game.Services);

            base.Initialize();

        }


        protected override void LoadContent()
        {


            // Create a new SpriteBatch, which can be used to Draw Text.
            spritebatch = new SpriteBatch(GraphicsDevice);

        }

        protected override void UnloadContent()
        {
            m_content.Unload();
        }
        #endregion

        #region Update

        public override void Update(GameTime gameTime)
        {
            RunningTIme += (float)gameTime.ElapsedGameTime.TotalSeconds;

            KeyState = Keyboard.GetState();
            MouseState = Mouse.GetState();

            // Hiding and disabling here stops later frames, but the rest of this Update still runs
            // once after the event fires.
            if (KeyState.IsKeyDown(Keys.Escape))
            {
                Visible = false;
                Enabled = false;
                //fire off and event since we are finished
                CreditsExc();
            }
            if (CreditStyle == CreditType.GameInfo)
            {
                if (MouseState.LeftButton == ButtonState.Pressed 
                    && RunningTIme > 3.0f)
                {
                    Visible = false;
                    Enabled = false;
                    //fire off and event since we are finished
                    CreditsExc();
                }
            }
            switch (CreditStyle)
            {
                case CreditType.ScrollAndFade:

                    // All three lines rise together. A new credit is laid out only when all three
                    // start values are below 0, so the group line, which starts lowest, decides
                    // when the swap happens.
                    TitleVertStart -= ScrollSpeed;
                    NameVertStart -= ScrollSpeed;
                    GroupVertStart -= ScrollSpeed;

                    //if past the top of the screen get a new credit set
                    if (TitleVertStart < 0 &&  NameVertStart < 0 && GroupVertStart < 0)
                    {
                        // Wraps to the first credit after the last, then resets positions and sets
                        // IsFadeIn so the fade starts again.
                        int currCredit = GetNextCredit(CurrentCredit);
                        InitCreditPositions(currCredit);
                    }
                    break;
                case CreditType.Scrolling:
                    break;
                case CreditType.Fading:
                    break;
                case CreditType.Help:
                case CreditType.GameInfo:
                    // The image rises by ScrollSpeed each frame; with a speed of 0 it stays where
                    // Start put it.
                    TitleVertCenter -= ScrollSpeed;
                    break;
            }


            if (CreditStyle == CreditType.ScrollAndFade)
            {

                // Once Tint reaches 255, IsFadeIn turns false and Tint counts down. At 0 it is put
                // back to 1, and because IsFadeIn stays false it then alternates 1→0→1 each frame,
                // holding near invisible until the next credit is laid out.
                if (Tint < 255 && IsFadeIn == true)
                {
                    //use the tint to fade the creditfont in and out
                    Tint += 1;
                }
                else
                {
                    Tint -= 1;
                    IsFadeIn = false;
                    if (Tint == 0)
                    {
                        Tint = 1;
                    }
                }
                // The alpha passed to GetColor is 1 - Tint/255. For example, Tint 255 gives 0, so
                // the alpha is 255; Tint 1 gives about 0.996, so the alpha is 1. Each line keeps
                // its own RGB from the current credit, which must exist in CreditList.
                TitleColor = new Color(
                    CreditList[CurrentCredit].TitleFontColor.R, 
                    CreditList[CurrentCredit].TitleFontColor.G, 
                    CreditList[CurrentCredit].TitleFontColor.B, 
                    GetColor(1f - Tint / 255f));
                NameColor = new Color(
                    CreditList[CurrentCredit].NameFontColor.R, 
                    CreditList[CurrentCredit].NameFontColor.G, 
                    CreditList[CurrentCredit].NameFontColor.B, 
                    GetColor(1f - Tint / 255f));
                GroupColor = new Color(
                    CreditList[CurrentCredit].GroupFontColor.R, 
                    CreditList[CurrentCredit].GroupFontColor.G, 
                    CreditList[CurrentCredit].GroupFontColor.B,
                    GetColor(1f - Tint / 255f));
            }
            else
            {
                // Only the image path of Start resets Tint to 1, so a second image screen begins
                // from the value left by the previous one.
                if (Tint < 254)
                {
                    Tint += 1;
                }
                //use the tint to fade the creditfont in and out
                TitleColor = new Color(255, 255, 255, Tint);
                NameColor = GroupColor = TitleColor;
            }

            base.Update(gameTime);
        }

        #endregion
        #region Draw
        public override void Draw(GameTime gameTime)
        {
            // Scrolling draws nothing, and Fading reaches DrawFading through the default branch.
            // DrawFading uses the fonts, so it needs a laid-out credit.
            switch (CreditStyle)
            {
                case CreditType.ScrollAndFade:
                    DrawScrollAndFade();
                    break;
                case CreditType.Help:
                case CreditType.GameInfo:
                    DrawCreditImage();
                    break;
                case CreditType.Scrolling:
                    break;
                default:
                    DrawFading();
                    break;
            }
        }
        #endregion

        #region Utility Funcs

        /// <summary>
        /// Maps a fraction to a byte, with 0 giving 255 and 1 giving 0; the absolute value folds
        /// negatives back into range. For example, 0.5 gives 127.5, which truncates to 127.
        /// </summary>
        private byte GetColor(float input)
        {
            input = Math.Abs(input);
            return (byte)(255.0f - (input * 255.0f));
        }

        /// <summary>
        /// With 3 credits, 2 returns 0 and 0 returns 1. With an empty list the bound is -1, so any
        /// index returns 0.
        /// </summary>
        private int GetNextCredit(int Current)
        {
            if (Current >= CreditList.Count-1)
            {
                return 0;
            }
            else
            {
                return Current += 1;
            }
        }

        /// <summary>
        /// Fonts are reloaded through m_content on every layout. Horizontal centres come from each
        /// measured string width, and every vertical step uses the title's line height. For
        /// example, with a screen height of 600 and a line height of 30, the starts are 600, 630
        /// and 660, and the fading centres are 285, 315 and 345.
        /// </summary>
        private void InitCreditPositions(int i)
        {
            IsFadeIn = true;
            CurrentCredit = i;

            TitleFont = new BitmapFontClass.BitmapFont(m_content, CreditList[i].TitleFont);
            TitleFont.Reset(spritebatch);

            GroupFont = new BitmapFontClass.BitmapFont(m_content, CreditList[i].GroupFont);
            GroupFont.Reset(spritebatch);
            NameFont = new BitmapFontClass.BitmapFont(m_content, CreditList[i].NameFont);
            NameFont.Reset(spritebatch);

            int TitleHeightEx = TitleFont.LineHeight;

            //vertical just below title to the middle            
            TitleHorzCenter = (ScreenWidth - TitleFont.MeasureString("{0}", CreditList[i].CreditTitle)) / 2;
            TitleVertCenter = (ScreenHeight - TitleHeightEx) / 2;
            TitleVertStart = ScreenHeight;

            //vertical jsut below title to the middle
            NameHorzCenter = (ScreenWidth - NameFont.MeasureString("{0}", CreditList[i].CreditName)) / 2;
            NameVertCenter = TitleVertCenter + TitleHeightEx;
            NameVertStart = TitleVertStart + TitleHeightEx;

            //vertical just below the name to the middle            
            GroupHorzCenter = (ScreenWidth - GroupFont.MeasureString("{0}", CreditList[i].CreditGroup)) / 2;
            GroupVertCenter = NameVertCenter + TitleHeightEx;
            GroupVertStart = NameVertStart + TitleHeightEx;
        }

        #endregion

        #region Public Funcs
        public void Start()
        {
            // The window size is captured here; layouts use these cached values until the next
            // Start.
            ScreenWidth  =  Game.Window.ClientBounds.Width;
            ScreenHeight = Game.Window.ClientBounds.Height;

            RunningTIme = 0;

            // A non-empty CreditList takes priority; the image path runs only when the list is
            // empty and a TextImage was set.
            if (CreditList.Count > 0)
            {
                InitCreditPositions(CurrentCredit);
            }
            else
            {
                if (CreditMapTexture != null)
                {
                    if (ScrollSpeed == 0)
                    {                       
                        // Centres the image vertically. For example, a screen height of 600 and a
                        // texture height of 400 give 100.
                        TitleVertCenter = (ScreenHeight / 2) - (CreditMapTexture.Height / 2);
                    }
                    else
                    {
                        TitleVertCenter = ScreenHeight;
                    }
                    TitleHorzCenter = (ScreenWidth / 2) - (CreditMapTexture.Width / 2);
                    // The image starts almost transparent, and Update raises Tint to fade it in.
                    TitleColor = new Color(255, 255, 255, 1);
                    Tint = 1;
                }
            }
            
            Enabled = true;
            Visible = true;
        }

        private void DrawFading()
        {
            TitleFont.DrawString(
                TitleHorzCenter, TitleVertCenter,
                TitleColor, "{0}", CreditList[CurrentCredit].CreditTitle);

            NameFont.DrawString(
                NameHorzCenter, NameVertCenter,
                NameColor, "{0}", CreditList[CurrentCredit].CreditName);

            GroupFont.DrawString(
                GroupHorzCenter, GroupVertCenter,
                GroupColor, "{0}", CreditList[CurrentCredit].CreditGroup);
        }

        private void DrawScrollAndFade()
        {
            TitleFont.DrawString(
                TitleHorzCenter, TitleVertStart,
                TitleColor, "{0}", CreditList[CurrentCredit].CreditTitle);

            NameFont.DrawString(
                NameHorzCenter, NameVertStart,
                NameColor, "{0}", CreditList[CurrentCredit].CreditName);

            GroupFont.DrawString(
                GroupHorzCenter, GroupVertStart,
                GroupColor, "{0}", CreditList[CurrentCredit].CreditGroup);
        }
        private void DrawCreditImage()
        {

            // The background is drawn unscaled at the top-left corner. The text image follows
            // additively, tinted by TitleColor, so its visibility follows Tint.
            spritebatch.Begin(SpriteBlendMode.AlphaBlend);

            spritebatch.Draw(
                BackgroundTexture,
                Vector2.Zero,
                Color.White);
            spritebatch.End();

            spritebatch.Begin(SpriteBlendMode.Additive);
            // Draw the text
            spritebatch.Draw(
                CreditMapTexture,
                new Vector2(TitleHorzCenter, TitleVertCenter),
                TitleColor);

            spritebatch.End();
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Refreshes the cached window size; positions already computed keep the old size until the
        /// next InitCreditPositions or Start.
        /// </summary>
        private void graphicsDeviceService_DeviceReset(object sender, EventArgs e)
        {
            ScreenWidth = Game.Window.ClientBounds.Width;
            ScreenHeight = Game.Window.ClientBounds.Height;

        }
        #endregion
    }
}
