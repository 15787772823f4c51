/*
 * Runs the map editor screen around one EditingMap layer. When the layer list is empty, Update
 * loads it through MapManager and calls LoadContent. LoadContent subscribes SaveComponent to the
 * layer's Save event, starts a new MapSave and loads the background and button textures. Every
 * Update then forwards input to the layer and hit-tests the Load button (x 560–640, y 15–60) and
 * the Save button (y 70–100). Hovering sets a flag that Draw uses to overlay a highlight, and a
 * primary click reloads the layers or passes the map list to MapManager.SaveMap. Draw indexes the
 * layer list and uses the loaded textures, so Update must run first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using MainMenuComponent.Common;

namespace Hack_1B2
{
    class GameEditor2D
    {
        Texture2D _BackGroundImage;
        Texture2D[] EditorButtons;
        ContentManager _content;
        ImpageList _CurrentImage;
        ComponentClassTypeEnum _CurrentType;
        ComponentStateEnum _CurrentState;
        /// <summary>
        /// Index of the layer being edited; it starts at 0 and nothing in this class changes it.
        /// </summary>
        int CurrentlyEditingLayer;
        bool DisplayLoad, DisplaySave;
       
        /// <summary>
        /// Collects every component placed through SaveComponent; it is created once in initMapSave
        /// and kept across Load clicks, so components placed after a reload join the same map.
        /// </summary>
        MapSave newmap;
        float fTotalElapsedTime;

        private MapManager MapManager = new MapManager();
        private List<EditingMap> CurrentlyEditingMap = new List<EditingMap>();
        private List<MapSave> maps = new List<MapSave>();

        #region Properties

        public ImpageList CurrentImage
        {
            get
            {
                return _CurrentImage;
            }

        }
        public ComponentClassTypeEnum CurrentType
        {
            get
            {
                return _CurrentType;
            }
        }
        public ComponentStateEnum CurrentState
        {
            get
            {
                return _CurrentState;

            }

        }
        public ContentManager Content
        {
            get
            {

                return _content;
            }
        }
      
        #endregion

        
        public GameEditor2D(Game game)
        {

            _content = new ContentManager(game.Services);
        }
        private void initMapSave()
        {
            // Needs the layer list filled first, because it indexes CurrentlyEditingLayer.
            CurrentlyEditingMap[CurrentlyEditingLayer].Save+=new SaveEventHandler(SaveComponent);
            newmap = new MapSave();
            newmap.MapName = "Map01";
            newmap.MapBackground = "Backgrounds/MapBkgnd1";
            // Each new map starts with these three sprite entries before any components are
            // placed.
            newmap.addsprite(new Sprites("StartPoint", "", 1, 1));
            newmap.addsprite(new Sprites("LaserDot", "", 1, 1));
            newmap.addsprite(new Sprites("zBeam", "", 1, 1));


        }
        private void ReleaseContent()
        {
        }

        public void Update(GameTime gameTime, GameInput GameInput, BoundingBox GameCursor)
        {

            // An empty layer list triggers the initial map load followed by the content load.
            if (CurrentlyEditingMap.Count == 0)
            {


                MapManager.LoadMap(_content, ref CurrentlyEditingMap, this);
                LoadContent();
            }

            CurrentlyEditingMap[CurrentlyEditingLayer].Update(gameTime, GameInput, GameCursor);

            //Check mouse click on Load Button
            if (GameInput.x > 560 && GameInput.x < 640 && GameInput.y > 15 && GameInput.y < 60)
            {
                DisplayLoad = true;
                if (GameInput.Pfire == 1)
                {
                    CurrentlyEditingMap = new List<EditingMap>(); // Force a reset
                    // The reloaded layer gets the Save handler initMapSave gave the first one.
                    MapManager.LoadMap(_content, ref CurrentlyEditingMap, this);
                    CurrentlyEditingMap[CurrentlyEditingLayer].Save += new SaveEventHandler(SaveComponent);

                }
            }
            else
                if (DisplayLoad)
                {
                    DisplayLoad = false;
                }

            //Check mouse click on Save Button
            if (GameInput.x > 560 && GameInput.x < 640 && GameInput.y > 70 && GameInput.y < 100)
            {

                DisplaySave = true;
                if (GameInput.Pfire == 1)
                {
                    // newmap is added once, so repeated saves write it once.
                    if (!maps.Contains(newmap))
                        maps.Add(newmap);
                    // The whole maps list is handed to MapManager on every Save click.
                    MapManager.SaveMap(maps);


                }


            }
            else
                if (DisplaySave)
                {
                    DisplaySave = false;
                }
        }
        public void SaveComponent(string SpriteName, 
            float LocX,
            float LocY, 
            ComponentClassTypeEnum Type,
            ComponentStateEnum State,
            Color colour)
        {

            // Receives the layer's Save event, so each component placed on the board is appended
            // to newmap with its name, position, type, state and colour.
            newmap.addcomponent(new MapComponents(SpriteName, LocX, LocY, Type, State, colour));
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            //Draw Background Image
            spriteBatch.Begin(SpriteBlendMode.None);
            // The background is drawn opaque in its own batch, then the highlights are
            // alpha-blended over it, and the layer is drawn last so its components sit on top.
            spriteBatch.Draw(_BackGroundImage, new Vector2(0, 0), Color.White);
            
            spriteBatch.End();

            if (DisplayLoad)
            {
                DrawLoadHighlight(spriteBatch);
            }
            if (DisplaySave)
            {
                DrawSaveHighlight(spriteBatch);
            }

            CurrentlyEditingMap[CurrentlyEditingLayer].Draw(spriteBatch);



        }
        public void LoadContent()
        {
            initMapSave();

            _BackGroundImage = _content.Load<Texture2D>("Content/Editor/Editor Window-Main");

            EditorButtons = new Texture2D[2];
            EditorButtons[0] = _content.Load<Texture2D>("Content/Editor/LoadHighlighted");
            EditorButtons[1] = _content.Load<Texture2D>("Content/Editor/SaveHighlighted");
        }
        public void DrawLoadHighlight(SpriteBatch spritebatch)
        {
            spritebatch.Begin(SpriteBlendMode.AlphaBlend);

            spritebatch.Draw(EditorButtons[0], new Vector2(560, 15), Color.White);
            spritebatch.End();
        }
        public void DrawSaveHighlight(SpriteBatch spritebatch)
        {
            spritebatch.Begin(SpriteBlendMode.AlphaBlend);

            spritebatch.Draw(EditorButtons[1], new Vector2(560, 70), Color.White);
            spritebatch.End();
        }

    }
}
