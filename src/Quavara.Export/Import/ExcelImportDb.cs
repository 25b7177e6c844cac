/*
 * Adds a database save to the Excel import: the base constructor reads the whole workbook, then
 * Save writes the Site and its non-empty values in one transaction, rolling back on failure.
 */
using Serilog;
using Quavara.Persistence.Context;

namespace Quavara.Export.Import
{
    public class ExcelImportDb : ExcelImport
    {
        private readonly QuavaraContext _context;
        private readonly ILogger _logger;

        public ExcelImportDb(string fileName, QuavaraContext context, ILogger logger) : base(fileName)
        {
            _context = context;
            _logger = logger;
        }

        /// <summary>
        /// Does not consult IsComplete, so it writes whatever was read. The site is saved on its
        /// own before values are added, and values with null or empty Text are skipped.
        /// </summary>
        public void Save()
        {
            using var trans = _context.Database.BeginTransaction();
            try
            {
                _context.Add(_site);
                _context.SaveChanges();
                
                foreach (var value in _values)
                {
                    if (value != null && !string.IsNullOrEmpty(value.Text))
                    {
                        _context.Add(value);
                    }
                }
                _context.SaveChanges();

                trans.Commit();
            }
            catch (System.Exception ex) 
            {
                _logger.Error(ex, "Error on save!");
                trans.Rollback();

                throw;
            }
        }
    }
}
