namespace Quavara.Persistence.Enum;

/// <summary>
/// The Mineral inputs as ExcelImport reads them; each member carries the index of its input.
/// </summary>
public enum Mineral
{
    accessibility = 3001,
    tonnage,
    hazardness,
    steel,
    al,
    znscrap,
    pbscrap,
    size,
    microsize,
    fe,
    feMetal,
    znGrade,
    pb,
    c,
    s,
    cu,
    al2O3,
    caO,
    freeLime,
    sio2,
    mgO,
    cr2O3,
    zro,
    cl
}
