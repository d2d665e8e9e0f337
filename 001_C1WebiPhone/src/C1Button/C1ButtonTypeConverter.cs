/*
 * Converts between button types and CSS class names, so a button's type can be written into a
 * class attribute and recovered from it later.
 */
using System;
namespace C1.Web.iPhone.C1Button {
    public class C1ButtonTypeConverter {
        public static string GetCssClassByButtonType(C1ButtonType buttonType) {
            switch (buttonType)
            {
                case C1ButtonType.Back:
                    return "C1BackButton";
                case C1ButtonType.Destructive:
                    return "C1DestructiveButton";
                case C1ButtonType.Forward:
                    return "C1ForwardButton";
                case C1ButtonType.Immediate:
                    return "C1ImmediateButton";
                case C1ButtonType.Primary:
                    return "C1PrimaryButton";
                case C1ButtonType.TextOnly:
                    return "C1TextOnlyButton";
                // Any other value, Standard included, yields "C1StandardButton".
                default:
                    return "C1StandardButton";
            }
        }
        /// <summary>
        /// Matches by substring in a fixed order, and the first hit wins: "C1PrimaryButton
        /// C1BackButton" gives Back, because Back is tested first. The cssClass argument must not
        /// be null, since IndexOf is called on it.
        /// </summary>
        internal static C1ButtonType GetButtonTypeByCssClass(string cssClass)
        {
            if(cssClass.IndexOf("C1BackButton") != -1)
            {
                return C1ButtonType.Back;
            }
            if (cssClass.IndexOf("C1DestructiveButton") != -1)
            {
                return C1ButtonType.Destructive;
            }
            if (cssClass.IndexOf("C1ForwardButton") != -1)
            {
                return C1ButtonType.Forward;
            }
            if (cssClass.IndexOf("C1ImmediateButton") != -1)
            {
                return C1ButtonType.Immediate;
            }
            if (cssClass.IndexOf("C1PrimaryButton") != -1)
            {
                return C1ButtonType.Primary;
            }
            if (cssClass.IndexOf("C1TextOnlyButton") != -1)
            {
                return C1ButtonType.TextOnly;
            }
            // This test returns the same value as the fallback below, so a string with no known
            // class name also gives Standard.
            if (cssClass.IndexOf("C1StandardButton") != -1)
            {
                return C1ButtonType.Standard;
            }
            return C1ButtonType.Standard;
        }
    }
}
