// Stand-in for the XNAFontClass library GameTimer calls: the font name is a MonoGame font
// description under Content\Fonts, and the text is drawn with that SpriteFont.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace XNAFontClass
{
    public class XNAFont
    {
        private SpriteFont m_font;
        private SpriteBatch m_batch;

        public static XNAFont LoadFont(GraphicsDevice device, ContentManager content, string name)
        {
            XNAFont font = new XNAFont();
            font.m_batch = new SpriteBatch(device);
            font.m_font = content.Load<SpriteFont>(@"Content\Fonts\" + name);
            return font;
        }

        public void OutputText(string text, int x, int y, Color colour)
        {
            m_batch.Begin();
            m_batch.DrawString(m_font, text, new Vector2(x, y), colour);
            m_batch.End();
        }
    }
}
