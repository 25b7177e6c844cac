/*
 * Sets up the application's data and services before any window opens. The constructor starts a
 * background clean-up of the Files folder under the application base. On first run it copies the
 * bundled SQLite database into a folder under roaming AppData. It then builds a generic host that
 * registers the windows, navigation singletons and a database context pointing at that copy, and
 * migrates the schema. OnStartup starts the host and shows MainWindow resolved from it, and OnExit
 * stops the host; both rely on the static AppHost set here.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.IO;
using Serilog;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Quavara.UI.Windows;
using Quavara.UI.Setup;
using Quavara.Persistence.Context;
using Quavara.UI.Pages;

namespace Quavara.UI;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
    public App()
    {
        var pathFrom = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"Database\smartix.db";
        var filesDirectory = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Files");

        // Runs on a thread-pool thread, so the clean-up does not hold up construction and overlaps
        // the copy and migration below.
        Task.Run(() =>
        {
            DeleteTempFiles(filesDirectory);
        });

        var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) ?? "";
        var basePath = Path.Combine(appData, "Cyberen");
        var dbPath = Path.Combine(basePath, "smartix.db");

        // The copy happens only when no database exists at the destination, so an existing user
        // database is never replaced; later runs keep their data and Migrate upgrades it.
        if (!File.Exists(dbPath))
        {
            if (!Directory.Exists(basePath))
            {
                Directory.CreateDirectory(basePath);
            }

            File.Copy(pathFrom, dbPath);
        }

        // Only reports the problem; construction continues and the host is still built.
        if (!File.Exists(dbPath))
        {
            MessageBox.Show("DB not existing");
        }

        AppHost = Host.CreateDefaultBuilder()
            .ConfigureServices((hostContext, services) =>
            {
                services.AddTransient<MainWindow>();
                services.AddTransient<StartWindow>();
                services.AddSingleton<Navigator>();
                services.AddSingleton<System.Windows.Navigation.NavigationService>();
                services.AddTransient<SmartixWindow>();

                // Both context and options are transient, so every resolution gets a new context
                // on the copied file.
                services.AddDbContext<QuavaraContext>(options => options.UseSqlite($"Data Source={dbPath}"), ServiceLifetime.Transient, ServiceLifetime.Transient);
            })
            .UseSerilog(LoggingConfigurator.ConfigureLogging)
            .Build();

        // Migrations are applied before any window is built, so pages can assume the schema is
        // current. The context is resolved in a scope so it is disposed once migrated.
        using (var scope = AppHost.Services.CreateScope())
            scope.ServiceProvider.GetRequiredService<QuavaraContext>().Database.Migrate();
    }

    /// <summary>
    /// Static so code without constructor injection can reach the container.
    /// </summary>
    public static IHost AppHost { get; private set; }

    /// <summary>
    /// Only top-level files are listed, and a missing directory is a no-op. Each delete has its own
    /// try, so a locked file is skipped and the rest are still removed.
    /// </summary>
    private async void DeleteTempFiles(string directory)
    {
        if (Directory.Exists(directory))
        {
            foreach (var file in Directory.GetFiles(directory))
            {
                try
                {
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// The host is started before MainWindow is resolved; resolving it through the container
    /// supplies its IServiceProvider argument.
    /// </summary>
    protected override async void OnStartup(StartupEventArgs e)
    {
        await AppHost.StartAsync();

        var mainWindow = AppHost.Services.GetRequiredService<MainWindow>();
        mainWindow.Show();

        base.OnStartup(e);
    }

    protected override async void OnExit(ExitEventArgs e)
    {
        await AppHost.StopAsync();
        base.OnExit(e);
    }
}
