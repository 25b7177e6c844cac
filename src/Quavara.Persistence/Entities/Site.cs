using System;
using System.Collections.Generic;

namespace Quavara.Persistence.Entities;

/// <summary>
/// A deposit site. Its Id is set when it is created, so values can refer to it before it is
/// saved; deleting a site deletes its values.
/// </summary>
public class Site
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string? Name { get; set; }
    public string? Address { get; set; }
    public string? Number { get; set; }
    public string? PostCode { get; set; }
    public string? City { get; set; }
    public string? DepositName { get; set; }
    public int DepositNumber { get; set; }
    public DateTime? LastEncodingDate { get; set; }
    public string? EncoderName { get; set; }
    public DateTime? EncodingDate { get; set; }
    public List<Value> Values { get; set; } = new();

    /// <summary>
    /// The rules of the site grid's cell checks: Name, DepositName and EncoderName not empty,
    /// DepositNumber above 0.
    /// </summary>
    public bool IsValid()
    {
        return !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(DepositName) &&
               !string.IsNullOrEmpty(EncoderName) && DepositNumber > 0;
    }

    /// <summary>
    /// Adds a value for the input at index; it is saved with the site.
    /// </summary>
    public void AddValue(int index, string text)
    {
        Values.Add(new Value { SiteId = Id, Index = index, Text = text });
    }
}
