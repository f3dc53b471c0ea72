using UnityEngine; 
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rewired.UI.ControlMapper {
    /// <summary>
    /// Used internally by the Unity UI Extensions.
    /// </summary>
    public interface ICustomSelectable : ICancelHandler {

        // Custom Cancel Event
        // This must be the same type as Selectable.CancelEvent
        event UnityAction CancelEvent;

        /// <summary>
        /// Sprite, colour and trigger used when the control is disabled but highlighted.
        /// </summary>
        Sprite disabledHighlightedSprite { get; set; }
        Color disabledHighlightedColor { get; set; }
        string disabledHighlightedTrigger { get; set; }

        /// <summary>
        /// Separate automatic navigation flag for each direction.
        /// </summary>
        bool autoNavUp { get; set; }
        bool autoNavDown { get; set; }
        bool autoNavLeft { get; set; }
        bool autoNavRight { get; set; }
    }
}
