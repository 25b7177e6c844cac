namespace Quavara.Persistence.Enum;

/// <summary>
/// The Ecocatalyst inputs as ExcelImport reads them; each member carries the index of its input.
/// </summary>
public enum Ecocatalyst
{
    surface = 5001,
    accessibility,
    znContent,
    sandFraction,
    siltFraction,
    clayFraction,
    pHSol,
    cationExchanceCapacity,
    caCo3,
    phosphorus,
    corg_Ntot,
    elecCond
}
