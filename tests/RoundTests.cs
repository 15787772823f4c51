/*
 * Plays rounds of Hack_1_Game inside a started game, advancing time with TestGame.Elapse and
 * clicking pieces by calling HandleComponentClick directly. Private state, such as the current
 * maps, the round state, the test mode and the pending clicks, is read and set by field name
 * through TestGame, so renaming those fields breaks these tests. The tests cover the states
 * Starting, Running, GameWin or GameLost, then Result and back to the menu, along with the rules
 * for placing a link, test mode, path checking, sound cues and map loading.
 */
using System.Collections.Generic;
using Hack_1B2;
using MainMenuComponent;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Hack1B2.Tests
{
    public class RoundTests
    {
        static Map Board(Hack_1_Game round)
        {
            // The tests treat the first map in CurrentMaps as the one being played.
            return TestGame.Get<List<Map>>(round, "CurrentMaps")[0];
        }

        static GameState State(Hack_1_Game round)
        {
            return TestGame.Get<GameState>(round, "State");
        }

        static inGameComponent Piece(Map board, float x, float y, ComponentClassTypeEnum type)
        {
            // Every test piece uses the StartPoint texture, so only its class type differs.
            inGameComponent piece = new inGameComponent("StartPoint", board.TexturePool("StartPoint").Texture,
                new Vector2(x, y), type, ComponentStateEnum.Active, Color.White);
            // Marked Safe so a play click links it; a Live active point would explode instead.
            piece.TestState = ComponentTestState.Safe;
            board.AddComponent(piece);
            return piece;
        }

        [Fact]
        public void LinkingWinsEachOfTheThreeMapsThenTheMenuReturns()
        {
            Hack_1 game = TestGame.Start();
            Hack_1_Game round = TestGame.StartRound(game);
            // For each of the three maps, the indices of the two pieces to click.
            int[][] links = { new[] { 0, 1 }, new[] { 0, 1 }, new[] { 2, 3 } };
            for (int level = 0; level < 3; level++)
            {
                Map board = Board(round);
                Assert.Equal("Map0" + (level + 1), board.MapName);
                Assert.Equal(GameState.Starting, State(round));
                // The lead-in is expected to be over after Elapse(game, 8).
                TestGame.Elapse(game, 8);
                Assert.Equal(GameState.Running, State(round));

                foreach (int i in links[level])
                {
                    board.BoardComponents[i].TestState = ComponentTestState.Safe;
                    round.HandleComponentClick(board.BoardComponents[i]);
                }
                // Two clicks make one connector and win the map.
                Assert.Single(board.BoardConnectors);
                Assert.Equal(GameState.GameWin, State(round));
                TestGame.Elapse(game, 5);
                Assert.Equal(GameState.Result, State(round));
                // After the Result screen, this Elapse is expected to move on to the next map, or
                // to the menu after the third.
                TestGame.Elapse(game, 10);
            }
            Assert.True(TestGame.Get<MainMenu>(game, "Menu1").Enabled);
        }

        [Fact]
        public void RunningOutOfTimeLosesAndReturnsToTheMenu()
        {
            Hack_1 game = TestGame.Start();
            Hack_1_Game round = TestGame.StartRound(game);
            TestGame.Elapse(game, 8);
            round.LooseTime();
            // The loss is expected to show only once the game timer CurrGT has updated.
            game.CurrGT.Update(TestGame.Frame);
            Assert.Equal(GameState.GameLost, State(round));
            TestGame.Elapse(game, 5);
            // The Result screen shows the fail texture.
            Assert.Same(TestGame.Get<Texture2D>(round, "Result_Fail"), TestGame.Get<Texture2D>(round, "ResultScreen"));
            TestGame.Elapse(game, 10);
            Assert.False(round.Enabled || round.Visible);
            Assert.True(TestGame.Get<MainMenu>(game, "Menu1").Enabled);
        }

        [Fact]
        public void EscapeInTheLeadInLosesAndReturnsToTheMenu()
        {
            Hack_1 game = TestGame.Start();
            Hack_1_Game round = TestGame.StartRound(game);
            // Escape during the lead-in: after Elapse(game, 5) the round is at Result without ever
            // having reached Running.
            TestGame.Escape(round);
            TestGame.Elapse(game, 5);
            Assert.Equal(GameState.Result, State(round));
            TestGame.Elapse(game, 10);
            Assert.False(round.Enabled || round.Visible);
            Assert.True(TestGame.Get<MainMenu>(game, "Menu1").Enabled);
        }

        [Fact]
        public void TestModeShowsSafeOrLiveAndALiveActivePointClickedOutsideItExplodes()
        {
            Hack_1 game = TestGame.Start();
            Hack_1_Game round = TestGame.StartRound(game);
            TestGame.Elapse(game, 8);
            Map board = Board(round);
            inGameComponent safe = board.BoardComponents[0], live = board.BoardComponents[2];
            safe.TestState = ComponentTestState.Safe;
            live.TestState = ComponentTestState.Live;

            TestGame.Set(round, "TestMode", true);
            round.HandleComponentClick(safe);
            // In test mode a Safe piece sets DrawSafe and turns green.
            Assert.True(TestGame.Get<bool>(round, "DrawSafe"));
            Assert.Equal(Color.Green, safe.Colour);
            round.HandleComponentClick(live);
            Assert.True(TestGame.Get<bool>(round, "DrawLive"));
            // Testing a Live piece sets DrawLive and clears DrawSafe.
            Assert.False(TestGame.Get<bool>(round, "DrawSafe"));
            Assert.Equal(Color.Red, live.Colour);
            // Test-mode clicks add nothing to ClickedComponents.
            Assert.Empty(TestGame.Get<List<inGameComponent>>(round, "ClickedComponents"));

            TestGame.Set(round, "TestMode", false);
            round.HandleComponentClick(live);
            // Outside test mode a Live active point is disabled, takes the DeadComponent texture
            // and leaves no pending clicks.
            Assert.Equal(ComponentStateEnum.InActive, live.ComponentState);
            Assert.Same(TestGame.Get<Texture2D>(round, "DeadComponent"), live.Texture);
            Assert.Empty(TestGame.Get<List<inGameComponent>>(round, "ClickedComponents"));
        }

        [Fact]
        public void TheRoundAsksForItsCuesAndPlaysThem()
        {
            Hack_1 game = TestGame.Start();
            // A cue fetched from the sound bank is prepared until it is played.
            AudioComponent audio = TestGame.Get<AudioComponent>(game, "Audio1");
            TestGame.StartRound(game);
            Assert.False(TestGame.Get<Cue>(audio, "m_Start").IsPrepared);
            Assert.True(TestGame.Get<Cue>(audio, "m_GameMusic").IsPrepared);
            TestGame.Elapse(game, 8);
            Assert.False(TestGame.Get<Cue>(audio, "m_GameMusic").IsPrepared);
            Assert.True(TestGame.Get<Cue>(audio, "m_GameFail").IsPrepared);
            TestGame.Elapse(game, 30);
            Assert.False(TestGame.Get<Cue>(audio, "m_GameFail").IsPrepared);
        }

        [Theory]
        [InlineData(200, 100, 208, 350, 0, false)]
        [InlineData(100, 400, 450, 395, 90, false)]
        [InlineData(100, 100, 300, 200, -1, false)]
        [InlineData(100, 100, 400, 100, -1, true)]
        public void ALinkRunsAlongTheLargerAxisOnlyBetweenPiecesInLineWithNoPieceBetween(float x1, float y1, float x2, float y2, int degrees, bool pieceBetween)
        {
            Hack_1 game = TestGame.Start();
            Hack_1_Game round = TestGame.StartRound(game);
            TestGame.Elapse(game, 8);
            Map board = Board(round);
            board.BoardComponents.Clear();
            if (pieceBetween)
                Piece(board, (x1 + x2) / 2, (y1 + y2) / 2, ComponentClassTypeEnum.ActivePoint);
            round.HandleComponentClick(Piece(board, x1, y1, ComponentClassTypeEnum.ActivePoint));
            round.HandleComponentClick(Piece(board, x2, y2, ComponentClassTypeEnum.EndPoint));
            if (degrees < 0)
            {
                Assert.Empty(board.BoardConnectors);
                // With no link the round stays Running.
                Assert.Equal(GameState.Running, State(round));
            }
            else
            {
                inGameComponent beam = Assert.Single(board.BoardConnectors);
                Assert.Equal(MathHelper.ToRadians(degrees), beam.fCurrentRotation);
                Assert.Equal(GameState.GameWin, State(round));
                // The beam plays its frames once and then keeps showing the last one.
                for (int frame = 0; frame < 60; frame++)
                    beam.Update(TestGame.Frame);
                // After 60 Updates the frame index rests on the last frame, AnimateScope - 1.
                Assert.Equal(beam.AnimateScope - 1, beam.AnimateIndex);
            }
        }

        [Fact]
        public void ATesterClickWhileALinkIsPendingLeavesItForTheNextPlayClick()
        {
            Hack_1 game = TestGame.Start();
            Hack_1_Game round = TestGame.StartRound(game);
            TestGame.Elapse(game, 8);
            Map board = Board(round);
            board.BoardComponents.Clear();
            round.HandleComponentClick(Piece(board, 100, 100, ComponentClassTypeEnum.ActivePoint));
            // These two clicks link a vertical pair; the third click leaves (300, 100) pending.
            round.HandleComponentClick(Piece(board, 100, 200, ComponentClassTypeEnum.ActivePoint));
            inGameComponent pending = Piece(board, 300, 100, ComponentClassTypeEnum.ActivePoint);
            round.HandleComponentClick(pending);

            TestGame.Set(round, "TestMode", true);
            // A tester click, made while a link is pending, must not clear the pending piece.
            round.HandleComponentClick(board.BoardComponents[0]);
            TestGame.Set(round, "TestMode", false);
            round.HandleComponentClick(Piece(board, 300, 300, ComponentClassTypeEnum.EndPoint));
            // The play click on (300, 300) completes the second vertical link, making two
            // connectors.
            Assert.Equal(2, board.BoardConnectors.Count);
        }

        [Fact]
        public void EscapeWithTheEditorOpenStillEndsTheRoundAtTheMenu()
        {
            Hack_1 game = TestGame.Start();
            Hack_1_Game round = TestGame.StartRound(game);
            TestGame.Elapse(game, 8);
            TestGame.Key(Keys.E, true);
            // One Update with E down turns on edit mode.
            round.Update(TestGame.Frame);
            TestGame.Key(Keys.E, false);
            Assert.True(TestGame.Get<bool>(round, "_GameEditMode"));

            TestGame.Escape(round);
            TestGame.Elapse(game, 5);
            TestGame.Elapse(game, 10);
            Assert.True(TestGame.Get<MainMenu>(game, "Menu1").Enabled);
        }

        [Fact]
        public void TestLinkFollowsThePathToAnEndPointAndStopsOnACycle()
        {
            Hack_1 game = TestGame.Start();
            Hack_1_Game round = TestGame.StartRound(game);
            Map board = Board(round);
            inGameComponent start = Piece(board, 100, 100, ComponentClassTypeEnum.ActivePoint);
            inGameComponent middle = Piece(board, 100, 300, ComponentClassTypeEnum.Connector);
            inGameComponent end = Piece(board, 400, 300, ComponentClassTypeEnum.EndPoint);
            // TestLink is expected to use these pending clicks together with the Path map set
            // below.
            TestGame.Set(round, "ClickedComponents", new List<inGameComponent> { middle, start });

            TestGame.Set(round, "Path", new Dictionary<inGameComponent, inGameComponent> { { start, middle }, { middle, end } });
            // Following the chain start, middle, end reaches an EndPoint, so the link holds.
            Assert.True(round.TestLink());
            TestGame.Set(round, "Path", new Dictionary<inGameComponent, inGameComponent> { { start, middle } });
            // The chain stops at middle, which is not an EndPoint.
            Assert.False(round.TestLink());
            TestGame.Set(round, "Path", new Dictionary<inGameComponent, inGameComponent> { { start, middle }, { middle, start } });
            // start and middle point at each other, and the walk is expected to end false rather
            // than loop.
            Assert.False(round.TestLink());
        }

        [Fact]
        public void MapFileLoadsOneLayerWithItsPiecesAtTheirCentres()
        {
            Hack_1 game = TestGame.Start();
            List<Map> maps = new List<Map>();
            // The ContentManager is built on the game's services so it can load the map's
            // textures.
            new MapManager().LoadMap(new ContentManager(game.Services), ref maps, "Map03.xml");
            Map map = Assert.Single(maps);
            Assert.Equal("Map03", map.MapName);
            Assert.NotNull(map.t2dCurrentBackground);
            Assert.Equal(5, map.BoardComponents.Count);
            inGameComponent first = map.BoardComponents[0];
            // The file stores the centre (110, 90), and the piece's Location is that centre less
            // half its size.
            Assert.Equal(new Vector2(110 - first.Width / 2f, 90 - first.Height / 2f), first.Location);
            Assert.Equal(ComponentClassTypeEnum.EndPoint, map.BoardComponents[1].ComponentClass);
            // The piece shares the very texture object held in the layer's texture pool.
            Assert.Same(map.TexturePool("Light-2_sm").Texture, map.BoardComponents[1].Texture);
        }
    }
}
