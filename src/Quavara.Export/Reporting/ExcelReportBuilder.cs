/*
 * Fills a copy of the report template held in Templates.Report with site details and per-topic
 * input and output values, then returns the finished workbook as bytes. GenerateReport copies the
 * template into a memory stream and opens it with ClosedXML. It then calls one Add method per
 * worksheet in a fixed sequence; each looks up its sheet through GetWorksheet and writes values
 * into fixed cells. Values arrive as strings and are placed by list position: "1"/"0" codes become
 * Yes/No through DataExtensions, numeric strings become numbers, and enumerated codes become
 * descriptive labels. Each recommendation text goes into a wrapped cell that is then merged over a
 * block of rows.
 */
using ClosedXML.Excel;
using Quavara.Models.Models;
using Quavara.Persistence.Entities;

namespace Quavara.Export.Reporting
{
    public class ExcelReportBuilder
    {
        /// <summary>
        /// The '!' only suppresses the nullable warning and adds no check at run time, so a null
        /// template surfaces only when GenerateReport tries to load it.
        /// </summary>
        byte[] Template = Templates.Report!;

        /// <summary>
        /// The dictionaries must hold every key read below: Geophysics, Ecocatalyst,
        /// MetalInvestigation, MetalLaboratory, MineralInvestigation, MineralLaboratory and
        /// Excavation for inputs, and Geophysics, Ecocatalyst, Metal, Mineral and Excavation for
        /// outputs. A missing key throws KeyNotFoundException, and so does a short list or an
        /// unknown code. Any exception is printed and rethrown, so no partial bytes are returned;
        /// site alone may be null.
        /// </summary>
        public byte[] GenerateReport(
            Site? site,
            Dictionary<string, IEnumerable<DataModel>> inputDatas,
            Dictionary<string, OutputModelCollection> outputDatas,
            Dictionary<string, string> recommendations
        )
        {
            try
            {
                // wb.Save() writes back into this stream, so ms.ToArray() afterwards returns the
                // filled workbook rather than the untouched template. The stream is expandable, as
                // the filled workbook is larger than the template.
                using var ms = new MemoryStream();
                ms.Write(Template);
                using var wb = new XLWorkbook(ms);
                AddSiteData(wb, site);
                // Only the Geophysics sheet takes its text from the recommendations dictionary;
                // the other sheets read OutputModelCollection.Recommendation instead.
                AddGeophysicsData(wb, inputDatas["Geophysics"], outputDatas["Geophysics"], recommendations["Geophysics"]);
                AddEcocatalystData(wb, inputDatas["Ecocatalyst"], outputDatas["Ecocatalyst"]);
                AddMetalData(wb, inputDatas["MetalInvestigation"], inputDatas["MetalLaboratory"], outputDatas["Metal"]);
                AddMineralData(wb, inputDatas["MineralInvestigation"], inputDatas["MineralLaboratory"], outputDatas["Mineral"]);
                AddExcavationData(wb, inputDatas["Excavation"], outputDatas["Excavation"]);


                wb.Save();

                // ToArray copies the whole stream contents whatever the current position is.
                return ms.ToArray();
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// With a null site the Site ID sheet keeps its template contents, and the sheet is not
        /// even looked up, so a missing sheet goes unnoticed in that case.
        /// </summary>
        private void AddSiteData(XLWorkbook wb, Site? site)
        {
            if (site != null)
            {
                var ws = GetWorksheet(wb, "Site ID");

                ws.Cell("B9").Value = site.Name;
                ws.Cell("B10").Value = site.Address;
                ws.Cell("B11").Value = site.DepositNumber;
                ws.Cell("B12").Value = site.DepositName;

                ws.Cell("A16").Value = site.EncoderName;
                ws.Cell("B16").Value = site.LastEncodingDate;
            }
        }

        /// <summary>
        /// Inputs go down column C from row 7 and outputs from row 21, in enumeration order with no
        /// upper bound. Fifteen or more inputs would therefore spill into row 21, and ten or more
        /// outputs would reach the recommendation cell at row 30.
        /// </summary>
        private void AddGeophysicsData(XLWorkbook wb, IEnumerable<DataModel> inputData, OutputModelCollection outputData, string recommendation)
        {
            var ws = GetWorksheet(wb, "Geophysic");

            var index = 0;
            foreach (var input in inputData)
            {
                ws.Cell($"C{7 + index}").Value = input.Value.OneZeroToYesNo();
                index++;
            }

            index = 0;
            foreach (var output in outputData)
            {
                ws.Cell($"C{21 + index}").Value = output.Value;
                index++;
            }

            // A merged range shows the top-left cell's value, so the alignment and wrapping are
            // set on A30 to make the text start at the top left and wrap across the whole A30:B35
            // block.
            var cell = ws.Cell("A30");
            cell.Value = recommendation;
            cell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Top;
            cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            cell.Style.Alignment.WrapText = true;
            ws.Range("A30:B35").Merge();
        }


        /// <summary>
        /// Needs at least 12 inputs and 3 outputs. Input 0 is written as text, input 1 as Yes/No,
        /// and inputs 2 to 11 are parsed into numbers in D11 to D20. An unparsable value leaves
        /// that template cell unchanged; parsing uses the current culture.
        /// </summary>
        private void AddEcocatalystData(XLWorkbook wb, IEnumerable<DataModel> inputData, OutputModelCollection outputData)
        {
            var ws = GetWorksheet(wb, "Ecocatalyst");

            var list = inputData.ToList();
            ws.Cell("D6").Value = list[0].Value;
            ws.Cell("D7").Value = list[1].Value.OneZeroToYesNo();
            if (double.TryParse(list[2].Value, out var d0))
                ws.Cell("D11").Value = d0;
            if (double.TryParse(list[3].Value, out var d1))
                ws.Cell("D12").Value = d1;
            if (double.TryParse(list[4].Value, out var d2))
                ws.Cell("D13").Value = d2;
            if (double.TryParse(list[5].Value, out var d3))
                ws.Cell("D14").Value = d3;
            if (double.TryParse(list[6].Value, out var d4))
                ws.Cell("D15").Value = d4;
            if (double.TryParse(list[7].Value, out var d5))
                ws.Cell("D16").Value = d5;
            if (double.TryParse(list[8].Value, out var d6))
                ws.Cell("D17").Value = d6;
            if (double.TryParse(list[9].Value, out var d7))
                ws.Cell("D18").Value = d7;
            if (double.TryParse(list[10].Value, out var d8))
                ws.Cell("D19").Value = d8;
            if (double.TryParse(list[11].Value, out var d9))
                ws.Cell("D20").Value = d9;

            // Only exactly "1" gives Optimal; any other value, including an empty string, gives
            // "Amendments recommended".
            ws.Cell("D26").Value = outputData[0].Value == "1" ? "Optimal" : "Amendments recommended";
            // The score is banded: 1.5 gives Medium and 2 gives High, because the Medium arm
            // excludes 2. A value such as 3.2 or -1 throws, which aborts the whole report. Text
            // that does not parse leaves D27 untouched.
            if (double.TryParse(outputData[1].Value, out var w))
            {
                ws.Cell("D27").Value = w switch
                {
                    >= 0 and < 1 => "Low",
                    >= 1 and < 2 => "Medium",
                    >= 2 and <= 3 => "High",
                    _ => throw new ArgumentOutOfRangeException(nameof(outputData))
                };
            }
            ws.Cell("D28").Value = outputData[2].Value;

            ws.Cell("A32").Value = outputData.Recommendation;
            ws.Cell("A32").Style.Alignment.WrapText = true;
            ws.Cell("A32").Style.Alignment.Vertical = XLAlignmentVerticalValues.Top;
            ws.Cell("A32").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            ws.Range("A32:E36").Merge();
        }

        /// <summary>
        /// Needs at least 8 investigation values, 13 laboratory values and 16 outputs. Input 0 is
        /// parsed as a float into D8 and skipped if unparsable. Inputs 2 to 7 are copied as text
        /// into D13 to D16 and D19 to D20, skipping template rows 17 and 18.
        /// </summary>
        private void AddMetalData(XLWorkbook wb, IEnumerable<DataModel> investigationData, IEnumerable<DataModel> laboratoryData, OutputModelCollection outputData)
        {
            var ws = GetWorksheet(wb, "Metal");
            var invStudyList = investigationData.ToList();
            var labStudyList = laboratoryData.ToList();

            if (float.TryParse(invStudyList[0].Value, out var fp0))
                ws.Cell("D8").Value = fp0;
            ws.Cell("D10").Value = invStudyList[1].Value.OneZeroToYesNo();
            ws.Cell("D13").Value = invStudyList[2].Value;
            ws.Cell("D14").Value = invStudyList[3].Value;
            ws.Cell("D15").Value = invStudyList[4].Value;
            ws.Cell("D16").Value = invStudyList[5].Value;
            ws.Cell("D19").Value = invStudyList[6].Value;
            ws.Cell("D20").Value = invStudyList[7].Value;

            // Exactly 13 laboratory values are written, to D23 through D35. Extra values are
            // ignored, and fewer than 13 throws.
            for (int i = 0; i < 13; i++)
            {
                ws.Cell($"D{23+i}").Value = labStudyList[i].Value;
            }

            // Outputs 0 to 9 fill D41 to D50, then outputs 10 to 15 fill D53 to D58, leaving rows
            // 51 and 52 as in the template.
            for (int i = 0; i < 10; i++)
            {
                ws.Cell($"D{41+i}").Value = outputData[i].Value.OneZeroToYesNo();
            }

            for (int i = 0; i < 6; i++)
            {
                ws.Cell($"D{53+i}").Value = outputData[10+i].Value.OneZeroToYesNo();
            }

            ws.Cell("A62").Value = outputData.Recommendation;
            ws.Cell("A62").Style.Alignment.WrapText = true;
            ws.Cell("A62").Style.Alignment.Vertical = XLAlignmentVerticalValues.Top;
            ws.Range("A62:F70").Merge();
        }
        /// <summary>
        /// Needs at least 9 investigation values and 15 outputs. Input 0 maps "0" to Good and "1"
        /// to Bad, keeps an empty value blank, and throws on any other value.
        /// </summary>
        private void AddMineralData(XLWorkbook wb, IEnumerable<DataModel> investigationData, IEnumerable<DataModel> laboratoryData, OutputModelCollection outputData)
        {
            var ws = GetWorksheet(wb, "Mineral");

            var invStudyList = investigationData.ToList();
            var labStudyList = laboratoryData.ToList();

            ws.Cell("D7").Value = invStudyList[0].Value switch
            {
                "" => "",
                "0" => "Good",
                "1" => "Bad",
                _ => throw new ArgumentOutOfRangeException(nameof(investigationData))
            };
            if (float.TryParse(invStudyList[1].Value, out var fp0))
                ws.Cell("D9").Value = fp0;
            ws.Cell("D11").Value = invStudyList[2].Value.OneZeroToYesNo();
            ws.Cell("D14").Value = invStudyList[3].Value;
            ws.Cell("D15").Value = invStudyList[4].Value;
            ws.Cell("D16").Value = invStudyList[5].Value;
            ws.Cell("D17").Value = invStudyList[6].Value;
            ws.Cell("D20").Value = invStudyList[7].Value;
            ws.Cell("D21").Value = invStudyList[8].Value;

            // Unlike the Metal sheet, every laboratory value is written, from D24 downward. A list
            // of 21 ends at D44, and more than 21 would run into the output rows starting at D45.
            for (int i = 0; i < labStudyList.Count; i++)
            {
                ws.Cell($"D{24 + i}").Value = labStudyList[i].Value;
            }


            // Outputs 0 to 6 fill D45 to D51.
            for (int i = 0; i < 7; i++)
            {
                ws.Cell($"D{45 + i}").Value = outputData[i].Value.OneZeroToYesNo();
            }

            // Outputs 7 to 14 are not placed in index order: 9 and 10 come first at D54 and D55,
            // then 7 and 8 at D56 and D57, then 11 to 14 at D58 to D61. Rows 52 and 53 are
            // skipped.
            ws.Cell("D54").Value = outputData[9].Value.OneZeroToYesNo();
            ws.Cell("D55").Value = outputData[10].Value.OneZeroToYesNo();
            ws.Cell("D56").Value = outputData[7].Value.OneZeroToYesNo();
            ws.Cell("D57").Value = outputData[8].Value.OneZeroToYesNo();
            ws.Cell("D58").Value = outputData[11].Value.OneZeroToYesNo();
            ws.Cell("D59").Value = outputData[12].Value.OneZeroToYesNo();
            ws.Cell("D60").Value = outputData[13].Value.OneZeroToYesNo();
            ws.Cell("D61").Value = outputData[14].Value.OneZeroToYesNo();

            ws.Cell("A66").Value = outputData.Recommendation;
            ws.Cell("A66").Style.Alignment.WrapText = true;
            ws.Cell("A66").Style.Alignment.Vertical = XLAlignmentVerticalValues.Top;
            ws.Range("A66:F72").Merge();
        }
        /// <summary>
        /// Needs at least 12 inputs and 9 outputs. Cells are addressed by row and column, where
        /// column 3 is C, with inputs 0 to 11 going to rows 7 to 18. For coded inputs, both "" and
        /// "100" give a blank cell, and any unlisted code throws ArgumentOutOfRangeException,
        /// aborting the report.
        /// </summary>
        private void AddExcavationData(XLWorkbook wb, IEnumerable<DataModel> data, OutputModelCollection outputData)
        {
            var ws = GetWorksheet(wb, "Excavation");
            var list = data.ToList();
            ws.Cell(7, 3).Value = list[0].Value.OneZeroToYesNo();
            ws.Cell(8, 3).Value =
                list[1].Value switch
                {
                    "" => "",
                    "100" => "",
                    "1" => "≤5% of large and hard exogenous material",
                    "0" => ">5% of large and hard exogenous material",
                    _ => throw new ArgumentOutOfRangeException(nameof(data))
                }
            ;
            ws.Cell(9, 3).Value = list[2].Value.OneZeroToYesNo();
            ws.Cell(10, 3).Value = list[3].Value.OneZeroToYesNo();
            ws.Cell(11, 3).Value =
                list[4].Value switch
                {
                    "" => "",
                    "100" => "",
                    "1" => "volume is submerged by the water table by ≥5m",
                    "2" => "volume is fairly submerged by the water table (between 1 and 5m)",
                    "3" => "volume is at least 1m above the water table",
                    _ => throw new ArgumentOutOfRangeException(nameof(data))
                }
            ;
            ws.Cell(12, 3).Value =
                list[5].Value switch
                {
                    "" => "",
                    "100" => "",
                    "0" => "Homogenous",
                    "1" => "Heterogenous",
                    _ => throw new ArgumentOutOfRangeException(nameof(data))
                }
            ;
            ws.Cell(13, 3).Value =
                list[6].Value switch
                {
                    "" => "",
                    "100" => "",
                    "0" => "Rock masses",
                    "1" => "Gravel",
                    "2" => "Soil",
                    _ => throw new ArgumentOutOfRangeException(nameof(data))
                }
            ;
            // A null value is treated the same as "0", unlike the other coded inputs, where null
            // matches no arm and so throws.
            ws.Cell(14, 3).Value =
                list[7].Value switch
                {
                    "" => "",
                    "100" => "",
                    null or "0" => "≥3MPa",
                    "1" => "<3Mpa",
                    _ => throw new ArgumentOutOfRangeException(nameof(data))
                }
            ;
            // Which label applies depends on the code in list[7]. For example "2" with list[7] =
            // "1" gives "35-55". Any other pairing, including list[7] being null or "100", falls
            // to the last arm, which leaves the cell blank instead of throwing.
            ws.Cell(15, 3).Value =
                list[8].Value switch
                {
                    "" => "",
                    "100" => "",
                    "1" when list[7].Value == "0" => "≤30",
                    "2" when list[7].Value == "0" => "30-50",
                    "3" when list[7].Value == "0" => "50-60",
                    "4" when list[7].Value == "0" => "≥60",
                    "1" when list[7].Value == "1" => "≤35",
                    "2" when list[7].Value == "1" => "35-55",
                    "3" when list[7].Value == "1" => "55-70",
                    "4" when list[7].Value == "1" => "≥70",
                    _ => ""
                }
            ;
            ws.Cell(16, 3).Value =
                list[9].Value switch
                {
                    "" => "",
                    "100" => "",
                    "0" => "≥50% hard material",
                    "1" => "<50% hard material",
                    _ => throw new ArgumentOutOfRangeException(nameof(data))
                }
            ;
            ws.Cell(17, 3).Value =
                list[10].Value switch
                {
                    "" => "",
                    "100" => "",
                    "1" => "Type A, e.g. clay, silty clay, sandy clay, and clay loam type of soil",
                    "2" => "Type B, e.g. unstable rocks, silt, silt loam, sandy loam and medium clays type of soil",
                    "3" => "Type C, e.g. granular soils (gravel, sand and loamy sand), submerged soil, soil from which water is freely seeping, submerged rocks that are not stable",
                    "4" => "Stable rocks, e.g. rock masses",
                    _ => throw new ArgumentOutOfRangeException(nameof(data))
                }
            ;
            ws.Cell(18, 3).Value = list[11].Value.OneZeroToYesNo();
            // Wrapping is turned on for C7 to C18, the rows filled above, so long labels such as
            // the soil-type descriptions stay readable within column C.
            for (var i = 0; i < 12; i++)
            {
                ws.Cell($"C{7 + i}").Style.Alignment.WrapText = true;
            }
            // Cast throws InvalidCastException if any output is not an ExcavationOutputModel. Rows
            // 22 to 30 each get a method's display name, its value as Yes/No, its added cost and
            // its difficulty.
            var methodsList = outputData.Cast<ExcavationOutputModel>().ToList();
            for (var i = 0; i < 9; i++)
            {
                var index = 22 + i;
                ws.Cell($"B{index}").Value = methodsList[i].DisplayName;
                ws.Cell($"C{index}").Value = methodsList[i].Value.TrueFalseToYesNo();
                ws.Cell($"D{index}").Value = methodsList[i].AddedCost;
                ws.Cell($"E{index}").Value = methodsList[i].Difficulty;
            }

            ws.Cell("A33").Value = outputData.Recommendation;
            ws.Cell("A33").Style.Alignment.WrapText = true;
            ws.Cell("A33").Style.Alignment.Vertical = XLAlignmentVerticalValues.Top;
            ws.Range("A33:E40").Merge();
        }

        /// <summary>
        /// Sheets are found by tab name, so renaming a tab in the template breaks the matching Add
        /// method. The ?? branch raises an exception naming the sheet when the lookup returns null.
        /// </summary>
        private IXLWorksheet GetWorksheet(XLWorkbook wb, string name)
        {
            return wb.Worksheet(name) ?? throw new System.Exception($"Could not find worksheet named '{name}'");
        }
    }

    internal static class DataExtensions
    {
        /// <summary>
        /// Only exactly "1" gives Yes. "0", "", "100" and null all give No, so blank inputs show as
        /// No rather than as an empty cell; a null receiver is allowed because this is an extension
        /// method.
        /// </summary>
        internal static string OneZeroToYesNo(this string val) => val == "1" ? "Yes" : "No";
        /// <summary>
        /// Matching ignores case, so "true" and "True" also give Yes. Null or any other text gives
        /// No.
        /// </summary>
        internal static string TrueFalseToYesNo(this string val) => "TRUE".Equals(val, StringComparison.OrdinalIgnoreCase) ? "Yes" : "No";
    }
}
