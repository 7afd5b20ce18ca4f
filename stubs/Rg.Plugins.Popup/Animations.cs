// Stand-in for Rg.Plugins.Popup's animations (not served here): MoveAnimation says from which
// edge a popup slides in and out; with no frames to draw, it completes at once.
using Rg.Plugins.Popup.Enums;

namespace Rg.Plugins.Popup.Animations
{
    public interface IPopupAnimation
    {
    }

    public class MoveAnimation : IPopupAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }

        public MoveAnimationOptions PositionOut { get; set; }
    }
}

namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        Top,
        Bottom
    }
}
