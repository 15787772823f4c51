using System; 
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Hack_1B2
{
    /// <summary>
    /// Carries everything needed to rebuild one placed component elsewhere.
    /// </summary>
    delegate void SaveEventHandler(String i_name, float i_x, float i_y, CompTypeEnum i_type, ComponentStateEnum i_state, Color i_color);

    /// <summary>
    /// Left click places the selected image where nothing is hit yet. Right click removes the piece
    /// under the cursor.
    /// </summary>
    class EditingMap : Map
    {
        #region Declarations
        ContentManager _content;
        GameEditor2D _manager;

        TextureList<String, String> FactoryTextures = new TextureList<String, String>();

        // timer stuff
        float fTotalElapsedTime = 0f;
        #endregion

        public event SaveEventHandler Save;
      
        public EditingMap(GameEditor2D manager)
        {
            _manager = manager;
            _content = _manager.Content;
        }

        public override void Update(GameTime gameTime, GameInput GameInput, BoundingBox GameCursor)
        {
            bool b = false;
            bool newc = true;
            // update the timer
            fTotalElapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // This runs first and uses the overridden CollisionBehaviour, so clicks in the editor
            // never raise ComponentClicked.
            base.Update(gameTime, GameInput, GameCursor);

            // reset the timer on the N key
            if (GameInput.Next == 1f && fTotalElapsedTime >= 0.5f)
            {
                fTotalElapsedTime = 0f;
            }

            // check cursor in map area
            if (GameInput.Pfire == 1f && GameInput.x > 35f && GameInput.x < 535f && GameInput.y > 35f && GameInput.y < 435f)
            {
                // check collisions
                foreach (inGameComponent inc in BoardComponents)
                {
                    b = inc.CheckCollision(GameInput.x, GameInput.y);
                    if (b == true)
                    {
                        newc = false;
                    }
                }
                // A piece is placed only where no existing component is hit, which stops pieces
                // stacking on one spot.
                if (newc)
                {
                    // The texture file comes from FactoryTextures and is loaded from the
                    // "Content/" folder. Save needs a subscriber, because it is invoked without a
                    // null check.
                    AddComponent(new inGameComponent((_manager.CurrentImage.ToString()), _content.Load<Texture2D>("Content/" + FactoryTextures.Texture(_manager.CurrentImage.ToString())), new Vector2(GameInput.x, GameInput.y), _manager.CurrentType, _manager.CurrentState, Color.White));

                    // fire event to mainmenu to add component to compilemap 
                    Save(_manager.CurrentImage.ToString(), GameInput.x, GameInput.y, _manager.CurrentType, _manager.CurrentState, Color.White);
                }
            }

            // check right cursor click     useful for doors 
            if (GameInput.Sfire == 1f && GameInput.x > 35f && GameInput.x < 535f && GameInput.y > 35f && GameInput.y < 435f)
            {
                // If several components overlap, the last one in the list is removed. With no hit,
                // tmp stays null, Remove returns false and the list is unchanged.
                inGameComponent tmp = null;

                fTotalElapsedTime = 0f;

                foreach (inGameComponent inc in BoardComponents)
                {
                    b = inc.CheckCollision(GameInput.x, GameInput.y);
                    if (b == true)
                    {
                        tmp = inc;
                    }
                }
                try { BoardComponents.Remove(tmp); }
                catch { };
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        /// <summary>
        /// Logs only, so editor clicks do not reach ComponentClicked.
        /// </summary>
        public override void CollisionBehaviour(inGameComponent inc)
        {   // no collision engine for the editor map
            Console.WriteLine(DateTime.Now.ToString() + " - Clicked in Editor"); 
            
        }
    }
}
