#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

#endregion

namespace Hack_1B2
{
    /// <summary>
    /// Holds the board background and three lists of inGameComponent. Components take clicks,
    /// connectors only animate, and effects animate and draw on top. A click on a component is
    /// reported through ComponentClicked.
    /// </summary>
    class Map
    {
        #region Fields
        private string _MapName;
        /// <summary>
        /// Defaults place the board at (25, 25), 500 wide and 400 high.
        /// </summary>
        private int _mapOffsetX = 25;
        private int _mapOffsetY = 25;
        private int _mapWidth = 500;
        private int _mapHeight = 400;

        private int _layerIndex; //the layer currently being used

        private Texture2D _t2dCurrentBackground; //current map for the board
         
        /// <summary>
        /// This is the master list of ALL the textures in the map and offers access to all of the possible animations, so we don't
        /// have to allocate new memory for a texture that already exsists, just grab it from here!
        /// </summary>
        private Dictionary<string, AnimatedTexture> _mapTextures; 

        //List of components on the classroom map, These need to have the click effects on them!
        private List<inGameComponent> _BoardComponents; 
        private List<inGameComponent> _BoardConnectors;
        private List<inGameComponent> _BoardEffects;
        
        //texture generator
        private TextureGenerator TextureGenerator;

        //Their are to be two kinds of board components, the Connectors (wires) which 
        //dont get manipulated in game and there are interactive elements (like 
        //The battery or the terminal or the lightbulbs)
        //this may change eventually as we need more interractibe board components.


        //delegates and events
        public delegate void ComponentClickEventHandler(inGameComponent inc);

        /// <summary>
        /// Make the Hack1Game subscribe to this event to handle the effects that happen when
        /// a component is clicked.
        /// </summary>
        public event ComponentClickEventHandler ComponentClicked;

        #endregion

        #region Contructor
        public Map()
        {
            
            _BoardComponents = new List<inGameComponent>();
            _BoardConnectors = new List<inGameComponent>();
            _BoardEffects = new List<inGameComponent>();
            _mapTextures = new Dictionary<string, AnimatedTexture>();
        }

        #endregion


        /// <summary>
        /// Checks to see if the cursor is in the map area
        /// </summary>
        /// <returns></returns>
        public Boolean CursorMapControl(GameInput GameInput)
        {
            //if the point is inside the board or in the operating panel area
            if ((GameInput.x >= _mapOffsetX - 5) &&
                (GameInput.x <= _mapWidth + _mapOffsetX + 10) &&
                (GameInput.y >= _mapOffsetY - 5) &&
                (GameInput.y <= _mapHeight + _mapOffsetY + 15))
            {
                // Edges are inclusive and padded beyond the board. With the defaults, x runs from
                // 20 to 535 and y from 20 to 440.
                return true;
            }
            else
            {
                return false;
            }
        }        //determine if cursor is in the map region

        //this is for updating badges and animations, weather ur clicking or not
        public virtual void Update(GameTime gameTime, GameInput GameInput, BoundingBox GameCursor) 
        {
            // Every component is tested, so overlapping components under the cursor are each
            // reported. Only InActive components are excluded from clicks. Handlers must not add
            // or remove board components during ComponentClicked, since this list is being
            // enumerated.
            if (_BoardComponents.Count > 0)
            {
                foreach (inGameComponent inc in _BoardComponents)
                {
                    if (CursorMapControl(GameInput) == true //if the cursor is in the game map area
                        && GameInput.Pfire == 1 //and the player clicks the left mouse button
                        && inc.ComponentState != ComponentStateEnum.InActive) //and the item can be clicked!
                    {
                        //check to see if the cursor and the inGameComponent have collided
                        if (inc.CheckCollision(GameInput.x, GameInput.y)) //there was a collision
                        {
                            //Do something about the collision, has to do with the contact of the cursor to the componenet
                            CollisionBehaviour(inc); //call the collision behaviour function
                        }
                    }
                    //Draw the nextframe of the animation, if one exists
                    inc.Update(gameTime);
                }
            }

            //run background animations on connectors and inGameComponets to connectors
            if (_BoardConnectors.Count > 0)
            {
                // Connectors are never hit-tested, only animated.
                foreach (inGameComponent inc in _BoardConnectors)
                {
                    //draw the next frame of the connector
                    inc.Update(gameTime);
                }
            }
            //run animations on effects
            if (_BoardEffects.Count > 0)
            {
                foreach (inGameComponent effect in _BoardEffects)
                {
                    //draw the next frame of the effect
                    effect.Update(gameTime);
                }
            }

        }

        /// <summary>
        /// The background uses its own default alpha-blended batch. Everything else shares one
        /// additive batch, drawn in the order connectors, components, effects, so later lists
        /// appear over earlier ones.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            //draw the background image!
            spriteBatch.Begin(); //open sprite batch
            // The offsets are added to the size here. With the defaults the destination is 525 by
            // 425, ending at (550, 450).
            spriteBatch.Draw(_t2dCurrentBackground,
                            new Rectangle(
                                _mapOffsetX,
                                _mapOffsetY, 
                                _mapWidth + _mapOffsetX, 
                                _mapHeight + _mapOffsetY), 
                            Color.White);
            spriteBatch.End(); //close sprite batch


            //open sprite batch
            spriteBatch.Begin(SpriteBlendMode.Additive); //open sprite batch

            //Draw the connectors
            if (_BoardConnectors.Count > 0)
            {
                foreach (inGameComponent inc in _BoardConnectors)
                {
                    inc.Draw(spriteBatch);
                }
            }
            //Draw the components
            if (_BoardComponents.Count > 0)
            {
                foreach (inGameComponent inc in _BoardComponents)
                {
                    // Disabled components are still updated and can still take clicks; they are
                    // only hidden.
                    if (inc.ComponentState != ComponentStateEnum.Disabled)
                    {
                        inc.Draw(spriteBatch);
                    }
                }
            }

            //Draw the board on-screen effects
            if (_BoardEffects.Count > 0)
            {
                foreach (inGameComponent effect in _BoardEffects)
                {
                    if (effect.ComponentState != ComponentStateEnum.Disabled)
                    {
                        effect.Draw(spriteBatch);
                    }
                }
            }

            spriteBatch.End(); //close sprite batch
        }

        /// <summary>
        /// draws the collision tiles to confirm that collisions are in the correct position.
        /// This is still HIGHLY experimental and may not work, but the basic principle of this method works.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public virtual void DrawTest(SpriteBatch spriteBatch, Texture2D TestImage)
        {
            //DRAW COMPONENTS
            if (_BoardComponents.Count > 0)
            {
                // Connector boxes are drawn only when there is at least one board component.
                spriteBatch.Begin(SpriteBlendMode.Additive); //open sprite batch
                //DrawConnectors
                foreach (inGameComponent inc in _BoardConnectors)
                {
                    inc.DrawBB(spriteBatch, TestImage);
                }
                //Draw the Components
                foreach (inGameComponent inc in _BoardComponents)
                {
                    inc.DrawBB(spriteBatch, TestImage);
                }
                spriteBatch.End(); //close sprite batch
            }
        }
        #region Functions
        /// <summary>
        /// This funciton is used to add components after the map is built in the game
        /// </summary>
        /// <param name="inc"></param>
        public void AddComponent(inGameComponent inc)
        {
            _BoardComponents.Add(inc);
        }

        public void AddTexture(AnimatedTexture at)
        {
            // Dictionary.Add throws if another texture already uses this TextureName.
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
        /// Raises ComponentClicked, which must have a subscriber before any click reaches the
        /// board.
        /// </summary>
        public virtual void CollisionBehaviour(inGameComponent inc)
        {
            //controls what happens after a component is clicked
            ComponentClicked(inc); //fire off an event that says the component is clicked.
        }   //determines what happens with the click event
        #endregion


        #region Getter and Setters

        public string MapName
        {
            get { return _MapName; }
            set { _MapName = value; }
        }
        public int LayerIndex
        {
            get { return _layerIndex; }
            set { _layerIndex = value; }
        }

        public Texture2D t2dCurrentBackground
        {
            get { return _t2dCurrentBackground; }
            set { _t2dCurrentBackground = value; }
        }

        public AnimatedTexture TexturePool(string texture)
        {
            // Throws KeyNotFoundException for a name never passed to AddTexture.
            return _mapTextures[texture];
        }

        /// <summary>
        /// Returns the live list, so callers' changes directly affect what is updated and drawn.
        /// </summary>
        public List<inGameComponent> BoardComponents
        {
            get { return _BoardComponents; }
        }

        public List<inGameComponent> BoardConnectors
        {
            get { return _BoardConnectors; }
        }     

        #region Mapsettings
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
            get { return _mapWidth; }
        }
        public int MapHeight
        {
            set { _mapHeight = value; }
            get { return _mapHeight; }
        }
        #endregion
        #endregion
    }
}
