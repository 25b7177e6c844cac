// STAND-IN for the PDF viewer that the help window shows: it names the document and the page it
// is asked for, and renders no PDF.
using System.Windows.Controls;

namespace PdfViewer;

public class PdfViewerControl : ContentControl
{
    private string? _documentSource;
    private int _page = 1;
    private bool _fitToWidth;

    /// <summary>
    /// The document's path.
    /// </summary>
    public string? DocumentSource
    {
        get => _documentSource;
        set
        {
            _documentSource = value;
            Show();
        }
    }

    public void FitToWidth()
    {
        _fitToWidth = true;
        Show();
    }

    public void GoToPage(int page)
    {
        _page = page;
        Show();
    }

    private void Show()
    {
        Content = new TextBlock
        {
            Margin = new System.Windows.Thickness(10),
            Text = $"{_documentSource} - page {_page}{(_fitToWidth ? " - fit to width" : string.Empty)}"
        };
    }
}
