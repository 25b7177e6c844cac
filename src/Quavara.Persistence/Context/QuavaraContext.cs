using Microsoft.EntityFrameworkCore;
using Quavara.Persistence.Entities;

namespace Quavara.Persistence.Context;

/// <summary>
/// The sites and the input values stored for each of them.
/// </summary>
public class QuavaraContext : DbContext
{
    public QuavaraContext(DbContextOptions<QuavaraContext> options) : base(options)
    {
    }

    public DbSet<Site> Sites => Set<Site>();
    public DbSet<Value> Values => Set<Value>();
}
