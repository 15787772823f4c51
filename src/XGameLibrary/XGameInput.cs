/*
 * Maps named game controls to physical inputs for up to four players and reads them back as
 * floats. Each player has its own dictionary from control name to an XGameControlInput;
 * AddPlayerControl creates an entry, an AssignControlInput overload binds it to a gamepad input,
 * mouse input or key after checking that the input fits the control's Stick or Switch type, and
 * ControlState reads the live device value. Gamepad values come from the shared m_GamePads object,
 * whose own Update is called from this component's Update, while keyboard and mouse are polled
 * directly inside ControlState. ResetMappings drops a player's whole table.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.Diagnostics;

namespace XGameLibrary
{
    public class XGameInput : GameComponent
    {

        #region Types

        /// <summary>
        /// Mouse inputs a control can bind to; ValidateControlType lets Stick controls take only
        /// MouseX and MouseY and Switch controls only the three buttons, so None passes for neither
        /// type.
        /// </summary>
        public enum XGameInputMouse
        {
            None,
            MouseX,
            MouseY,
            MouseLeftButton,
            MouseMiddleButton,
            MouseRightButton
        }

        /// <summary>
        /// Gamepad inputs; None is the cleared value a new control starts with and is rejected by
        /// ValidateControlType for both control types. LeftTrigger and RightTrigger are accepted by
        /// both types, and ControlState then reads a position or a pressed flag depending on the
        /// type.
        /// </summary>
        public enum XGameInputPad
        {
            None,
            Start,
            Back,
            A,
            B,
            X,
            Y,
            Up,
            Down,
            Left,
            Right,
            LeftTrigger,
            RightTrigger,
            ThumbstickLeftX,
            ThumbstickLeftY,
            ThumbstickRightX,
            ThumbstickRightY
        }

        /// <summary>
        /// Result codes of AddPlayerControl and the AssignControlInput overloads; on any value
        /// other than None the mapping is left unchanged.
        /// </summary>
        public enum XGameInputError
        {
            None,
            ControlExists,
            UndefinedControl,
            BadControlSourceType
        }

        #endregion

        #region Members

        /// <summary>
        /// Gamepad state source shared by all players, indexed by PlayerIndex in ControlState and
        /// updated from this component's Update.
        /// </summary>
        private GamePads m_GamePads;
        /// <summary>
        /// One table per player from control name to binding; keys use the default string comparer,
        /// so names are case-sensitive, and the four tables are independent, so the same name can
        /// hold different bindings for each player.
        /// </summary>
        private Dictionary<string, XGameControlInput> m_Player1ControlInputs;
        private Dictionary<string, XGameControlInput> m_Player2ControlInputs;
        private Dictionary<string, XGameControlInput> m_Player3ControlInputs;
        private Dictionary<string, XGameControlInput> m_Player4ControlInputs;

        #endregion

        #region Methods

        /// <summary>
        /// Returns the current value of a player's named control: 1 or 0 for switch-style inputs, a
        /// device-reported value for thumbsticks and for triggers on Stick controls, and a fraction
        /// of the window size for mouse axes. An unknown name throws KeyNotFoundException from the
        /// dictionary indexer, and a control whose Source or bound input is None falls through
        /// every case and returns -99.
        /// </summary>
        public float ControlState( PlayerIndex player, string control )
        {
            // Placeholder values; the first switch overwrites source and type for each of the four
            // PlayerIndex values, and the later switches overwrite the bound input before it is
            // read.
            XGameControlInput.ControlInputSource source = XGameControlInput.ControlInputSource.Gamepad;
            XGameControlInput.ControlInputType type = XGameControlInput.ControlInputType.Stick;
            // -99 stays as the result when nothing below assigns output, e.g. a control just added
            // with AddPlayerControl whose Source is still None.
            float output = -99.0f;
            XGameInput.XGameInputPad inputPad = XGameInput.XGameInputPad.A;
            XGameInput.XGameInputMouse inputMouse = XGameInput.XGameInputMouse.MouseX;
            Microsoft.Xna.Framework.Input.KeyboardState keyboard;
            Microsoft.Xna.Framework.Input.Keys key = Microsoft.Xna.Framework.Input.Keys.None;

            // The binding is looked up here for source and type, then again inside the chosen
            // source branch for the specific input.
            switch ( player )
            {
                case PlayerIndex.One:
                    source = m_Player1ControlInputs[control].Source;
                    type = m_Player1ControlInputs[control].InputType;
                    break;
                case PlayerIndex.Two:
                    source = m_Player2ControlInputs[control].Source;
                    type = m_Player2ControlInputs[control].InputType;
                    break;
                case PlayerIndex.Three:
                    source = m_Player3ControlInputs[control].Source;
                    type = m_Player3ControlInputs[control].InputType;
                    break;
                case PlayerIndex.Four:
                    source = m_Player4ControlInputs[control].Source;
                    type = m_Player4ControlInputs[control].InputType;
                    break;
            }

            // Only the field matching Source is read, so stale Pad, Key or Mouse values left from
            // an earlier assignment of another source have no effect.
            switch ( source )
            {
                case XGameControlInput.ControlInputSource.Gamepad:
                    switch ( player )
                    {
                        case PlayerIndex.One:
                            inputPad = m_Player1ControlInputs[control].Pad;
                            break;
                        case PlayerIndex.Two:
                            inputPad = m_Player2ControlInputs[control].Pad;
                            break;
                        case PlayerIndex.Three:
                            inputPad = m_Player3ControlInputs[control].Pad;
                            break;
                        case PlayerIndex.Four:
                            inputPad = m_Player4ControlInputs[control].Pad;
                            break;
                    }

                    // Digital buttons and the d-pad give exactly 1 when pressed and 0 otherwise;
                    // there is no case for None, so an unassigned pad input keeps -99.
                    switch ( inputPad )
                    {
                        case XGameInput.XGameInputPad.Start:
                            if ( m_GamePads[player].StartPressed )
                                output = 1.0f;
                            else
                                output = 0.0f;
                            break;
                        case XGameInput.XGameInputPad.Back:
                            if ( m_GamePads[player].BackPressed )
                                output = 1.0f;
                            else
                                output = 0.0f;
                            break;
                        case XGameInput.XGameInputPad.A:
                            if ( m_GamePads[player].APressed )
                                output = 1.0f;
                            else
                                output = 0.0f;
                            break;
                        case XGameInput.XGameInputPad.B:
                            if ( m_GamePads[player].BPressed )
                                output = 1.0f;
                            else
                                output = 0.0f;
                            break;
                        case XGameInput.XGameInputPad.X:
                            if ( m_GamePads[player].XPressed )
                                output = 1.0f;
                            else
                                output = 0.0f;
                            break;
                        case XGameInput.XGameInputPad.Y:
                            if ( m_GamePads[player].YPressed )
                                output = 1.0f;
                            else
                                output = 0.0f;
                            break;
                        case XGameInput.XGameInputPad.Up:
                            if ( m_GamePads[player].UpPressed )
                                output = 1.0f;
                            else
                                output = 0.0f;
                            break;
                        case XGameInput.XGameInputPad.Down:
                            if ( m_GamePads[player].DownPressed )
                                output = 1.0f;
                            else
                                output = 0.0f;
                            break;
                        case XGameInput.XGameInputPad.Left:
                            if ( m_GamePads[player].LeftPressed )
                                output = 1.0f;
                            else
                                output = 0.0f;
                            break;
                        case XGameInput.XGameInputPad.Right:
                            if ( m_GamePads[player].RightPressed )
                                output = 1.0f;
                            else
                                output = 0.0f;
                            break;
                        case XGameInput.XGameInputPad.LeftTrigger:
                            // Triggers are the one pad input valid for both types: a Stick control
                            // returns the trigger position as given by m_GamePads, while a Switch
                            // control collapses it to 1 or 0 using the pressed flag.
                            if ( type == XGameControlInput.ControlInputType.Stick )
                                output = m_GamePads[player].LeftTriggerPosition;
                            else
                            {
                                if ( m_GamePads[player].LeftTriggerPressed )
                                    output = 1.0f;
                                else
                                    output = 0.0f;
                            }
                            break;
                        case XGameInput.XGameInputPad.RightTrigger:
                            if ( type == XGameControlInput.ControlInputType.Stick )
                                output = m_GamePads[player].RightTriggerPosition;
                            else
                            {
                                if ( m_GamePads[player].RightTriggerPressed )
                                    output = 1.0f;
                                else
                                    output = 0.0f;
                            }
                            break;
                        case XGameInput.XGameInputPad.ThumbstickLeftX:
                            // Thumbstick axes are returned as m_GamePads reports them whatever the
                            // control type, though ValidateControlType only lets Stick controls
                            // bind them.
                            output = m_GamePads[player].ThumbStickLeftX;
                            break;
                        case XGameInput.XGameInputPad.ThumbstickLeftY:
                            // The Y axes are sign-flipped before returning, e.g. a reported 0.75
                            // comes back as -0.75; the X axes pass through unchanged.
                            output = m_GamePads[player].ThumbStickLeftY * -1.0f;
                            break;
                        case XGameInput.XGameInputPad.ThumbstickRightX:
                            output = m_GamePads[player].ThumbStickRightX;
                            break;
                        case XGameInput.XGameInputPad.ThumbstickRightY:
                            output = m_GamePads[player].ThumbStickRightY * -1.0f;
                            break;
                    }
                    break;
                // Keyboard branch: the key is fetched from the player's table the same way as the
                // pad input above.
                case XGameControlInput.ControlInputSource.Keyboard:
                    switch ( player )
                    {
                        case PlayerIndex.One:
                            key = m_Player1ControlInputs[control].Key;
                            break;
                        case PlayerIndex.Two:
                            key = m_Player2ControlInputs[control].Key;
                            break;
                        case PlayerIndex.Three:
                            key = m_Player3ControlInputs[control].Key;
                            break;
                        case PlayerIndex.Four:
                            key = m_Player4ControlInputs[control].Key;
                            break;
                    }

                    // The keyboard is sampled directly at call time rather than through Update, so
                    // the value reflects the moment ControlState runs; keyboard-sourced controls
                    // yield only 1 or 0.
                    keyboard = Microsoft.Xna.Framework.Input.Keyboard.GetState();
                    if ( keyboard.IsKeyDown( key ) )
                        output = 1.0f;
                    else
                        output = 0.0f;
                    break;
                // Mouse input is not per player: every player's mouse-bound control reads the same
                // system cursor and buttons.
                case XGameControlInput.ControlInputSource.Mouse:
                    switch ( player )
                    {
                        case PlayerIndex.One:
                            inputMouse = m_Player1ControlInputs[control].Mouse;
                            break;
                        case PlayerIndex.Two:
                            inputMouse = m_Player2ControlInputs[control].Mouse;
                            break;
                        case PlayerIndex.Three:
                            inputMouse = m_Player3ControlInputs[control].Mouse;
                            break;
                        case PlayerIndex.Four:
                            inputMouse = m_Player4ControlInputs[control].Mouse;
                            break;
                    }

                    // Each case takes its own Mouse.GetState snapshot; None falls into default and
                    // leaves -99.
                    switch ( inputMouse )
                    {
                        case XGameInput.XGameInputMouse.MouseLeftButton:
                            Microsoft.Xna.Framework.Input.MouseState mouseLeft = Microsoft.Xna.Framework.Input.Mouse.GetState();
                            if ( mouseLeft.LeftButton == Microsoft.Xna.Framework.Input.ButtonState.Pressed )
                                output = 1.0f;
                            else
                                output = 0.0f;
                            break;
                        case XGameInput.XGameInputMouse.MouseMiddleButton:
                            Microsoft.Xna.Framework.Input.MouseState mouseMiddle = Microsoft.Xna.Framework.Input.Mouse.GetState();
                            if ( mouseMiddle.MiddleButton == Microsoft.Xna.Framework.Input.ButtonState.Pressed )
                                output = 1.0f;
                            else
                                output = 0.0f;
                            break;
                        case XGameInput.XGameInputMouse.MouseRightButton:
                            Microsoft.Xna.Framework.Input.MouseState mouseRight = Microsoft.Xna.Framework.Input.Mouse.GetState();
                            if ( mouseRight.RightButton == Microsoft.Xna.Framework.Input.ButtonState.Pressed )
                                output = 1.0f;
                            else
                                output = 0.0f;
                            break;
                        case XGameInput.XGameInputMouse.MouseX:
                            Microsoft.Xna.Framework.Input.MouseState mouseX = Microsoft.Xna.Framework.Input.Mouse.GetState();
                            // Converts the pixel X to a fraction of the client width, e.g. X 200
                            // in an 800-pixel-wide window gives 0.25; this depends on the Game
                            // passed to the constructor.
                            output = (float)mouseX.X / this.Game.Window.ClientBounds.Width;
                            break;
                        case XGameInput.XGameInputMouse.MouseY:
                            Microsoft.Xna.Framework.Input.MouseState mouseY = Microsoft.Xna.Framework.Input.Mouse.GetState();
                            // Same scaling on the vertical axis, e.g. Y 300 in a 600-pixel-high
                            // window gives 0.5; unlike the thumbstick Y axes it is not
                            // sign-flipped.
                            output = (float)mouseY.Y / this.Game.Window.ClientBounds.Height;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            return output;
        }

        /// <summary>
        /// Creates a control with every binding cleared and the given type for one player. A
        /// duplicate name returns ControlExists and keeps the existing binding untouched; a null
        /// name makes the dictionary throw ArgumentNullException. The new control reads as -99 in
        /// ControlState until an AssignControlInput overload binds it.
        /// </summary>
        public XGameInput.XGameInputError AddPlayerControl( PlayerIndex player, string name, XGameControlInput.ControlInputType type )
        {
            XGameInputError error = XGameInputError.None;
            // Each player case is identical apart from which table it touches; PlayerIndex has
            // exactly these four values, so every call lands in one case.
            switch ( player )
            {
                case PlayerIndex.One:
                    // The ContainsKey test turns a duplicate into an error code instead of the
                    // ArgumentException that Dictionary.Add throws for an existing key.
                    if ( false == m_Player1ControlInputs.ContainsKey( name ) )
                        m_Player1ControlInputs.Add( name, new XGameControlInput( type ) );
                    else
                        error = XGameInputError.ControlExists;
                    break;
                case PlayerIndex.Two:
                    if ( false == m_Player2ControlInputs.ContainsKey( name ) )
                        m_Player2ControlInputs.Add( name, new XGameControlInput( type ) );
                    else
                        error = XGameInputError.ControlExists;
                    break;
                case PlayerIndex.Three:
                    if ( false == m_Player3ControlInputs.ContainsKey( name ) )
                        m_Player3ControlInputs.Add( name, new XGameControlInput( type ) );
                    else
                        error = XGameInputError.ControlExists;
                    break;
                case PlayerIndex.Four:
                    if ( false == m_Player4ControlInputs.ContainsKey( name ) )
                        m_Player4ControlInputs.Add( name, new XGameControlInput( type ) );
                    else
                        error = XGameInputError.ControlExists;
                    break;
            }

            return error;
        }

        /// <summary>
        /// Binds a player's control to a mouse input. The control must already exist (else
        /// UndefinedControl) and the input must suit its type (else BadControlSourceType); only on
        /// success are Mouse and Source written, and Pad and Key keep whatever they held.
        /// </summary>
        public XGameInput.XGameInputError AssignControlInput( PlayerIndex player, string control, XGameInput.XGameInputMouse mouse )
        {
            XGameInput.XGameInputError error = XGameInputError.None;

            switch ( player )
            {
                case PlayerIndex.One:
                    if ( m_Player1ControlInputs.ContainsKey( control ) )
                    {
                        // ValidateControlType indexes the same dictionary again, which cannot
                        // throw here because ContainsKey has just passed.
                        if ( ValidateControlType( player, control, mouse ) )
                        {
                            m_Player1ControlInputs[control].Mouse = mouse;
                            // Setting Source is what moves ControlState to the mouse branch; e.g.
                            // a Stick control bound to MouseX then returns the horizontal window
                            // fraction.
                            m_Player1ControlInputs[control].Source = XGameControlInput.ControlInputSource.Mouse;
                        }
                        else
                            error = XGameInputError.BadControlSourceType;
                    }
                    else
                        error = XGameInputError.UndefinedControl;
                    break;
                case PlayerIndex.Two:
                    if ( m_Player2ControlInputs.ContainsKey( control ) )
                    {
                        if ( ValidateControlType( player, control, mouse ) )
                        {
                            m_Player2ControlInputs[control].Mouse = mouse;
                            m_Player2ControlInputs[control].Source = XGameControlInput.ControlInputSource.Mouse;
                        }
                        else
                            error = XGameInputError.BadControlSourceType;
                    }
                    else
                        error = XGameInputError.UndefinedControl;
                    break;
                case PlayerIndex.Three:
                    if ( m_Player3ControlInputs.ContainsKey( control ) )
                    {
                        if ( ValidateControlType( player, control, mouse ) )
                        {
                            m_Player3ControlInputs[control].Mouse = mouse;
                            m_Player3ControlInputs[control].Source = XGameControlInput.ControlInputSource.Mouse;
                        }
                        else
                            error = XGameInputError.BadControlSourceType;
                    }
                    else
                        error = XGameInputError.UndefinedControl;
                    break;
                case PlayerIndex.Four:
                    if ( m_Player4ControlInputs.ContainsKey( control ) )
                    {
                        if ( ValidateControlType( player, control, mouse ) )
                        {
                            m_Player4ControlInputs[control].Mouse = mouse;
                            m_Player4ControlInputs[control].Source = XGameControlInput.ControlInputSource.Mouse;
                        }
                        else
                            error = XGameInputError.BadControlSourceType;
                    }
                    else
                        error = XGameInputError.UndefinedControl;
                    break;
            }

            return error;
        }

        /// <summary>
        /// Gamepad counterpart with the same checks and error codes as the mouse overload, writing
        /// Pad and switching Source to Gamepad. For example binding ThumbstickLeftX to a Switch
        /// control returns BadControlSourceType, while binding LeftTrigger succeeds for either
        /// type.
        /// </summary>
        public XGameInput.XGameInputError AssignControlInput( PlayerIndex player, string control, XGameInput.XGameInputPad pad )
        {
            XGameInput.XGameInputError error = XGameInputError.None;

            switch ( player )
            {
                case PlayerIndex.One:
                    if ( m_Player1ControlInputs.ContainsKey( control ) )
                    {
                        if ( ValidateControlType( player, control, pad ) )
                        {
                            m_Player1ControlInputs[control].Pad = pad;
                            m_Player1ControlInputs[control].Source = XGameControlInput.ControlInputSource.Gamepad;
                        }
                        else
                            error = XGameInputError.BadControlSourceType;
                    }
                    else
                        error = XGameInputError.UndefinedControl;
                    break;
                case PlayerIndex.Two:
                    if ( m_Player2ControlInputs.ContainsKey( control ) )
                    {
                        if ( ValidateControlType( player, control, pad ) )
                        {
                            m_Player2ControlInputs[control].Pad = pad;
                            m_Player2ControlInputs[control].Source = XGameControlInput.ControlInputSource.Gamepad;
                        }
                        else
                            error = XGameInputError.BadControlSourceType;
                    }
                    else
                        error = XGameInputError.UndefinedControl;
                    break;
                case PlayerIndex.Three:
                    if ( m_Player3ControlInputs.ContainsKey( control ) )
                    {
                        if ( ValidateControlType( player, control, pad ) )
                        {
                            m_Player3ControlInputs[control].Pad = pad;
                            m_Player3ControlInputs[control].Source = XGameControlInput.ControlInputSource.Gamepad;
                        }
                        else
                            error = XGameInputError.BadControlSourceType;
                    }
                    else
                        error = XGameInputError.UndefinedControl;
                    break;
                case PlayerIndex.Four:
                    if ( m_Player4ControlInputs.ContainsKey( control ) )
                    {
                        if ( ValidateControlType( player, control, pad ) )
                        {
                            m_Player4ControlInputs[control].Pad = pad;
                            m_Player4ControlInputs[control].Source = XGameControlInput.ControlInputSource.Gamepad;
                        }
                        else
                            error = XGameInputError.BadControlSourceType;
                    }
                    else
                        error = XGameInputError.UndefinedControl;
                    break;
            }

            return error;
        }

        /// <summary>
        /// Keyboard counterpart: the type check is inline rather than through ValidateControlType
        /// and accepts only Switch controls, which matches ControlState turning a key into 1 or 0;
        /// a Stick control returns BadControlSourceType. The key value itself is not checked, so
        /// Keys.None is accepted.
        /// </summary>
        public XGameInput.XGameInputError AssignControlInput( PlayerIndex player, string control, Microsoft.Xna.Framework.Input.Keys keys )
        {
            XGameInput.XGameInputError error = XGameInputError.None;

            switch ( player )
            {
                case PlayerIndex.One:
                    if ( m_Player1ControlInputs.ContainsKey( control ) )
                    {
                        // InputType is read directly, so a control added as Stick can be
                        // keyboard-bound only after its public InputType setter is changed to
                        // Switch.
                        if ( m_Player1ControlInputs[control].InputType == XGameControlInput.ControlInputType.Switch )
                        {
                            m_Player1ControlInputs[control].Key = keys;
                            m_Player1ControlInputs[control].Source = XGameControlInput.ControlInputSource.Keyboard;
                        }
                        else
                            error = XGameInputError.BadControlSourceType;
                    }
                    else
                        error = XGameInputError.UndefinedControl;
                    break;
                case PlayerIndex.Two:
                    if ( m_Player2ControlInputs.ContainsKey( control ) )
                    {
                        if ( m_Player2ControlInputs[control].InputType == XGameControlInput.ControlInputType.Switch )
                        {
                            m_Player2ControlInputs[control].Key = keys;
                            m_Player2ControlInputs[control].Source = XGameControlInput.ControlInputSource.Keyboard;
                        }
                        else
                            error = XGameInputError.BadControlSourceType;
                    }
                    else
                        error = XGameInputError.UndefinedControl;
                    break;
                case PlayerIndex.Three:
                    if ( m_Player3ControlInputs.ContainsKey( control ) )
                    {
                        if ( m_Player3ControlInputs[control].InputType == XGameControlInput.ControlInputType.Switch )
                        {
                            m_Player3ControlInputs[control].Key = keys;
                            m_Player3ControlInputs[control].Source = XGameControlInput.ControlInputSource.Keyboard;
                        }
                        else
                            error = XGameInputError.BadControlSourceType;
                    }
                    else
                        error = XGameInputError.UndefinedControl;
                    break;
                case PlayerIndex.Four:
                    if ( m_Player4ControlInputs.ContainsKey( control ) )
                    {
                        if ( m_Player4ControlInputs[control].InputType == XGameControlInput.ControlInputType.Switch )
                        {
                            m_Player4ControlInputs[control].Key = keys;
                            m_Player4ControlInputs[control].Source = XGameControlInput.ControlInputSource.Keyboard;
                        }
                        else
                            error = XGameInputError.BadControlSourceType;
                    }
                    else
                        error = XGameInputError.UndefinedControl;
                    break;
            }

            return error;
        }

        /// <summary>
        /// Removes every control name for one player, not just the bindings; afterward ControlState
        /// on any of that player's old names throws KeyNotFoundException until AddPlayerControl
        /// recreates it. Other players' tables are unaffected.
        /// </summary>
        public void ResetMappings( PlayerIndex player )
        {
            switch ( player )
            {
                case PlayerIndex.One:
                    m_Player1ControlInputs.Clear();
                    break;
                case PlayerIndex.Two:
                    m_Player2ControlInputs.Clear();
                    break;
                case PlayerIndex.Three:
                    m_Player3ControlInputs.Clear();
                    break;
                case PlayerIndex.Four:
                    m_Player4ControlInputs.Clear();
                    break;
            }
        }

        #region Construction/Destruction

        /// <summary>
        /// Starts with four empty tables, so each control must be added and assigned before
        /// ControlState can read it. The Game is held by the base class and supplies the window
        /// size when scaling mouse axes.
        /// </summary>
        public XGameInput( Game game )
            : base( game )
        {
            m_GamePads = new GamePads();
            m_Player1ControlInputs = new Dictionary<string, XGameControlInput>();
            m_Player2ControlInputs = new Dictionary<string, XGameControlInput>();
            m_Player3ControlInputs = new Dictionary<string, XGameControlInput>();
            m_Player4ControlInputs = new Dictionary<string, XGameControlInput>();
        }

        #endregion

        #endregion

        #region Private

        #region Methods

        /// <summary>
        /// Decides whether a pad input fits the control's type: Stick allows the four thumbstick
        /// axes and both triggers, Switch allows the face buttons, d-pad, Start, Back and both
        /// triggers. Anything else, including None, returns false. Callers must already know the
        /// name exists, because the indexer below throws otherwise.
        /// </summary>
        private bool ValidateControlType( PlayerIndex player, string control, XGameInput.XGameInputPad pad )
        {
            bool ret = false;
            // Placeholder overwritten by the lookup for each of the four PlayerIndex values.
            XGameControlInput.ControlInputType type = XGameControlInput.ControlInputType.Switch;

            switch ( player )
            {
                case PlayerIndex.One:
                    type = m_Player1ControlInputs[control].InputType;
                    break;
                case PlayerIndex.Two:
                    type = m_Player2ControlInputs[control].InputType;
                    break;
                case PlayerIndex.Three:
                    type = m_Player3ControlInputs[control].InputType;
                    break;
                case PlayerIndex.Four:
                    type = m_Player4ControlInputs[control].InputType;
                    break;
            }

            switch ( type )
            {
                case XGameControlInput.ControlInputType.Stick:
                    // Triggers appear in both lists, which is why ControlState checks the type
                    // again when reading them.
                    if ( ( pad == XGameInput.XGameInputPad.ThumbstickLeftX ) ||
                        ( pad == XGameInput.XGameInputPad.ThumbstickLeftY ) ||
                        ( pad == XGameInput.XGameInputPad.ThumbstickRightX ) ||
                        ( pad == XGameInput.XGameInputPad.ThumbstickRightY ) ||
                        ( pad == XGameInput.XGameInputPad.LeftTrigger ) ||
                        ( pad == XGameInput.XGameInputPad.RightTrigger ) )
                        ret = true;
                    break;
                case XGameControlInput.ControlInputType.Switch:
                    if ( ( pad == XGameInput.XGameInputPad.A ) ||
                        ( pad == XGameInput.XGameInputPad.B ) ||
                        ( pad == XGameInput.XGameInputPad.X ) ||
                        ( pad == XGameInput.XGameInputPad.Y ) ||
                        ( pad == XGameInput.XGameInputPad.Left ) ||
                        ( pad == XGameInput.XGameInputPad.Right ) ||
                        ( pad == XGameInput.XGameInputPad.Up ) ||
                        ( pad == XGameInput.XGameInputPad.Down ) ||
                        ( pad == XGameInput.XGameInputPad.Start ) ||
                        ( pad == XGameInput.XGameInputPad.Back ) ||
                        ( pad == XGameInput.XGameInputPad.LeftTrigger ) ||
                        ( pad == XGameInput.XGameInputPad.RightTrigger ) )
                        ret = true;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Mouse version of the same check: Stick takes MouseX or MouseY, Switch takes the left,
        /// middle or right button, and None fails for both; the same existence precondition
        /// applies.
        /// </summary>
        private bool ValidateControlType( PlayerIndex player, string control, XGameInput.XGameInputMouse mouse )
        {
            bool ret = false;
            XGameControlInput.ControlInputType type = XGameControlInput.ControlInputType.Switch;

            switch ( player )
            {
                case PlayerIndex.One:
                    type = m_Player1ControlInputs[control].InputType;
                    break;
                case PlayerIndex.Two:
                    type = m_Player2ControlInputs[control].InputType;
                    break;
                case PlayerIndex.Three:
                    type = m_Player3ControlInputs[control].InputType;
                    break;
                case PlayerIndex.Four:
                    type = m_Player4ControlInputs[control].InputType;
                    break;
            }

            switch ( type )
            {
                case XGameControlInput.ControlInputType.Stick:
                    // Axes only for Stick; in ControlState these give the cursor position as a
                    // fraction of the window.
                    if ( ( mouse == XGameInput.XGameInputMouse.MouseX ) ||
                        ( mouse == XGameInput.XGameInputMouse.MouseY ) )
                        ret = true;
                    break;
                case XGameControlInput.ControlInputType.Switch:
                    if ( ( mouse == XGameInput.XGameInputMouse.MouseLeftButton ) ||
                        ( mouse == XGameInput.XGameInputMouse.MouseMiddleButton ) ||
                        ( mouse == XGameInput.XGameInputMouse.MouseRightButton ) )
                        ret = true;
                    break;
            }
            return ret;
        }

        private bool ControlAlreadyMapped( XGameInput.XGameInputMouse mouse )
        {
            bool found = false;

            foreach ( KeyValuePair<string, XGameControlInput> kvp in m_Player1ControlInputs )
            {
                if ( kvp.Value.Mouse == mouse )
                {
                    found = true;
                    break;
                }
            }

            if ( false == found )
            {
                foreach ( KeyValuePair<string, XGameControlInput> kvp in m_Player2ControlInputs )
                {
                    if ( kvp.Value.Mouse == mouse )
                    {
                        found = true;
                        break;
                    }
                }

                if ( false == found )
                {
                    foreach ( KeyValuePair<string, XGameControlInput> kvp in m_Player3ControlInputs )
                    {
                        if ( kvp.Value.Mouse == mouse )
                        {
                            found = true;
                            break;
                        }
                    }

                    if ( false == found )
                    {
                        foreach ( KeyValuePair<string, XGameControlInput> kvp in m_Player4ControlInputs )
                        {
                            if ( kvp.Value.Mouse == mouse )
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                }
            }

            return found;
        }

        private bool ControlAlreadyMapped( PlayerIndex player, XGameInput.XGameInputPad pad )
        {
            bool found = false;

            switch ( player )
            {
                case PlayerIndex.One:
                    foreach ( KeyValuePair<string, XGameControlInput> kvp in m_Player1ControlInputs )
                    {
                        if ( kvp.Value.Pad == pad )
                        {
                            found = true;
                            break;
                        }
                    }
                    break;
                case PlayerIndex.Two:
                    foreach ( KeyValuePair<string, XGameControlInput> kvp in m_Player2ControlInputs )
                    {
                        if ( kvp.Value.Pad == pad )
                        {
                            found = true;
                            break;
                        }
                    }
                    break;
                case PlayerIndex.Three:
                    foreach ( KeyValuePair<string, XGameControlInput> kvp in m_Player3ControlInputs )
                    {
                        if ( kvp.Value.Pad == pad )
                        {
                            found = true;
                            break;
                        }
                    }
                    break;
                case PlayerIndex.Four:
                    foreach ( KeyValuePair<string, XGameControlInput> kvp in m_Player4ControlInputs )
                    {
                        if ( kvp.Value.Pad == pad )
                        {
                            found = true;
                            break;
                        }
                    }
                    break;
            }

            return found;
        }

        private bool ControlAlreadyMapped( Microsoft.Xna.Framework.Input.Keys key )
        {
            bool found = false;

            foreach ( KeyValuePair<string, XGameControlInput> kvp in m_Player1ControlInputs )
            {
                if ( ( kvp.Value.InputType == XGameControlInput.ControlInputType.Switch ) && ( kvp.Value.Key == key ) )
                {
                    found = true;
                    break;
                }
            }

            if ( false == found )
            {
                foreach ( KeyValuePair<string, XGameControlInput> kvp in m_Player2ControlInputs )
                {
                    if ( ( kvp.Value.InputType == XGameControlInput.ControlInputType.Switch ) && ( kvp.Value.Key == key ) )
                    {
                        found = true;
                        break;
                    }
                }

                if ( false == found )
                {
                    foreach ( KeyValuePair<string, XGameControlInput> kvp in m_Player3ControlInputs )
                    {
                        if ( ( kvp.Value.InputType == XGameControlInput.ControlInputType.Switch ) && ( kvp.Value.Key == key ) )
                        {
                            found = true;
                            break;
                        }
                    }

                    if ( false == found )
                    {
                        foreach ( KeyValuePair<string, XGameControlInput> kvp in m_Player4ControlInputs )
                        {
                            if ( ( kvp.Value.InputType == XGameControlInput.ControlInputType.Switch ) && ( kvp.Value.Key == key ) )
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                }
            }

            return found;
        }

        #endregion

        #endregion

        #region Override & Inherited Methods

        #region IDisposable

        /// <summary>
        /// Base disposal runs first, then all tables and the gamepad object are dropped, so any
        /// later call to ControlState, the Add or Assign methods, ResetMappings or Update hits a
        /// null field and throws NullReferenceException.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );

            m_Player1ControlInputs = null;
            m_Player2ControlInputs = null;
            m_Player3ControlInputs = null;
            m_Player4ControlInputs = null;
            m_GamePads = null;
        }

        #endregion

        #region IUpdateable

        /// <summary>
        /// Runs when the game updates the component, e.g. once per frame after it is added to
        /// Game.Components, and passes the tick on to m_GamePads.Update; keyboard and mouse need no
        /// step here because ControlState samples them itself.
        /// </summary>
        public override void Update( GameTime gametime )
        {
            base.Update( gametime );
            m_GamePads.Update();
        }

        #endregion

        #endregion
    }
}
