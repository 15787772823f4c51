#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MainMenuComponent;
using MainMenuComponent.Common;
using GameTimerComponent;


#endregion

namespace Hack_1B2
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Hack_1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        ContentManager content;

        private Hack_1_Game HackGame;
        private MainMenu Menu1;
        private Credits Credit1;

        private GameTimer GT;

        private AudioComponent Audio1;

        private Texture2D GameplayText;
        private Texture2D GameInfoText;
        private Texture2D CreditBackground;
        private Texture2D StartBackground;

        /// <summary>
        /// Stored once so the same handlers can be added on a menu click and removed again in
        /// ReturnToMenu.
        /// </summary>
        private Credits.ExitCredits MenuReturn;
        private Credits.ExitCredits GoToGame;

        public GameTimer CurrGT
        {
            get { return GT; }
        }
        public Hack_1()
        {
            graphics = new GraphicsDeviceManager(this);
            content = new ContentManager(Services);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The menu and credits are added before base.Initialize so their Initialize and
            // LoadContent run there. GT is created here but only added to Components by StartGame.
            Menu1 = new MainMenu(this);
            Components.Add(Menu1);
            SetupMenuButtons();
            Menu1.OnMenuItemClick += new MainMenuComponent.MainMenu.MenuItemHandler(Menu1_OnMenuItemClick);

            Credit1 = new Credits(this);
            this.Exiting += new EventHandler<ExitingEventArgs>(Hack_1_Exiting);
            Components.Add(Credit1);
            MenuReturn = new Credits.ExitCredits(ReturnToMenu);
            GoToGame = new Credits.ExitCredits(StartGame);

            //Audio Component
            Audio1 = new AudioComponent();

            //Create a game timer to display the current elapsed game time.
            GT = new GameTimer(this);
            // A higher DrawOrder draws later, so the timer appears over components that keep the
            // default order.
            GT.DrawOrder = 99;

            base.Initialize();

            Audio1.PlaySound(GameSounds.MenuSelect, false);

        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // This ContentManager has no root directory, so every asset path includes "Content\\".
            GameplayText = content.Load<Texture2D>("Content\\Hack-1 Gameplay");
            GameInfoText = content.Load<Texture2D>("Content\\Hack-1 Game Info");

            CreditBackground = content.Load<Texture2D>("Content\\Backgrounds\\Blue");
            StartBackground = content.Load<Texture2D>("Content\\Backgrounds\\BlueGray");

            Menu1.Visible = true;
            Menu1.Enabled = true;

        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Unload any non ContentManager content here
            content.Unload();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            // Back on pad one exits. All components update through base.Update.
            Audio1.Update();
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.CornflowerBlue);
            base.Draw(gameTime);
        }

        #region Event Handlers
        void Menu1_OnMenuItemClick(object source, Button b)
        {
            // Compared in upper case, so the button texts in SetupMenuButtons match regardless of
            // case. For example, "How to Play" becomes "HOW TO PLAY".
            switch (b.ButtonText.ToUpper())
            {
                case "START GAME":
                    // GoToGame stays subscribed through the game until ReturnToMenu removes it.
                    // Leaving the info screen by Escape or a late click starts the game.
                    Credit1.CreditsExc += GoToGame;
                    Audio1.PlaySound(GameSounds.MenuSelect, true);
                    Menu1.Enabled = false;
                    Menu1.Visible = false;
                    // The list, speed, style and textures must all be set before Start(), which
                    // reads them. An empty list makes Start() use the image, and speed 0 centres
                    // it.
                    Credit1.CreditList.Clear();
                    Credit1.SetScrollSpeed = 0.0f;
                    Credit1.CreditStyle = Credits.CreditType.GameInfo;
                    Credit1.TextImage = GameInfoText;
                    Credit1.Background = StartBackground;
                    Credit1.Start();
                    break;
                case "CREDITS":
                    // Adds a handler on every visit. ReturnToMenu removes it when the credits
                    // close.
                    Credit1.CreditsExc += MenuReturn;
                    Audio1.PlaySound(GameSounds.MenuSelect, true);
                    SetupMainCredits();
                    Menu1.Enabled = false;
                    Menu1.Visible = false;
                    Credit1.Start();
                    break;
                case "EXIT":
                    Audio1.PlaySound(GameSounds.MenuSelect, true);
                    Audio1.EndAudio();
                    this.Exit();
                    break;
                case "HOW TO PLAY":
                    Credit1.CreditsExc += MenuReturn;
                    Audio1.PlaySound(GameSounds.MenuSelect, true);
                    SetupGameplayCredits();
                    Menu1.Enabled = false;
                    Menu1.Visible = false;
                    Credit1.Start();
                    break;
                default:
                    break;
            }
        }

        
        #region Set Up and Start Screen
        /// <summary>
        /// This code sets up the list of buttons for the menu
        /// </summary>
        public void SetupMenuButtons()
        {
            Button btnHowToPlay = new Button();
            btnHowToPlay.ButtonText = "How to Play";
            btnHowToPlay.ButtonType = Button.ButtonItemType.ImageWithFont;
            btnHowToPlay.ButtonHeight = 50;
            btnHowToPlay.ButtonWidth = 150;
            btnHowToPlay.FontOffsetX = 5;
            btnHowToPlay.FontOffsetY = 5;

            Button btnStart = new Button();
            btnStart.ButtonText = "Start Game";
            btnStart.ButtonType = Button.ButtonItemType.ImageWithFont;
            btnStart.ButtonWidth = 150;
            btnStart.ButtonHeight = 50;
            btnStart.FontOffsetX = 5;
            btnStart.FontOffsetY = 5;

            Button btnCredits = new Button();
            btnCredits.ButtonText = "Credits";
            btnCredits.ButtonType = Button.ButtonItemType.ImageWithFont;
            btnCredits.ButtonWidth = 150;
            btnCredits.ButtonHeight = 50;
            btnCredits.FontOffsetX = 5;
            btnCredits.FontOffsetY = 5;

            Button btnExit = new Button();
            btnExit.ButtonText = "Exit";
            btnExit.ButtonType = Button.ButtonItemType.ImageWithFont;
            btnExit.ButtonWidth = 150;
            btnExit.ButtonHeight = 50;
            btnExit.FontOffsetX = 5;
            btnExit.FontOffsetY = 5;


            Menu1.Buttons.Add(btnHowToPlay);
            Menu1.Buttons.Add(btnStart);
            Menu1.Buttons.Add(btnCredits);
            Menu1.Buttons.Add(btnExit);

        }
       
        /// <summary>
        /// This code is used to fill the main credit screen
        /// </summary>
        public void SetupMainCredits()
        {
            // Clears earlier entries so repeated visits do not add duplicate credits. A new
            // ScrollSpeed is set each time, since the component keeps the last value.
            Credit1.CreditList.Clear();
            Credit1.SetScrollSpeed = 1.7f;
            Credit1.CreditStyle = Credits.CreditType.ScrollAndFade;

            Credit cr1 = new Credit();
            cr1.CreditTitle = "Developer";
            cr1.CreditName = "Alex Rivers";
            cr1.CreditGroup = "Contest Developer";
            cr1.TitleFont = "Content\\Fonts\\Harrington.xml";
            cr1.GroupFont = "Content\\Fonts\\Harrington.xml";
            cr1.NameFont = "Content\\Fonts\\Harrington.xml";
            Credit1.CreditList.Add(cr1);


            Credit cr2 = new Credit();
            cr2.CreditTitle = "Contributor";
            cr2.CreditName = "Sam Brooks";
            cr2.CreditGroup = "Main Menu Component";
            cr2.TitleFont = "Content\\Fonts\\Harrington.xml";
            cr2.GroupFont = "Content\\Fonts\\Harrington.xml";
            cr2.NameFont = "Content\\Fonts\\Harrington.xml";
            Credit1.CreditList.Add(cr2);
       
            Credit cr4 = new Credit();
            cr4.CreditTitle = "Special Thanx";
            cr4.CreditName = "To The";
            cr4.CreditGroup = "XNA Team";
            cr4.TitleFont = "Content\\Fonts\\calibri.xml";
            cr4.GroupFont = "Content\\Fonts\\calibri.xml";
            cr4.NameFont = "Content\\Fonts\\calibri.xml";
            Credit1.CreditList.Add(cr4);
        }

        /// <summary>
        /// This code sets up the help screens
        /// </summary>
        public void SetupGameplayCredits()
        {
            Credit1.CreditList.Clear();
            Credit1.SetScrollSpeed = 0.5f;
            Credit1.CreditStyle = Credits.CreditType.Help;
            Credit1.TextImage = GameplayText;
            Credit1.Background = CreditBackground;
        }
        #endregion

        /// <summary>
        /// Called when the info screen closes. It builds a fresh game each time and reuses the same
        /// GT and audio.
        /// </summary>
        void StartGame()
        {
            // The previous game and timer are removed first so each appears only once in
            // Components.
            if (HackGame != null)
            {
                if (Components.Contains(HackGame))
                {
                    Components.Remove(HackGame);
                }
            }
            if (GT != null)   
            {
                if (Components.Contains(GT))
                {
                    Components.Remove(GT);
                }
            }

            HackGame = new Hack_1_Game(this, GT, Audio1);
            // The game's end returns to the menu through the same path the credits use.
            HackGame.GameEnd += new Hack_1_Game.ExitGame(ReturnToMenu);            
            Components.Add(HackGame);

            // Added after the game. LoadMap runs only once both are in Components.
            Components.Add(GT);
            HackGame.LoadMap();
        }


        void ReturnToMenu()
        {
            // Removes both exit handlers, whichever was added, so the next menu choice starts with
            // exactly one. Removing a handler that is not subscribed has no effect.
            Credit1.CreditsExc -= MenuReturn;
            Credit1.CreditsExc -= GoToGame;
            if (HackGame != null)
            {
                // The finished game is only hidden. It stays in Components until the next
                // StartGame removes it.
                HackGame.Visible = false;
                HackGame.Enabled = false;
            }

            Menu1.Enabled = true;
            Menu1.Visible = true;
            Audio1.PlaySound(GameSounds.MenuSelect, false);
        }

        #endregion

        /// <summary>
        /// handle exiting the application and passing it off to the audio
        /// component to shutdown the audio
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        public void Hack_1_Exiting(object o, EventArgs e)
        {
            // Also runs after the EXIT menu item, which has already called EndAudio, so audio
            // shutdown happens twice on that path.
            Audio1.PlaySound(GameSounds.MenuSelect, true);
            Audio1.EndAudio();
        }
    }
}
