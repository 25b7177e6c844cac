namespace Quavara.UI.Windows;

/// <summary>
/// Shows the help document in HelpViewer.
/// </summary>
public partial class HelpWindow
{
    public HelpWindow()
    {
        InitializeComponent();
    }
}
