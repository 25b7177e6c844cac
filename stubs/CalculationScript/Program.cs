// STAND-IN for the calculation script, which is outside this repository. It is called as
//   CalculationScript <input.xlsx> <output.xlsx> <log.txt>
// and reads the input workbook (sheets geophysics, excavation, mineral, metal, ecocat: key in
// column A, value in column B from row 2), then writes the output workbook in the same layout,
// with each module's recommendation in B1, and a log file. Its rules are plain, not the real ones:
// - geophysics: each method's value is the share (0 to 1) of the questions that hinder it that are
//   not answered "1" (GPR: Q1 Q3 Q4 Q5 Q11; ERT: Q2 Q3 Q6 Q7; IP: Q2 Q3 Q6 Q7 Q9; SRT: Q2 Q6 Q7 Q10;
//   MASW: Q2 Q5 Q6 Q10; EMI and Mag: Q8 Q9 Q10);
// - excavation: each method is "true" or "false", with a cost and a complexity from 1 to 3 when
//   true and 0 when false: hazardous when hazardous = 1 (3, 3); hydraulicBreaker when
//   exogenousLess5 = 0 (2, 2); drainage when waterTable is 1 (3, 3) or 2 (2, 2); digging when
//   soilType is 1 or 2 (1, 1); ripping when soilType = 0 and ISRangeOver3 = 1 (2, 2); hammer when
//   soilType = 0, ISRangeOver3 = 0 and gsiRange is 1 or 2 (2, 3); blasting when soilType = 0,
//   ISRangeOver3 = 0 and gsiRange is 3 or 4 (3, 3); stability when slope = 1 or osha = 3 (2, 2);
//   additionalFacilities when gaz = 1 (2, 1);
// - mineral and metal: each process is 1 when its measure (percentages, blank as 0) passes the
//   threshold written beside it below, else 0;
// - ecocatalyst: soilTexture 1 when sand fraction <= 70 and clay fraction <= 40, else 0;
//   Fertility counts pHsoil in [5.5, 8], cation exchange capacity >= 10 and phosphorus >= 0.05
//   (0 to 3); Zn in plant is Zn content x 0.1;
// - recommendations name the retained outputs of each module.
using System.Globalization;
using ClosedXML.Excel;

var (inputFile, outputFile, logFile) = (args[0], args[1], args[2]);
var log = new List<string> { $"input: {inputFile}" };

using var input = new XLWorkbook(inputFile);
Dictionary<string, string> ReadSheet(string name)
{
    var values = new Dictionary<string, string>();
    if (input.Worksheets.TryGetWorksheet(name, out var ws))
        for (var row = 2; !ws.Cell(row, 1).Value.IsBlank; row++)
            values[ws.Cell(row, 1).Value.ToString()] = ws.Cell(row, 2).Value.ToString();
    return values;
}

var geophysics = ReadSheet("geophysics");
var excavation = ReadSheet("excavation");
var mineral = ReadSheet("mineral");
var metal = ReadSheet("metal");
var ecocat = ReadSheet("ecocat");

string Text(Dictionary<string, string> sheet, string key) => sheet.TryGetValue(key, out var v) ? v : "";
double Number(Dictionary<string, string> sheet, string key) =>
    double.TryParse(Text(sheet, key).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;

using var output = new XLWorkbook();
void Sheet(string name, IEnumerable<(string Key, XLCellValue Value)> rows, string recommendation)
{
    var ws = output.AddWorksheet(name);
    ws.Cell("A1").Value = "recommendation";
    ws.Cell("B1").Value = recommendation;
    var row = 2;
    foreach (var (key, value) in rows)
    {
        ws.Cell(row, 1).Value = key;
        ws.Cell(row, 2).Value = value;
        row++;
    }
    log.Add($"{name}: {row - 2} outputs");
}

// Geophysics
var hindering = new (string Method, string[] Questions)[]
{
    ("GPR", new[] { "Q1", "Q3", "Q4", "Q5", "Q11" }), ("ERT", new[] { "Q2", "Q3", "Q6", "Q7" }),
    ("IP", new[] { "Q2", "Q3", "Q6", "Q7", "Q9" }), ("SRT", new[] { "Q2", "Q6", "Q7", "Q10" }),
    ("MASW", new[] { "Q2", "Q5", "Q6", "Q10" }), ("EMI", new[] { "Q8", "Q9", "Q10" }), ("Mag", new[] { "Q8", "Q9", "Q10" })
};
var geoResults = hindering.Select(x => (x.Method, Share: Math.Round(x.Questions.Count(q => Text(geophysics, q) != "1") / (double)x.Questions.Length, 3))).ToList();
var best = geoResults.Where(x => x.Share == geoResults.Max(y => y.Share)).Select(x => x.Method);
Sheet("geophysics", geoResults.Select(x => (x.Method, (XLCellValue)x.Share)), $"Most suitable methods: {string.Join(", ", best)}.");

// Excavation
string E(string key) => Text(excavation, key);
var rock = E("soilType") == "0";
var methods = new (string Name, bool Needed, int Cost, int Complexity)[]
{
    ("hazardous", E("hazardous") == "1", 3, 3),
    ("hydraulicBreaker", E("exogenousLess5") == "0", 2, 2),
    ("drainage", E("waterTable") is "1" or "2", E("waterTable") == "1" ? 3 : 2, E("waterTable") == "1" ? 3 : 2),
    ("digging", E("soilType") is "1" or "2", 1, 1),
    ("ripping", rock && E("ISRangeOver3") == "1", 2, 2),
    ("hammer", rock && E("ISRangeOver3") == "0" && E("gsiRange") is "1" or "2", 2, 3),
    ("blasting", rock && E("ISRangeOver3") == "0" && E("gsiRange") is "3" or "4", 3, 3),
    ("stability", E("slope") == "1" || E("osha") == "3", 2, 2),
    ("additionalFacilities", E("gaz") == "1", 2, 1)
};
var excavationRows = new List<(string, XLCellValue)>();
foreach (var m in methods)
{
    var prefix = m.Name == "additionalFacilities" ? "AdditionalFacilities" : m.Name;
    excavationRows.Add((m.Name, m.Needed ? "true" : "false"));
    excavationRows.Add((prefix + "Cost", m.Needed ? m.Cost : 0));
    excavationRows.Add((prefix + "Compl", m.Needed ? m.Complexity : 0));
}
var needed = methods.Where(x => x.Needed).Select(x => x.Name).ToList();
Sheet("excavation", excavationRows, needed.Count == 0 ? "No specific excavation method is needed." : $"Plan for: {string.Join(", ", needed)}.");

// Mineral and metal
void Processes(string name, Dictionary<string, string> sheet, (string Process, string[] Keys, double Threshold)[] rules)
{
    var results = rules.Select(r => (r.Process, Value: r.Keys.Sum(k => Number(sheet, k)) >= r.Threshold ? 1 : 0)).ToList();
    var retained = results.Where(x => x.Value == 1).Select(x => x.Process).ToList();
    Sheet(name, results.Select(x => (x.Process, (XLCellValue)x.Value)), retained.Count == 0 ? "No process is retained." : $"Retained: {string.Join(", ", retained)}.");
}

Processes("mineral", mineral, new (string, string[], double)[]
{
    ("Crushing", new[] { "size" }, 1), ("Screening", new[] { "microsize" }, 1), ("Magnetic_sep", new[] { "Steel", "FeMetal" }, 1),
    ("Gravimetric_sep", new[] { "Znscrap", "Pbscrap" }, 1), ("Electrostatic_sep", new[] { "Al", "Cu" }, 1), ("Pelletizing", new[] { "microsize" }, 50),
    ("Washing", new[] { "Cl" }, 1), ("Cement", new[] { "CaO" }, 30), ("Sub_base", new[] { "SiO2", "Al2O3" }, 30),
    ("Thermal_plasma", new[] { "Pb", "Cr2O3" }, 1), ("Wet_curing", new[] { "FreeLime" }, 1), ("Recycling_material", new[] { "Fe", "Zngrade", "Pb", "Cu" }, 20),
    ("Soil_improvement", new[] { "CaO", "MgO" }, 20), ("Geopolymer_synthesis", new[] { "SiO2", "Al2O3" }, 40), ("CO2_capture", new[] { "CaO", "MgO" }, 40)
});
Processes("metal", metal, new (string, string[], double)[]
{
    ("Crushing", new[] { "size" }, 1), ("Screening", new[] { "microsize" }, 1), ("Magnetic_sep", new[] { "Steel", "Fe_metal" }, 1),
    ("Gravimetric_sep", new[] { "Zn_scrap", "Pb_scrap" }, 1), ("Densimetric_sep", new[] { "Pb_scrap" }, 1), ("Eddy_current_sep", new[] { "Al_scrap" }, 1),
    ("Electrostatic_sep", new[] { "Cu_grade" }, 1), ("Flotation", new[] { "S_grade" }, 1), ("Dewatering", new[] { "microsize" }, 50),
    ("Agglomeration", new[] { "microsize" }, 30), ("Sintering", new[] { "Fe" }, 40), ("Waeltz", new[] { "Zn_grade" }, 5),
    ("ElectricArc", new[] { "Fe", "Fe_metal" }, 20), ("Other_thermal_process", new[] { "C_grade" }, 5), ("Hydrometallurgy", new[] { "Zn_grade", "Cl_grade" }, 2),
    ("Electrowinning", new[] { "Zn_grade" }, 20)
});

// Ecocatalyst
double C(string key) => Number(ecocat, key);
var texture = C("sand fraction") <= 70 && C("clay fraction") <= 40 ? 1 : 0;
var ph = C("pHsoil");
var fertility = (ph >= 5.5 && ph <= 8 ? 1 : 0) + (C("cation exchance capacity ") >= 10 ? 1 : 0) + (C(" phosphorus ") >= 0.05 ? 1 : 0);
var zinc = Math.Round(C("Zn content") * 0.1, 2);
Sheet("ecocat", new (string, XLCellValue)[] { ("soilTexture", texture), ("Fertility", fertility), ("Zn in plant", zinc) },
    zinc >= 100 ? "The plants can supply an ecocatalyst enriched in Zn." : "The Zn content of the plants is low for an ecocatalyst.");

output.SaveAs(outputFile);
log.Add($"output: {outputFile}");
File.WriteAllLines(logFile, log);
