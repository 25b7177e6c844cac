using System;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;

namespace Quavara.UI.Pages;

/// <summary>
/// Shows a screen resolved from the container in the main window.
/// </summary>
public class Navigator
{
    private readonly IServiceProvider _serviceProvider;

    public Navigator(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Resolves T and shows it in the main window that holds <paramref name="from"/>.
    /// </summary>
    public T NavigateTo<T>(DependencyObject from) where T : notnull
    {
        var screen = _serviceProvider.GetRequiredService<T>();
        var mainWindow = (MainWindow)Window.GetWindow(from);
        mainWindow.ContentHolder.Content = screen;
        return screen;
    }
}
