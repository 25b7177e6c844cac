namespace Quavara.Persistence.Enum;

/// <summary>
/// The Geophysics inputs as ExcelImport reads them; each member carries the index of its input.
/// </summary>
public enum Geophysics
{
    availableSpace = 1001,
    localBuildingSpace,
    numHillBuildingSpace,
    expandBuildingSpace,
    flatSurface,
    rockFaultArea,
    exogenousLimit,
    exogenousLess20,
    commonPath,
    heritageBuilding,
    floodedRiver
}
