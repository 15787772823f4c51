/*
 * Switches the game between a main menu, a shared Credits screen and a play session. A menu click
 * goes to Menu1_OnMenuItemClick, which hides the menu, sets up Credit1 and attaches one
 * ExitCredits delegate that decides where that screen leads when it exits. The intro info screen
 * leads to StartGame, while the credits and help screens lead back to ReturnToMenu. StartGame
 * builds a fresh Hack_1_Game around the one shared timer and audio object. That game's GameEnd
 * also leads to ReturnToMenu, which detaches both delegates and shows the menu again.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Hack_1B2
{
  public class Game1 : Microsoft.Xna.Framework.Game
  {
    GraphicsDeviceManager graphics;
    ContentManager content;

    /// <summary>
    /// Stays null until the first StartGame and is replaced by a new instance on each later start.
    /// </summary>
    private Hack_1_Game HackGame;
    private MainMenuComponent.MainMenu Menu1;
    private MainMenuComponent.Credits Credit1;
    /// <summary>
    /// Created once and reused by every session, but it is only added to Components when StartGame
    /// runs.
    /// </summary>
    private GameTimerComponent.GameTimer GT;
    private AudioComponent Audio1;

    private Texture2D GameplayText,
                      GameInfoText,
                      CreditBackground,
                      StartBackground;

    /// <summary>
    /// Held as fields so ReturnToMenu can detach the same delegates the click handler attached.
    /// </summary>
    private MainMenuComponent.Credits.ExitCredits MenuReturn;
    private MainMenuComponent.Credits.ExitCredits GoToGame;

    SpriteBatch spriteBatch;

    public Game1( ) {
      graphics = new GraphicsDeviceManager(this);
      // The relative asset names passed to Content.Load in LoadContent are resolved under this
      // folder.
      Content.RootDirectory = "Content";
    }

    protected override void Initialize( ) {

      // Menu1 has to exist before SetupMenuButtons, which adds buttons to Menu1.Buttons.
      Menu1 = new MainMenuComponent.MainMenu(this);
      Components.Add(Menu1);
      SetupMenuButtons( );
      Menu1.OnMenuItemClick += new MainMenuComponent.MainMenu.MenuItemHandler(Menu1_OnMenuItemClick);

      Credit1 = new MainMenuComponent.Credits(this);

      this.Exiting += new EventHandler<ExitingEventArgs>(Hack_1_Exiting);

      Components.Add(Credit1);
      MenuReturn = new MainMenuComponent.Credits.ExitCredits(ReturnToMenu);
      GoToGame = new MainMenuComponent.Credits.ExitCredits(StartGame);

      Audio1 = new AudioComponent( );

      GT = new GameTimerComponent.GameTimer(this);

      // Components are drawn in ascending DrawOrder, so the timer is drawn after the lower-ordered
      // components and appears over them.
      GT.DrawOrder = 99;

      // base.Initialize initializes the added components and then calls LoadContent, so the menu
      // is already enabled when the sound on the next line plays.
      base.Initialize( );        
      Audio1.PlaySound(GameSounds.MenuSelect, false);
    }

    /// <summary>
    /// LoadContent will be called once per game.
    /// </summary>
    protected override void LoadContent( ) {
      // Create a new SpriteBatch, which can be used to draw textures.
      spriteBatch = new SpriteBatch(base.GraphicsDevice);

      GameplayText = Content.Load<Texture2D>("Hack-1 Gameplay");
      GameInfoText = Content.Load<Texture2D>("Hack-1 Game Info");

      CreditBackground = Content.Load<Texture2D>("Backgrounds\\Blue-Connectors");
      StartBackground = Content.Load<Texture2D>("Backgrounds\\BlueGray-Circuit2");
      
      Menu1.Visible = true;
      Menu1.Enabled = true;
    }

    /// <summary>
    /// UnloadContent will be called once per game and is the place to unload
    /// all content.
    /// </summary>
    protected override void UnloadContent( ) {
    }

    /// <summary>
    /// Allows the game to run logic such as updating the world,
    /// checking for collisions, gathering input, and playing audio.
    /// </summary>
    /// <param name="gameTime">Provides a snapshot of timing values.</param>
    protected override void Update(GameTime gameTime) {
      // Allows the game to exit
      if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
        this.Exit();

      // Updates every enabled component; this is where Menu1 detects clicks and raises
      // OnMenuItemClick.
      base.Update(gameTime);
    }

    /// <summary>
    /// This is called when the game should draw itself.
    /// </summary>
    /// <param name="gameTime">Provides a snapshot of timing values.</param>
    protected override void Draw(GameTime gameTime) {
      GraphicsDevice.Clear(Color.CornflowerBlue);

      base.Draw(gameTime);
    }

    void Menu1_OnMenuItemClick(object source, MainMenuComponent.Common.Button b) {

      // Compares in upper case against the texts set in SetupMenuButtons, so "How to Play" matches
      // "HOW TO PLAY". Any button text with no case here does nothing.
      switch (b.ButtonText.ToUpper( )) {

        case "EXIT":
          Audio1.PlaySound(GameSounds.MenuSelect, true);
          Audio1.EndAudio( );

          this.Exit( );
          break;

        case "START GAME":

          // When this info screen exits, Credit1 invokes GoToGame, which runs StartGame; the play
          // session only begins after that screen.
          Credit1.CreditsExc += GoToGame;

          Audio1.PlaySound(GameSounds.MenuSelect, true);

          Menu1.Enabled = false;
          Menu1.Visible = false;

          // Emptied because the GameInfo style shows TextImage rather than the credit list left
          // over from an earlier visit.
          Credit1.CreditList.Clear( );

          Credit1.SetScrollSpeed = 0.0f;
          Credit1.CreditStyle = MainMenuComponent.Credits.CreditType.GameInfo;
          Credit1.TextImage = GameInfoText;
          Credit1.Background = StartBackground;

          Credit1.Start( );
          break;

        case "CREDITS":
          Credit1.CreditsExc += MenuReturn;

          Audio1.PlaySound(GameSounds.MenuSelect, true);

          SetupMainCredits( );

          Menu1.Enabled = false;
          Menu1.Visible = false;

          Credit1.Start( );
          break;

        case "HOW TO PLAY":
          Credit1.CreditsExc += MenuReturn;

          Audio1.PlaySound(GameSounds.MenuSelect, true);

          SetupGameplayCredits( );

          Menu1.Enabled = false;
          Menu1.Visible = false;

          Credit1.Start( );
          break;
      }
    }

    /// <summary>
    /// Runs each time the intro screen exits, so a previous session's game and timer may still be
    /// registered.
    /// </summary>
    private void StartGame( ) {

      // Removes the old game and timer first so Components never holds two sessions. The Contains
      // checks skip removal on the first start, when HackGame is null and GT was never added.
      if (HackGame != null && Components.Contains(HackGame)) {
        Components.Remove(HackGame);
      }
      if (GT != null && Components.Contains(GT)) {
        Components.Remove(GT);
      }

      // The same timer and audio objects are handed to every new session.
      HackGame = new Hack_1_Game(this, GT, Audio1);

      // Ending a session goes back through ReturnToMenu, the same path the credits and help
      // screens use.
      HackGame.GameEnd += ReturnToMenu;

      Components.Add(HackGame);
      Components.Add(GT);

      // Called after the game is added to Components.
      HackGame.LoadMap( );
    }

    private void ReturnToMenu( ) {
      // In C#, removing a delegate that is not subscribed does nothing, so both are removed
      // whichever screen or session led here. This keeps the next menu choice from firing a stale
      // handler.
      Credit1.CreditsExc -= MenuReturn;
      Credit1.CreditsExc -= GoToGame;

      // HackGame is null when returning from credits or help before any game has been started.
      if (HackGame != null) {
        HackGame.Visible = false;
        HackGame.Enabled = false;
      }

      Menu1.Enabled = true;
      Menu1.Visible = true;
      Audio1.PlaySound(GameSounds.MenuSelect, false);
    }

    public void SetupMenuButtons( ) {
      MainMenuComponent.Common.Button mB1 = new MainMenuComponent.Common.Button();
      mB1.ButtonText = "How to Play";
      mB1.ButtonType = MainMenuComponent.Common.Button.ButtonItemType.ImageWithFont;
      mB1.ButtonHeight = 50;
      mB1.ButtonWidth = 150;
      mB1.FontOffsetX = 5;
      mB1.FontOffsetY = 5;

      MainMenuComponent.Common.Button mB2 = new MainMenuComponent.Common.Button();
      mB2.ButtonText = "Start Game";
      mB2.ButtonType = MainMenuComponent.Common.Button.ButtonItemType.ImageWithFont;
      mB2.ButtonWidth = 150;
      mB2.ButtonHeight = 50;
      mB2.FontOffsetX = 5;
      mB2.FontOffsetY = 5;

      MainMenuComponent.Common.Button mB3 = new MainMenuComponent.Common.Button();
      mB3.ButtonText = "Credits";
      mB3.ButtonType = MainMenuComponent.Common.Button.ButtonItemType.ImageWithFont;
      mB3.ButtonWidth = 150;
      mB3.ButtonHeight = 50;
      mB3.FontOffsetX = 5;
      mB3.FontOffsetY = 5;

      MainMenuComponent.Common.Button mB4 = new MainMenuComponent.Common.Button();
      mB4.ButtonText = "Exit";
      mB4.ButtonType = MainMenuComponent.Common.Button.ButtonItemType.ImageWithFont;
      mB4.ButtonWidth = 150;
      mB4.ButtonHeight = 50;
      mB4.FontOffsetX = 5;
      mB4.FontOffsetY = 5;

      Menu1.Buttons.Add(mB1);
      Menu1.Buttons.Add(mB2);
      Menu1.Buttons.Add(mB3);
      Menu1.Buttons.Add(mB4);
    }

    public void SetupMainCredits( ) {
      // Clearing first keeps repeated visits from adding the same three entries again.
      Credit1.CreditList.Clear( );

      Credit1.SetScrollSpeed = 1.7f;
      Credit1.CreditStyle = MainMenuComponent.Credits.CreditType.ScrollAndFade;

      MainMenuComponent.Common.Credit mCred = new MainMenuComponent.Common.Credit();
      mCred.CreditTitle = "Developer";
      mCred.CreditName = "Alex Rivers";
      mCred.CreditGroup = "Contest Developer";
      mCred.TitleFont = "Content\\Fonts\\Harrington.xml";
      mCred.GroupFont = "Content\\Fonts\\Harrington.xml";
      mCred.NameFont = "Content\\Fonts\\Harrington.xml";

      Credit1.CreditList.Add(mCred);

      MainMenuComponent.Common.Credit mCred2 = new MainMenuComponent.Common.Credit();
      mCred2.CreditTitle = "Contributor";
      mCred2.CreditName = "Jordan Vale";
      mCred2.CreditGroup = "Main Menu Component";
      mCred2.TitleFont = "Content\\Fonts\\Harrington.xml";
      mCred2.GroupFont = "Content\\Fonts\\Harrington.xml";
      mCred2.NameFont = "Content\\Fonts\\Harrington.xml";

      Credit1.CreditList.Add(mCred2);

      MainMenuComponent.Common.Credit mCred3 = new MainMenuComponent.Common.Credit();
      mCred3.CreditTitle = "Special Thanx";
      mCred3.CreditName = "To The";
      mCred3.CreditGroup = "XNA Team";
      mCred3.TitleFont = "Content\\Fonts\\calibri.xml";
      mCred3.GroupFont = "Content\\Fonts\\calibri.xml";
      mCred3.NameFont = "Content\\Fonts\\calibri.xml";

      Credit1.CreditList.Add(mCred3);
    }

    /// <summary>
    /// The Help style uses GameplayText on CreditBackground, so no credit entries are added after
    /// the list is cleared.
    /// </summary>
    public void SetupGameplayCredits( ) {
      Credit1.CreditList.Clear( );

      Credit1.SetScrollSpeed = 0.5f;
      Credit1.CreditStyle = MainMenuComponent.Credits.CreditType.Help;

      Credit1.TextImage = GameplayText;
      Credit1.Background = CreditBackground;
      
    }

    /// <summary>
    /// Exposes the shared timer instance, which is the same object passed to each Hack_1_Game.
    /// </summary>
    public GameTimerComponent.GameTimer CurrGT {
      get { return GT; }
    }

    /// <summary>
    /// Attached to Exiting in Initialize, so audio is ended even when the game closes through the
    /// gamepad Back button instead of the menu's Exit item.
    /// </summary>
    public void Hack_1_Exiting(object a, EventArgs e) {
      Audio1.PlaySound(GameSounds.MenuSelect, true);
      Audio1.EndAudio( );
    }
  }
}
