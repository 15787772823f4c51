/*
 * Drives the main menu and the Credits screen of a started game through their public members and,
 * where needed, through private fields and methods reached by name via TestGame. The tests cover
 * button labels and hover highlighting, which screen each button opens, how the Credits screen
 * moves and fades on each Update, how Escape hands control back to the menu, and button layout.
 * The menu and credits are fetched as the game's fields Menu1 and Credit1, so those names and the
 * private field names used below are part of what the tests rely on.
 */
using Hack_1B2;
using MainMenuComponent;
using MainMenuComponent.Common;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Hack1B2.Tests
{
    public class MenuAndCreditsTests
    {
        [Fact]
        public void MenuButtonsAreLabelledHighlightOnHoverAndOpenTheirScreen()
        {
            Hack_1 game = TestGame.Start();
            MainMenu menu = TestGame.Get<MainMenu>(game, "Menu1");
            Credits credits = TestGame.Get<Credits>(game, "Credit1");
            // The order matters: later tests open How to Play, Start Game and Credits by index 0,
            // 1 and 2.
            Assert.Equal(new[] { "How to Play", "Start Game", "Credits", "Exit" }, menu.Buttons.ConvertAll(b => b.ButtonText));
            foreach (Button button in menu.Buttons)
            {
                Assert.NotNull(button.Font);
                Assert.True(button.ButtonRect.Contains(button.FontLocation));
            }

            Button start = menu.Buttons[1];
            start.OnMouseMove(start.ButtonRect.Center.X, start.ButtonRect.Center.Y);
            // Button 0 is given the same point, which lies outside its own rectangle, so it stays
            // unselected while Start Game stays selected.
            menu.Buttons[0].OnMouseMove(start.ButtonRect.Center.X, start.ButtonRect.Center.Y);
            Assert.True(start.IsSelectedItem);
            Assert.False(menu.Buttons[0].IsSelectedItem);

            TestGame.Click(menu.Buttons[2]);
            // Opening Credits hides and disables the menu.
            Assert.False(menu.Enabled || menu.Visible);
            Assert.True(credits.Enabled && credits.Visible);
            Assert.Equal(Credits.CreditType.ScrollAndFade, credits.CreditStyle);
        }

        [Fact]
        public void EscapeReturnsToTheMenuOnceWithoutReplayingTheClick()
        {
            Hack_1 game = TestGame.Start();
            MainMenu menu = TestGame.Get<MainMenu>(game, "Menu1");
            Credits credits = TestGame.Get<Credits>(game, "Credit1");
            int exits = 0;
            credits.CreditsExc += () => exits++;

            // The menu's Update saw the button go down over How to Play; its Draw clicks it.
            Rectangle help = menu.Buttons[0].ButtonRect;
            // Sets what the menu's Update would record for a press over How to Play.
            TestGame.Set(menu, "IsClicked", true);
            TestGame.Set(menu, "MouseX", help.Center.X);
            TestGame.Set(menu, "MouseY", help.Center.Y);
            menu.Draw(TestGame.Frame);
            Assert.Equal(Credits.CreditType.Help, credits.CreditStyle);

            // Leaving comes before the menu's next Update, as the framework orders them.
            TestGame.Escape(credits);
            menu.Draw(TestGame.Frame);
            // CreditsExc is expected to fire exactly once.
            Assert.Equal(1, exits);
            Assert.True(menu.Enabled && menu.Visible);
            // IsClicked is still set, so a Draw that replayed the stored click would reopen the
            // Help screen.
            Assert.False(credits.Enabled || credits.Visible);
        }

        [Fact]
        public void HowToPlayImageFadesInAndScrollsUpHalfAPixelAFrame()
        {
            Hack_1 game = TestGame.Start();
            Credits credits = TestGame.Get<Credits>(game, "Credit1");
            TestGame.Click(TestGame.Get<MainMenu>(game, "Menu1").Buttons[0]);
            // The How to Play image starts at the window's bottom edge.
            Assert.Equal(game.Window.ClientBounds.Height, TestGame.Get<float>(credits, "TitleVertCenter"));

            credits.Update(TestGame.Frame);
            credits.Update(TestGame.Frame);
            // Two Updates lift it by 1 pixel in all, half a pixel each.
            Assert.Equal(game.Window.ClientBounds.Height - 1f, TestGame.Get<float>(credits, "TitleVertCenter"));
            // Its alpha is expected to be 3 after the same two Updates.
            Assert.Equal(3, TestGame.Get<Color>(credits, "TitleColor").A);
        }

        [Fact]
        public void CreditsScrollUpAndOpenAgainWithoutDoubles()
        {
            Hack_1 game = TestGame.Start();
            MainMenu menu = TestGame.Get<MainMenu>(game, "Menu1");
            Credits credits = TestGame.Get<Credits>(game, "Credit1");
            TestGame.Click(menu.Buttons[2]);
            float start = TestGame.Get<float>(credits, "TitleVertStart");
            credits.Update(TestGame.Frame);
            // One Update raises the credits by 1.7 pixels, compared to three decimal places.
            Assert.Equal(start - 1.7f, TestGame.Get<float>(credits, "TitleVertStart"), 3);
            Assert.Equal(2, TestGame.Get<Color>(credits, "NameColor").A);

            TestGame.Escape(credits);
            TestGame.Click(menu.Buttons[2]);
            // Opening the credits a second time still gives three entries, not six.
            Assert.Equal(new[] { "Developer", "Contributor", "Special Thanx" }, credits.CreditList.ConvertAll(c => c.CreditTitle));
        }

        [Fact]
        public void FadingCreditsStackNameAndGroupBelowTheTitleAndFadeThemIn()
        {
            Hack_1 game = TestGame.Start();
            Credits credits = TestGame.Get<Credits>(game, "Credit1");
            game.SetupMainCredits();
            credits.CreditStyle = Credits.CreditType.Fading;
            credits.Start();
            credits.Update(TestGame.Frame);
            float title = TestGame.Get<float>(credits, "TitleVertCenter");
            // Smaller y is higher on screen, so the title sits above the name and the name above
            // the group.
            Assert.True(title < TestGame.Get<float>(credits, "NameVertCenter"));
            Assert.True(TestGame.Get<float>(credits, "NameVertCenter") < TestGame.Get<float>(credits, "GroupVertCenter"));
            Assert.Equal(2, TestGame.Get<Color>(credits, "NameColor").A);
            Assert.Equal(2, TestGame.Get<Color>(credits, "GroupColor").A);
        }

        [Fact]
        public void BottomRightButtonsStandInsideTheWindow()
        {
            Hack_1 game = TestGame.Start();
            MainMenu menu = TestGame.Get<MainMenu>(game, "Menu1");
            // MenuPosition is changed before Start, so Start lays the buttons out for the new
            // position.
            menu.MenuPosition = MainMenu.MenuPositionType.BottomRight;
            menu.Start();
            foreach (Button button in menu.Buttons)
                Assert.Equal(game.Window.ClientBounds.Width, button.ButtonRect.Right);
        }

        [Fact]
        public void NextCreditWrapsToTheFirstAfterTheLast()
        {
            Hack_1 game = TestGame.Start();
            Credits credits = TestGame.Get<Credits>(game, "Credit1");
            game.SetupMainCredits();
            // GetNextCredit is private and called by name; with three credits, index 2 wraps back
            // to 0.
            Assert.Equal(1, TestGame.Call(credits, "GetNextCredit", 0));
            Assert.Equal(2, TestGame.Call(credits, "GetNextCredit", 1));
            Assert.Equal(0, TestGame.Call(credits, "GetNextCredit", 2));
        }

        [Fact]
        public void StartGameInfoStandsCentredThenLeavingItStartsARound()
        {
            Hack_1 game = TestGame.Start();
            Credits credits = TestGame.Get<Credits>(game, "Credit1");
            TestGame.Click(TestGame.Get<MainMenu>(game, "Menu1").Buttons[1]);
            Texture2D info = TestGame.Get<Texture2D>(game, "GameInfoText");
            // Both heights are ints, so the division is whole: a 600-pixel window and a 201-pixel
            // image give 300 - 100 = 200.
            float centred = game.Window.ClientBounds.Height / 2 - info.Height / 2;
            Assert.Equal(centred, TestGame.Get<float>(credits, "TitleVertCenter"));
            credits.Update(TestGame.Frame);
            // The info image does not move on Update.
            Assert.Equal(centred, TestGame.Get<float>(credits, "TitleVertCenter"));

            TestGame.Escape(credits);
            // Leaving the info screen starts a round whose first map is Map01.
            Assert.Equal("Map01", TestGame.Get<System.Collections.Generic.List<Map>>(TestGame.Get<Hack_1_Game>(game, "HackGame"), "CurrentMaps")[0].MapName);
        }

        [Fact]
        public void StartUsesTheCreditListBeforeTheImage()
        {
            Hack_1 game = TestGame.Start();
            Credits credits = TestGame.Get<Credits>(game, "Credit1");
            game.SetupMainCredits();
            credits.TextImage = TestGame.Get<Texture2D>(game, "GameInfoText");
            // Both a credit list and an image are set, and the speed is zeroed before Start.
            credits.SetScrollSpeed = 0;
            credits.Start();
            // Start takes the credit list: the title starts at the window's bottom and TitleFont
            // is loaded.
            Assert.Equal(game.Window.ClientBounds.Height, TestGame.Get<float>(credits, "TitleVertStart"));
            Assert.NotNull(TestGame.Get<BitmapFontClass.BitmapFont>(credits, "TitleFont"));
        }
    }
}
