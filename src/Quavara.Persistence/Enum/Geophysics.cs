namespace Quavara.Persistence.Enum;

/// <summary>
/// The Geophysics inputs as ExcelImport reads them; each member carries the index of its input.
/// </summary>
public enum Geophysics
{
    Q1 = 1001,
    Q2,
    Q3,
    Q4,
    Q5,
    Q6,
    Q7,
    Q8,
    Q9,
    Q10,
    Q11
}
