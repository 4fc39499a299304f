// Stand-in for the Boo and UnityScript runtime libraries that tile_class.cs names; it uses nothing from them.
namespace Boo.Lang { }
namespace UnityScript.Lang { }
