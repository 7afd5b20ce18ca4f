// Stands in for the UXDivers Grial UI kit (not served here): the attached properties Effects,
// PickerProperties and EditorProperties with their enums IOSSafeArea and BorderStyle, with only the members
// that dratatia.movil uses. They only style the views they are set on.
using System;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>The sides of the iOS safe area that a view pads or ignores.</summary>
    [Flags]
    public enum IOSSafeArea
    {
        None = 0,
        Left = 1,
        Right = 2,
        Bottom = 4,
        Both = Left | Right
    }

    /// <summary>How an entry, editor or picker draws its border.</summary>
    public enum BorderStyle
    {
        None,
        Underline,
        RoundRect,
        Outline,
        Lozenge,
        OutlinedRect
    }

    /// <summary>Grial's styling effects, set as attached properties.</summary>
    public static class Effects
    {
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.CreateAttached(
            "CornerRadius", typeof(double), typeof(Effects), 0d);

        public static readonly BindableProperty BackgroundGradientProperty = BindableProperty.CreateAttached(
            "BackgroundGradient", typeof(LinearGradient), typeof(Effects), null);

        public static readonly BindableProperty ApplyIOSSafeAreaAsPaddingProperty = BindableProperty.CreateAttached(
            "ApplyIOSSafeAreaAsPadding", typeof(IOSSafeArea), typeof(Effects), IOSSafeArea.None);

        public static readonly BindableProperty IOSSafeAreaBottomSizeProperty = BindableProperty.CreateAttached(
            "IOSSafeAreaBottomSize", typeof(double), typeof(Effects), -1d);

        public static readonly BindableProperty IgnoreIOSSafeAreaOnScrollViewProperty = BindableProperty.CreateAttached(
            "IgnoreIOSSafeAreaOnScrollView", typeof(IOSSafeArea), typeof(Effects), IOSSafeArea.None);

        public static double GetCornerRadius(BindableObject view) => (double)view.GetValue(CornerRadiusProperty);

        public static void SetCornerRadius(BindableObject view, double value) => view.SetValue(CornerRadiusProperty, value);

        public static LinearGradient GetBackgroundGradient(BindableObject view) => (LinearGradient)view.GetValue(BackgroundGradientProperty);

        public static void SetBackgroundGradient(BindableObject view, LinearGradient value) => view.SetValue(BackgroundGradientProperty, value);

        public static IOSSafeArea GetApplyIOSSafeAreaAsPadding(BindableObject view) => (IOSSafeArea)view.GetValue(ApplyIOSSafeAreaAsPaddingProperty);

        public static void SetApplyIOSSafeAreaAsPadding(BindableObject view, IOSSafeArea value) => view.SetValue(ApplyIOSSafeAreaAsPaddingProperty, value);

        public static double GetIOSSafeAreaBottomSize(BindableObject view) => (double)view.GetValue(IOSSafeAreaBottomSizeProperty);

        public static void SetIOSSafeAreaBottomSize(BindableObject view, double value) => view.SetValue(IOSSafeAreaBottomSizeProperty, value);

        public static IOSSafeArea GetIgnoreIOSSafeAreaOnScrollView(BindableObject view) => (IOSSafeArea)view.GetValue(IgnoreIOSSafeAreaOnScrollViewProperty);

        public static void SetIgnoreIOSSafeAreaOnScrollView(BindableObject view, IOSSafeArea value) => view.SetValue(IgnoreIOSSafeAreaOnScrollViewProperty, value);
    }

    /// <summary>Grial's picker styling, set as an attached property.</summary>
    public static class PickerProperties
    {
        public static readonly BindableProperty BorderStyleProperty = BindableProperty.CreateAttached(
            "BorderStyle", typeof(BorderStyle), typeof(PickerProperties), BorderStyle.None);

        public static BorderStyle GetBorderStyle(BindableObject view) => (BorderStyle)view.GetValue(BorderStyleProperty);

        public static void SetBorderStyle(BindableObject view, BorderStyle value) => view.SetValue(BorderStyleProperty, value);
    }

    /// <summary>Grial's editor placeholder, set as an attached property; it shows as the Editor's Placeholder.</summary>
    public static class EditorProperties
    {
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.CreateAttached(
            "Placeholder", typeof(string), typeof(EditorProperties), null,
            propertyChanged: (b, o, n) => { if (b is Editor editor) editor.Placeholder = (string)n; });

        public static string GetPlaceholder(BindableObject view) => (string)view.GetValue(PlaceholderProperty);

        public static void SetPlaceholder(BindableObject view, string value) => view.SetValue(PlaceholderProperty, value);
    }
}
