using System.Windows.Controls;

namespace Quavara.UI.Extension;

public static class ComboBoxExtension
{
    /// <summary>
    /// The Tag of the selected ComboBoxItem as text, or null when nothing is selected.
    /// </summary>
    public static string GetSelectTag(this ComboBox comboBox)
    {
        return (comboBox.SelectedItem as ComboBoxItem)?.Tag?.ToString();
    }
}
