using ClosedXML.Excel;
using Quavara.Models.Models;
using Quavara.Persistence.Entities;

namespace Quavara.Export.Export
{
    /// <summary>
    /// A site workbook, as ExcelImport reads it: the sheet "site" with the labels
    /// InputConstant.CST_SITE_* in column A from row 3 and the site's fields in column B, then the
    /// module sheets of ExcelInput.
    /// </summary>
    public class ExcelExport : ExcelInput
    {
        private readonly Site _site;

        public ExcelExport(List<DataModel> data, Site site) : base(data)
        {
            _site = site;
        }

        protected override void AddSheets(XLWorkbook workbook)
        {
            var ws = workbook.AddWorksheet(InputConstant.CST_SHEET_SITE);
            var fields = new (string Label, XLCellValue Value)[]
            {
                (InputConstant.CST_SITE_NAME, _site.Name),
                (InputConstant.CST_SITE_ADDRESS, _site.Address),
                (InputConstant.CST_SITE_NUMBER, _site.Number),
                (InputConstant.CST_SITE_POSTCODE, _site.PostCode),
                (InputConstant.CST_SITE_CITY, _site.City),
                (InputConstant.CST_SITE_DEPOSITNAME, _site.DepositName),
                (InputConstant.CST_SITE_DEPOSITNUMBER, _site.DepositNumber),
                (InputConstant.CST_SITE_LASTENCODINGDATE, _site.LastEncodingDate),
                (InputConstant.CST_SITE_ENCODERNAME, _site.EncoderName),
                (InputConstant.CST_SITE_ENCODINGDATE, _site.EncodingDate)
            };

            var row = 3;
            foreach (var (label, value) in fields)
            {
                ws.Cell(row, 1).Value = label;
                ws.Cell(row, 2).Value = value;
                row++;
            }

            base.AddSheets(workbook);
        }
    }
}
