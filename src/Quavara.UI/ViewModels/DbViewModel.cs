/*
 * DevExpress MVVM view model holding a QuavaraContext received through its constructor.
 */
using DevExpress.Mvvm;
using Quavara.Persistence.Context;

namespace Quavara.UI.ViewModels;

public class DbViewModel : ViewModelBase
{
    private QuavaraContext _context;
    public DbViewModel(QuavaraContext context)
    {
        _context = context;
    }
}
