/*
 * Checks XGameInput's control registry, its binding rules and its readings from each kind of
 * source, GamePadHelper on an unconnected pad, and GameInput's pixel pointer and one-frame
 * switches. Keys are driven through TestGame.Key, and each press is followed by a release in the
 * same test. Each test starts its own game and builds a new XGameInput on it. The aliases Control
 * and Error shorten the nested enum names.
 */
using System.Collections.Generic;
using Hack_1B2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XGameLibrary;
using Xunit;
using Control = XGameLibrary.XGameControlInput.ControlInputType;
using Error = XGameLibrary.XGameInput.XGameInputError;

namespace Hack1B2.Tests
{
    public class InputTests
    {
        [Fact]
        public void AddingAControlTwiceReportsControlExistsAndKeepsItsType()
        {
            Hack_1 game = TestGame.Start();
            XGameInput input = new XGameInput(game);
            Assert.Equal(Error.None, input.AddPlayerControl(PlayerIndex.Two, "fire", Control.Switch));
            // The second add fails and the name keeps its first type, Switch, which is why binding
            // a key to it below still succeeds.
            Assert.Equal(Error.ControlExists, input.AddPlayerControl(PlayerIndex.Two, "fire", Control.Stick));
            Assert.Equal(Error.None, input.AssignControlInput(PlayerIndex.Two, "fire", Keys.Space));
        }

        [Fact]
        public void BindingsMustNameAControlAndSuitItsType()
        {
            Hack_1 game = TestGame.Start();
            XGameInput input = new XGameInput(game);
            input.AddPlayerControl(PlayerIndex.One, "aim", Control.Stick);
            input.AddPlayerControl(PlayerIndex.One, "fire", Control.Switch);

            // An unregistered name gives UndefinedControl whatever the source is: mouse, pad or
            // keyboard.
            Assert.Equal(Error.UndefinedControl, input.AssignControlInput(PlayerIndex.One, "jump", XGameInput.XGameInputMouse.MouseX));
            Assert.Equal(Error.UndefinedControl, input.AssignControlInput(PlayerIndex.One, "jump", XGameInput.XGameInputPad.A));
            Assert.Equal(Error.UndefinedControl, input.AssignControlInput(PlayerIndex.One, "jump", Keys.J));

            // A Stick takes axes and a Switch takes buttons and keys; pairing the wrong kind gives
            // BadControlSourceType.
            Assert.Equal(Error.BadControlSourceType, input.AssignControlInput(PlayerIndex.One, "aim", XGameInput.XGameInputMouse.MouseLeftButton));
            Assert.Equal(Error.BadControlSourceType, input.AssignControlInput(PlayerIndex.One, "fire", XGameInput.XGameInputMouse.MouseX));
            Assert.Equal(Error.BadControlSourceType, input.AssignControlInput(PlayerIndex.One, "aim", XGameInput.XGameInputPad.A));
            Assert.Equal(Error.BadControlSourceType, input.AssignControlInput(PlayerIndex.One, "fire", XGameInput.XGameInputPad.ThumbstickLeftX));
            Assert.Equal(Error.BadControlSourceType, input.AssignControlInput(PlayerIndex.One, "aim", Keys.A));

            // A trigger suits either type, so both bindings succeed.
            Assert.Equal(Error.None, input.AssignControlInput(PlayerIndex.One, "aim", XGameInput.XGameInputPad.LeftTrigger));
            Assert.Equal(Error.None, input.AssignControlInput(PlayerIndex.One, "fire", XGameInput.XGameInputPad.LeftTrigger));
        }

        [Fact]
        public void EachSourceReadsUnboundUnpressedAndPressedControls()
        {
            Hack_1 game = TestGame.Start();
            XGameInput input = new XGameInput(game);
            foreach (string name in new[] { "unbound", "key", "button", "trigger", "stick", "mouse" })
                input.AddPlayerControl(PlayerIndex.One, name, name == "trigger" || name == "stick" ? Control.Stick : Control.Switch);
            input.AssignControlInput(PlayerIndex.One, "key", Keys.K);
            input.AssignControlInput(PlayerIndex.One, "button", XGameInput.XGameInputPad.A);
            input.AssignControlInput(PlayerIndex.One, "trigger", XGameInput.XGameInputPad.RightTrigger);
            input.AssignControlInput(PlayerIndex.One, "stick", XGameInput.XGameInputPad.ThumbstickLeftY);
            input.AssignControlInput(PlayerIndex.One, "mouse", XGameInput.XGameInputMouse.MouseMiddleButton);
            input.Update(TestGame.Frame);

            // An unbound control reads -99 rather than 0, so callers must not treat it as a plain
            // released switch.
            Assert.Equal(-99, input.ControlState(PlayerIndex.One, "unbound"));
            Assert.Equal(0, input.ControlState(PlayerIndex.One, "key"));
            Assert.Equal(0, input.ControlState(PlayerIndex.One, "button"));
            Assert.Equal(0, input.ControlState(PlayerIndex.One, "trigger"));
            Assert.Equal(0, input.ControlState(PlayerIndex.One, "stick"));
            Assert.Equal(0, input.ControlState(PlayerIndex.One, "mouse"));
            TestGame.Key(Keys.K, true);
            // The key reads 1 straight after TestGame.Key, with no Update in between.
            Assert.Equal(1, input.ControlState(PlayerIndex.One, "key"));
            TestGame.Key(Keys.K, false);

            input.ResetMappings(PlayerIndex.One);
            // After ResetMappings even the name is gone, so reading it throws instead of returning
            // -99.
            Assert.Throws<KeyNotFoundException>(() => input.ControlState(PlayerIndex.One, "key"));
        }

        [Fact]
        public void AnUnconnectedPadReadsNothingPressed()
        {
            // The test relies on no pad being connected as player four.
            GamePadHelper pad = new GamePadHelper(PlayerIndex.Four);
            pad.Update();
            Assert.False(pad.StartPressed || pad.BackPressed || pad.APressed || pad.BPressed || pad.XPressed || pad.YPressed);
            Assert.False(pad.UpPressed || pad.DownPressed || pad.LeftPressed || pad.RightPressed);
            Assert.False(pad.LeftTriggerPressed || pad.RightTriggerPressed);
            Assert.Equal(0, pad.LeftTriggerPosition + pad.RightTriggerPosition);
            Assert.Equal(0, pad.ThumbStickLeftX + pad.ThumbStickLeftY + pad.ThumbStickRightX + pad.ThumbStickRightY);
        }

        [Fact]
        public void GameInputGivesThePointerInPixelsAndASwitchOnlyInTheFrameItGoesDown()
        {
            Hack_1 game = TestGame.Start();
            GameInput input = new GameInput(new XGameInput(game));
            input.Update(game);
            MouseState mouse = Mouse.GetState();
            // GameInput scales the fractional reading by the window size, so it should match the
            // raw mouse position to two decimal places.
            Assert.Equal(mouse.X, input.x, 2);
            Assert.Equal(mouse.Y, input.y, 2);
            Assert.Equal(0, input.Edit);

            TestGame.Key(Keys.E, true);
            input.Update(game);
            // The first Update with E down reads 1; the next, with E still held, reads 0.
            Assert.Equal(1, input.Edit);
            input.Update(game);
            Assert.Equal(0, input.Edit);
            TestGame.Key(Keys.E, false);
            // This Update sees E up and clears its held flag before N is pressed.
            input.Update(game);
            TestGame.Key(Keys.N, true);
            input.Update(game);
            Assert.Equal(1, input.Next);
            TestGame.Key(Keys.N, false);
        }
    }
}
