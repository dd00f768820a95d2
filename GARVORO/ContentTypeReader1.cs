/*
 * Declares an abstract content reader base whose read result type is string, adding no members of
 * its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace GARVORO {
    public abstract class ContentTypeReader1 : ContentTypeReader<string> {
    }
}
