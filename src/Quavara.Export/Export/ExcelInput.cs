using ClosedXML.Excel;
using Quavara.Models.Models;

namespace Quavara.Export.Export
{
    /// <summary>
    /// The calculation script's input workbook: one sheet per module, named by
    /// InputConstant.CST_SHEET_*, with each item's key in column A and its value in column B from
    /// row 2, in the items' order.
    /// </summary>
    public class ExcelInput
    {
        private static readonly (ModuleType Module, string Sheet)[] _moduleSheets =
        {
            (ModuleType.Geophysics, InputConstant.CST_SHEET_GEOPHYSICS),
            (ModuleType.Excavation, InputConstant.CST_SHEET_EXCAVATION),
            (ModuleType.Mineral, InputConstant.CST_SHEET_MINERAL),
            (ModuleType.Metal, InputConstant.CST_SHEET_METAL),
            (ModuleType.Ecocatalyst, InputConstant.CST_SHEET_ECOCATALYST)
        };

        private readonly List<DataModel> _data;

        public ExcelInput(List<DataModel> data)
        {
            _data = data;
        }

        /// <summary>
        /// Writes the workbook, creating its folder when it is missing.
        /// </summary>
        public void GenerateFile(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path))!);

            using var workbook = new XLWorkbook();
            AddSheets(workbook);
            workbook.SaveAs(path);
        }

        protected virtual void AddSheets(XLWorkbook workbook)
        {
            foreach (var (module, sheet) in _moduleSheets)
            {
                var ws = workbook.AddWorksheet(sheet);
                var row = 2;
                foreach (var item in _data.Where(x => x.Module == module))
                {
                    ws.Cell(row, 1).Value = item.OutputName;
                    ws.Cell(row, 2).Value = item.Value;
                    row++;
                }
            }
        }
    }
}
