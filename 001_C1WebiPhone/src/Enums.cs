/*
 * Declares option sets shared by the controls: animation effects, easing curves, the property
 * groups of a layout, status bar style and text/image placement. Only LayoutType carries the Flags
 * attribute, so only its values are meant to be combined bitwise. Each of the other enums holds
 * one value at a time.
 */
namespace C1.Web.iPhone
{
    using System;

    /// <summary>
    /// Specifies the animation effect.
    /// </summary>
    public enum AnimationEffect
    {
        /// <summary>
        /// None is 0, so an AnimationEffect field left unset means no animation.
        /// </summary>
        None = 0,
        FadeIn = 1,
        FadeOut = 2,
        ScrollInFromTop = 3,
        ScrollInFromRight = 4,
        ScrollInFromBottom = 5,
        ScrollInFromLeft = 6,
        ScrollOutToTop = 7,
        ScrollOutToRight = 8,
        ScrollOutToBottom = 9,
        ScrollOutToLeft = 10,
        Fold = 11,
        UnFold = 12,
        OpenVertically = 13,
        CloseVertically = 14,
        OpenHorizontally = 15,
        CloseHorizontally = 16,
        Shake = 17,
        Bounce = 18,
        DropInFromTop = 19,
        DropInFromRight = 20,
        DropInFromBottom = 21,
        DropInFromLeft = 22,
        DropOutToTop = 23,
        DropOutToRight = 24,
        DropOutToBottom = 25,
        DropOutToLeft = 26
    }

    /// <summary>
    /// Specifies the easing of an animation.
    /// </summary>
    public enum Easing
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 of an unset Easing field matches no named
        /// member.
        /// </summary>
        EaseOutElastic = 1,
        EaseInElastic = 2,
        EaseInOutElastic = 3,
        EaseOutBounce = 4,
        EaseInBounce = 5,
        EaseInOutBounce = 6,
        EaseOutExpo = 7,
        EaseInExpo = 8,
        EaseInOutExpo = 9,
        EaseOutQuad = 10,
        EaseInQuad = 11,
        EaseInOutQuad = 12,
        EaseOutSine = 13,
        EaseInSine = 14,
        EaseInOutSine = 15,
        EaseOutCirc = 16,
        EaseInCirc = 17,
        EaseInOutCirc = 18,
        EaseOutCubic = 19,
        EaseInCubic = 20,
        EaseInOutCubic = 21,
        EaseOutQuint = 22,
        EaseInQuint = 23,
        EaseInOutQuint = 24,
        EaseOutBack = 25,
        EaseInBack = 26,
        EaseInOutBack = 27,
        EaseOutQuart = 28,
        EaseInQuart = 29,
        EaseInOutQuart = 30,
        EaseLinear = 31
    }

    /// <summary>
    /// Specifies the groups of properties a layout covers.
    /// </summary>
    [Flags]
    public enum LayoutType
    {
        None = 0,
        Appearance = 1,
        Behavior = 2,
        Misc = 4,
        Styles = 8,
        Sizes = 16,
        /// <summary>
        /// 18 is 16 | 2, the Sizes and Behavior bits together. So (types &amp; Accessibility) ==
        /// Accessibility also holds for any value that has both of those groups set.
        /// </summary>
        Accessibility = 18,
        /// <summary>
        /// 31 is 1 | 2 | 4 | 8 | 16, so All sets every single-bit group from Appearance through
        /// Sizes.
        /// </summary>
        All = 31
    }

    /// <summary>
    /// Specifies the style of the status bar.
    /// </summary>
    public enum StatusBarStyle
    {
        Standard = 0,
        Black = 1
    }

    /// <summary>
    /// Specifies the position of the text relative to the image.
    /// </summary>
    public enum TextImageRelation
    {
        ImageBeforeText = 0,
        TextBeforeImage = 1,
        ImageAboveText = 2,
        TextAboveImage = 3
    }
}
