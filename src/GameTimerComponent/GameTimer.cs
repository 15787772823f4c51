using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNAFontClass;

namespace GameTimerComponent
{
  public delegate void TimerEvent();

  /// <summary>
  /// A countdown clock drawn as mm:ss plus two millisecond digits. It starts disabled and hidden,
  /// and the owner turns it on.
  /// </summary>
  public class GameTimer : DrawableGameComponent
  {

    /// <summary>
    /// Defaults to one hour until StartTimer sets a value.
    /// </summary>
    private TimeSpan TimeLeft = new TimeSpan(1, 0, 0);          // The time we count down from

    SpriteBatch spritebatch;
    ContentManager m_content;
    XNAFont textWriter;
    Texture2D _Timerbackground;

    private decimal CountDown;            // The overall amount of time counted from Hrs, Mins, Secs and MilliSecs to give a grandtotal amount
                                          // of time to elapse until the user loses the game

    int _DrawLocX,                        // Where the timer is, down to the x, y coords so we know where to draw it
        _DrawLocY;

    string _DockLocation;

    Color _DrawColour;                    // What colour to draw the timer

    public event TimerEvent TimesUp;

    public GameTimer(Game game) : base(game) {
      
    }

    public override void Initialize( ) {

      // StartTimer does not change these flags, so the caller must enable and show the timer
      // itself.
      this.Enabled = false;
      this.Visible = false;

      // This is a separate ContentManager, so UnloadContent releases only the timer's assets. Its
      // paths therefore carry the "Content\\" prefix themselves.
      m_content = new ContentManager(Game.Services);

      base.Initialize( );
    }

    protected override void LoadContent( ) {
      base.LoadContent( );
      
      spritebatch = new SpriteBatch(base.GraphicsDevice);
      textWriter = XNAFont.LoadFont(GraphicsDevice, m_content, "GameTimerFont");

      _Timerbackground = m_content.Load<Texture2D>("Content\\Backgrounds\\TimerBackground");      
    }

    protected override void UnloadContent( ) {
      base.UnloadContent( );

      m_content.Unload( );
    }

    public override void Update(GameTime gameTime) {      
      if (this.Enabled) {        
        // Elapsed game time is subtracted each update, so the clock pauses while the component is
        // disabled.
        TimeLeft -= gameTime.ElapsedGameTime;

        base.Update(gameTime);

        // TimesUp is raised on every update while enabled and at or below zero, until the timer is
        // stopped. A handler must be attached before enabling, since the event is invoked without
        // a null check.
        if (TimeLeft <= new TimeSpan(0, 0, 0, 0, 0)) {
          TimesUp();
        }
      }
    }

    public override void Draw(GameTime gameTime) {
      if (this.Visible) {

        spritebatch.Begin( );
        // The background sits 20 px left of and 5 px above the text.
        spritebatch.Draw(_Timerbackground, new Vector2(_DrawLocX -20, _DrawLocY -5), Color.White);
        spritebatch.End( );

        // TimeSpan.ToString gives "hh:mm:ss[.fffffff]", so characters 3 to 7 are "mm:ss". For
        // example, 00:45:30.250 gives "45:30".
        string TimeToShowFull = TimeLeft.ToString( ).Substring(3, 5);
        string TimeToShowMilli = TimeLeft.Milliseconds.ToString("000");

        // Only the first two of three digits are kept, so 250 ms shows as "25" and 50 ms as "05".
        if (TimeToShowMilli.Length > 2) {
          TimeToShowMilli = TimeToShowMilli.Substring(0, 2);
        }

        textWriter.OutputText(TimeToShowFull + "." + TimeToShowMilli, _DrawLocX, _DrawLocY, _DrawColour);
      }
    }

    public void StartTimer(TimeSpan clock) {
      TimeLeft = clock;
    }

    public void StopTimer( ) {
      this.Enabled = false;
    }

    public void HideTimer( ) {
      this.Visible = false;
    }

    /// <summary>
    /// This can take the clock below zero; the next enabled update then raises TimesUp.
    /// </summary>
    public void LoseTime(TimeSpan time) {
      TimeLeft -= time;
    }

    public Texture2D Timerbackground {
      get { return (_Timerbackground); }
      set { _Timerbackground = value; }
    }

    public Color TimerColour {
      get { return (_DrawColour); }
      set { _DrawColour = value; }
    }

    /// <summary>
    /// Only "Top" and "Bottom" move the clock, centred 60 px left of mid-window. Any other value
    /// keeps the previous position.
    /// </summary>
    public string DockLocation {
      get { return (_DockLocation); }
      set {
        _DockLocation = value;
        switch (_DockLocation) {
          case "Top":
            _DrawLocX = (this.Game.Window.ClientBounds.Width / 2) - 60;
            _DrawLocY = 20;
            break;
          case "Bottom":
            _DrawLocX = (this.Game.Window.ClientBounds.Width / 2) - 60;
            _DrawLocY = this.Game.Window.ClientBounds.Height - 160;
            break;
        }
      }
    }

    public Vector2 LocationAbsolute {
      set { _DrawLocX = (int)value.X; _DrawLocY = (int)value.Y; }
    }
  }
}
