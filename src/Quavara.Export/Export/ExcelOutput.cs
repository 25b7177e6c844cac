using ClosedXML.Excel;
using Quavara.Models.Models;

namespace Quavara.Export.Export
{
    /// <summary>
    /// Reads the calculation script's output workbook: one sheet per module, named by
    /// InputConstant.CST_SHEET_*, with the module's recommendation in B1 and each output's key in
    /// column A and its value in column B from row 2. The excavation sheet holds, after each
    /// method, its cost and complexity under the keys of OutputInformation (method + "Cost" and
    /// method + "Compl", AdditionalFacilitiesCost and AdditionalFacilitiesCompl as written).
    /// </summary>
    public class ExcelOutput
    {
        public ExcelOutput(string path)
        {
            using var workbook = new XLWorkbook(path);
            Geophysics = Read(workbook, InputConstant.CST_SHEET_GEOPHYSICS, ModuleType.Geophysics);
            Excavation = ReadExcavation(workbook);
            Mineral = Read(workbook, InputConstant.CST_SHEET_MINERAL, ModuleType.Mineral);
            Metal = Read(workbook, InputConstant.CST_SHEET_METAL, ModuleType.Metal);
            Ecocat = Read(workbook, InputConstant.CST_SHEET_ECOCATALYST, ModuleType.Ecocatalyst);
        }

        public OutputModelCollection Geophysics { get; }
        public OutputModelCollection Excavation { get; }
        public OutputModelCollection Mineral { get; }
        public OutputModelCollection Metal { get; }
        public OutputModelCollection Ecocat { get; }

        private static List<(string Name, string Value)> ReadRows(IXLWorksheet ws)
        {
            var rows = new List<(string, string)>();
            for (var row = 2; !ws.Cell(row, 1).Value.IsBlank; row++)
            {
                rows.Add((ws.Cell(row, 1).Value.ToString(), ws.Cell(row, 2).Value.ToString()));
            }
            return rows;
        }

        private static OutputModelCollection Read(XLWorkbook workbook, string sheet, ModuleType module)
        {
            var ws = workbook.Worksheet(sheet);
            var outputs = ReadRows(ws).Select(x => new OutputModel(x.Name, x.Value, module));
            return new OutputModelCollection(outputs) { Recommendation = ws.Cell("B1").Value.ToString() };
        }

        private static OutputModelCollection ReadExcavation(XLWorkbook workbook)
        {
            var ws = workbook.Worksheet(InputConstant.CST_SHEET_EXCAVATION);
            var rows = ReadRows(ws);
            var recommendation = ws.Cell("B1").Value.ToString();

            string Find(string key) => rows.First(x => x.Name.Equals(key, StringComparison.OrdinalIgnoreCase)).Value;

            var methods = rows.Where(x => !x.Name.EndsWith("Cost") && !x.Name.EndsWith("Compl"));
            var outputs = methods.Select(x => new ExcavationOutputModel(x.Name, x.Value, Find(x.Name + "Cost"), Find(x.Name + "Compl"), recommendation));
            return new OutputModelCollection(outputs) { Recommendation = recommendation };
        }
    }
}
