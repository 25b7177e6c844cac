namespace Quavara.Persistence.Enum;

/// <summary>
/// The Excavation inputs as ExcelImport reads them; each member carries the index of its input.
/// </summary>
public enum Excavation
{
    hazardous = 2001,
    exogenousLess5,
    gaz,
    slope,
    waterTable,
    homogeneity,
    soilType,
    ISRangeOver3,
    gsiRange,
    hardMatOver50,
    osha,
    bulkDensity
}
