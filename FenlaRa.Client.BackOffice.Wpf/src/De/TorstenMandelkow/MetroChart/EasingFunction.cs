/*
 * Names the easing curves available, from Linear to EaseOutExpo.
 */
namespace De.TorstenMandelkow.MetroChart
{
    public enum EasingFunction
    {
        /// <summary>
        /// Linear is first, so it has the value 0 and is the default.
        /// </summary>
        Linear,
        EaseInQuad,
        EaseOutQuad,
        EaseInOutQuad,
        EaseInCubic,
        EaseOutCubic,
        EaseInOutCubic,
        EaseInQuart,
        EaseOutQuart,
        EaseInExpo,
        EaseOutExpo
    }
}
