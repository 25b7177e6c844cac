using System;
using System.Linq;
using Quavara.Models.Models;
using Quavara.Persistence.Context;
using Quavara.Persistence.Entities;

namespace Quavara.Persistence.Models;

/// <summary>
/// An input row of one site. It shows the text stored for its site and Index, or "" when there is
/// none (never null: the window compares values with string.Empty), and stores every change of
/// Value at once.
/// </summary>
public class DataModelDb : DataModel
{
    private readonly Guid _siteId;
    private readonly QuavaraContext _context;

    public DataModelDb(int index, string inputName, string outputName, ValueTypes valueType, string unit, string comment, string group, ModuleType module, CategoryType category, Guid siteId, QuavaraContext context, string? value, bool isNonCoreData, bool required)
        : base(index, inputName, outputName, value ?? FindValue(context, siteId, index)?.Text ?? string.Empty, valueType, unit, comment, group, module, category, required, isNonCoreData)
    {
        _siteId = siteId;
        _context = context;
        PropertyChanged += (sender, e) =>
        {
            if (e.PropertyName == nameof(Value))
            {
                StoreValue();
            }
        };
    }

    private static Value? FindValue(QuavaraContext context, Guid siteId, int index)
    {
        return context.Values.FirstOrDefault(x => x.SiteId == siteId && x.Index == index);
    }

    private void StoreValue()
    {
        var stored = FindValue(_context, _siteId, Index);
        if (stored == null)
        {
            _context.Values.Add(new Value { SiteId = _siteId, Index = Index, Text = Value });
        }
        else
        {
            stored.Text = Value;
        }

        _context.SaveChanges();
    }

    /// <summary>
    /// Removes the value stored for this site and Index.
    /// </summary>
    public void DeleteValue()
    {
        var stored = FindValue(_context, _siteId, Index);
        if (stored != null)
        {
            _context.Values.Remove(stored);
            _context.SaveChanges();
        }
    }
}
