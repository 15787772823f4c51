/*
 * Holds one named control's binding: whether it is read as a continuous Stick value or an on/off
 * Switch, which device it reads from, and the key, pad input or mouse input it reads. XGameInput
 * creates one per control name with every binding cleared, then its AssignControlInput overloads
 * fill in one input and set Source to match, and ControlState reads only the field that Source
 * selects.
 */
using Microsoft.Xna.Framework.Input;

namespace XGameLibrary
{
    public class XGameControlInput
    {
        #region Types

        public enum ControlInputSource
        {
            None,
            Gamepad,
            Mouse,
            Keyboard
        }

        public enum ControlInputType
        {
            Stick,
            Switch
        }

        #endregion

        #region Members

        private ControlInputType m_InputType;
        private ControlInputSource m_Source;
        private Keys m_Key;
        private XGameInput.XGameInputPad m_Pad;
        private XGameInput.XGameInputMouse m_Mouse;

        #endregion

        #region Methods

        #region Construction/Destruction

        /// <summary>
        /// Source starts as None, so ControlState returns its -99 default for this control until an
        /// AssignControlInput call succeeds; the type is set here but its public setter can change
        /// it later.
        /// </summary>
        public XGameControlInput( ControlInputType type )
        {
            m_InputType = type;
            m_Key = Keys.None;
            m_Mouse = XGameInput.XGameInputMouse.None;
            m_Pad = XGameInput.XGameInputPad.None;
            m_Source = ControlInputSource.None;
        }

        #endregion

        #endregion

        #region Properties

        public ControlInputType InputType
        {
            get
            {
                return m_InputType;
            }
            set
            {
                m_InputType = value;
            }
        }

        public ControlInputSource Source
        {
            get
            {
                return m_Source;
            }
            set
            {
                m_Source = value;
            }
        }

        public Keys Key
        {
            get
            {
                return m_Key;
            }
            set
            {
                m_Key = value;
            }
        }

        public XGameInput.XGameInputPad Pad
        {
            get
            {
                return m_Pad;
            }
            set
            {
                m_Pad = value;
            }
        }

        public XGameInput.XGameInputMouse Mouse
        {
            get
            {
                return m_Mouse;
            }
            set
            {
                m_Mouse = value;
            }
        }

        #endregion
    }
}
