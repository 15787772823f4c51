// Stand-in for the BitmapFontClass library the menu and credits call. The XML file a path names
// is a MonoGame font description that MGCB builds into a SpriteFont of the same name; drawing
// is handed on to that SpriteFont.
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BitmapFontClass
{
    public class BitmapFont
    {
        private SpriteFont m_font;
        private SpriteBatch m_batch;

        public BitmapFont(ContentManager content, string path)
        {
            m_font = content.Load<SpriteFont>(Path.ChangeExtension(path, null));
        }

        /// <summary>
        /// Sets the batch DrawString draws with. DrawString begins and ends it itself.
        /// </summary>
        public void Reset(SpriteBatch batch)
        {
            m_batch = batch;
        }

        public int LineHeight
        {
            get { return m_font.LineSpacing; }
        }

        public int MeasureString(string format, params object[] args)
        {
            return (int)m_font.MeasureString(string.Format(format, args)).X;
        }

        public void DrawString(float x, float y, Color color, string format, params object[] args)
        {
            // Callers give straight alpha, as XNA 3.x blended it; MonoGame blends premultiplied.
            m_batch.Begin();
            m_batch.DrawString(m_font, string.Format(format, args), new Vector2(x, y),
                Color.FromNonPremultiplied(color.R, color.G, color.B, color.A));
            m_batch.End();
        }
    }
}
