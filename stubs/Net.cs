// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Net: BgmC.cs imports the namespace and uses nothing from it.
namespace Microsoft.Xna.Framework.Net
{
}
