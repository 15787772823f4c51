using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input; 
using MainMenuComponent.Common; 
namespace Hack_1B2
{
    /// <summary>
    /// Draws a small cursor image. It also keeps a bounding box that is updated whenever CursorPos
    /// is set.
    /// </summary>
    class Cursor
    {
    Texture2D _CursorImage;
    Vector2 _DrawLocation;


    #region Props

    public Texture2D CursorImage
    {
        set { _CursorImage = value; }
        get { return _CursorImage; }
    }

    public Vector2 DrawLocation
    {
        set { _DrawLocation = value; }
        get { return _DrawLocation; }
    }

    public BoundingBox BB
    {
        get { return bb; }
        set { bb = value; }
    }

    public Color Colour
    {
        get { return _Colour; }
        set { _Colour = value; }
    }

    /// <summary>
    /// Write-only. Setting it moves the draw location and the bounding box together.
    /// </summary>
    public Vector2 CursorPos
    {
        set
        {
            // Centres the image on the given point. For a 32x32 image at (100,100) it is drawn at
            // (84,84). CursorImage must be set first.
            _DrawLocation.X = value.X - _CursorImage.Width / 2;
            _DrawLocation.Y = value.Y - _CursorImage.Height / 2;

            // Sync cursor BB with draw position
            bb.Min = new Vector3(_DrawLocation, 0);
            bb.Max = new Vector3(16, 16, 0);
        }
    }

    #endregion 

    public void DrawCursor(SpriteBatch spritebatch)
    {
        spritebatch.Begin(SpriteBlendMode.AlphaBlend);
        // Always drawn at 16 by 16, whatever the image's own size.
        spritebatch.Draw(_CursorImage, new Rectangle((int)_DrawLocation.X, (int)_DrawLocation.Y, 16, 16), _Colour);
        spritebatch.End();
    }

    public void DrawCursor(SpriteBatch spritebatch, Texture2D Image, Color CursorColour)
    {
        spritebatch.Begin(SpriteBlendMode.AlphaBlend);
        // Draws the given image 10 px left of and 10 px below the draw location, tinted with
        // CursorColour instead of Colour.
        spritebatch.Draw(Image, new Rectangle((int)_DrawLocation.X - 10, (int)_DrawLocation.Y +10, 16, 16), CursorColour);
        spritebatch.End();
    }

    private BoundingBox bb = new BoundingBox();
    private Color _Colour = Color.White; 
    }
}
