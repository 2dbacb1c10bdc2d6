// Stand-in of the Unity engine's editor attributes (outside code; they only mark fields and classes for the Unity editor).
using System;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
