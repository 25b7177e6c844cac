// STAND-IN for FontAwesome.WPF: the FontAwesome icon control, drawn with a Unicode symbol.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.fontawesome.io/icons/", "FontAwesome.WPF")]

namespace FontAwesome.WPF;

public enum FontAwesomeIcon
{
    None,
    InfoCircle,
    Star,
    FolderOpen
}

/// <summary>
/// Shows its Icon as a symbol.
/// </summary>
public class FontAwesome : TextBlock
{
    public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
        nameof(Icon), typeof(FontAwesomeIcon), typeof(FontAwesome),
        new PropertyMetadata(FontAwesomeIcon.None, (d, e) => ((FontAwesome)d).Text = Symbol((FontAwesomeIcon)e.NewValue)));

    public FontAwesomeIcon Icon
    {
        get => (FontAwesomeIcon)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    /// <summary>
    /// Unlike FontAwesome.WPF, which shows the icon font's glyph, this stub shows a plain Unicode
    /// character in the default font.
    /// </summary>
    private static string Symbol(FontAwesomeIcon icon) => icon switch
    {
        FontAwesomeIcon.InfoCircle => "\u24D8",
        FontAwesomeIcon.Star => "\u2605",
        FontAwesomeIcon.FolderOpen => "\u25B6",
        _ => string.Empty
    };
}
