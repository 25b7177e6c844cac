// STAND-IN for the DevExpress grid: GridControl, GridColumn and TableView with the members and
// events the program uses, doing the work on WPF's DataGrid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.XtraEditors.DXErrorProvider;

namespace DevExpress.Xpf.Grid;

public enum MultiSelectMode
{
    None,
    Row
}

/// <summary>
/// A column of the grid: the field its cells show and edit, or a template for its cells.
/// </summary>
public class GridColumn
{
    public string? FieldName { get; set; }
    public object? Header { get; set; }
    public DataTemplate? CellTemplate { get; set; }
}

/// <summary>
/// Shows ItemsSource in a DataGrid with the Columns given; its View raises the grid's events.
/// A row handle is the row's position among VisibleItems.
/// </summary>
public class GridControl : ContentControl
{
    private readonly Dictionary<DataGridColumn, GridColumn> _columns = new();
    private TableView _view = null!;

    public GridControl()
    {
        Content = DataGrid;
        View = new TableView();
        Columns.CollectionChanged += (sender, e) =>
        {
            foreach (GridColumn column in e.NewItems ?? Array.Empty<GridColumn>())
            {
                AddColumn(column);
            }
        };
        DataGrid.SelectionChanged += (sender, e) => SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs());
        // The focused row follows the current cell, and a click anywhere in a row, a button
        // included, makes that row the focused one.
        DataGrid.CurrentCellChanged += (sender, e) => FocusedItem = DataGrid.CurrentItem;
        DataGrid.PreviewMouseLeftButtonDown += (sender, e) =>
        {
            if (Ancestor<DataGridRow>(e.OriginalSource) is { } row)
            {
                FocusedItem = row.Item;
            }
        };
    }

    internal DataGrid DataGrid { get; } = new() { AutoGenerateColumns = false, CanUserAddRows = false };

    internal object? FocusedItem { get; private set; }

    public ObservableCollection<GridColumn> Columns { get; } = new();

    public TableView View
    {
        get => _view;
        set
        {
            _view = value;
            value.Attach(this);
        }
    }

    public IEnumerable? ItemsSource
    {
        get => DataGrid.ItemsSource;
        set => DataGrid.ItemsSource = value;
    }

    public MultiSelectMode SelectionMode
    {
        get => DataGrid.SelectionMode == DataGridSelectionMode.Single ? MultiSelectMode.None : MultiSelectMode.Row;
        set => DataGrid.SelectionMode = value == MultiSelectMode.None ? DataGridSelectionMode.Single : DataGridSelectionMode.Extended;
    }

    public IList SelectedItems => DataGrid.SelectedItems;

    public object? SelectedItem => DataGrid.SelectedItem;

    public IList VisibleItems => DataGrid.Items;

    public event GridSelectionChangedEventHandler? SelectionChanged;

    internal bool TryGetColumn(DataGridColumn dataGridColumn, out GridColumn column) => _columns.TryGetValue(dataGridColumn, out column!);

    private void AddColumn(GridColumn column)
    {
        DataGridColumn dataGridColumn = column.CellTemplate != null
            ? new DataGridTemplateColumn { CellTemplate = column.CellTemplate }
            : new DataGridTextColumn { Binding = new Binding(column.FieldName) { Mode = BindingMode.TwoWay } };
        dataGridColumn.Header = column.Header ?? column.FieldName;
        _columns[dataGridColumn] = column;
        DataGrid.Columns.Add(dataGridColumn);
    }

    internal static T? Ancestor<T>(object source) where T : DependencyObject
    {
        var element = source as DependencyObject;
        while (element != null && element is not T)
        {
            element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
        }
        return element as T;
    }
}

/// <summary>
/// The grid's view: raises ValidateRow when a row is committed (IsNewItem for a new one),
/// ValidateCell when a cell is committed (an invalid value is refused and its error shown),
/// ValidateRowDeletion before the selected rows are deleted, RowDoubleClick with the row's handle,
/// and DataSourceRefresh on F5.
/// </summary>
public class TableView
{
    public TableView()
    {
        Commands = new TableViewCommands(this);
    }

    public GridControl Grid { get; private set; } = null!;

    public TableViewCommands Commands { get; }

    public int FocusedRowHandle => Grid.FocusedItem == null ? -1 : Grid.VisibleItems.IndexOf(Grid.FocusedItem);

    public event GridRowValidationEventHandler? ValidateRow;
    public event GridValidateRowDeletionEventHandler? ValidateRowDeletion;
    public event DataSourceRefreshEventHandler? DataSourceRefresh;
    public event RowDoubleClickEventHandler? RowDoubleClick;
    public event GridCellValidationEventHandler? ValidateCell;

    /// <summary>
    /// Shows the new item row and focuses its first cell.
    /// </summary>
    public void AddNewRow(bool focusNewRow)
    {
        var dataGrid = Grid.DataGrid;
        dataGrid.CanUserAddRows = true;
        dataGrid.ScrollIntoView(CollectionView.NewItemPlaceholder);
        dataGrid.UpdateLayout();
        if (dataGrid.Columns.Count > 0)
        {
            dataGrid.CurrentCell = new DataGridCellInfo(CollectionView.NewItemPlaceholder, dataGrid.Columns[0]);
        }
        dataGrid.Focus();
    }

    internal void Attach(GridControl grid)
    {
        Grid = grid;
        var dataGrid = grid.DataGrid;
        dataGrid.RowEditEnding += (sender, e) =>
        {
            if (e.EditAction == DataGridEditAction.Commit)
            {
                var isNewItem = ((IEditableCollectionView)dataGrid.Items).IsAddingNew;
                // These event args have no IsValid or error content, so no handler can refuse the
                // row and the commit always goes ahead. DevExpress's row validation args let a
                // handler mark the row invalid and keep it in edit.
                ValidateRow?.Invoke(this, new GridRowValidationEventArgs(e.Row.Item, isNewItem));
            }
        };
        dataGrid.CellEditEnding += (sender, e) =>
        {
            if (e.EditAction != DataGridEditAction.Commit || !grid.TryGetColumn(e.Column, out var column))
            {
                return;
            }
            var args = new GridCellValidationEventArgs(column, (e.EditingElement as TextBox)?.Text);
            ValidateCell?.Invoke(this, args);
            if (!args.IsValid)
            {
                e.Cancel = true;
                e.EditingElement.ToolTip = args.ErrorContent;
            }
        };
        CommandManager.AddPreviewExecutedHandler(dataGrid, (sender, e) =>
        {
            if (e.Command == DataGrid.DeleteCommand)
            {
                var rows = dataGrid.SelectedItems.Cast<object>().Where(x => x != CollectionView.NewItemPlaceholder).ToArray();
                ValidateRowDeletion?.Invoke(this, new GridValidateRowDeletionEventArgs(rows));
            }
        });
        dataGrid.PreviewKeyDown += (sender, e) =>
        {
            if (e.Key == Key.F5)
            {
                DataSourceRefresh?.Invoke(this, new DataSourceRefreshEventArgs());
            }
        };
        dataGrid.MouseDoubleClick += (sender, e) =>
        {
            if (GridControl.Ancestor<DataGridRow>(e.OriginalSource) is { } row)
            {
                RowDoubleClick?.Invoke(this, new RowDoubleClickEventArgs(new RowHitInfo(row.GetIndex())));
            }
        };
    }
}

public class TableViewCommands
{
    internal TableViewCommands(TableView view)
    {
        EditFocusedRow = new ActionCommand(() => view.Grid.DataGrid.BeginEdit());
    }

    /// <summary>
    /// Starts editing the focused row; on the new item row this adds the new item.
    /// </summary>
    public ICommand EditFocusedRow { get; }

    private sealed class ActionCommand : ICommand
    {
        private readonly Action _action;

        public ActionCommand(Action action) => _action = action;

        public event EventHandler? CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object? parameter) => true;

        public void Execute(object? parameter) => _action();
    }
}

public class RowHitInfo
{
    public RowHitInfo(int rowHandle) => RowHandle = rowHandle;

    public int RowHandle { get; }
}

public class GridSelectionChangedEventArgs : EventArgs
{
}

public class GridRowValidationEventArgs : EventArgs
{
    public GridRowValidationEventArgs(object row, bool isNewItem)
    {
        Row = row;
        IsNewItem = isNewItem;
    }

    public object Row { get; }
    public bool IsNewItem { get; }
}

public class GridValidateRowDeletionEventArgs : EventArgs
{
    public GridValidateRowDeletionEventArgs(object[] rows) => Rows = rows;

    public object[] Rows { get; }
}

public class DataSourceRefreshEventArgs : EventArgs
{
}

public class RowDoubleClickEventArgs : EventArgs
{
    public RowDoubleClickEventArgs(RowHitInfo hitInfo) => HitInfo = hitInfo;

    public RowHitInfo HitInfo { get; }
}

public class GridCellValidationEventArgs : EventArgs
{
    public GridCellValidationEventArgs(GridColumn column, object? value)
    {
        Column = column;
        Value = value;
    }

    public GridColumn Column { get; }
    public object? Value { get; }
    public bool IsValid { get; set; } = true;
    /// <summary>
    /// This stub never reads ErrorType and only puts ErrorContent into the editor's tooltip, while
    /// DevExpress uses the error type to choose the icon it shows.
    /// </summary>
    public ErrorType ErrorType { get; set; }
    public object? ErrorContent { get; set; }
}

public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);
public delegate void GridRowValidationEventHandler(object sender, GridRowValidationEventArgs e);
public delegate void GridValidateRowDeletionEventHandler(object sender, GridValidateRowDeletionEventArgs e);
public delegate void DataSourceRefreshEventHandler(object sender, DataSourceRefreshEventArgs e);
public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);
public delegate void GridCellValidationEventHandler(object sender, GridCellValidationEventArgs e);
