/*
 * Holds the display data for one credit entry: a name, a title and a group, each paired with a
 * font name and a colour. It has no behaviour of its own; the font strings start null and the
 * three colours start as white until set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using BitmapFontClass;
namespace MainMenuComponent.Common
{
    public class Credit
    {
        private string creditName;
        public string CreditName
        {
            get { return creditName; }
            set { creditName = value; }
        }

        private string creditTitle;
        public string CreditTitle
        {
            get { return creditTitle; }
            set { creditTitle = value; }
        }

        /// <summary>
        /// Group label stored with the entry; nothing in this class sorts or groups entries by it.
        /// </summary>
        private string creditGroup;
        public string CreditGroup
        {
            get { return creditGroup; }
            set { creditGroup = value; }
        }

        /// <summary>
        /// Font asset name for the title text; it is only stored here and nothing in this class
        /// loads it.
        /// </summary>
        private string titleFont;

        public string TitleFont
        {
            get { return titleFont; }
            set { titleFont = value; }
        }

        private Color titleFontColor = Color.White;

        public Color TitleFontColor
        {
            get { return titleFontColor; }
            set { titleFontColor = value; }
        }

        private string nameFont;

        public string NameFont
        {
            get { return nameFont; }
            set { nameFont = value; }
        }

        private Color nameFontColor = Color.White;

        public Color NameFontColor
        {
            get { return nameFontColor; }
            set { nameFontColor = value; }
        }

        private string groupfont;

        public string GroupFont
        {
            get { return groupfont; }
            set { groupfont = value; }
        }

        private Color groupFontColor = Color.White;

        public Color GroupFontColor
        {
            get { return groupFontColor; }
            set { groupFontColor = value; }
        }

    }
}
