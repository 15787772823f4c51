/*
 * Binds player one's mouse axes, both mouse buttons and the E and N keys to named controls in the
 * given XGameInput, and each Update turns their readings into pixel coordinates and one-frame
 * presses. The constructor registers every name that Update later reads. Each switch keeps its own
 * held flag between calls, so Update should run once per frame for a press to last exactly one
 * frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XGameLibrary;

namespace Hack_1B2
{
    /// <summary>
    /// Player one's controls, read through XGameInput: the pointer in window pixels, and four
    /// switches that read 1 only in the frame they go down and 0 otherwise.
    /// </summary>
    class GameInput
    {
        /// <summary>
        /// Public and writable: the editor tests set them directly, and the next Update overwrites
        /// all six.
        /// </summary>
        public float x, y;
        public float Pfire, Sfire, Edit, Next;

        private XGameInput m_Input;
        /// <summary>
        /// Whether each switch was down at the previous Update.
        /// </summary>
        private bool m_PfireHeld, m_SfireHeld, m_EditHeld, m_NextHeld;

        public GameInput(XGameInput input)
        {
            // Each control is added as Stick or Switch before it is assigned, because assignment
            // needs the name to exist and the source to suit its type: mouse axes for Stick,
            // buttons and keys for Switch.
            m_Input = input;
            m_Input.AddPlayerControl(PlayerIndex.One, "x", XGameControlInput.ControlInputType.Stick);
            m_Input.AssignControlInput(PlayerIndex.One, "x", XGameInput.XGameInputMouse.MouseX);
            m_Input.AddPlayerControl(PlayerIndex.One, "y", XGameControlInput.ControlInputType.Stick);
            m_Input.AssignControlInput(PlayerIndex.One, "y", XGameInput.XGameInputMouse.MouseY);
            m_Input.AddPlayerControl(PlayerIndex.One, "Pfire", XGameControlInput.ControlInputType.Switch);
            m_Input.AssignControlInput(PlayerIndex.One, "Pfire", XGameInput.XGameInputMouse.MouseLeftButton);
            m_Input.AddPlayerControl(PlayerIndex.One, "Sfire", XGameControlInput.ControlInputType.Switch);
            m_Input.AssignControlInput(PlayerIndex.One, "Sfire", XGameInput.XGameInputMouse.MouseRightButton);
            m_Input.AddPlayerControl(PlayerIndex.One, "Edit", XGameControlInput.ControlInputType.Switch);
            m_Input.AssignControlInput(PlayerIndex.One, "Edit", Keys.E);
            m_Input.AddPlayerControl(PlayerIndex.One, "Next", XGameControlInput.ControlInputType.Switch);
            m_Input.AssignControlInput(PlayerIndex.One, "Next", Keys.N);
        }

        public void Update(Game game)
        {
            // ControlState gives the pointer as a fraction of the window; the board is in pixels.
            x = m_Input.ControlState(PlayerIndex.One, "x") * game.Window.ClientBounds.Width;
            // With a window 800 pixels wide, a reading of 0.25 gives x = 200.
            y = m_Input.ControlState(PlayerIndex.One, "y") * game.Window.ClientBounds.Height;
            Pfire = Press("Pfire", ref m_PfireHeld);
            Sfire = Press("Sfire", ref m_SfireHeld);
            Edit = Press("Edit", ref m_EditHeld);
            Next = Press("Next", ref m_NextHeld);
        }

        private float Press(string control, ref bool held)
        {
            // Only an exact 1 counts as down; an unbound control, which reads -99, counts as up.
            bool down = m_Input.ControlState(PlayerIndex.One, control) == 1;
            // Down in two frames running gives 1 then 0; an Update that sees the switch up clears
            // held, so the next press reads 1 again.
            float pressed = (down && !held) ? 1 : 0;
            held = down;
            return pressed;
        }
    }
}
