/*
 * Stores one gamepad's state once per Update and exposes its buttons, D-pad, triggers and sticks
 * as properties read from that stored snapshot. Every property reads the state taken by the last
 * Update, so all values stay fixed between calls and agree with one another within a frame. Before
 * the first Update they read a default GamePadState.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace XGameLibrary
{
    /// <summary>
    /// Holds one player's pad state, read once per Update, and answers XGameInput's reads from it.
    /// A pad that is not connected reads as nothing pressed and every axis at 0.
    /// </summary>
    public class GamePadHelper
    {
        private PlayerIndex m_Player;
        private GamePadState m_State;

        public GamePadHelper( PlayerIndex player )
        {
            m_Player = player;
        }

        public void Update()
        {
            // Reading here rather than in each getter keeps a frame's reads consistent with one
            // another.
            m_State = GamePad.GetState( m_Player );
        }

        public bool StartPressed { get { return m_State.IsButtonDown( Buttons.Start ); } }
        public bool BackPressed { get { return m_State.IsButtonDown( Buttons.Back ); } }
        public bool APressed { get { return m_State.IsButtonDown( Buttons.A ); } }
        public bool BPressed { get { return m_State.IsButtonDown( Buttons.B ); } }
        public bool XPressed { get { return m_State.IsButtonDown( Buttons.X ); } }
        public bool YPressed { get { return m_State.IsButtonDown( Buttons.Y ); } }
        public bool UpPressed { get { return m_State.IsButtonDown( Buttons.DPadUp ); } }
        public bool DownPressed { get { return m_State.IsButtonDown( Buttons.DPadDown ); } }
        public bool LeftPressed { get { return m_State.IsButtonDown( Buttons.DPadLeft ); } }
        public bool RightPressed { get { return m_State.IsButtonDown( Buttons.DPadRight ); } }
        /// <summary>
        /// These report the triggers as buttons; the Position properties below give their analog
        /// travel, from 0 to 1.
        /// </summary>
        public bool LeftTriggerPressed { get { return m_State.IsButtonDown( Buttons.LeftTrigger ); } }
        public bool RightTriggerPressed { get { return m_State.IsButtonDown( Buttons.RightTrigger ); } }

        public float LeftTriggerPosition { get { return m_State.Triggers.Left; } }
        public float RightTriggerPosition { get { return m_State.Triggers.Right; } }
        /// <summary>
        /// Thumbstick axes run from -1 to 1.
        /// </summary>
        public float ThumbStickLeftX { get { return m_State.ThumbSticks.Left.X; } }
        public float ThumbStickLeftY { get { return m_State.ThumbSticks.Left.Y; } }
        public float ThumbStickRightX { get { return m_State.ThumbSticks.Right.X; } }
        public float ThumbStickRightY { get { return m_State.ThumbSticks.Right.Y; } }
    }
}
