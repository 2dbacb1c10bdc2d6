/*
 * Empty UIElementInfo subclass, kept out of the Add Component menu by its empty path.
 */
using UnityEngine;

namespace Rewired.UI.ControlMapper {
    [AddComponentMenu("")]
    public class ButtonInfo : UIElementInfo {
    }
}
