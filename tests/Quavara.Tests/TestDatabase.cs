using Microsoft.EntityFrameworkCore;
using Quavara.Persistence.Context;

namespace Quavara.Tests;

/// <summary>
/// A migrated SQLite database in a temporary file, as App prepares the user's copy.
/// </summary>
public sealed class TestDatabase : IDisposable
{
    public string Folder { get; } = Directory.CreateTempSubdirectory("quavara").FullName;
    public string Path => System.IO.Path.Combine(Folder, "smartix.db");

    public TestDatabase()
    {
        File.WriteAllBytes(Path, Array.Empty<byte>());
        using var context = NewContext();
        context.Database.Migrate();
    }

    public QuavaraContext NewContext() =>
        new(new DbContextOptionsBuilder<QuavaraContext>().UseSqlite($"Data Source={Path};Pooling=False").Options);

    public void Dispose() => Directory.Delete(Folder, true);
}
