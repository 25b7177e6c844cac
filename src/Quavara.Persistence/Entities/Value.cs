using System;

namespace Quavara.Persistence.Entities;

/// <summary>
/// The text stored for one input (by its Index) of one site.
/// </summary>
public class Value
{
    public int Id { get; set; }
    public Guid SiteId { get; set; }
    public Site? Site { get; set; }
    public int Index { get; set; }
    public string? Text { get; set; }
}
