/*
 * Reads a filled-in Excel questionnaire for one site with ClosedXML and turns the answers on five
 * worksheets into Value records, each stamped with the site's Id and a numeric index. The
 * constructor opens the workbook and rejects it if it has a "site" sheet or lacks a "tool sheet".
 * It then loads pairs of cells from the tool sheet into a dictionary that maps the text a dropdown
 * cell shows to the text beside it in column B. Each Import method finds its sheet and walks a
 * fixed row layout, checking a label in column A, reading the answer a set number of columns to
 * the right, and keeping it only if it passes that row's validator. Missing sheets and label
 * mismatches go into one shared error list, read through IsComplete and GetErrors, and Dispose
 * releases the workbook once the Import calls are done.
 */
using ClosedXML.Excel;
using Quavara.Export.Exception;
using Quavara.Persistence.Entities;
using Quavara.Persistence.Entities.Constants;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Quavara.Export.Import
{
    /// <summary>
    /// Holds the opened workbook for its whole lifetime, so the expected use is construct, call the
    /// Import methods, read the errors, then Dispose.
    /// </summary>
    public class TemplateImport : IDisposable
    {
        /// <summary>
        /// Its Id becomes the SiteId of every Value built here, and ReadWorkSheetSite writes header
        /// fields into this same object.
        /// </summary>
        protected Site _site;
        /// <summary>
        /// Created empty in the constructor and handed out by GetValues.
        /// </summary>
        protected List<Value> _values;
        /// <summary>
        /// Shared by every Import call and never cleared, so messages from several calls, or from
        /// repeated calls to one method, pile up here.
        /// </summary>
        protected List<string> _errors;

        /// <summary>
        /// Opened in the constructor and read by every Import method until Dispose releases it.
        /// </summary>
        private XLWorkbook _xlWorkbook;

        /// <summary>
        /// Filled once by ReadWorkSheetTool during construction; GetValueFromList is its only
        /// reader, so dropdown answers can only be mapped after the constructor has finished.
        /// </summary>
        Dictionary<string, string> _toolDictionnary;

        public TemplateImport(string fileName, Site site)
        {
            _site = site;
            _errors = new List<string>();
            _values = new List<Value>();

            // Checking first turns a bad path into a FileNotFoundException that names the file,
            // before ClosedXML tries to open it.
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException($"File : {fileName} not found");
            }

            _xlWorkbook = new XLWorkbook(fileName);
            // The format check runs before the tool sheet is read, so by the time
            // ReadWorkSheetTool runs, the tool sheet is known to exist.
            CheckFileFormat(_xlWorkbook);
            // The dictionary has to exist before ReadWorkSheetTool adds to it; creating it after
            // that call would leave Add working on a null field.
            _toolDictionnary = new Dictionary<string, string>();
            ReadWorkSheetTool();
        }

        /// <summary>
        /// Looks the sheets up on the _xlWorkbook field, which the constructor sets just before
        /// this call.
        /// </summary>
        private void CheckFileFormat(XLWorkbook xlWorkbook)
        {
            // A workbook with a "site" sheet gets its own exception type,
            // ImportInvalidFormatException, so a caller can tell it apart from the generic
            // System.Exception thrown below when the tool sheet is absent.
            if (_xlWorkbook.Worksheets.TryGetWorksheet("site", out IXLWorksheet? wsSite))
            {
                throw new ImportInvalidFormatException("This file is a site import");
            }
            if ((!_xlWorkbook.Worksheets.TryGetWorksheet("tool sheet", out IXLWorksheet? wsTool)))
            {
                throw new System.Exception("This file is not compatible");
            }
        }



        /// <summary>
        /// Releases the workbook that the Import methods read.
        /// </summary>
        public void Dispose()
        {
            _xlWorkbook.Dispose();
        }

        /// <summary>
        /// is the import completed
        /// </summary>
        /// <returns>true when completed else false</returns>
        public bool IsComplete()
        {
            // Only missing sheets and label mismatches add errors, so an answer that is blank or
            // fails a range or list check is dropped silently and still leaves this true.
            return _errors.Count == 0;
        }

        /// <summary>
        /// errors log formatted to string
        /// </summary>
        /// <returns>errors message</returns>
        public string GetErrors()
        {
            // Each logged message goes on its own line, in the order the Import calls logged them.
            return string.Join(Environment.NewLine, _errors);
        }

        /// <summary>
        /// Returns the field itself rather than a copy, so any change a caller makes to the list
        /// shows up in this object.
        /// </summary>
        public List<Value> GetValues
        {
            get
            {
                return _values;
            }
        }

        /// <summary>
        /// Each Import call reads its sheet afresh and builds new Value objects; if the sheet is
        /// absent, it logs one error and returns an empty list. Calling it twice logs the error
        /// twice.
        /// </summary>
        public List<Value> ImportGeophysics()
        {
            List<Value> _geophysics = new List<Value>();
            if (_xlWorkbook.Worksheets.TryGetWorksheet("Geophysic", out IXLWorksheet? worksheet))
            {
                _geophysics = ReadWorkSheetGeophysics(worksheet);
            }
            else
            {
                _errors.Add($"Sheet Geophysic missing!");
            }
            return _geophysics;
        }

        /// <summary>
        /// Same pattern as ImportGeophysics, for the Excavation sheet, with indices 2001 to 2012.
        /// </summary>
        public List<Value> ImportExcavation()
        {
            List<Value> _excavation = new List<Value>();
            if (_xlWorkbook.Worksheets.TryGetWorksheet("Excavation", out IXLWorksheet? worksheet))
            {
                _excavation = ReadWorkSheetExcavation(worksheet);
            }
            else
            {
                _errors.Add("Sheet Excavation missing!");
            }
            return _excavation;
        }

        /// <summary>
        /// Same pattern, for the Mineral sheet, with indices 3001 to 3024.
        /// </summary>
        public List<Value> ImportMineral()
        {
            List<Value> _mineral = new List<Value>();
            if (_xlWorkbook.Worksheets.TryGetWorksheet("Mineral", out IXLWorksheet? worksheet))
            {
                _mineral = ReadWorkSheetMineral(worksheet);
            }
            else
            {
                _errors.Add("Sheet Mineral missing!");
            }
            return _mineral;
        }

        /// <summary>
        /// Same pattern, for the Metal sheet, with indices 4001 to 4021.
        /// </summary>
        public List<Value> ImportMetal()
        {
            List<Value> _metal = new List<Value>();
            if (_xlWorkbook.Worksheets.TryGetWorksheet("Metal", out IXLWorksheet? worksheet))
            {
                _metal = ReadWorkSheetMetal(worksheet);
            }
            else
            {
                _errors.Add("Sheet Metal missing!");
            }
            return _metal;
        }

        /// <summary>
        /// Same pattern, for the Ecocatalyst sheet, with indices 5001 to 5012.
        /// </summary>
        public List<Value> ImportEcocatalyst()
        {
            List<Value> _ecocatalyst = new List<Value>();
            if (_xlWorkbook.Worksheets.TryGetWorksheet("Ecocatalyst", out IXLWorksheet? worksheet))
            {
                _ecocatalyst = ReadWorkSheetEcocatalyst(worksheet);
            }
            else
            {
                _errors.Add("Sheet Ecocatalyst missing!");
            }
            return _ecocatalyst;
        }

        /// <summary>
        /// Reads all five sheets of the workbook passed in and throws the lists away, so its only
        /// lasting effect is the messages added to _errors. Dropdown answers are still mapped
        /// through the tool dictionary loaded from the constructor's workbook, not from this
        /// parameter.
        /// </summary>
        protected void ReadWorkSheets(XLWorkbook workbook)
        {
            if (workbook.Worksheets.TryGetWorksheet("Geophysic", out IXLWorksheet? worksheet))
            {
                _ = ReadWorkSheetGeophysics(worksheet);
            }
            else
            {
                _errors.Add("Sheet Geophysics missing!");
            }

            if (workbook.Worksheets.TryGetWorksheet("Excavation", out IXLWorksheet? worksheetExcavation))
            {
                _ = ReadWorkSheetExcavation(worksheetExcavation);
            }
            else
            {
                _errors.Add("Sheet Excavation missing!");
            }
            if (workbook.Worksheets.TryGetWorksheet("Mineral", out IXLWorksheet? worksheetMineral))
            {
                _ = ReadWorkSheetMineral(worksheetMineral);
            }
            else
            {
                _errors.Add("Sheet Mineral missing!");
            }
            if (workbook.Worksheets.TryGetWorksheet("Metal", out IXLWorksheet? worksheetMetal))
            {
                _ = ReadWorkSheetMetal(worksheetMetal);
            }
            else
            {
                _errors.Add("Sheet Metal missing!");
            }
            if (workbook.Worksheets.TryGetWorksheet("Ecocatalyst", out IXLWorksheet? worksheetEcocatalyst))
            {
                _ = ReadWorkSheetEcocatalyst(worksheetEcocatalyst);
            }
            else
            {
                _errors.Add("Sheet Ecocatalyst missing!");
            }
        }

        /// <summary>
        /// Returns true whenever the label matches, even if the answer cell is blank, in which case
        /// value stays null. It returns false, and logs an error, only when the label cell holds
        /// different text. For example, name "Q3" checked against A9 with the default step of 2
        /// reads its answer from C9.
        /// </summary>
        private bool IsPropertyAndDataPresent(IXLCell propertyCell, string name, out string? value, int valueStepColumn = 2)
        {
            value = null;
            // Compares with plain string equality, so a case difference or an extra space in the
            // label counts as a mismatch.
            if (propertyCell.Value.ToString() == name)
            {
                // The step counts columns to the right of the label: from column A, a step of 2
                // gives column C and a step of 3 gives column D.
                IXLCell valueCell = propertyCell.CellRight(valueStepColumn);
                // A blank answer skips every branch below and leaves value null; Validate then
                // returns false without logging anything.
                if (valueCell.Value.IsBlank == false)
                {
                    // GetDataValidation creates an any-value rule on a cell without one, so whether
                    // the cell had a rule is taken before it is called.
                    bool hasDataValidation = valueCell.HasDataValidation;
                    IXLDataValidation? dataValidation = valueCell.GetDataValidation();
                    if (hasDataValidation)
                    {
                        // List rules and any-value rules send text answers through the tool-sheet
                        // lookup; cells with any other kind of rule keep their raw text.
                        if (dataValidation!.AllowedValues == XLAllowedValues.List || dataValidation!.AllowedValues == XLAllowedValues.AnyValue)
                        {
                            // find text value
                            if (valueCell.DataType == XLDataType.Number)
                            {
                                // A numeric cell keeps its own number as text, because the lookup
                                // below only holds text labels.
                                value = valueCell.Value.ToString();
                            }
                            else
                            {
                                // Replaces the shown text with the column B entry whose column A
                                // text matches exactly; with no match this gives null, which
                                // Validate treats the same as a blank answer.
                                value = GetValueFromList(valueCell.Value.ToString());
                            }
                        }
                        else value = valueCell.Value.ToString();
                    }
                    else value = valueCell.Value.ToString();
                }
                // True here means only that the label was found, not that an answer was read.
                return true;
            }
            // The message names the label the code expected, not the text it actually found in the
            // cell.
            _errors.Add($"{name} is missing!");
            return false;
        }

        /// <summary>
        /// Returns true only when the label matches, an answer was read, and the answer passes the
        /// chosen validator; only then does value hold the converted answer. In every other case
        /// value is default, and only the label mismatch case is logged.
        /// </summary>
        private bool Validate<T>(IXLCell propertyCell, string name, out T value, ImportValidator validator = ImportValidator.None, int valueStepColumn = 2)
        {
            value = default;
            bool isProperty = IsPropertyAndDataPresent(propertyCell, name, out string? textValue, valueStepColumn);
            // A missing label and a missing answer both end here, before any validator runs.
            if (isProperty == false || textValue == null) return false;

            switch (validator)
            {
                // No check at all: the text is converted to T as it stands. For string this is the
                // text itself; for int or DateTime a badly formed answer makes Convert.ChangeType
                // throw, and the exception leaves the Import call.
                case ImportValidator.None:
                    {
                        if (isProperty) value = ConvertValue<T>(textValue);
                        return isProperty;
                    }
                // All seven of these validators test against the same CST_VALIDATOR_BOOL
                // collection with an exact Contains match, so they accept the same answers.
                case ImportValidator.Bool:
                case ImportValidator.ExogenousLess:
                case ImportValidator.Homogeneity:
                case ImportValidator.Is50:
                case ImportValidator.HardMatOver50:
                case ImportValidator.Accessibility:
                case ImportValidator.Hazardness:
                    if (isProperty && ImportValidatorConstant.CST_VALIDATOR_BOOL.Contains(textValue))
                    {
                        value = ConvertValue<T>(textValue);
                        return true;
                    }
                    else return false;
                case ImportValidator.Percent:
                    // The string is parsed with the current culture, so the decimal separator
                    // depends on the machine. For example, "45" passes as 45 in 0 to 100
                    // inclusive, while "120", "-1" or non-numeric text fail. The stored value is
                    // the original text, not the parsed float.
                    if (isProperty && float.TryParse(textValue, out float percent) && percent >= 0 && percent <= 100.0)
                    {
                        value = ConvertValue<T>(textValue);
                        return true;
                    }
                    else return false;
                case ImportValidator.WaterTable:
                    // Accepted only if the text is an exact member of CST_VALIDATOR_WATERTABLE.
                    if (isProperty && ImportValidatorConstant.CST_VALIDATOR_WATERTABLE.Contains(textValue))
                    {
                        value = ConvertValue<T>(textValue);
                        return true;
                    }
                    else return false;
                case ImportValidator.SoilType:
                    // Accepted only if the text is an exact member of CST_VALIDATOR_SOILTYPE.
                    if (isProperty && ImportValidatorConstant.CST_VALIDATOR_SOILTYPE.Contains(textValue))
                    {
                        value = ConvertValue<T>(textValue);
                        return true;
                    }
                    else return false;
                // GsiRangeOver3 and Osha share the CST_VALIDATOR_OSHA collection, so both accept
                // the same set of answers.
                case ImportValidator.GsiRangeOver3:
                case ImportValidator.Osha:
                    if (isProperty && ImportValidatorConstant.CST_VALIDATOR_OSHA.Contains(textValue))
                    {
                        value = ConvertValue<T>(textValue);
                        return true;
                    }
                    else return false;
                // Inclusive range 0 to 2000; for example 2000 passes and 2000.5 fails.
                case ImportValidator.C1:
                    if (isProperty && float.TryParse(textValue, out float c1) && c1 >= 0 && c1 <= 2000)
                    {
                        value = ConvertValue<T>(textValue);
                        return true;
                    }
                    else return false;
                // Inclusive range 0 to 14.
                case ImportValidator.C7:
                    if (isProperty && float.TryParse(textValue, out float c7) && c7 >= 0 && c7 <= 14)
                    {
                        value = ConvertValue<T>(textValue);
                        return true;
                    }
                    else return false;
                // Inclusive range 0 to 200.
                case ImportValidator.C8:
                    if (isProperty && float.TryParse(textValue, out float c8) && c8 >= 0 && c8 <= 200)
                    {
                        value = ConvertValue<T>(textValue);
                        return true;
                    }
                    else return false;
                // C9, C10 and C12 share one inclusive range of 0 to 1000.
                case ImportValidator.C9:
                case ImportValidator.C10:
                case ImportValidator.C12:
                    if (isProperty && float.TryParse(textValue, out float c9) && c9 >= 0 && c9 <= 1000)
                    {
                        value = ConvertValue<T>(textValue);
                        return true;
                    }
                    else return false;
                // Inclusive range 0 to 100000.
                case ImportValidator.C11:
                    if (isProperty && float.TryParse(textValue, out float c11) && c11 >= 0 && c11 <= 100000)
                    {
                        value = ConvertValue<T>(textValue);
                        return true;
                    }
                    else return false;
                // Any answer that made it past the blank and lookup checks is accepted without
                // testing its value.
                case ImportValidator.ApproximativeTonnage:
                    value = ConvertValue<T>(textValue); return true;
                // Any validator not listed above falls through to the false return below, so its
                // answers are never kept.
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Uses Convert.ChangeType with the current culture. Every sheet reader asks for string, so
        /// for them this returns the text unchanged; only the int and DateTime site fields actually
        /// parse.
        /// </summary>
        private T ConvertValue<T>(string value)
        {
            return (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// The index encodes sheet and question: the thousands digit is 1 for Geophysic, 2 for
        /// Excavation, 3 for Mineral, 4 for Metal and 5 for Ecocatalyst, and the rest is the
        /// question number. For example, E5 gives 2005 and L12 gives 3012.
        /// </summary>
        private Value CreateValue(Guid siteId, int index, string text)
        {
            return new Value()
            {
                SiteId = siteId,
                Index = index,
                Text = text
            };
        }

        /// <summary>
        /// The counter walks down column A from row 3 (Name) to row 12 (EncodingDate). The label
        /// order in the template must match this order.
        /// </summary>
        private void ReadWorkSheetSite(IXLWorksheet wsSite)
        {
            // The post-increment means the first label is read at row 3 and each later one a row
            // lower. Answers come from column C, the default step of 2.
            int row = 3;
            // Each field is set only when its answer is valid; otherwise _site keeps whatever
            // value it already held.
            if (Validate<string>(wsSite.Cell(row++, 1), "Name", out string name))
            {
                _site.Name = name;
            }
            if (Validate<string>(wsSite.Cell(row++, 1), "Address", out string address))
            {
                _site.Address = address;
            }
            if (Validate<string>(wsSite.Cell(row++, 1), "Number", out string number))
            {
                _site.Number = number;
            }
            if (Validate<string>(wsSite.Cell(row++, 1), "PostCode", out string postCode))
            {
                _site.PostCode = postCode;
            }
            if (Validate<string>(wsSite.Cell(row++, 1), "City", out string city))
            {
                _site.City = city;
            }
            if (Validate<string>(wsSite.Cell(row++, 1), "DepositName", out string deposit))
            {
                _site.DepositName = deposit;
            }
            // Parsed as an int through ConvertValue, so an answer like "12a" throws instead of
            // returning false.
            if (Validate<int>(wsSite.Cell(row++, 1), "DepositNumber", out int depositNumber))
            {
                _site.DepositNumber = depositNumber;
            }
            // Parsed as a DateTime with the current culture, so the date format that parses
            // depends on the machine.
            if (Validate<DateTime>(wsSite.Cell(row++, 1), "LastEncodingDate", out DateTime lastEncodingDate))
            {
                _site.LastEncodingDate = lastEncodingDate;
            }
            if (Validate<string>(wsSite.Cell(row++, 1), "EncoderName", out string encoderName))
            {
                _site.EncoderName = encoderName;
            }
            if (Validate<DateTime>(wsSite.Cell(row++, 1), "EncodingDate", out DateTime encodingDate))
            {
                _site.EncodingDate = encodingDate;
            }
        }

        /// <summary>
        /// Scans the pairs one by one for an exact key match. When nothing matches, FirstOrDefault
        /// yields a default pair whose Value is null, so callers get null.
        /// </summary>
        public string? GetValueFromList(string valueList)
        {
            // A linear scan returns the same result as a keyed lookup here, because the
            // dictionary's keys are unique.
            return _toolDictionnary.FirstOrDefault(x => x.Key == valueList).Value;
        }

        /// <summary>
        /// Each Add takes the text in column A as the key and the text in column B as the mapped
        /// value, from fixed rows of the tool sheet; the skipped rows are never read.
        /// Dictionary.Add throws ArgumentException on a repeated key, so two identical column A
        /// texts among these cells make the constructor fail.
        /// </summary>
        private void ReadWorkSheetTool()
        {
            // On the constructor path CheckFileFormat has already thrown if this sheet were
            // missing, so this branch is always taken there.
            if (_xlWorkbook.Worksheets.TryGetWorksheet("tool sheet", out IXLWorksheet? wsTool))
            {
                _toolDictionnary.Add(wsTool.Cell("A2").Value.ToString(), wsTool.Cell("B2").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A3").Value.ToString(), wsTool.Cell("B3").Value.ToString());

                _toolDictionnary.Add(wsTool.Cell("A5").Value.ToString(), wsTool.Cell("B5").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A6").Value.ToString(), wsTool.Cell("B6").Value.ToString());

                _toolDictionnary.Add(wsTool.Cell("A9").Value.ToString(), wsTool.Cell("B9").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A10").Value.ToString(), wsTool.Cell("B10").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A11").Value.ToString(), wsTool.Cell("B11").Value.ToString());

                _toolDictionnary.Add(wsTool.Cell("A13").Value.ToString(), wsTool.Cell("B13").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A14").Value.ToString(), wsTool.Cell("B14").Value.ToString());

                _toolDictionnary.Add(wsTool.Cell("A16").Value.ToString(), wsTool.Cell("B16").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A17").Value.ToString(), wsTool.Cell("B17").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A18").Value.ToString(), wsTool.Cell("B18").Value.ToString());

                _toolDictionnary.Add(wsTool.Cell("A20").Value.ToString(), wsTool.Cell("B20").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A21").Value.ToString(), wsTool.Cell("B21").Value.ToString());

                _toolDictionnary.Add(wsTool.Cell("A23").Value.ToString(), wsTool.Cell("B23").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A24").Value.ToString(), wsTool.Cell("B24").Value.ToString());

                _toolDictionnary.Add(wsTool.Cell("A26").Value.ToString(), wsTool.Cell("B26").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A27").Value.ToString(), wsTool.Cell("B27").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A28").Value.ToString(), wsTool.Cell("B28").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A29").Value.ToString(), wsTool.Cell("B29").Value.ToString());

                _toolDictionnary.Add(wsTool.Cell("A37").Value.ToString(), wsTool.Cell("B37").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A38").Value.ToString(), wsTool.Cell("B38").Value.ToString());

                _toolDictionnary.Add(wsTool.Cell("A41").Value.ToString(), wsTool.Cell("B41").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A42").Value.ToString(), wsTool.Cell("B42").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A43").Value.ToString(), wsTool.Cell("B43").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A44").Value.ToString(), wsTool.Cell("B44").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A45").Value.ToString(), wsTool.Cell("B45").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A46").Value.ToString(), wsTool.Cell("B46").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A47").Value.ToString(), wsTool.Cell("B47").Value.ToString());
                _toolDictionnary.Add(wsTool.Cell("A48").Value.ToString(), wsTool.Cell("B48").Value.ToString());
            }
        }

        /// <summary>
        /// Labels Q1 to Q11 sit in column A on rows 7 to 17, with answers in column C, and each is
        /// checked against the boolean list. A mismatched label loses only that one question,
        /// because the row counter still moves on.
        /// </summary>
        private List<Value> ReadWorkSheetGeophysics(IXLWorksheet wsGeophysics)
        {
            List<Value> geoValues = new List<Value>();
            int row = 7;
            int column = 1;
            // T is inferred as string from the out variable, so each answer is kept as text.
            if (Validate(wsGeophysics.Cell(row++, column), "Q1", out string? geo1, ImportValidator.Bool))
            {
                geoValues.Add(CreateValue(_site.Id, 1001, geo1));
            }
            if (Validate(wsGeophysics.Cell(row++, column), "Q2", out string? geo2, ImportValidator.Bool))
            {
                geoValues.Add(CreateValue(_site.Id, 1002, geo2));
            }
            if (Validate(wsGeophysics.Cell(row++, column), "Q3", out string? geo3, ImportValidator.Bool))
            {
                geoValues.Add(CreateValue(_site.Id, 1003, geo3));
            }
            if (Validate(wsGeophysics.Cell(row++, column), "Q4", out string? geo4, ImportValidator.Bool))
            {
                geoValues.Add(CreateValue(_site.Id, 1004, geo4));
            }
            if (Validate(wsGeophysics.Cell(row++, column), "Q5", out string? geo5, ImportValidator.Bool))
            {
                geoValues.Add(CreateValue(_site.Id, 1005, geo5));
            }
            if (Validate(wsGeophysics.Cell(row++, column), "Q6", out string? geo6, ImportValidator.Bool))
            {
                geoValues.Add(CreateValue(_site.Id, 1006, geo6));
            }
            if (Validate(wsGeophysics.Cell(row++, column), "Q7", out string? geo7, ImportValidator.Bool))
            {
                geoValues.Add(CreateValue(_site.Id, 1007, geo7));
            }
            if (Validate(wsGeophysics.Cell(row++, column), "Q8", out string? geo8, ImportValidator.Bool))
            {
                geoValues.Add(CreateValue(_site.Id, 1008, geo8));
            }
            if (Validate(wsGeophysics.Cell(row++, column), "Q9", out string? geo9, ImportValidator.Bool))
            {
                geoValues.Add(CreateValue(_site.Id, 1009, geo9));
            }
            if (Validate(wsGeophysics.Cell(row++, column), "Q10", out string? geo10, ImportValidator.Bool))
            {
                geoValues.Add(CreateValue(_site.Id, 1010, geo10));
            }
            if (Validate(wsGeophysics.Cell(row++, column), "Q11", out string? geo11, ImportValidator.Bool))
            {
                geoValues.Add(CreateValue(_site.Id, 1011, geo11));
            }
            return geoValues;
        }

        /// <summary>
        /// Labels E1 to E12 sit in column A on rows 7 to 18, with answers in column C, but each row
        /// has its own validator, so changing a row's validator changes which answers it accepts.
        /// </summary>
        private List<Value> ReadWorkSheetExcavation(IXLWorksheet wsExcavation)
        {
            List<Value> valueLst = new List<Value>();
            int row = 7;
            int column = 1;
            if (Validate(wsExcavation.Cell(row++, column), "E1", out string? text, ImportValidator.Bool))
            {
                valueLst.Add(CreateValue(_site.Id, 2001, text));
            }
            // ExogenousLess is checked against the same boolean collection as Bool.
            if (Validate(wsExcavation.Cell(row++, column), "E2", out text, ImportValidator.ExogenousLess))
            {
                valueLst.Add(CreateValue(_site.Id, 2002, text));
            }
            if (Validate(wsExcavation.Cell(row++, column), "E3", out text, ImportValidator.Bool))
            {
                valueLst.Add(CreateValue(_site.Id, 2003, text));
            }
            if (Validate(wsExcavation.Cell(row++, column), "E4", out text, ImportValidator.Bool))
            {
                valueLst.Add(CreateValue(_site.Id, 2004, text));
            }
            if (Validate(wsExcavation.Cell(row++, column), "E5", out text, ImportValidator.WaterTable))
            {
                valueLst.Add(CreateValue(_site.Id, 2005, text));
            }
            if (Validate(wsExcavation.Cell(row++, column), "E6", out text, ImportValidator.Homogeneity))
            {
                valueLst.Add(CreateValue(_site.Id, 2006, text));
            }
            if (Validate(wsExcavation.Cell(row++, column), "E7", out text, ImportValidator.SoilType))
            {
                valueLst.Add(CreateValue(_site.Id, 2007, text));
            }
            if (Validate(wsExcavation.Cell(row++, column), "E8", out text, ImportValidator.Is50))
            {
                valueLst.Add(CreateValue(_site.Id, 2008, text));
            }
            // GsiRangeOver3 is checked against the OSHA collection, the same as E11 below.
            if (Validate(wsExcavation.Cell(row++, column), "E9", out text, ImportValidator.GsiRangeOver3))
            {
                valueLst.Add(CreateValue(_site.Id, 2009, text));
            }
            if (Validate(wsExcavation.Cell(row++, column), "E10", out text, ImportValidator.HardMatOver50))
            {
                valueLst.Add(CreateValue(_site.Id, 2010, text));
            }
            if (Validate(wsExcavation.Cell(row++, column), "E11", out text, ImportValidator.Osha))
            {
                valueLst.Add(CreateValue(_site.Id, 2011, text));
            }
            if (Validate(wsExcavation.Cell(row++, column), "E12", out text, ImportValidator.Bool))
            {
                valueLst.Add(CreateValue(_site.Id, 2012, text));
            }
            return valueLst;
        }

        /// <summary>
        /// Answers are in column D (step 3), and the extra row++ calls skip rows inside the block.
        /// L1 is on row 7, L2 on 9, L3 on 11, then L4 to L7 on 14 to 17, L8 and L9 on 20 and 21,
        /// and L10 to L24 on 24 to 38. Adding a row to the template shifts every later label, and
        /// each one after it is then logged as missing.
        /// </summary>
        private List<Value> ReadWorkSheetMineral(IXLWorksheet wsMineral)
        {
            List<Value> valueLst = new List<Value>();
            int row = 7;
            // The step of 3 reads answers from column D rather than column C, unlike the Geophysic
            // and Excavation sheets.
            if (Validate(wsMineral.Cell(row++, 1), "L1", out string? text, ImportValidator.Accessibility, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3001, text));
            }
            row++;
            // ApproximativeTonnage keeps any non-blank answer, so this row has no range check.
            if (Validate(wsMineral.Cell(row++, 1), "L2", out text, ImportValidator.ApproximativeTonnage, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3002, text));
            }
            row++;
            if (Validate(wsMineral.Cell(row++, 1), "L3", out text, ImportValidator.Hazardness, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3003, text));
            }
            row++; row++;
            if (Validate(wsMineral.Cell(row++, 1), "L4", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3004, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L5", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3005, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L6", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3006, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L7", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3007, text));
            }
            row++; row++;
            if (Validate(wsMineral.Cell(row++, 1), "L8", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3008, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L9", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3009, text));
            }
            row++; row++;
            if (Validate(wsMineral.Cell(row++, 1), "L10", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3010, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L11", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3011, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L12", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3012, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L13", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3013, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L14", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3014, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L15", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3015, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L16", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3016, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L17", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3017, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L18", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3018, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L19", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3019, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L20", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3020, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L21", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3021, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L22", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3022, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L23", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3023, text));
            }
            if (Validate(wsMineral.Cell(row++, 1), "L24", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 3024, text));
            }
            return valueLst;
        }

        /// <summary>
        /// Answers are read from column D (step 3). T1 is on row 8, T2 on row 10, T3 to T6 on rows
        /// 13 to 16, T7 and T8 on rows 19 and 20, and T9 to T21 on rows 23 to 35. The extra
        /// increments skip the rows in between.
        /// </summary>
        private List<Value> ReadWorkSheetMetal(IXLWorksheet wsMetal)
        {
            List<Value> valueLst = new List<Value>();
            int row = 8;
            // As with L2 on the Mineral sheet, tonnage is kept without any value check.
            if (Validate(wsMetal.Cell(row++, 1), "T1", out string? text, ImportValidator.ApproximativeTonnage, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4001, text));
            }
            // Skips row 9, so T2 is read at row 10.
            row++;
            if (Validate(wsMetal.Cell(row++, 1), "T2", out text, ImportValidator.Hazardness, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4002, text));
            }
            // Skips rows 11 and 12, so T3 is read at row 13.
            row++; row++;
            if (Validate(wsMetal.Cell(row++, 1), "T3", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4003, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T4", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4004, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T5", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4005, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T6", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4006, text));
            }
            // Skips rows 17 and 18, so T7 is read at row 19.
            row++; row++;
            if (Validate(wsMetal.Cell(row++, 1), "T7", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4007, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T8", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4008, text));
            }
            // Skips rows 21 and 22, so T9 is read at row 23.
            row++; row++;
            if (Validate(wsMetal.Cell(row++, 1), "T9", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4009, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T10", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4010, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T11", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4011, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T12", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4012, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T13", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4013, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T14", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4014, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T15", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4015, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T16", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4016, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T17", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4017, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T18", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4018, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T19", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4019, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T20", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4020, text));
            }
            if (Validate(wsMetal.Cell(row++, 1), "T21", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 4021, text));
            }
            return valueLst;
        }

        /// <summary>
        /// Answers are read from column D. C1 is on row 6 and C2 on row 7, then C3 to C12 on rows
        /// 11 to 20. Most rows carry their own numeric range from Validate, for example C11 accepts
        /// 0 to 100000.
        /// </summary>
        private List<Value> ReadWorkSheetEcocatalyst(IXLWorksheet wsEcocatalyst)
        {
            List<Value> valueLst = new List<Value>();
            int row = 6;
            if (Validate(wsEcocatalyst.Cell(row++, 1), "C1", out string? text, ImportValidator.C1, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 5001, text));
            }
            // C2 and C3 use None, so any non-blank answer is kept without a check.
            if (Validate(wsEcocatalyst.Cell(row++, 1), "C2", out text, ImportValidator.None, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 5002, text));
            }
            // Three increments skip rows 8 to 10, so C3 is read at row 11.
            row++; row++; row++;
            if (Validate(wsEcocatalyst.Cell(row++, 1), "C3", out text, ImportValidator.None, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 5003, text));
            }
            if (Validate(wsEcocatalyst.Cell(row++, 1), "C4", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 5004, text));
            }
            if (Validate(wsEcocatalyst.Cell(row++, 1), "C5", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 5005, text));
            }
            if (Validate(wsEcocatalyst.Cell(row++, 1), "C6", out text, ImportValidator.Percent, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 5006, text));
            }
            // C7 accepts 0 to 14 inclusive, so for example 14 passes and 14.1 fails.
            if (Validate(wsEcocatalyst.Cell(row++, 1), "C7", out text, ImportValidator.C7, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 5007, text));
            }
            if (Validate(wsEcocatalyst.Cell(row++, 1), "C8", out text, ImportValidator.C8, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 5008, text));
            }
            if (Validate(wsEcocatalyst.Cell(row++, 1), "C9", out text, ImportValidator.C9, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 5009, text));
            }
            if (Validate(wsEcocatalyst.Cell(row++, 1), "C10", out text, ImportValidator.C10, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 5010, text));
            }
            // C11 has the widest range in the reader, 0 to 100000 inclusive.
            if (Validate(wsEcocatalyst.Cell(row++, 1), "C11", out text, ImportValidator.C11, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 5011, text));
            }
            if (Validate(wsEcocatalyst.Cell(row++, 1), "C12", out text, ImportValidator.C12, 3))
            {
                valueLst.Add(CreateValue(_site.Id, 5012, text));
            }
            return valueLst;
        }
    }
}
