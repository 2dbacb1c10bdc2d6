// Stand-in of the Rewired input asset (outside code): only the base class that ButtonInfo extends; it also makes the namespace Rewired exist.
namespace Rewired.UI.ControlMapper
{
	public abstract class UIElementInfo : UnityEngine.MonoBehaviour { }
}
