/*
 * Declares an empty class with no fields, methods or state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorreNia
{
    class LevelObject
    {
    }
}
