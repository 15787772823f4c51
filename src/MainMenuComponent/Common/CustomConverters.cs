using System.ComponentModel;

namespace MainMenuComponent.Common.CustomConverters
{
    /// <summary>
    /// Named by Button's TypeConverter attributes for the designer; nothing calls them.
    /// </summary>
    public class XNAColorConverter : TypeConverter
    {
    }

    public class Vector2Converter : TypeConverter
    {
    }
}
