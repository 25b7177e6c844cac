namespace Quavara.Export.Exception
{
    /// <summary>
    /// Thrown when a workbook of the other kind is imported: a module template given to the site
    /// import, or a site workbook given to the template import.
    /// </summary>
    public class ImportInvalidFormatException : System.Exception
    {
        public ImportInvalidFormatException(string message) : base(message)
        {
        }
    }
}
