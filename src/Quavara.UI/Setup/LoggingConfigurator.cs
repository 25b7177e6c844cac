/*
 * Serilog callback passed to UseSerilog that reads logger settings from the application's
 * appSettings configuration.
 */
using System;
using System.Windows;
using Microsoft.Extensions.Hosting;
using Serilog;
using Quavara.Persistence.Context;
using Quavara.UI.Setup;

namespace Quavara.UI.Setup;

internal static class LoggingConfigurator
{
    internal static void ConfigureLogging(HostBuilderContext hostBuilderContext, IServiceProvider serviceProvider, LoggerConfiguration loggerConfiguration)
    {
        loggerConfiguration.ReadFrom.AppSettings();
    }
}
