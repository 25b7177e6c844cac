namespace Quavara.Persistence.Enum;

/// <summary>
/// The Metal inputs as ExcelImport reads them; each member carries the index of its input.
/// </summary>
public enum Metal
{
    tonnage = 4001,
    hazardness,
    steel,
    al_scrap,
    zn_scrap,
    pb_scrap,
    size,
    microsize,
    fe,
    fe_metal,
    zn_grade,
    c_grade,
    s_grade,
    cu_grade,
    Al2O3,
    cao_grade,
    sio2_grade,
    mgo_grade,
    cr2o3_grade,
    zro_grade,
    cl_grade
}
