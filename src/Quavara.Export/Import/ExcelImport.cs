/*
 * Reads a fixed-layout Excel workbook into one Site record and a flat list of indexed answer
 * values, all inside the constructor. It checks that the file exists and rejects workbooks of the
 * wrong kind. It then reads the site sheet, followed by the geophysics, excavation, mineral, metal
 * and ecocat sheets, each laid out as a column-A label and a column-B value per row. Missing
 * sheets and mismatched labels do not stop the read; they are collected as messages for IsComplete
 * and GetErrors. The Site and value list stay in protected fields for derived classes to use.
 */
using ClosedXML.Excel;
using Quavara.Export.Exception;
using Quavara.Persistence.Entities;
using Quavara.Persistence.Enum;

namespace Quavara.Export.Import
{
    public class ExcelImport
    {
        /// <summary>
        /// Filled field by field from the site sheet; its Id is never assigned in this class, so
        /// every value created later copies whatever Id the Site had when it was constructed.
        /// </summary>
        protected Site _site;
        /// <summary>
        /// One entry per matched label across the five data sheets, in sheet and row order; entries
        /// whose data cell was blank keep a null Text.
        /// </summary>
        protected List<Value> _values;
        /// <summary>
        /// Gets one message per missing sheet or mismatched label; reading continues past each one,
        /// so a single pass reports every such problem.
        /// </summary>
        protected List<string> _errors;

        /// <summary>
        /// The whole import runs here, so a constructed instance is already fully read; a
        /// conversion failure in a data cell is not caught and escapes as an exception rather than
        /// an error message.
        /// </summary>
        public ExcelImport(string fileName)
        {
            _site = new Site();
            _errors = new List<string>();
            _values = new List<Value>();

            // A wrong path fails here with FileNotFoundException naming the file, before any
            // workbook is opened.
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException($"File : {fileName} not found");
            }

            // All reading happens within the constructor, so the workbook is released when it
            // ends.
            using var workbook = new XLWorkbook(fileName);

            // Format problems throw rather than being recorded, so no sheet is read for a rejected
            // workbook.
            CheckFileFormat(workbook);

            // The site sheet is read first; every value built by the sheet readers that follow
            // carries _site.Id.
            ReadWorkSheetSite(workbook);
            ReadWorkSheets(workbook);
        }

        #region Properties

        /// <summary>
        /// Tells this import apart from the module template import by worksheet names. The template
        /// check runs first, so a workbook holding both a 'Site ID' and a 'site' sheet is rejected
        /// as a template with ImportInvalidFormatException. A workbook lacking 'site' gets a plain
        /// Exception.
        /// </summary>
        private void CheckFileFormat(XLWorkbook xlWorkbook)
        {
            if (xlWorkbook.Worksheets.TryGetWorksheet("Site ID", out _))
            {
                throw new ImportInvalidFormatException("This file is a module template import");
            }

            if (!xlWorkbook.Worksheets.TryGetWorksheet("site", out _))
            {
                throw new System.Exception("This file is not compatible");
            }
        }

        /// <summary>
        /// True only when no sheet or label was reported missing; blank data cells and the values
        /// they produce do not count as errors.
        /// </summary>
        public bool IsComplete() => _errors.Count == 0;

        /// <summary>
        /// Messages are joined one per line in the order they were found, site sheet first; the
        /// result is an empty string when IsComplete is true.
        /// </summary>
        public string GetErrors() => string.Join(Environment.NewLine, _errors);

        /// <summary>
        /// Returns the live list itself, so any change a caller makes to it is seen by this
        /// instance, including by what a derived class later saves.
        /// </summary>
        public List<Value> GetValues => _values;
        #endregion

        #region Read rows

        /// <summary>
        /// Overload taking the workbook: looks up the 'site' sheet and hands it to the worksheet
        /// overload, recording an error instead of throwing if the sheet is absent.
        /// </summary>
        private void ReadWorkSheetSite(XLWorkbook workbook)
        {
            if (workbook.Worksheets.TryGetWorksheet("site", out var wsSite))
            {
                ReadWorkSheetSite(wsSite);
            }
            else
            {
                _errors.Add("Sheet Site missing!");
            }
        }

        /// <summary>
        /// Looks up each data sheet by its lower-case name and reads it if present. Each absent
        /// sheet adds one error and the remaining sheets are still read, so a workbook missing two
        /// sheets yields two messages.
        /// </summary>
        protected void ReadWorkSheets(XLWorkbook workbook)
        {
            if (workbook.Worksheets.TryGetWorksheet("geophysics", out var wsGeophysics))
            {
                ReadWorkSheetGeophysics(wsGeophysics);
            }
            else
            {
                _errors.Add("Sheet Geophysics missing!");
            }

            if (workbook.Worksheets.TryGetWorksheet("excavation", out var wsExcavation))
            {
                ReadWorkSheetExcavation(wsExcavation);
            }
            else
            {
                _errors.Add("Sheet Excavation missing!");
            }

            if (workbook.Worksheets.TryGetWorksheet("mineral", out var wsMineral))
            {
                ReadWorkSheetMineral(wsMineral);
            }
            else
            {
                _errors.Add("Sheet Mineral missing!");
            }

            if (workbook.Worksheets.TryGetWorksheet("metal", out var wsMetal))
            {
                ReadWorkSheetMetal(wsMetal);
            }
            else
            {
                _errors.Add("Sheet Metal missing!");
            }

            if (workbook.Worksheets.TryGetWorksheet("ecocat", out var wsEcocatalyst))
            {
                ReadWorkSheetEcocatalyst(wsEcocatalyst);
            }
            else
            {
                _errors.Add("Sheet Ecocatalyst missing!");
            }
        }

        /// <summary>
        /// Checks that a label cell holds exactly the expected name and, if so, reads the cell one
        /// column to its right as T. Returns true whenever the label matches, even when the data
        /// cell is blank. In that case value stays default: null for string, 0 for int,
        /// DateTime.MinValue for DateTime. Callers therefore assign or add whatever comes back on
        /// true.
        /// </summary>
        private bool IsPropertyAndDataPresent<T>(IXLCell propertyCell, string name, out T value)
        {
            value = default!;
            // String equality is ordinal and exact, so case and any leading or trailing spaces in
            // the sheet must match name; a cell reading 'Name ' does not match 'Name'.
            if (propertyCell.Value.ToString() == name)
            {
                var dataCell = propertyCell.CellRight(1);
                // A blank data cell skips conversion entirely, so a blank int or DateTime cell
                // never throws.
                if (!dataCell.Value.IsBlank)
                {
                    // The cell's text form goes through Convert.ChangeType, which parses int and
                    // DateTime with the current culture; unparsable text throws FormatException
                    // out of the import. For string T the text passes through unchanged.
                    value = (T)Convert.ChangeType(dataCell.Value.ToString(), typeof(T));
                }
                return true;
            }

            // A mismatched label records '<name> is missing!' and returns false, so the caller
            // skips that row. The caller's row counter has already advanced, so later rows keep
            // their fixed positions.
            _errors.Add($"{name} is missing!");
            return false;
        }

        /// <summary>
        /// Builds one answer record. Index is the caller's enum member cast to int, and Text is
        /// null when the data cell was blank.
        /// </summary>
        private Value CreateValue(Guid siteId, int index, string text) 
        {
            return new Value 
            {
                SiteId = siteId,
                Index = index,
                Text = text
            };
        }

        /// <summary>
        /// Site sheet layout: ten labels in column A from row 3 to row 12 (Name at A3, EncodingDate
        /// at A12), with values in column B. Each label is read from a fixed row, because i++
        /// advances on every check whether or not the label matched.
        /// </summary>
        private void ReadWorkSheetSite(IXLWorksheet wsSite)
        {
            // Site rows start at 3, while every data sheet below starts at 2.
            var i = 3;
            if (IsPropertyAndDataPresent<string>(wsSite.Cell(i++, 1), "Name", out var name))
            {
                _site.Name = name;
            }

            if (IsPropertyAndDataPresent<string>(wsSite.Cell(i++, 1), "Address", out var address))
            {
                _site.Address = address;
            }

            if (IsPropertyAndDataPresent<string>(wsSite.Cell(i++, 1), "Number", out var number))
            {
                _site.Number = number;
            }

            if (IsPropertyAndDataPresent<string>(wsSite.Cell(i++, 1), "PostCode", out var postCode))
            {
                _site.PostCode = postCode;
            }

            if (IsPropertyAndDataPresent<string>(wsSite.Cell(i++, 1), "City", out var city))
            {
                _site.City = city;
            }

            if (IsPropertyAndDataPresent<string>(wsSite.Cell(i++, 1), "DepositName", out var depositName))
            {
                _site.DepositName = depositName;
            }

            // DepositNumber is the only int field: a blank cell yields 0, and non-numeric text
            // throws out of the constructor.
            if (IsPropertyAndDataPresent<int>(wsSite.Cell(i++, 1), "DepositNumber", out var depositNumber))
            {
                _site.DepositNumber = depositNumber;
            }

            // Both date fields become DateTime.MinValue when their cell is blank, and both are
            // parsed from the cell's text with the current culture.
            if (IsPropertyAndDataPresent<DateTime>(wsSite.Cell(i++, 1), "LastEncodingDate", out var lastEncodingDate))
            {
                _site.LastEncodingDate = lastEncodingDate;
            }

            if (IsPropertyAndDataPresent<string>(wsSite.Cell(i++, 1), "EncoderName", out var encoderName))
            {
                _site.EncoderName = encoderName;
            }

            if (IsPropertyAndDataPresent<DateTime>(wsSite.Cell(i++, 1), "EncodingDate", out var encodingDate))
            {
                _site.EncodingDate = encodingDate;
            }

        }
        #endregion

        /// <summary>
        /// Geophysics sheet: labels Q1 to Q11 at A2 to A12. Each matched row becomes a Value whose
        /// Index is the matching Geophysics enum member, whether or not its answer is blank.
        /// </summary>
        private void ReadWorkSheetGeophysics(IXLWorksheet wsGeophysics)
        {
            var i = 2;
            if (IsPropertyAndDataPresent<string>(wsGeophysics.Cell(i++, 1), "Q1", out var q1))
            {
                // The Value copies _site.Id at creation; a blank answer still yields a Value, with
                // null Text.
                _values.Add(CreateValue(_site.Id, (int)Geophysics.Q1, q1));
            }

            if (IsPropertyAndDataPresent<string>(wsGeophysics.Cell(i++, 1), "Q2", out var q2))
            {
                _values.Add(CreateValue(_site.Id, (int)Geophysics.Q2, q2));
            }

            if (IsPropertyAndDataPresent<string>(wsGeophysics.Cell(i++, 1), "Q3", out var q3))
            {
                // Builds the same record as CreateValue, using an object initializer.
                _values.Add(new Value {Index = (int)Geophysics.Q3, SiteId = _site.Id, Text = q3});
            }

            if (IsPropertyAndDataPresent<string>(wsGeophysics.Cell(i++, 1), "Q4", out var q4))
            {
                _values.Add(CreateValue(_site.Id, (int)Geophysics.Q4, q4));
            }

            if (IsPropertyAndDataPresent<string>(wsGeophysics.Cell(i++, 1), "Q5", out var q5))
            {
                _values.Add(CreateValue(_site.Id, (int)Geophysics.Q5, q5));
            }

            if (IsPropertyAndDataPresent<string>(wsGeophysics.Cell(i++, 1), "Q6", out var q6))
            {
                _values.Add(CreateValue(_site.Id, (int)Geophysics.Q6, q6));
            }

            if (IsPropertyAndDataPresent<string>(wsGeophysics.Cell(i++, 1), "Q7", out var q7))
            {
                _values.Add(CreateValue(_site.Id, (int)Geophysics.Q7, q7));
            }

            if (IsPropertyAndDataPresent<string>(wsGeophysics.Cell(i++, 1), "Q8", out var q8))
            {
                _values.Add(CreateValue(_site.Id, (int)Geophysics.Q8, q8));
            }

            if (IsPropertyAndDataPresent<string>(wsGeophysics.Cell(i++, 1), "Q9", out var q9))
            {
                _values.Add(CreateValue(_site.Id, (int)Geophysics.Q9, q9));
            }

            if (IsPropertyAndDataPresent<string>(wsGeophysics.Cell(i++, 1), "Q10", out var q10))
            {
                _values.Add(CreateValue(_site.Id, (int)Geophysics.Q10, q10));
            }

            if (IsPropertyAndDataPresent<string>(wsGeophysics.Cell(i++, 1), "Q11", out var q11))
            {
                _values.Add(CreateValue(_site.Id, (int)Geophysics.Q11, q11));
            }
        }

        /// <summary>
        /// Excavation sheet: twelve labels from A2 (hazardous) to A13 (bulkDensity). Every answer
        /// is read as string, so numeric-looking answers here are stored as text and never parsed.
        /// </summary>
        private void ReadWorkSheetExcavation(IXLWorksheet wsExcavation)
        {
            var i = 2;
            if (IsPropertyAndDataPresent<string>(wsExcavation.Cell(i++, 1), "hazardous", out var hazardous))
            {
                _values.Add(CreateValue(_site.Id, (int)Excavation.hazardous, hazardous));
            }

            if (IsPropertyAndDataPresent<string>(wsExcavation.Cell(i++, 1), "exogenousLess5", out var exogenousLess5))
            {
                _values.Add(CreateValue(_site.Id, (int)Excavation.exogenousLess5, exogenousLess5));
            }

            if (IsPropertyAndDataPresent<string>(wsExcavation.Cell(i++, 1), "gaz", out var gaz))
            {
                _values.Add(CreateValue(_site.Id, (int)Excavation.gaz, gaz));
            }

            if (IsPropertyAndDataPresent<string>(wsExcavation.Cell(i++, 1), "slope", out var slope))
            {
                _values.Add(CreateValue(_site.Id, (int)Excavation.slope, slope));
            }

            if (IsPropertyAndDataPresent<string>(wsExcavation.Cell(i++, 1), "waterTable", out var waterTable))
            {
                _values.Add(CreateValue(_site.Id, (int)Excavation.waterTable, waterTable));
            }

            if (IsPropertyAndDataPresent<string>(wsExcavation.Cell(i++, 1), "homogeneity", out var homogeneity))
            {
                _values.Add(CreateValue(_site.Id, (int)Excavation.homogeneity, homogeneity));
            }

            if (IsPropertyAndDataPresent<string>(wsExcavation.Cell(i++, 1), "soilType", out var soilType))
            {
                _values.Add(CreateValue(_site.Id, (int)Excavation.soilType, soilType));
            }

            if (IsPropertyAndDataPresent<string>(wsExcavation.Cell(i++, 1), "ISRangeOver3", out var ISRangeOver3))
            {
                _values.Add(CreateValue(_site.Id, (int)Excavation.ISRangeOver3, ISRangeOver3));
            }

            if (IsPropertyAndDataPresent<string>(wsExcavation.Cell(i++, 1), "gsiRange", out var gsiRange))
            {
                _values.Add(CreateValue(_site.Id, (int)Excavation.gsiRange, gsiRange));
            }

            if (IsPropertyAndDataPresent<string>(wsExcavation.Cell(i++, 1), "hardMatOver50", out var hardMatOver50))
            {
                _values.Add(CreateValue(_site.Id, (int)Excavation.hardMatOver50, hardMatOver50));
            }

            if (IsPropertyAndDataPresent<string>(wsExcavation.Cell(i++, 1), "osha", out var osha))
            {
                _values.Add(CreateValue(_site.Id, (int)Excavation.osha, osha));
            }

            if (IsPropertyAndDataPresent<string>(wsExcavation.Cell(i++, 1), "bulkDensity", out var bulkDensity))
            {
                _values.Add(CreateValue(_site.Id, (int)Excavation.bulkDensity, bulkDensity));
            }
        }

        /// <summary>
        /// Mineral sheet: 24 labels from A2 (Accessibility) to A25 (Cl). The sheet labels differ in
        /// case from the enum members, for example 'Accessibility' against Mineral.accessibility,
        /// so the label strings, not the enum names, define what the sheet must contain.
        /// </summary>
        private void ReadWorkSheetMineral(IXLWorksheet wsMineral)
        {
            var i = 2;
            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Accessibility", out var accessibility))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.accessibility, accessibility));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Tonnage", out var tonnage))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.tonnage, tonnage));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Hazardness", out var hazardness))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.hazardness, hazardness));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Steel", out var steel))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.steel, steel));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Al", out var al))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.al, al));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Znscrap", out var znscrap))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.znscrap, znscrap));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Pbscrap", out var pbscrap))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.pbscrap, pbscrap));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "size", out var size))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.size, size));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "microsize", out var microsize))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.microsize, microsize));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Fe", out var fe))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.fe, fe));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "FeMetal", out var feMetal))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.feMetal, feMetal));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Zngrade", out var znGrade))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.znGrade, znGrade));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Pb", out var pb))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.pb, pb));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "C", out var c))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.c, c));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "S", out var s))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.s, s));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Cu", out var cu))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.cu, cu));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Al2O3", out var Al2O3))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.al2O3, Al2O3));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "CaO", out var caO))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.caO, caO));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "FreeLime", out var freeLime))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.freeLime, freeLime));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "SiO2", out var SiO2))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.sio2, SiO2));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "MgO", out var mgO))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.mgO, mgO));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Cr2O3", out var Cr2O3))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.cr2O3, Cr2O3));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "ZrO", out var zRO))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.zro, zRO));
            }

            if (IsPropertyAndDataPresent<string>(wsMineral.Cell(i++, 1), "Cl", out var cl))
            {
                _values.Add(CreateValue(_site.Id, (int)Mineral.cl, cl));
            }
        }

        /// <summary>
        /// Metal sheet: 21 labels from A2 (tonnage) to A22 (Cl_grade), matched verbatim and stored
        /// as text against the Metal enum.
        /// </summary>
        private void ReadWorkSheetMetal(IXLWorksheet wsMetal)
        {
            var i = 2;
            // The expected label includes a trailing space, so the sheet cell must carry that
            // space too for the match to succeed.
            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "tonnage ", out var tonnage))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.tonnage, tonnage));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "Hazardness", out var hazardness))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.hazardness, hazardness));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "Steel", out var steel))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.steel, steel));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "Al_scrap", out var alScrap))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.al_scrap, alScrap));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "Zn_scrap", out var Znscrap))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.zn_scrap, Znscrap));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "Pb_scrap", out var Pbscrap))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.pb_scrap, Pbscrap));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "size", out var size))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.size, size));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "microsize", out var microsize))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.microsize, microsize));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "Fe", out var fe))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.fe, fe));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "Fe_metal", out var fe_metal))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.fe_metal, fe_metal));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "Zn_grade", out var Zn_grade))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.zn_grade, Zn_grade));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "C_grade", out var C_grade))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.c_grade, C_grade));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "S_grade", out var S_grade))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.s_grade, S_grade));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "Cu_grade", out var Cu_grade))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.cu_grade, Cu_grade));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "Al2O3", out var Al2O3))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.Al2O3, Al2O3));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "CaO_grade", out var CaO_grade))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.cao_grade, CaO_grade));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "SiO2_grade", out var SiO2_grade))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.sio2_grade, SiO2_grade));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "MgO_grade", out var MgO_grade))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.mgo_grade, MgO_grade));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "Cr2O3_grade", out var Cr2O3_grade))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.cr2o3_grade, Cr2O3_grade));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "ZrO_grade", out var ZrO_grade))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.zro_grade, ZrO_grade));
            }

            if (IsPropertyAndDataPresent<string>(wsMetal.Cell(i++, 1), "Cl_grade", out var Cl_grade))
            {
                _values.Add(CreateValue(_site.Id, (int)Metal.cl_grade, Cl_grade));
            }
        }

        /// <summary>
        /// Ecocat sheet: twelve labels from A2 (surface) to A13 (ElecCond). Several contain spaces,
        /// and these must appear in the sheet exactly as written here.
        /// </summary>
        private void ReadWorkSheetEcocatalyst(IXLWorksheet wsEcocatalyst)
        {
            var i = 2;
            if (IsPropertyAndDataPresent<string>(wsEcocatalyst.Cell(i++, 1), "surface", out var surface))
            {
                _values.Add(CreateValue(_site.Id, (int)Ecocatalyst.surface, surface));
            }

            if (IsPropertyAndDataPresent<string>(wsEcocatalyst.Cell(i++, 1), "accessibility", out var accessibility))
            {
                _values.Add(CreateValue(_site.Id, (int)Ecocatalyst.accessibility, accessibility));
            }

            if (IsPropertyAndDataPresent<string>(wsEcocatalyst.Cell(i++, 1), "Zn content", out var znContent))
            {
                _values.Add(CreateValue(_site.Id, (int)Ecocatalyst.znContent, znContent));
            }

            if (IsPropertyAndDataPresent<string>(wsEcocatalyst.Cell(i++, 1), "sand fraction", out var sand))
            {
                _values.Add(CreateValue(_site.Id, (int)Ecocatalyst.sandFraction, sand));
            }

            if (IsPropertyAndDataPresent<string>(wsEcocatalyst.Cell(i++, 1), "silt fraction", out var silt))
            {
                _values.Add(CreateValue(_site.Id, (int)Ecocatalyst.siltFraction, silt));
            }

            if (IsPropertyAndDataPresent<string>(wsEcocatalyst.Cell(i++, 1), "clay fraction", out var clay))
            {
                _values.Add(CreateValue(_site.Id, (int)Ecocatalyst.clayFraction, clay));
            }

            if (IsPropertyAndDataPresent<string>(wsEcocatalyst.Cell(i++, 1), "pHsoil", out var ph))
            {
                _values.Add(CreateValue(_site.Id, (int)Ecocatalyst.pHSol, ph));
            }

            // The label ends in a space, which is part of the exact match.
            if (IsPropertyAndDataPresent<string>(wsEcocatalyst.Cell(i++, 1), "cation exchance capacity ", out var exchanceCapacity))
            {
                _values.Add(CreateValue(_site.Id, (int)Ecocatalyst.cationExchanceCapacity, exchanceCapacity));
            }

            if (IsPropertyAndDataPresent<string>(wsEcocatalyst.Cell(i++, 1), "CaCO3", out var caCo3))
            {
                _values.Add(CreateValue(_site.Id, (int)Ecocatalyst.caCo3, caCo3));
            }

            // The label has a space on both sides, and both spaces are part of the exact match.
            if (IsPropertyAndDataPresent<string>(wsEcocatalyst.Cell(i++, 1), " phosphorus ", out var phosphorus))
            {
                _values.Add(CreateValue(_site.Id, (int)Ecocatalyst.phosphorus, phosphorus));
            }

            if (IsPropertyAndDataPresent<string>(wsEcocatalyst.Cell(i++, 1), "Corg_Ntot", out var corgNtot))
            {
                _values.Add(CreateValue(_site.Id, (int)Ecocatalyst.corg_Ntot, corgNtot));
            }

            if (IsPropertyAndDataPresent<string>(wsEcocatalyst.Cell(i++, 1), "ElecCond", out var elecCond))
            {
                _values.Add(CreateValue(_site.Id, (int)Ecocatalyst.elecCond, elecCond));
            }
        }
    }
}
