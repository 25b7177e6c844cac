/*
 * Top-level window that receives the service provider from the container and places a StartWindow
 * in its content area.
 */
using System;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using Quavara.Persistence.Context;
using Quavara.UI.Windows;

namespace Quavara.UI;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : Window
{
    private readonly IServiceProvider _serviceProvider;
    public MainWindow(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        this.InitializeComponent();
        // StartWindow is registered as transient, so each MainWindow gets its own instance.
        ContentHolder.Content = serviceProvider.GetRequiredService<StartWindow>();
    }
}
