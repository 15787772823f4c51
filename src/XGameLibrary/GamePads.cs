#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using XGameLibrary;
using Microsoft.Xna.Framework.Input;
#endregion

namespace XGameLibrary
{
    /// <summary>
    /// An Array to house the GamePadHelpers for all four player indexes.
    /// </summary>
    public class GamePads
    {
        /// <summary>
        /// One helper per player, in PlayerIndex order. This keeps the indexer's cast, 0 to 3,
        /// pointing at the matching pad.
        /// </summary>
        private GamePadHelper[] gamePads = {
                                              new GamePadHelper( PlayerIndex.One ), 
                                              new GamePadHelper( PlayerIndex.Two ), 
                                              new GamePadHelper( PlayerIndex.Three ), 
                                              new GamePadHelper( PlayerIndex.Four ) 
                                          };

        /// <summary>
        /// This indexer should be used to access your GamePadHelpers
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        public GamePadHelper this[PlayerIndex player]
        {
            get { return gamePads[(int)player]; }
        }
        /// <summary>
        /// This methods calls the update method on your four GamePadHelpers
        /// 
        /// This method should be called once a game loop
        /// </summary>
        public void Update()
        {
            // All four helpers are updated every call, whether or not a pad is connected.
            foreach (GamePadHelper gamePad in gamePads)
            {
                gamePad.Update();
            }
        }
    }
}
