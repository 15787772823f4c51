/*
 * Moves a highlight strip one pixel per step around a rectangle set by the Min and Max bounds,
 * turning UP, RIGHT, DOWN, LEFT and back to UP. Update takes at most one step per call, once 0.01
 * seconds have built up. Draw renders the image as a 10-pixel-high strip at the current location,
 * rotated on the vertical legs.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Hack_1B2{
    class BorderHighlight
    {

        private Texture2D _image;
        private Vector2 _location;
        /// <summary>
        /// Case-sensitive: only "UP", "RIGHT", "DOWN" and "LEFT" are handled, so any other value
        /// leaves the strip still in Update and undrawn in Draw.
        /// </summary>
        private string _DrawDirection;
        private float _MaxX;
        private float _MinX;
        private float _MaxY;
        private float _MinY ; 
        private float _fAnimationTime;

        //Constructor
        public BorderHighlight(Texture2D image, Vector2 StartPos, string Dir, float MinX, float MaxX,float MinY, float MaxY)
        {


            _image = image;
            _location = StartPos;
            _DrawDirection = Dir;
            _MaxX = MaxX;
            _MinX = MinX;
            _MaxY = MaxY;
            _MinY = MinY;
 
        }


        #region Properties
        //Property for direction that the highlight is travelling
        public string DrawDirection
        {
            get { return _DrawDirection; }
            set { _DrawDirection = value; }
        }
        public Vector2 Location
        {
            get { return _location; }
            set { _location = value; }
        }

#endregion

        //Update method called each loop
        public void Update(GameTime gametime)
        {

            _fAnimationTime += (float)gametime.ElapsedGameTime.TotalSeconds;

            // At 60 frames per second each frame adds about 0.0167 s, which passes the 0.01
            // threshold, so the strip moves one pixel per frame and the surplus time is dropped by
            // the reset below.
            if (_fAnimationTime >= .01f)
            {
                switch (_DrawDirection)
                {
                    case "UP":
                        _location -= new Vector2(0, 1f);
                        // Turns once Y reaches MinY+10, then jumps 10 more upward; with MinY 35
                        // the turn happens at Y 45 and leaves Y at 35.
                        if (_location.Y <= _MinY+10) { _DrawDirection = "RIGHT"; _location -= new Vector2(0, 10f); } 
                        break;
                    case "RIGHT":
                        // Checked before moving, so the turning step still moves 1 right, giving a
                        // net change of 4 left and 10 down.
                        if (_location.X >= _MaxX+10) { _DrawDirection = "DOWN"; _location -= new Vector2(5, -10f); }
                        _location += new Vector2(1f, 0f);
                        break;
                    case "DOWN":
                        _location += new Vector2(0, 1f);
                        if (_location.Y >= _MaxY + 25) { _DrawDirection = "LEFT"; _location -= new Vector2(0, 10f); } 
                        break;
                    case "LEFT":
                        // The switch to UP happens at or left of MinX, and that same step still
                        // moves one pixel left.
                        if (_location.X <= _MinX) { _DrawDirection = "UP"; } 
                        _location -= new Vector2(1f, 0f);
                        break;
                }
                _fAnimationTime = 0.0f;

            }

        }
        public void Draw(SpriteBatch spritebatch)
        {
            Rectangle target = new Rectangle((int)_location.X, (int)_location.Y, _image.Width, 10);
            Rectangle source = new Rectangle(0, 0, _image.Width, _image.Height);
            float angle;
            switch (_DrawDirection)
            {
                // 270 degrees about the top-left origin turns the strip so the image width runs
                // upward from Location and its 10-pixel height runs to the right.
                case "UP":
                case "DOWN": angle = MathHelper.ToRadians(270f);
                    spritebatch.Draw(_image, target, source, Color.GhostWhite, angle, Vector2.Zero, SpriteEffects.None, 1f);
                    break;

                case "LEFT":
                case "RIGHT":
                    spritebatch.Draw(_image, target, source, Color.GhostWhite, 0f, Vector2.Zero, SpriteEffects.None, 1f);
                    break;
                    
        
            }

        }


    }
}
