// Stand-in for MaterialDesignThemes.Wpf's PackIcon and PackIconKind (not served by the registry
// here). No icon art: the icon is drawn as a plain text glyph for its Kind, in the Foreground
// brush, scaled to the control's size (16 x 16 unless set).
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// This stub has only these kinds and draws each as a text glyph, while the library's
    /// PackIconKind lists thousands of Material Design icons, each drawn from path data.
    /// </summary>
    public enum PackIconKind
    {
        Alert, ChevronDown, ChevronUp, Close, Cog, ConnectionClosedRefused, ErrorOutline,
        Help, InformationCircle, InformationOutline, Lock, LockOpen, Magnify, Menu
    }

    public class PackIcon : Control
    {
        public static readonly DependencyProperty KindProperty = DependencyProperty.Register(nameof(Kind), typeof(PackIconKind),
            typeof(PackIcon), new FrameworkPropertyMetadata(PackIconKind.Help, FrameworkPropertyMetadataOptions.AffectsRender));

        static PackIcon()
        {
            ForegroundProperty.OverrideMetadata(typeof(PackIcon), new FrameworkPropertyMetadata(Brushes.Black,
                FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.AffectsRender));
        }

        public PackIconKind Kind { get => (PackIconKind)GetValue(KindProperty); set => SetValue(KindProperty, value); }

        private static string Glyph(PackIconKind kind) => kind switch
        {
            PackIconKind.Alert or PackIconKind.ErrorOutline => "!",
            PackIconKind.InformationCircle or PackIconKind.InformationOutline => "i",
            PackIconKind.ConnectionClosedRefused => "\u2298",
            PackIconKind.Close => "\u2715",
            PackIconKind.ChevronDown => "\u02C5",
            PackIconKind.ChevronUp => "\u02C4",
            PackIconKind.Menu => "\u2261",
            PackIconKind.Cog => "\u2699",
            PackIconKind.Magnify => "\u2315",
            PackIconKind.Lock => "L",
            PackIconKind.LockOpen => "U",
            _ => "?",
        };

        protected override Size MeasureOverride(Size constraint) =>
            new Size(double.IsInfinity(constraint.Width) ? 16 : System.Math.Min(16, constraint.Width),
                     double.IsInfinity(constraint.Height) ? 16 : System.Math.Min(16, constraint.Height));

        protected override void OnRender(DrawingContext dc)
        {
            double size = System.Math.Min(ActualWidth, ActualHeight);
            if (size <= 0) return;
            var text = new FormattedText(Glyph(Kind), CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                new Typeface(FontFamily, FontStyles.Normal, FontWeights.Bold, FontStretches.Normal), size * 0.8, Foreground,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, ActualWidth, ActualHeight));
            dc.DrawText(text, new Point((ActualWidth - text.Width) / 2, (ActualHeight - text.Height) / 2));
        }
    }
}
