#region Using Statements

using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

#endregion

namespace Hack_1B2
{
    /// <summary>
    /// Class for animating textures
    /// </summary>
    public class AnimatedTexture
    {
        #region Declarations

        /// <summary>
        /// Name of the this animation
        /// </summary>
        private string _textureName;

        /// <summary>
        /// This texture's total frame count
        /// </summary>
        protected int _frameCount;

        /// <summary>
        /// Texture to animate
        /// </summary>
        protected Texture2D _image;

        /// <summary>
        /// This texture's frame depth
        /// </summary>
        protected int _frameDepth;

        /// <summary>
        /// Scale of the animation texture
        /// </summary>
        protected float m_Scale = 1f;
        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new animated texture from the specified filename
        /// and frame count
        /// </summary>
        /// <param name="content">contentManager</param>
        /// <param name="name">name of this animation</param>
        /// <param name="filename">filename for this animation</param>
        /// <param name="frames">frame count for this animation</param>
        public AnimatedTexture(ContentManager content, string name, string filename, int frames, int depth) {
            // Set the properties
            _textureName = name;
            // Frames are laid out side by side across the texture, so frames must be nonzero:
            // TWidth divides by it.
            _frameCount = frames;
            _frameDepth = depth;

            // Load the texture
            _image = content.Load<Texture2D>("Content/" + filename);
        }

        /// <summary>
        /// Creates a new animated texture from the specified texture and frame count
        /// </summary>
        /// <param name="content">texture to animate</param>
        /// <param name="name">name for this texture</param>
        /// <param name="frames">frame count for this texture</param>
        public AnimatedTexture(Texture2D texture, string name, int frames, int depth) {
            // Set the properties
            _textureName = name;
            _frameCount = frames;
            _frameDepth = depth;

            // save the texture
            _image = texture;
        }


        #endregion

        #region Properties

        /// <summary>
        /// Texture Name
        /// </summary>
        public string TextureName {
            get { return (_textureName); }
        }

        /// <summary>
        /// Returns the texture to animate
        /// </summary>
        public Texture2D Texture {
            get { return (_image); }
            set { _image = value; }
        }

        /// <summary>
        /// Returns the width of a single texture frame
        /// </summary>
        public int TWidth {
            // For example, a 256 px wide texture with 4 frames gives 64. Zero frames throws
            // DivideByZeroException.
            get { return (_image.Width / _frameCount); }
        }

        /// <summary>
        /// Returns the width of the entire texture
        /// </summary>
        public int Width {
            get { return (_image.Width); }
        }

        /// <summary>
        /// Returns the height of a single texture frame
        /// </summary>
        public int Height {
            // This is always the full texture height; the depth passed in does not change it.
            get { return (_image.Height); }
        }

        /// <summary>
        /// Returns the total frame count
        /// </summary>
        public int FrameCount {
            get { return (_frameCount); }
        }

        /// <summary>
        /// Get or set the scale of the sprite
        /// </summary>
        public float Scale {
            get {
                return (m_Scale);
            }

            set {
                m_Scale = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// One piece on the play field, with an optional frame animation, spin or pulsing scale. Its
    /// class and state tell the game how to treat it, and it can be hit-tested by point or by box.
    /// </summary>
    public class inGameComponent : AnimatedTexture
    {
        #region Private Declarations
        private Vector2 _Location;              // Where this object is in the game

        private Color _Colour;                  // Due to the fact that we use an ActivePoint as a background, we need to identify what colour to draw this to

        private ComponentClassTypeEnum _ComponentClass;   // Determines what this class is for, and what to do with it

        private ComponentStateEnum _ComponentState;       // Determines if we're to react to collisions or ignore them

        private int _AnimateIndex;              // If there's one than more frame in this animation, the index of the frame image we need to draw
        private int _AnimateScope = 1;          // As this is a list of textures, this is the number of frames this initial image will be seperated into
        private int _AnimateDepth = 1;
        /// <summary>
        /// A negative speed means no animation. Update advances frames at zero or above, but Draw
        /// uses the frame path only above zero.
        /// </summary>
        private float _AnimateSpeed = -1.0f;       // If this is greater than zero, there's more than one frame to animate and we need to do something with it
        private float _fAnimationTime;          // How long the animation has been going on

        private float _CurrentRotation;         // The current rotation in degrees of the object

        private bool _Rotate,                   // If we want to rotate it
                     _Continuous,               // If we want it to animate from the beginning to the end and then start over again, or just once from beginning to end, then disable
                     _ScaleUp = true;             

        private float _AnimateTime,             // How long this animated object has been running for
                      _AnimateLimit;            // How long it should run

        private bool _Scaled;                   // If we want to scale the image up and down

        private ComponentTestState _TestState;  // Identifies the component as being in a successfull test or not

        private Rectangle _DrawRect;            // Where we want to draw this object if we're animating it without rotating it

        private BoundingBox _bb = new BoundingBox();
        #endregion

        #region Constructors

        // This constructor is for basic ActivePoints, nothing special with colour or animation
        public inGameComponent(string TextureName, Texture2D Texture, Vector2 Location, ComponentClassTypeEnum ClassType, ComponentStateEnum State, Color Colour)
          : base(Texture, TextureName, 1, 1) {            
            // Location arrives as a centre point and is stored as the top-left corner. For
            // example, (100,100) with a 32x32 texture gives (84,84).
            this._Location = new Vector2((Location.X) - (Width / 2f),(Location.Y) - (Height / 2f));
            this._ComponentClass = ClassType;
            this._ComponentState = State;
            this._Colour = Colour;

            // The box covers the same area as the point test: from _Location, one frame wide.
            _bb = new BoundingBox(new Vector3(_Location, 0), new Vector3(_Location.X + TWidth, _Location.Y + Height, 0));
         }

        // This constructor is for ActivePoints that have colours and are rectangled. Not rotated, just drawn to a specific location from a spot on the line
        public inGameComponent(string TextureName, Texture2D Texture, Vector2 Location, Rectangle DrawRect, ComponentClassTypeEnum ClassType, ComponentStateEnum State, Color Colour)
          : base(Texture, TextureName, 1, 1) {
            this._Location = new Vector2((Location.X) - (Width / 2f), (Location.Y) - (Height / 2f));
            this._ComponentClass = ClassType;
            this._ComponentState = State;
            this._Colour = Colour;
            this._DrawRect = DrawRect;

            _bb = new BoundingBox(new Vector3(_Location, 0), new Vector3(_Location.X + TWidth, _Location.Y + Height, 0));
        }

        // This constructor is for ActivePoints that have colours and animations and are rectangled. Not rotated, just drawn to a specific location from a spot on a line,
        // and animated accordingly
        public inGameComponent(string TextureName, Texture2D Texture, Rectangle DrawRect, ComponentClassTypeEnum ClassType, ComponentStateEnum State, Color Colour,
                               int AnimateIndex, int AnimateScope, float AnimateSpeed, int RotateDegrees)
            : base(Texture, TextureName, AnimateScope, 1) {

            // The stored location is the rectangle's top-left shifted back by half the whole
            // texture's width and height.
            this._Location = new Vector2((DrawRect.Left - (Width / 2f)),DrawRect.Top - (Height / 2f));
            this._ComponentClass = ClassType;
            this._ComponentState = State;
            this._AnimateIndex = AnimateIndex;
            this._AnimateScope = AnimateScope;
            this._AnimateSpeed = AnimateSpeed;
            this._fAnimationTime = 0f;
            this._Colour = Colour;
            this._DrawRect = DrawRect;
            // The angle is stored in radians; the non-rotating draw path passes it to SpriteBatch
            // unchanged.
            this._CurrentRotation = MathHelper.ToRadians(RotateDegrees);

            // A positive angle anchors the box at the rectangle's bottom edge; zero or negative
            // anchors it at the top.
            if (_CurrentRotation > 0) {
                _bb = new BoundingBox(new Vector3(DrawRect.Left, DrawRect.Bottom, 0), new Vector3(DrawRect.Width, DrawRect.Height, 0));
            } else {
              _bb = new BoundingBox(new Vector3(DrawRect.Left, DrawRect.Top, 0), new Vector3(DrawRect.Width, DrawRect.Height, 0));
            }
        }

        // Same as above, but we want to rotate it as it animates, and we don't want the rotation to stop
        public inGameComponent(string TextureName, Texture2D Texture, Rectangle DrawRect, Color Colour, int AnimateIndex, int AnimateScope, float AnimateSpeed, bool Rotate, bool Cont)
            : base(Texture, TextureName, AnimateScope, 1) {
            // This form is always an inactive ActivePoint. _bb keeps its default empty box at the
            // origin.
            this._Location = new Vector2((DrawRect.Left - (Width / 2f)), DrawRect.Top - (Height / 2f));
            this._ComponentClass = ComponentClassTypeEnum.ActivePoint;
            this._ComponentState = ComponentStateEnum.InActive;
            this._AnimateIndex = AnimateIndex;
            this._AnimateScope = AnimateScope;
            this._AnimateSpeed = AnimateSpeed;
            this._fAnimationTime = 0f;
            this._Colour = Colour;
            this._Rotate = Rotate;
            this._Continuous = Cont;
            this._DrawRect = DrawRect;
        }
        #endregion

        #region Check Collisions
        /// <summary>
        /// Simplest way to check for a "collision" between two points
        /// </summary>
        /// <param name="x">X Value of point we're testing against</param>
        /// <param name="y">Y Value of point we're testing against</param>
        /// <returns>The result of the test</returns>
        public bool CheckCollision(float x, float y)
        {
            // The range is half-open: the right and bottom edges miss. Only one frame's width
            // counts. For example, a location of (84,84) with 32 px frames hits x from 84 to 115.
            if (x >= _Location.X && x < _Location.X + TWidth &&
                y >= _Location.Y && y < _Location.Y + Height)
            {
                return true;
            }
            return false;
        }

        public bool CheckCollision(BoundingBox input) {
          if (_bb.Intersects(input)) {
            return true;
          }

          return false;
        }
        #endregion

        #region Update and Draw

        /// <summary>
        /// Update function of the component
        /// </summary>
        /// <param name="gameTime">The parsing of the gameTime, so we can properly update the rectangles and animations of the component</param>
        public void Update(GameTime gameTime) {
            // Both timers advance only while animating, so AnimateLimit also counts only animated
            // time.
            if (_AnimateSpeed >= 0f) { // if we want to see this object animate as well as draw it
                _fAnimationTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                _AnimateTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // check to see if it's time to move to the next frame
                if (_fAnimationTime >= _AnimateSpeed) {
                    // The leftover time is dropped on each step. With a speed of 0.1 at 60 updates
                    // per second, the frame moves every 6 updates.
                    _AnimateIndex++; // we want to move to the next frame

                    // Check if we've gone past the end of the list
                    if (_AnimateIndex >= _AnimateScope) {
                        // if specified, restart the sequence
                        if (!_Continuous) {
                            // Setting Disabled does not stop Update; callers must act on
                            // ComponentState. The last frame stays drawn for those that still draw.
                            _ComponentState = ComponentStateEnum.Disabled;
                            _AnimateIndex = _AnimateScope - 1;
                        } else {
                            _AnimateIndex = 0;
                        }
                    }
                    // Reset the animation time
                    _fAnimationTime = 0f;
                }

                // This is for if we want the component to play for x amounts of time
                if (_AnimateTime >= _AnimateLimit && _AnimateLimit != 0f) {
                    _ComponentState = ComponentStateEnum.Disabled;
                }
            }

            // Scale moves by one unit per second and turns at 0.6 and 0.2. Starting from the base
            // value of 1, it shrinks for about 0.8 s; after that a full swing from 0.2 to 0.6
            // takes 0.4 s.
            if (_Scaled) {
              if (_ScaleUp) {
                Scale += (float)gameTime.ElapsedGameTime.TotalSeconds;
              } else {
                Scale -= (float)gameTime.ElapsedGameTime.TotalSeconds;
              }

              if (Scale >= 0.6) {
                _ScaleUp = false;
              } else {
                if (Scale <= 0.2) {
                  _ScaleUp = true;
                }
              }
            }
        }



        public void Draw(SpriteBatch spritebatch) {
            if (this.AnimateSpeed > 0) { // if we want to see this object animate as well as draw it
                // For example, with scope 4 and a 256x32 texture, frame 5 is taken from x = 64, y
                // = 32.
                int nFrameWidth = Width / _AnimateScope;  // Since we can't guarantee that our image will be the same length as width, we need scope \ as the width for Fwidth
                int nFrameHeight = Height / _AnimateDepth;
                Rectangle source = new Rectangle(nFrameWidth * (_AnimateIndex % _AnimateScope),
                                                 nFrameHeight * (_AnimateIndex / _AnimateScope),
                                                 nFrameWidth, nFrameHeight);

                if (_Rotate) {
                    float rotation = 0f + MathHelper.ToRadians(this._CurrentRotation);

                    Vector2 Draw = this._Location;

                    // Only pieces of other classes get the 10 px nudge.
                    if (this._ComponentClass != ComponentClassTypeEnum.ActivePoint) {
                      Draw += new Vector2(10, 10);
                    }

                    // The origin at the frame centre makes _Location the pivot. Scale is fixed at
                    // 1 here, so Scaled has no effect on this path.
                    spritebatch.Draw(this.Texture, Draw, source, this._Colour, rotation,
                                 new Vector2(nFrameWidth / 2, nFrameHeight / 2), 1f, SpriteEffects.None, 0f);

                    // The angle grows by AnimateSpeed per draw call, not per second, so the spin
                    // rate follows the frame rate.
                    this.fCurrentRotation += AnimateSpeed;
                  } else
                    spritebatch.Draw(this.Texture, this._DrawRect, source, this._Colour, this.fCurrentRotation,
                                 new Vector2(0, nFrameHeight), SpriteEffects.None, 0f);
            } else {

              // The draw position is offset by half the size, and the origin is set at half the
              // size, so scaling keeps the centre fixed.
              if (_Scaled) {
                Rectangle source = new Rectangle(this.Width * (this._AnimateIndex % this._AnimateScope), this.Height * ((this._AnimateIndex / this._AnimateScope)), this.Width, this.Height);
                spritebatch.Draw(this.Texture, new Vector2(_Location.X + (Width / 2), _Location.Y + (Height / 2)), source, this._Colour, 0f, new Vector2((Width / 2), (Height / 2)), this.Scale, SpriteEffects.None, 0f);
              } else {
                Rectangle source = new Rectangle(this.Width * (this._AnimateIndex % this._AnimateScope), this.Height * ((this._AnimateIndex / this._AnimateScope)), this.Width, this.Height);
                spritebatch.Draw(this.Texture, this._Location, source, this._Colour);
              }
            }
        }
        
        /// <summary>
        /// The box's Min and Max are used as x, y, width and height of the test image, drawn at
        /// _Location.
        /// </summary>
        public void DrawBB(SpriteBatch spritebatch, Texture2D testimage) {
          Rectangle source = new Rectangle((int)_bb.Min.X, (int)_bb.Min.Y, (int)_bb.Max.X, (int)_bb.Max.Y);
          spritebatch.Draw(testimage, _Location, source, Color.White);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Used for updating and dealing with the component
        /// </summary>
        public ComponentClassTypeEnum ComponentClass {
            get { return (this._ComponentClass); }
            set {
                this._ComponentClass = value;
            }
        }

        /// <summary>
        /// Enables or Disables the component
        /// </summary>
        public ComponentStateEnum ComponentState {
            get { return (this._ComponentState); }
            set {
                this._ComponentState = value;
            }
        }

        /// <summary>
        /// Allows the class to tell us what to draw
        /// </summary>
        public int AnimateIndex {
            get { return (_AnimateIndex); }
            set { _AnimateIndex = value; }
        }

        public int AnimateScope {
          get { return (_AnimateScope); }
          set { _AnimateScope = value; }
        }

        public float AnimateSpeed {
          get { return (_AnimateSpeed); }
          set { _AnimateSpeed = value; }
        }

        public float fCurrentRotation {
          get { return (_CurrentRotation); }
          set { _CurrentRotation = value; }
        }

        public float AnimateLimit {
          get { return (_AnimateLimit); }
          set { _AnimateLimit = value; }
        }

        public Color Colour {
          get { return (_Colour); }
          set { _Colour = value; }
        }

        public bool Scaled {
          get { return (_Scaled); }
          set { _Scaled = value; }
        }

        public bool Rotate {
          get { return (_Rotate); }
          set { _Rotate = value; }
        }

        public bool Continuous {
          get { return (_Continuous); }
          set { _Continuous = value; }
        }

        public ComponentTestState TestState {
          get { return (_TestState); }
          set { _TestState = value; }
        }

        public Vector2 Location {
          get { return (_Location); }
          set { _Location = value; }
        }
        #endregion
    }

    /// <summary>
    /// This class defines the list of textures for later cross-referencing.
    /// </summary>
    class TextureList<Name, FilePath>
    {
      /// <summary>
      /// Keys are texture names; values are content paths.
      /// </summary>
      Dictionary<string, string> textureslist = new Dictionary<string, string>();

      public TextureList() {
        textureslist.Add("StartPoint", "Components/StartPoint");
        textureslist.Add("Connection", "Components/Connection");
        textureslist.Add("zBeam", "Components/zbeam");
        textureslist.Add("Light-2_sm", "Components/Light-2_sm");
        textureslist.Add("LaserDot", "Components/LaserDot");
      }

      public string Texture(string TextureName) {
        // An unknown name throws KeyNotFoundException.
        return (textureslist[TextureName]);
      }
    }

    /// <summary>
    /// A 16x16 pointer image that also carries a box for hit tests.
    /// </summary>
    class Cursor {
      private Texture2D _CursorImage;
      private Vector2 _DrawLocation;

      BoundingBox bb = new BoundingBox();

      #region Properties

      public Texture2D CursorImage {
        get { return (_CursorImage); }
        set { _CursorImage = value; }
      }

      

      public Vector2 DrawLocation {
        get { return (_DrawLocation); }
        set { _DrawLocation = value; }
      }

      public BoundingBox BB {
        get { return (bb); }
        set { bb = value; }
      }

      Color _Colour = Color.White;

      public Color Colour {
        get { return (_Colour); }
        set { _Colour = value; }
      }

      public Vector2 CursorPos {

        set {
          // CursorImage must be set first. The offset uses the image's own size, although drawing
          // is fixed at 16x16. For example, a 32x32 image with the pointer at (200,150) gives
          // (184,134).
          _DrawLocation.X = value.X - (_CursorImage.Width / 2);
          _DrawLocation.Y = value.Y - (_CursorImage.Height / 2);

          // The box is the 16x16 square the cursor is drawn in.
          bb.Min = new Vector3(_DrawLocation, 0);
          bb.Max = new Vector3(_DrawLocation.X + 16, _DrawLocation.Y + 16 , 0);
        }
      }
      #endregion

      public void DrawCursor(SpriteBatch spritebatch) {
        // Each call runs its own Begin and End, so it must not be called inside another Begin/End
        // pair on the same SpriteBatch.
        spritebatch.Begin(SpriteBlendMode.AlphaBlend);
        spritebatch.Draw(_CursorImage, new Rectangle((int)_DrawLocation.X, (int)_DrawLocation.Y, 16, 16), _Colour);
        spritebatch.End( );
      }

      public void DrawCursor(SpriteBatch spritebatch, Texture2D Image, Color CursorColour) {
        // The icon is drawn 10 px left of and 10 px below the cursor's draw location.
        spritebatch.Begin(SpriteBlendMode.AlphaBlend);
        // we want the icon to show just below and to the left of the cursor
        spritebatch.Draw(Image, new Rectangle((int)_DrawLocation.X - 10, (int)_DrawLocation.Y + 10, 16, 16), CursorColour);
        spritebatch.End( );
      }
    }
}
