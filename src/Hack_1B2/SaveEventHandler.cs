/*
 * Declares a callback signature carrying a name, x and y position, class type, state and color.
 */
using System; 
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Hack_1B2
{
    delegate void SaveEventHandler(String i_name, float i_x, float i_y, ComponentClassTypeEnum i_type, ComponentStateEnum i_state, Color i_color);
}
