/*
 * Exercises the level editor on a started game by feeding it synthetic clicks through
 * GameEditor2D.Update. Each test gets a new temporary folder holding a copy of Map01.xml and made
 * the working directory, and Dispose restores the old directory and deletes the folder. The pieces
 * are read from the editor's private field CurrentlyEditingMap by name, so renaming that field
 * breaks these tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Hack_1B2;
using Microsoft.Xna.Framework;
using XGameLibrary;
using Xunit;

namespace Hack1B2.Tests
{
    /// <summary>
    /// The editor reads and writes Map01.xml in the working directory, so each test works on a
    /// copy in a folder of its own.
    /// </summary>
    public class EditorTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so this holds the directory as it
        /// was before the change.
        /// </summary>
        readonly string home = Directory.GetCurrentDirectory();
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly Hack_1 game = TestGame.Start();
        readonly GameEditor2D editor;
        readonly GameInput input;

        public EditorTests()
        {
            Directory.CreateDirectory(folder);
            // Copied before the directory change, so the relative source still resolves; the
            // editor is built afterwards, so it loads the copy.
            File.Copy("Map01.xml", Path.Combine(folder, "Map01.xml"));
            Directory.SetCurrentDirectory(folder);
            editor = new GameEditor2D(game);
            input = new GameInput(new XGameInput(game));
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(home);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Sets the fields directly instead of calling GameInput.Update, so the real mouse cannot
        /// overwrite them; exactly one of the two buttons reads pressed.
        /// </summary>
        void Press(float x, float y, bool right = false)
        {
            input.x = x;
            input.y = y;
            input.Pfire = right ? 0 : 1;
            input.Sfire = right ? 1 : 0;
            editor.Update(TestGame.Frame, input, new BoundingBox());
        }

        List<inGameComponent> Pieces()
        {
            return TestGame.Get<List<EditingMap>>(editor, "CurrentlyEditingMap")[0].BoardComponents;
        }

        [Fact]
        public void PlacedPieceIsSavedToTheMapFileAndLoadingItKeepsPlacingWorking()
        {
            Press(200, 300);
            // One click on an empty spot is expected to bring the map to five pieces.
            Assert.Equal(5, Pieces().Count);
            // The click at (600, 80) is expected to write the map file with the new piece's
            // centre.
            Press(600, 80);
            string saved = File.ReadAllText("Map01.xml");
            Assert.Contains("<X>200</X>", saved);
            Assert.Contains("<Y>300</Y>", saved);

            Press(600, 30);
            // After the click at (600, 30), the first piece's Location plus half its size is
            // expected back at (200, 300).
            Assert.Equal(new Vector2(200, 300), Pieces()[0].Location + new Vector2(Pieces()[0].Width / 2f, Pieces()[0].Height / 2f));
            Press(300, 300);
            Assert.Equal(2, Pieces().Count);
        }

        [Fact]
        public void APieceIsNotPlacedOnAnotherAndARightClickRemovesIt()
        {
            Press(200, 300);
            // A click 5 pixels away lands on the piece just placed, so the count stays at five.
            Press(205, 305);
            Assert.Equal(5, Pieces().Count);
            Press(205, 305, true);
            Assert.Equal(4, Pieces().Count);
            // No piece is left under the right-clicked point.
            Assert.DoesNotContain(Pieces(), p => p.CheckCollision(205, 305));
        }
    }
}
