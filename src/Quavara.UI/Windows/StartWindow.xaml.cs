using System.Windows;
using Quavara.UI.Pages;

namespace Quavara.UI.Windows;

/// <summary>
/// The start screen: opens the site workspace or the demo.
/// </summary>
public partial class StartWindow
{
    private readonly Navigator _navigator;

    public StartWindow(Navigator navigator)
    {
        _navigator = navigator;
        InitializeComponent();
    }

    private void BtnSites_OnClick(object sender, RoutedEventArgs e)
    {
        _navigator.NavigateTo<SmartixWindow>(this);
    }

    private void BtnDemo_OnClick(object sender, RoutedEventArgs e)
    {
        _navigator.NavigateTo<SmartixWindow>(this).SetDemo();
    }
}
