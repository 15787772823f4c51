// Stand-in for XNA 3.x's SpriteBlendMode and SpriteBatch.Begin(SpriteBlendMode), which MonoGame
// (the XNA 4.0 API) lacks: the call picks the matching XNA 4 BlendState.
namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        None,
        AlphaBlend,
        Additive
    }

    public static class SpriteBlendModeExtensions
    {
        public static void Begin(this SpriteBatch batch, SpriteBlendMode blendMode)
        {
            BlendState state = BlendState.AlphaBlend;
            if (blendMode == SpriteBlendMode.None)
                state = BlendState.Opaque;
            else if (blendMode == SpriteBlendMode.Additive)
                state = BlendState.Additive;
            batch.Begin(SpriteSortMode.Deferred, state);
        }
    }
}
