/*
 * Runs the round flow of a circuit-linking puzzle as an XNA drawable component. LoadMap loads a
 * map file and shows a start screen during an 8-second countdown, then GameStart runs a 30-second
 * round in which clicks on board components arrive through HandleComponentClick. Safe clicks in
 * play mode are collected in pairs, and each second click tries to lay a connector between the
 * last two. Each connector is recorded in Path, and TestLink walks Path from an active point to
 * decide a win. One shared GameTimer drives every phase by swapping which TimerEvent handler is
 * attached to its TimesUp event: start, running, win or loss banner, result screen, then the next
 * map or back to the menu through GameEnd. A test switch on the side panel toggles a mode in which
 * clicks only probe components and mark them safe or live.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System;
using System.Linq;
using XGameLibrary;
using GameTimerComponent;

// This is Hack-1. A circut linking game where the prupose is to connec
// one node to another
namespace Hack_1B2
{
    /// <summary>
    /// Enabled and Visible stay off until LoadMap turns them on, because Update and Draw index
    /// CurrentMaps and BorderHighlights, which LoadMap fills.
    /// </summary>
    public class Hack_1_Game : DrawableGameComponent
    {
        /// <summary>
        /// Raised by ReturnToMenu once the final result screen times out. It is invoked without a
        /// null check, so a handler must be attached before a round can finish.
        /// </summary>
        public event ExitGame GameEnd;
        
        public delegate void ExitGame();
        //Game Variables
        int InstalledMapCount = 3;
        SpriteBatch spriteBatch;
        ContentManager content;
        KeyboardState KeyState;
        Texture2D GameBackground;
        Texture2D TesterImage;
        Texture2D SwitchImage;
        Texture2D LiveText;
        Texture2D SafeText;
        Texture2D TestActive;
        Texture2D InGameCursor, MenuCursor;
        /// <summary>
        /// File names handed to MapManager.LoadMap and indexed by CurrentMapLevel. Its length is
        /// InstalledMapCount, which ShowGameResult also uses to detect the last map.
        /// </summary>
        string[] MapLevels;
        int CurrentMapLevel;
        /// <summary>
        /// Private and only read in this class, so it keeps its default of 0 and every map access
        /// goes to the first map loaded.
        /// </summary>
        int CurrentLayer;
        List<Map> CurrentMaps = new List<Map>();
        /// <summary>
        /// Components accepted by safe play-mode clicks, in click order. The last two form each
        /// connector attempt, and TestLink searches this list for the first active point.
        /// </summary>
        List<inGameComponent> ClickedComponents = new List<inGameComponent>();
        GameInput GameInput;
        /// <summary>
        /// Directed links laid by connectors, each component keyed to the next one. Dictionary.Add
        /// throws on a repeated key, so a component holds at most one outgoing link.
        /// </summary>
        Dictionary<inGameComponent, inGameComponent> Path = new Dictionary<inGameComponent, inGameComponent>();
        MapManager MapManager = new MapManager();
        /// <summary>
        /// Holds whole milliseconds added each frame in Update, and only the edit toggle resets it
        /// to zero.
        /// </summary>
        float fTotalElapsedTime = 0;
        GameEditor2D GameEditor2D;
        bool _GameEditMode = false;
        XGameInput xGameInput1;
        /// <summary>
        /// Pairing flag for safe play clicks: one click sets it and the next clears it, and that
        /// second click is the one that attempts a connector.
        /// </summary>
        bool compadded = false;
        /// <summary>
        /// Written by the direction choice in HandleComponentClick and read afterwards by
        /// TestInline, so the two must run in that order.
        /// </summary>
        string Direction = "";
        /// <summary>
        /// Shared countdown supplied by the host; its TimesUp event carries the handler for the
        /// current phase, swapped at each transition.
        /// </summary>
        GameTimer GT;
        bool GameStarted = false;
        /// <summary>
        /// Each handler is built once in Initialize and stands for one phase: start countdown,
        /// running round, return to menu, result screen and next map.
        /// </summary>
        TimerEvent DisplayStart;
        TimerEvent GameRunning;
        TimerEvent GameEndTimer;
        TimerEvent ShowResults;
        TimerEvent NextMap;
        /// <summary>
        /// Chooses which overlay Draw puts over the board.
        /// </summary>
        GameState State;
        /// <summary>
        /// Set to Result_Success by GameWin or Result_Fail by TimerRanOut, then drawn full screen
        /// in the Result state.
        /// </summary>
        Texture2D ResultScreen;
        /// <summary>
        /// Centre of the current map on screen, worked out in LoadMap.
        /// </summary>
        Vector2 Textpos;
        Cursor GameCursor;
        Texture2D TestBBImage;
        AudioComponent Audio1;
        /// <summary>
        /// Set by test-mode clicks to show the safe or live readout on the tester panel. Leaving
        /// test mode clears both.
        /// </summary>
        bool DrawSafe = false;
        bool DrawLive = false;
        bool TestMode = false;
        BoundingBox SwitchBB;
        Texture2D SelectedImage;
        Texture2D DeadComponent;
        Texture2D ExplosionImage;
        Texture2D ConnectorImage;
        Texture2D StartingScreen;
        Texture2D Bypass_Win;
        Texture2D Hack_Fail;
        Texture2D Result_Success;
        Texture2D Result_Fail;
        Texture2D MapBorder;
        Texture2D MapBorderGlow;

        
        /// <summary>
        /// Four glow bars, one per border edge; the entries are null until SetupBorderHighlists
        /// runs from LoadMap.
        /// </summary>
        BorderHighlight[] BorderHighlights;

        /// <summary>
        /// The timer and audio components are shared with the host game. This class only starts the
        /// timer and attaches or detaches handlers on it.
        /// </summary>
        public Hack_1_Game(Microsoft.Xna.Framework.Game game, GameTimer GT, AudioComponent Audio)
            : base(game)
        {
            this.GT = GT;
            Audio1 = Audio;
        }


        /// <summary>
        /// Everything LoadContent relies on is created before base.Initialize, since
        /// DrawableGameComponent.Initialize calls LoadContent.
        /// </summary>
        public override void Initialize()
        {
            MapLevels = new string[InstalledMapCount];
            MapLevels[0] = "Map01.xml";
            MapLevels[1] = "Map02.xml";
            MapLevels[2] = "Map03.xml";
            content = new ContentManager(Game.Services);
            xGameInput1 = new XGameInput(Game);
            // The component stays inactive and hidden until LoadMap is called.
            Enabled = false;
            Visible = false;
            DisplayStart = new TimerEvent(GameStart);
            GameRunning = new TimerEvent(TimerRanOut);
            GameEndTimer = new TimerEvent(ReturnToMenu);
            ShowResults = new TimerEvent(ShowGameResult);
            NextMap = new TimerEvent(LoadMap);
            GameCursor = new Cursor();
            State = GameState.Starting;
            SwitchBB = new BoundingBox(new Vector3(742, 313, 0), new Vector3(40, 92, 0));
            BorderHighlights = new BorderHighlight[4];
            base.Initialize();

        }
        public override void Update(GameTime gameTime)
        {
            
            //Handle input
            KeyState = Keyboard.GetState();
            // Escape ends the round as a loss. TimerRanOut turns Enabled off, so later frames no
            // longer run Update and the call is not repeated.
            if (KeyState.IsKeyDown(Keys.Escape))
            {
                TimerRanOut();
            }
            // The glow bars animate before GameStarted is set as well, so they move during the
            // start countdown.
            foreach (BorderHighlight b in BorderHighlights)
            {
                b.Update(gameTime);
            }
            // Input, cursor, the editor and the board are only updated once GameStart has set
            // GameStarted.
            if (GameStarted)
            {
                //Update Game
                GameInput.Update(Game);
                GameCursor.CursorPos = new Vector2(GameInput.x, GameInput.y);
                fTotalElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
                // A fire press only counts here when the cursor lies inside the switch area that
                // Draw paints at 742,313.
                if (GameInput.Pfire == 1 && fTotalElapsedTime >= 0.5f)
                {
                    //Check to see if on test button
                    if (CursorOverSwitch())
                    {
                        Audio1.PlaySound(GameSounds.TesterSwitch);
                        // Leaving test mode clears both readouts and restores the white cursor.
                        // Entering it turns the cursor green.
                        if (TestMode)
                        {
                            TestMode = false;
                            DrawLive = DrawSafe = false;
                            GameCursor.Colour = Color.White;
                        }
                        else
                        {
                            TestMode = true;
                            GameCursor.Colour = Color.Green;
                        }
                    }
                }
                //Handle the Game Switching. This is just for the purposes of debug. Switches the Game from the Game View to the
                //2D Editing view.
                if (GameInput.Edit == 1 && fTotalElapsedTime >= 0.5f)
                {
                        // Resetting the total here is what gates the next edit toggle.
                        fTotalElapsedTime = 0;
                    if (!_GameEditMode)
                    {
                        _GameEditMode = true;
                        // Detaching the run handler means the timer can no longer end the game
                        // while the editor is open. Leaving edit mode attaches it again.
                        GT.TimesUp -= GameRunning;
                        GT.Visible = false;
                        GT.Enabled = false;
                    }
                    else
                    {
                        _GameEditMode = false;
                        GT.TimesUp += GameRunning;
                        GT.Visible = true;
                        GT.Enabled = true;
                    }
                }

                // Only one of the editor or the current map gets input each frame. Clicks on the
                // map reach HandleComponentClick through the ComponentClicked subscription made in
                // GameStart.
                if (_GameEditMode)
                {
                    //Update the Editor
                    GameEditor2D.Update(gameTime, GameInput, GameCursor.BB);
                }
                else
                {
                    //Play the Game
                    CurrentMaps[CurrentLayer].Update(gameTime, GameInput, GameCursor.BB);
                }
                // The base update runs only while the round is started.
                base.Update(gameTime);
            }
            
        }
        /// <summary>
        /// Needs a loaded map and a GameInput, so LoadContent and LoadMap must both have run before
        /// the component becomes visible.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            if (_GameEditMode)
            {
                //Draw the editor
                GameEditor2D.Draw(spriteBatch);
            }
            else
            {
                //Draw the game

                spriteBatch.Begin();
                // The background batch is ended before Map.Draw is handed the same SpriteBatch.
                spriteBatch.Draw(GameBackground, Vector2.Zero, Color.White);
                spriteBatch.End();
                CurrentMaps[CurrentLayer].Draw(spriteBatch);

                //Draw Game GUI

                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                // Border, glow bars and tester panel are drawn in one alpha-blended batch after
                // the board, so they sit on top of it.
                DrawMapBorder();
                
                foreach (var highlight in BorderHighlights)
                {
                    highlight.Draw(spriteBatch);
                }
                // The tester panel covers x 550 to 800 and y 0 to 450, which contains the switch
                // area.
                spriteBatch.Draw(TesterImage, new Rectangle(550, 0, 250, 450), Color.White);
                if (TestMode)
                {
                    // This rectangle spans x 742 to 782 and y 313 to 405, the same bounds
                    // CursorOverSwitch tests.
                    spriteBatch.Draw(SwitchImage, new Rectangle(742, 313, 40, 92), Color.White);
                    spriteBatch.Draw(TestActive, new Rectangle(710, 395, 15, 15), Color.White);
                }
                if (DrawSafe)
                {
                    spriteBatch.Draw(SafeText, new Vector2(704, 215), Color.White);
                }
                if (DrawLive)
                {
                    // Flash red text if set to live
                    TimeSpan t = gameTime.TotalGameTime;
                    // The live text shows on even whole seconds of game time. For example, 4.7 s
                    // truncates to 4 and is drawn, while 5.2 s truncates to 5 and is skipped,
                    // which gives a one-second blink.
                    if ((int)t.TotalSeconds % 2 == 0)
                    {
                        spriteBatch.Draw(LiveText, new Vector2(704, 215), Color.White);
                    }
                }

                spriteBatch.End();
                
                // Draw "Ready?"
                switch (State)
                {
                    case GameState.Starting:
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        // The start screen sits 50 pixels up and left of the map centre, while
                        // LoadMap puts the countdown 50 pixels down and right of it.
                        spriteBatch.Draw(StartingScreen, new Vector2(Textpos.X - 50, Textpos.Y - 50), Color.White);
                        spriteBatch.End();
                        break;
                    case GameState.GameWin:
                        // The banners are alpha blended, so the alpha of 180 in the tint lets the
                        // board show through.
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        spriteBatch.Draw(Bypass_Win, new Vector2(0, 100), new Color(255, 255, 255, 180));
                        spriteBatch.End();
                        break;
                    case GameState.GameLost:
                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                        spriteBatch.Draw(Hack_Fail, new Vector2(200, 100), new Color(255, 255, 255, 180));
                        spriteBatch.End();
                        break;
                    case GameState.Result:
                        spriteBatch.Begin();
                        // In the Result state the result image covers the whole screen from the
                        // origin.
                        spriteBatch.Draw(ResultScreen, Vector2.Zero, Color.White);
                        spriteBatch.End();
                        break;
                }

            }
            //Show Location
            Game.Window.Title = "X:" + ((int)GameInput.x) + " Y:" + ((int)GameInput.y) + " Fire:" + GameInput.Pfire + " Edit:" + GameInput.Edit;
            //Draw Cursor 
            if (GameStarted)
            {
                // The map decides which cursor to draw: the in-game select cursor when it returns
                // true, otherwise the menu pointer in white.
                if(CurrentMaps[CurrentLayer].CursorMapControl(GameInput))
                    GameCursor.DrawCursor(spriteBatch);
                else
                    GameCursor.DrawCursor(spriteBatch, MenuCursor, Color.White);
            }
            base.Draw(gameTime);
        }
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Wraps the XGameInput created in Initialize; Update and Draw read the cursor position
            // and buttons from it.
            GameInput = new GameInput(xGameInput1);
            GameEditor2D = new GameEditor2D(Game);

            GameBackground = content.Load<Texture2D>("Content/Backgrounds/Red-Glow");
            TesterImage = content.Load<Texture2D>("Content/Backgrounds/BlackTester_sm");
            SwitchImage = content.Load<Texture2D>("Content/Backgrounds/Switch-On");
            LiveText = content.Load<Texture2D>("Content/Backgrounds/Live-Text");
            SafeText = content.Load<Texture2D>("Content/Backgrounds/Safe-Text");
            _GameEditMode = false;
            InGameCursor = content.Load<Texture2D>(@"Content\Components\Cursor_Select");
            MenuCursor = content.Load<Texture2D>(@"Content\Components\GamePointer");
            TestActive = content.Load<Texture2D>(@"Content\Components\ActiveTest");
            // The cursor object from Initialize gets its image and starting position here.
            GameCursor.CursorImage = InGameCursor;
            TestBBImage = content.Load<Texture2D>(@"Content\Components\Cursor_Select");
            GameCursor.CursorPos = new Vector2(GameInput.x, GameInput.y);
            SelectedImage = content.Load<Texture2D>("Content/Components/Selected");
            DeadComponent = content.Load<Texture2D>("Content/Components/DeadComponent");
            ExplosionImage = content.Load<Texture2D>("Content/Components/Explosion");
            ConnectorImage = content.Load<Texture2D>("Content/Components/zbeam");
            StartingScreen = content.Load<Texture2D>(@"Content\Text\Start");
            Bypass_Win = content.Load<Texture2D>(@"Content\Text\System Bypassed");
            Hack_Fail = content.Load<Texture2D>(@"Content\Text\Hack Failed");
            Result_Success = content.Load<Texture2D>(@"Content\Backgrounds\Result Success");
            Result_Fail = content.Load<Texture2D>(@"Content\Backgrounds\Result Failure");
            MapBorder = content.Load<Texture2D>(@"Content\Backgrounds\MapBorder");
            MapBorderGlow = content.Load<Texture2D>(@"Content\Backgrounds\MapBorderBar");
        }
        protected override void UnloadContent()
        {
            // Releases every asset loaded through this manager, including what MapManager loaded
            // with it.
            content.Unload();
        }
        //Handler Methods
        public void LoadMap()
        {
            // Every phase handler is detached first, so a map loaded by the NextMap handler or
            // from outside starts with none attached.
            ClearEvents();
            GameStarted = false;
            State = GameState.Starting;
            Visible = true;
            Enabled = true;
            // Fresh collections mean no clicks, links or maps from the previous round carry over.
            CurrentMaps = new List<Map>();
            ClickedComponents = new List<inGameComponent>();
            Path = new Dictionary<inGameComponent, inGameComponent>();

            #region FileLoad
            // MapManager fills CurrentMaps through the ref argument from the file chosen by
            // CurrentMapLevel.
            MapManager.LoadMap(content, ref CurrentMaps, MapLevels[CurrentMapLevel]);
            Console.WriteLine(CurrentMaps[CurrentLayer].MapName.ToString());
            // The glow bars are sized from the map just loaded, so they must be rebuilt per map.
            SetupBorderHighlists();
            #endregion

            // Map centre: for a map 400 wide at offset 50 the x is 400 / 2 + 50 = 250, using
            // integer division before the add.
            Textpos = new Vector2(CurrentMaps[CurrentLayer].MapWidth / 2 + CurrentMaps[CurrentLayer].MapOffsetX,
                       CurrentMaps[CurrentLayer].MapHeight / 2 + CurrentMaps[CurrentLayer].MapOffsetY);
            GT.LocationAbsolute = new Vector2(Textpos.X + 50, Textpos.Y + 50);
            GT.TimerColour = Color.Green;
            GT.Visible = true;
            GT.Enabled = true;
            // The 8-second start countdown; when it ends DisplayStart calls GameStart.
            GT.StartTimer(new TimeSpan(0, 0, 8));
            GT.TimesUp += DisplayStart;
            Audio1.PlaySound(GameSounds.Start, false);



        }
        /// <summary>
        /// Swaps the timer from the start handler to the running handler and begins the timed
        /// round.
        /// </summary>
        private void GameStart()
        {
            GameStarted = true;
            State = GameState.Running;
            GT.TimesUp -= DisplayStart;
            GT.TimesUp += GameRunning;
            // The click handler is attached to the map only when the round begins.
            CurrentMaps[CurrentLayer].ComponentClicked += HandleComponentClick;
            // The timer moves to the top of the tester panel and turns red for a 30-second round.
            GT.LocationAbsolute = new Vector2(610, 25);
            GT.TimerColour = Color.Red;
            GT.StartTimer(new TimeSpan(0, 0, 30));
            Audio1.PlaySound(GameSounds.GameMusic, false);

        }
        /// <summary>
        /// Three outcomes: a safe component is probed in test mode or selected in play mode; an
        /// unsafe one is marked live in test mode; in play mode an unsafe one destroys active
        /// points. After that, a safe play click either arms or attempts a connector.
        /// </summary>
        public void HandleComponentClick(inGameComponent inc)
        {
            // Already-tested components keep their verdict: Safe gives true and Live gives false.
            // An untested one rolls TestConnectionOK instead.
            bool Safe = inc.TestState != ComponentTestState.Live;
            if (inc.TestState == ComponentTestState.NotTested)
            {
                Safe = TestConnectionOK();
               
                

            }
            bool done = false;
            if (Safe || inc.TestState == ComponentTestState.Safe)
            {
                inc.TestState = ComponentTestState.Safe;
                if (TestMode)
                {
                    //Safe Test sucessful in TestMode
                    Safe = false;
                    DrawSafe = true;
                    DrawLive = false;
                    if (inc.ComponentClass == ComponentClassTypeEnum.ActivePoint)
                    {
                        inc.Colour = Color.Green;
                    }
                    Audio1.PlaySound(GameSounds.Safe);
                }
                else
                {
                    //Perform Game function 
                    ClickedComponents.Add(inc);
                    inGameComponent button = new inGameComponent("Selected", SelectedImage,
                        new Rectangle((int)inc.Location.X + 45, (int)inc.Location.Y + 45, 15, 15), Color.White, 0, 1, 15.0f, true, false);
                    button.AnimateLimit = 0.5f;
                    CurrentMaps[CurrentLayer].AddEffect(button);
                    Audio1.PlaySound(GameSounds.Click);
                }
            }
            else if (TestMode)
            {
                inc.TestState = ComponentTestState.Live;
                Safe = false;
                DrawSafe = false;
                DrawLive = true;
                if (inc.ComponentClass == ComponentClassTypeEnum.ActivePoint)
                {
                    inc.Colour = Color.Red;
                }
                Audio1.PlaySound(GameSounds.Live);
            }

            else
            {
                
                // Only active points are destroyed. TestState is left unchanged, so an untested
                // component that failed its roll rolls again on its next click.
                if (inc.ComponentClass == ComponentClassTypeEnum.ActivePoint)
                {
                    inc.ComponentState = ComponentStateEnum.InActive;
                    inc.Texture = DeadComponent;
                    // The dead sprite is nudged by (4,5) before the explosion is placed. For a
                    // component at (100,200) it moves to (104,205), and the 30 by 30 explosion
                    // starts at (100,230).
                    inc.Location += new Vector2(4, 5);
                    inGameComponent expl = new inGameComponent("Explosion", ExplosionImage,
                        new Rectangle((int)inc.Location.X - 4, (int)inc.Location.Y + 25, 30, 30),
                        Color.White, 0, 13, 0.1f, false, false);
                    CurrentMaps[CurrentLayer].AddEffect(expl);
                 
                    Audio1.PlaySound(GameSounds.Explosion);
                }  
            }

            // A connector is only tried on a safe play click, when at least two nodes have been
            // clicked and the flag set on the previous safe click is still on. So on every other
            // safe click, the flag is re-armed instead.
            if (ClickedComponents.Count > 1 && compadded && Safe)
            {
                compadded = false;
                #region goddam connections
                

                BoundingBox BESep = new BoundingBox();
                Rectangle RectSep = new Rectangle();
                Direction = "";
                int Rotation = 0;
                // The connector always joins the two most recent accepted clicks, in click order.
                inGameComponent Comp1 = ClickedComponents[ClickedComponents.Count - 2];
                inGameComponent Comp2 = ClickedComponents[ClickedComponents.Count - 1];
                // The larger offset picks the direction. Comp1 at (100,100) and Comp2 at (300,120)
                // give dx 200 and dy 20, so East. Ties go vertical, and equal X falls to the else
                // branch, which also yields North or South.
                if (Comp1.Location.X < Comp2.Location.X)
                {
                    //Comp1 is left of Comp2
                    if (Comp1.Location.Y < Comp2.Location.Y)
                    {
                        //Comp 1 is above Comp2 and left
                        if (Comp2.Location.X - Comp1.Location.X > Comp2.Location.Y - Comp1.Location.Y)
                        {
                            Direction = "East";
                        }
                        else
                        {
                            Direction = "South";
                        }
                    }
                    else
                    {
                        //Comp 1 is below and left Comp2
                        if (Comp2.Location.X - Comp1.Location.X > Comp1.Location.Y - Comp2.Location.Y)
                        {
                            Direction = "East";
                        }
                        else
                        {
                            Direction = "North";
                        }
                    }
                }
                else
                {
                    // Comp1 is right of Comp2
                    if (Comp1.Location.Y < Comp2.Location.Y)
                    {
                        //Comp 1 is above Comp2 and right
                        if (Comp1.Location.X - Comp2.Location.X > Comp2.Location.Y - Comp1.Location.Y)
                        {
                            Direction = "West";
                        }
                        else
                        {
                            Direction = "South";
                        }
                    }
                    else
                    {
                        //Comp 1 is below and right Comp2
                        if (Comp1.Location.X - Comp2.Location.X > Comp1.Location.Y - Comp2.Location.Y)
                        {
                            Direction = "West";
                        }
                        else
                        {
                            Direction = "North";
                        }
                    }
                }
                //Create the collision sephere
                switch (Direction)
                {
                    // North means Comp1 lies below Comp2. The box runs from Comp2's top-left to
                    // Comp1's bottom-right corner and is used for the blocking check; RectSep is
                    // the connector's draw rectangle.
                    case "North":
                        RectSep = new Rectangle((int)Comp1.Location.X, (int)Comp1.Location.Y + Comp1.Height,
                            Comp1.TWidth, (int)Comp1.Location.Y - (int)Comp2.Location.Y + Comp1.Height);
                        BESep = new BoundingBox(new Vector3(Comp2.Location, 0), new Vector3(Comp1.Location.X + Comp1.TWidth, Comp1.Location.Y + Comp1.Height, 0));
                        Rotation = 0;
                        break;
                    case "South":
                        RectSep = new Rectangle((int)Comp2.Location.X, (int)Comp2.Location.Y + Comp2.Height,
                            Comp2.TWidth, (int)Comp2.Location.Y - (int)Comp1.Location.Y + Comp2.Height);
                        BESep = new BoundingBox(new Vector3(Comp1.Location, 0), new Vector3(Comp2.Location.X + Comp2.TWidth, Comp2.Location.Y + Comp2.Height, 0));
                        Rotation = 0;
                        break;
                    // For horizontal links the span length goes into the rectangle's height and
                    // Rotation is 90, while vertical links use 0.
                    case "East":
                        RectSep = new Rectangle((int)Comp1.Location.X, (int)Comp1.Location.Y,
                            Comp1.TWidth, (int)Comp2.Location.X - (int)Comp1.Location.X + Comp1.TWidth);
                        BESep = new BoundingBox(new Vector3(Comp1.Location, 0), new Vector3(Comp2.Location.X + Comp2.TWidth, Comp2.Location.Y + Comp2.Height, 0));
                        Rotation = 90;
                        break;
                    case "West":
                        RectSep = new Rectangle((int)Comp2.Location.X, (int)Comp2.Location.Y,
                            Comp2.TWidth, (int)Comp1.Location.X - (int)Comp2.Location.X + Comp2.TWidth);
                        BESep = new BoundingBox(new Vector3(Comp2.Location, 0), new Vector3(Comp1.Location.X + Comp1.TWidth, Comp1.Location.Y + Comp1.Height, 0));
                        Rotation = 90;
                        break;
                }
                done = false;
                // Any board component other than the two ends, or any existing connector, that
                // touches the box blocks this link.
                foreach (inGameComponent tc in CurrentMaps[CurrentLayer].BoardComponents)
                {
                    if (tc != Comp1 && tc != Comp2 && tc.CheckCollision(BESep))
                    {
                        done = true;
                    }
                }
                foreach (inGameComponent tc in CurrentMaps[CurrentLayer].BoardConnectors)
                {
                    if (tc.CheckCollision(BESep))
                    {
                        done = true;
                    }
                }
                // A link is laid only between two different components that are close to aligned
                // on the chosen axis and with nothing in between.
                if (Comp1 != Comp2 && TestInline(Comp1, Comp2) && !done)
                {
                    CurrentMaps[CurrentLayer].AddConnector(new inGameComponent("zbeam", ConnectorImage, RectSep, ComponentClassTypeEnum.Connector, ComponentStateEnum.InActive, Color.LimeGreen, 1, 5, 0.1f, Rotation));
                    Audio1.PlaySound(GameSounds.Connect);
                    // Links point toward the end point: with Comp1 an end point or Comp2 an active
                    // point the key is Comp2, otherwise the key is Comp1 in click order.
                    try
                    {
                        if (Comp1.ComponentClass == ComponentClassTypeEnum.EndPoint || Comp2.ComponentClass == ComponentClassTypeEnum.ActivePoint)
                            Path.Add(Comp2, Comp1);
                        else 
                            Path.Add(Comp1, Comp2);
                    }
                    catch
                    {
                        // If that key already has a link, the reverse direction is tried. If both
                        // keys are taken, the connector is drawn but no link is recorded.
                        try
                        {
                            if (Comp1.ComponentClass == ComponentClassTypeEnum.EndPoint || Comp2.ComponentClass == ComponentClassTypeEnum.ActivePoint)
                                Path.Add(Comp1, Comp2);
                            else
                                Path.Add(Comp2, Comp1);
                            
                        }
                        catch
                        {
                        }
                    }
                    // Every new link triggers a full path check from the active point.
                    if (TestLink())
                        GameWin();
                }
                #endregion  
            }
            else
            {
                // A safe click that does not attempt a connector arms the next safe click.
                if (!compadded && Safe)
                {
                    compadded = true;//Test succsessful
                }
                
            }
        }
        /// <summary>
        /// Fails only when the random value leaves remainder 10 mod 20, one remainder out of
        /// twenty.
        /// </summary>
        public bool TestConnectionOK()
        {
            Random r = new Random();
            if (r.Next() % 20 == 10)
            {
                return false;
            }
            else
            {
                return true;
            }

        }
        /// <summary>
        /// Allows Comp1 to sit from 16 below to 10 above Comp2 on the cross axis. With Comp2.X 100,
        /// Comp1.X values 84 to 110 pass and 83 or 111 fail. Any other Direction value returns
        /// true.
        /// </summary>
        public bool TestInline(inGameComponent Comp1, inGameComponent Comp2)
        {
            switch (Direction)
            {
                case "North":
                case "South":
                    if (Comp1.Location.X > Comp2.Location.X + 10 || Comp1.Location.X < Comp2.Location.X - 16)
                        return false;
                    break;
                case "West":
                case "East":
                    if (Comp1.Location.Y > Comp2.Location.Y + 10 || Comp1.Location.Y < Comp2.Location.Y - 16)
                        return false;
                    break;
            }
            return true;
        }
        /// <summary>
        /// Follows Path from the first active point in ClickedComponents. It returns true only if
        /// the walk reaches an end point; for example, A to B to E, where E is an end point, ends
        /// with E and returns true.
        /// </summary>
        public bool TestLink()
        {
            inGameComponent temp = null;
            List<inGameComponent> completedPath = new List<inGameComponent>();
            foreach (var i in ClickedComponents)
            {
                if (i.ComponentClass == ComponentClassTypeEnum.ActivePoint)
                {
                    temp = i;
                    completedPath.Add(i);
                    break;
                }
            }
            // The walk stops on a missing link, on an end point, or on revisiting a component, so
            // a loop in Path cannot run forever.
            while (temp != null)
            {
                temp = null;
                try
                {
                    // A component with no outgoing link throws KeyNotFoundException here; temp
                    // stays null and the loop ends.
                    temp = Path[completedPath[completedPath.Count - 1]];
                    if (temp.ComponentClass == ComponentClassTypeEnum.EndPoint)
                        break;
                    if (completedPath.Contains(temp))
                        break;
                    completedPath.Add(temp);
                }
                catch
                {
                }
            }

            // Null means no active point was clicked or a link was missing; a non-null value other
            // than an end point means the walk looped.
            if (temp == null)
                return false;
            else if (temp.ComponentClass == ComponentClassTypeEnum.EndPoint)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Shows the win banner for 5 seconds, then hands over to ShowGameResult.
        /// </summary>
        public void GameWin()
        {
            Audio1.PlaySound(GameSounds.GameMusic, true);
            Audio1.PlaySound(GameSounds.GameWin, false);
            State = GameState.GameWin;
            ResultScreen = Result_Success;
            // Turning Enabled off stops input and board updates, while Draw keeps running because
            // Visible stays on.
            Enabled = false;
            GT.Visible = false;
            GT.TimesUp -= GameRunning;
            GT.StartTimer(new TimeSpan(0, 0, 5));
            GT.TimesUp += ShowResults;
        }
        public void LooseTime()
        {
            // Passes a span of one minute thirty seconds to the timer's LoseTime.
            GT.LoseTime(new TimeSpan(0, 1, 30));
        }
        /// <summary>
        /// Reached from the running timer or the Escape key. Both DisplayStart and GameRunning are
        /// detached, so it can also cut short the start countdown.
        /// </summary>
        public void TimerRanOut()
        {
            Audio1.PlaySound(GameSounds.GameMusic, true);
            Audio1.PlaySound(GameSounds.GameFail, false);
            State = GameState.GameLost;
            ResultScreen = Result_Fail;
            Enabled = false;
            // The editor turns the timer off; the result times need it on.
            GT.Enabled = true;
            GT.Visible = false;
            GT.TimesUp -= DisplayStart;
            GT.TimesUp -= GameRunning;
            GT.StartTimer(new TimeSpan(0, 0, 5));
            GT.TimesUp += ShowResults;
        }
        /// <summary>
        /// After the 5-second banner, shows the result screen for 10 seconds and then queues either
        /// the menu or the next map.
        /// </summary>
        private void ShowGameResult()
        {
            GameStarted = false;
            GT.Enabled = true;
            GT.Visible = false;
            GT.TimesUp -= ShowResults;
            GT.StartTimer(new TimeSpan(0, 0, 10));
            // With three maps, a win on index 1 gives 1 + 1 = 2, not 3, so map index 2 follows. A
            // win on index 2 gives 3, so the game returns to the menu, as it does after any loss.
            if (State == GameState.GameLost || CurrentMapLevel + 1 == InstalledMapCount)
                GT.TimesUp += GameEndTimer;
            else
            {
                // The level is advanced before NextMap fires, so LoadMap reads the next file name.
                CurrentMapLevel++;
                GT.TimesUp += NextMap;
            }
            State = GameState.Result;
        }
        private void ReturnToMenu()
        {
            if (GT != null)
            {
                // Unloading the manager frees the board and GUI textures as well as the map
                // assets.
                content.Unload();
                GT.TimesUp -= GameEndTimer;
                GT.Enabled = false;
                GT.Visible = false;
            }

            GameEnd();
        }

        //GUI methods
        /// <summary>
        /// Draws the maps border's on the screen. Uses the size of the current map
        /// to work out the size of the border box.
        /// </summary>
        private void DrawMapBorder()
        {

            // The side bars reuse the horizontal strip rotated 90 degrees clockwise about its
            // top-left corner. The left bar therefore covers x 15 to 25 and runs down from y 25
            // for MapHeight + 35 pixels.
            float rads = MathHelper.ToRadians(90);
            Rectangle MapLeftBorder = new Rectangle(25, 25, CurrentMaps[CurrentLayer].MapHeight + 35, 10);
            spriteBatch.Draw(MapBorder, MapLeftBorder, new Rectangle(0, 0, MapBorder.Width, MapBorder.Height),
                Color.GhostWhite, rads, Vector2.Zero, SpriteEffects.None, 0.1f);
            // The right bar covers x 50 + MapWidth to 60 + MapWidth, so it meets the end of the
            // top strip.
            Rectangle MapRightBorder = new Rectangle(60 + CurrentMaps[CurrentLayer].MapWidth, 25, CurrentMaps[CurrentLayer].MapHeight + 35, 10);
            spriteBatch.Draw(MapBorder, MapRightBorder, new Rectangle(0, 0, MapBorder.Width, MapBorder.Height),
                Color.GhostWhite, rads, Vector2.Zero, SpriteEffects.None, 0.1f);

            // The top and bottom strips run from x 15 for MapWidth + 45 pixels. For a map 400 wide
            // that ends at x 460, the outer edge of the right bar.
            Rectangle MapTopBorder = new Rectangle(15, 15, CurrentMaps[CurrentLayer].MapWidth + 45, 10);
            spriteBatch.Draw(MapBorder, MapTopBorder, Color.GhostWhite);
            Rectangle MapBottomBorder = new Rectangle(15, 50 + CurrentMaps[CurrentLayer].MapHeight, CurrentMaps[CurrentLayer].MapWidth + 45, 10);
            spriteBatch.Draw(MapBorder, MapBottomBorder, Color.GhostWhite);
        }
        /// <summary>
        /// Sizes each glow bar's travel to the border lengths and starts one bar on each edge: top
        /// moving right, bottom moving left, left side moving up and right side moving down.
        /// </summary>
        private void SetupBorderHighlists()
        {
            float _xCrossDistance = 15f;
            float _xCrossSize = CurrentMaps[CurrentLayer].MapWidth + 45;
            float _yCrossDistance = 15f;
            float _yCrossSize = CurrentMaps[CurrentLayer].MapHeight + 35;

            BorderHighlights[0] = new BorderHighlight(MapBorderGlow, new Vector2(20f, 15f), "RIGHT",
                                _xCrossDistance, _xCrossSize, _yCrossDistance, _yCrossSize);
            
            BorderHighlights[1] = new BorderHighlight(MapBorderGlow, new Vector2(CurrentMaps[CurrentLayer].MapWidth + 40
                                , 50 + CurrentMaps[CurrentLayer].MapHeight), "LEFT", _xCrossDistance, _xCrossSize,
                                _yCrossDistance, _yCrossSize);
            
            BorderHighlights[2] = new BorderHighlight(MapBorderGlow, new Vector2(15f, 
                               CurrentMaps[CurrentLayer].MapHeight + 40), "UP",
                               _xCrossDistance, _xCrossSize, _yCrossDistance, _yCrossSize);
            
            BorderHighlights[3] = new BorderHighlight(MapBorderGlow, new Vector2(CurrentMaps[CurrentLayer].MapWidth
                                + 50, 30f), "DOWN", _xCrossDistance,
                                _xCrossSize, _yCrossDistance, _yCrossSize);
        }
        public bool CursorOverSwitch()
        {
            // The bounds are inclusive, so a cursor exactly on x 782 or y 405 still counts.
            if ((GameInput.x >= 742 && GameInput.x <= 782) && (GameInput.y >= 313 && GameInput.y <= 405))
                return true;

            return false;
        }
        /// <summary>
        /// Detaching a handler that is not attached does nothing, so this can run in any phase.
        /// </summary>
        private void ClearEvents()
        {
            GT.TimesUp -= DisplayStart;
            GT.TimesUp -= GameRunning;
            GT.TimesUp -= GameRunning;
            GT.TimesUp -= ShowResults;
            GT.TimesUp -= NextMap;
        }
    }
}
