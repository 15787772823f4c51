using System.Collections.Generic; 
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Hack_1B2
{
    /// <summary>
    /// Holds the board in three layers (connectors, components, effects) and raises
    /// ComponentClicked when a component is clicked. Each frame every item is updated, and items
    /// are drawn over a background texture.
    /// </summary>
    class Map
    {
        #region Declarations

        private string _MapName; 
        private int _layerIndex;
        private Texture2D _t2dCurrentBackground;
        private int _mapOffsetX = 25; 
        private int _mapOffsetY = 25; 
        private int _mapWidth = 500; 
        private int _mapHeight = 400; 

        private Dictionary<string, AnimatedTexture> _mapTextures;
        private List<inGameComponent> _BoardComponents;
        private List<inGameComponent> _BoardConnectors;
        private List<inGameComponent> _BoardEffects;
        
        private TextureGenerator TextureGenerator;

        #endregion

        public event ComponentClickEventHandler ComponentClicked; 

        public Map()
        {
            _BoardComponents = new List<inGameComponent>();
            _BoardConnectors = new List<inGameComponent>();
            _BoardEffects = new List<inGameComponent>();

            _mapTextures = new Dictionary<string, AnimatedTexture>();
        }

        public bool CursorMapControl(GameInput GameInput)
        {
            // The hit area is wider than the map by 5 px on the left and top, 10 on the right and
            // 15 at the bottom. With the defaults, x runs from 20 to 535 and y from 20 to 440,
            // inclusive.
            if (GameInput.x >= _mapOffsetX - 5 && GameInput.x <= _mapWidth + _mapOffsetX + 10 && GameInput.y >= _mapOffsetY - 5 && GameInput.y <= _mapHeight + _mapOffsetY + 15)
            {
                return true; 
            }
            return false;
        }

        public virtual void Update(GameTime gameTime, GameInput GameInput, BoundingBox GameCursor)
        {
            // check for collisions with component
            if (_BoardComponents.Count > 0)
            {
                foreach (inGameComponent inc in _BoardComponents)
                {
                    // A component is tested only when the cursor is in the map area, the primary
                    // button reads exactly 1 and the component is not InActive. Components that
                    // overlap all report the same click.
                    if (CursorMapControl(GameInput) && GameInput.Pfire == 1f && inc.ComponentState != ComponentStateEnum.InActive)
                    {
                        bool b = inc.CheckCollision(GameInput.x, GameInput.y);
                        // ComponentClicked must have a subscriber before any click reaches this
                        // point, because CollisionBehaviour invokes it directly.
                        if (b) CollisionBehaviour(inc);
                    }
                    // Every component updates whether or not it was tested or hit.
                    inc.Update(gameTime);
                }
            }
            if (_BoardConnectors.Count > 0)
            {
                foreach (inGameComponent inc in _BoardConnectors)
                {
                    inc.Update(gameTime);
                }
            }
            if (_BoardEffects.Count > 0)
            {
                foreach (inGameComponent inc in _BoardEffects)
                {
                    inc.Update(gameTime);
                }
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // draw background
            spriteBatch.Begin();
            // Rectangle takes a width and height, so with the defaults the background is drawn at
            // (25,25) with a size of 525 by 425.
            spriteBatch.Draw(_t2dCurrentBackground, new Rectangle(_mapOffsetX, _mapOffsetY, _mapWidth+ _mapOffsetX, _mapHeight+ _mapOffsetY), Color.White);
            spriteBatch.End();

            // draw connectors
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // Connectors are drawn first, then components, then effects, so pieces cover their
            // links and effects sit on top. Disabled components and effects are skipped, but
            // connectors always draw.
            if (_BoardConnectors.Count > 0)
            {
                foreach (inGameComponent inc in _BoardConnectors)
                {
                    inc.Draw(spriteBatch);
                }
            }

            if (_BoardComponents.Count > 0)
            {
                foreach (inGameComponent inc in _BoardComponents)
                {
                    if (inc.ComponentState != ComponentStateEnum.Disabled) inc.Draw(spriteBatch);
                }
            }

            if (_BoardEffects.Count > 0)
            {
                foreach (inGameComponent inc in _BoardEffects)
                {
                    if (inc.ComponentState != ComponentStateEnum.Disabled) inc.Draw(spriteBatch);
                }
            } 
            spriteBatch.End();
        }

        #region Test Function
        /// <summary>
        /// Outlines the bounding boxes of connectors and components with TestImage. Nothing is
        /// drawn, connectors included, while there are no components.
        /// </summary>
        public virtual void DrawTest(SpriteBatch spriteBatch, Texture2D TestImage)
        {
            if (_BoardComponents.Count > 0)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend); 
                foreach (inGameComponent inc in _BoardConnectors)
                {
                    inc.DrawBB(spriteBatch, TestImage); 
                }
                foreach (inGameComponent inc in _BoardComponents)
                {
                    inc.DrawBB(spriteBatch, TestImage);
                }
                spriteBatch.End();
            }
        }
        #endregion 

        #region Map Control Functions

        public void AddComponent(inGameComponent inc)
        {
            _BoardComponents.Add(inc);
        }  

        public void AddTexture(AnimatedTexture at)
        {
            // Dictionary.Add throws ArgumentException if a texture with the same TextureName was
            // already added.
            _mapTextures.Add(at.TextureName, at);
        }

        public void AddConnector(inGameComponent inc)
        {
            _BoardConnectors.Add(inc);
        }

        public void AddEffect(inGameComponent inc)
        {
            _BoardEffects.Add(inc); 
        }

        /// <summary>
        /// Virtual so that a subclass can replace what a click does.
        /// </summary>
        public virtual void CollisionBehaviour(inGameComponent inc)
        {
            ComponentClicked(inc);
        }

        #endregion 

        #region Properties

        public string MapName 
        {
            get { return _MapName; }
            set { _MapName = value; }
        }

        public int LayerIndex
        {
            get { return (_layerIndex); }
            set { _layerIndex = value; }
        }

        public Texture2D t2dCurrentBackground
        {
            get { return _t2dCurrentBackground; }
            set { _t2dCurrentBackground = value; }
        }

        public AnimatedTexture TexturePool(string texture)
        {
            // Throws KeyNotFoundException for a name that was never added through AddTexture.
            return _mapTextures[texture];
        }

        /// <summary>
        /// Returns the live list. Changes made through it alter what is updated and drawn, and
        /// changing it during Update's loop throws InvalidOperationException.
        /// </summary>
        public List<inGameComponent> BoardComponents
        {
            get { return _BoardComponents; }
        }

        public List<inGameComponent> BoardConnectors
        {
            get { return _BoardConnectors; }
        }

        public int MapOffsetX
        {
            set { _mapOffsetX = value; }
            get { return _mapOffsetX; }
        }

        public int MapOffsetY
        {
            set { _mapOffsetY = value; }
            get { return _mapOffsetY; }
        }

        public int MapWidth
        {
            set { _mapWidth = value; }
            get { return (_mapWidth); }
        }

        public int MapHeight
        {
            set { _mapHeight = value; }
            get { return (_mapHeight); }
        }
        #endregion 

    }
}
