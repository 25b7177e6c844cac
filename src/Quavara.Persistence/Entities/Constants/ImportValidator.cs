namespace Quavara.Persistence.Entities.Constants;

/// <summary>
/// The rule TemplateImport applies to an answer of a module template.
/// </summary>
public enum ImportValidator
{
    None,
    Bool,
    ExogenousLess,
    Homogeneity,
    Is50,
    HardMatOver50,
    Accessibility,
    Hazardness,
    Percent,
    WaterTable,
    SoilType,
    GsiRangeOver3,
    Osha,
    C1,
    C7,
    C8,
    C9,
    C10,
    C11,
    C12,
    ApproximativeTonnage
}
