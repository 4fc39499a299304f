// Engine stand-in: Sprite, used only as a value handed to UI Images.
namespace UnityEngine
{
	public class Sprite : Object { }
}
