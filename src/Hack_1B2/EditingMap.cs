/*
 * Editor version of a map layer. A primary click inside the board area (x 35–535, y 35–435) adds a
 * component built from the editor's current image, type and state, unless an existing component
 * already collides with that point, and then raises Save with the same values. A secondary click
 * in that area removes a component under the point. The owning GameEditor2D supplies the content
 * manager and current selections, and the base Update runs before either click is handled.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Hack_1B2
{
    class EditingMap : Map
    {
        /// <summary>
        /// Combined list of Save handlers, built by delegate addition and subtraction in the event
        /// accessors.
        /// </summary>
        SaveEventHandler h;
        private ContentManager _content;
        private float fTotalElapsedTime = 0.0f;

        private GameEditor2D _manager;

        public event SaveEventHandler Save
        {
            add
            {

                h = h + value;
            }
            remove
            {
                h = h - value;
            }
        }
        TextureList<string, string> FactoryTextures = new TextureList<string, string>();



        public EditingMap(GameEditor2D manager)


        {
            _manager = manager;
            _content = _manager.Content;
        }
        public override void Update(GameTime gameTime, GameInput GameInput, BoundingBox GameCursor)
        {
            bool noCollision = true;
            fTotalElapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
            base.Update(gameTime, GameInput, GameCursor);

            if (GameInput.Next == 1 && fTotalElapsedTime >= .5f)
            {
                // Both this branch and the secondary-click branch reset the shared timer.
                fTotalElapsedTime = 0;
            }


            if (GameInput.Pfire == 1 && GameInput.x > 35 && GameInput.x < 535 && GameInput.y > 35 && GameInput.y < 435)
            {



                foreach (inGameComponent inc in BoardComponents)
                {

                    if (inc.CheckCollision(GameInput.x, GameInput.y))
                        noCollision = false; //If this returns true, the object already exists in the board and should not be drawn again.

                }
                if (noCollision)
                {
                    // The texture asset path is the image name looked up in FactoryTextures,
                    // prefixed with Content/.
                    AddComponent(new inGameComponent(_manager.CurrentImage.ToString(),
                        _content.Load<Texture2D>("Content/" + FactoryTextures.Texture(_manager.CurrentImage.ToString())),
                        new Vector2(GameInput.x, GameInput.y),
                        _manager.CurrentType,
                        _manager.CurrentState,
                        Color.White));
                    h(_manager.CurrentImage.ToString(), GameInput.x, GameInput.y, _manager.CurrentType, _manager.CurrentState,Color.White);

                }

            }

            if (GameInput.Sfire == 1 && GameInput.x > 35 && GameInput.x < 535 && GameInput.y > 35 && GameInput.y < 435)
            {
                fTotalElapsedTime = 0;
                inGameComponent clickedItem = null;
                // If several components overlap the point, the last one in BoardComponents is the
                // one removed.
                foreach (inGameComponent inc in BoardComponents)
                {

                    if (inc.CheckCollision(GameInput.x, GameInput.y))
                    {

                        clickedItem = inc;

                    }

                }
                try
                {
                    BoardComponents.Remove(clickedItem);
                }
                catch { 
                }

            }

        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
        /// <summary>
        /// Replaces the base reaction with a timestamped console line.
        /// </summary>
        public override void CollisionBehaviour(inGameComponent inc)
        {
            Console.WriteLine(DateTime.Now.ToString()+" - Clicked in Editor");
        }
    }
}
