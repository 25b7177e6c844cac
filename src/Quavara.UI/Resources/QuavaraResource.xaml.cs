/*
 * Code-behind for a shared resource dictionary. Its first part drives five related ComboBoxes.
 * Each Loaded handler stores its control, and once all five are stored, the homogeneity choice
 * sets which of the others are visible. Soil type and the is50 choice then decide whether the GSI
 * list shows and which ranges it offers. Its other parts toggle tooltips on click and close them
 * on mouse leave or lost focus. Star icons get a lazily built tooltip whose template follows a
 * rating. A row-details button opens site details for the focused grid row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Quavara.Models.Models;
using Quavara.UI.Extension;

namespace Quavara.UI.Resources;

/// <summary>
/// Logique d'interaction pour QuavaraResources.xaml
/// </summary>
public partial class QuavaraResource : ResourceDictionary
{
    #region ComboBox behaviour

    /// <summary>
    /// Each Loaded event overwrites its field, so the fields always refer to the most recently
    /// loaded control of each role.
    /// </summary>
    private ComboBox _homogeneity;
    private ComboBox _soilType;
    private ComboBox _is50;
    private ComboBox _gsiRange;
    private ComboBox _hardMatOver50;

    /// <summary>
    /// The cascade touches all five controls, so the Loaded handlers run it only once every field
    /// is set.
    /// </summary>
    private bool AllLoaded() => _homogeneity != null && _soilType != null && _is50 != null && _gsiRange != null && _hardMatOver50 != null;

    /// <summary>
    /// A sender that is not a ComboBox leaves the field unchanged, but the cascade is still tried.
    /// </summary>
    public void OnHomogeneityLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is ComboBox)
        {
            _homogeneity = (ComboBox)sender;
        }

        if (AllLoaded())
        {
            SetHomogeneity(_homogeneity.GetSelectTag());
        }
    }

    public void OnHomogeneityChanged(object sender, SelectionChangedEventArgs e)
    {
        if (_homogeneity != null)
        {
            SetHomogeneity(_homogeneity.GetSelectTag());
        }
    }

    /// <summary>
    /// Tag "0" shows soil type and hides the over-50 control, then cascades through SetSoilType so
    /// the is50 and GSI controls are re-evaluated. Tag "1" collapses the soil type, is50 and GSI
    /// controls and shows the over-50 control. Any other tag leaves visibility as it is.
    /// </summary>
    private void SetHomogeneity(string value)
    {
        if (_soilType != null)
        {
            switch (value)
            {
                case "0":
                    SetVisible(_soilType);
                    SetSoilType(_soilType.GetSelectTag());
                    SetHidden(_hardMatOver50);
                    break;
                case "1":
                    SetHidden(_soilType);
                    SetHidden(_is50);
                    SetHidden(_gsiRange);
                    SetVisible(_hardMatOver50);
                    break;
            }
        }
    }

    /// <summary>
    /// Returns false until the homogeneity control is stored, which makes SetSoilType and SetGsi
    /// return early.
    /// </summary>
    private bool IsHomogenous()
    {
        if (_homogeneity == null)
            return false;

        var tag = _homogeneity.GetSelectTag();
        return tag == "0";
    }

    private bool IsHeterogenous()
    {
        if (_homogeneity == null)
            return false;

        return _homogeneity.GetSelectTag() == "1";
    }

    public void OnSoilTypeLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is ComboBox)
        {
            _soilType = (ComboBox)sender;
        }

        if (AllLoaded())
        {
            SetHomogeneity(_homogeneity.GetSelectTag());
        }
    }

    public void OnSoilTypeChanged(object sender, SelectionChangedEventArgs e)
    {
        if (_soilType != null)
        {
            SetSoilType(_soilType.GetSelectTag());
        }
    }

    /// <summary>
    /// Runs only for the homogeneous case. Tag "0" shows is50 and rebuilds the GSI list from is50's
    /// current tag. Any other tag collapses is50 and GSI, which also resets both to their first
    /// item.
    /// </summary>
    private void SetSoilType(string value)
    {
        if (!AllLoaded())
            return;

        if (!IsHomogenous())
            return;

        if (_soilType == null)
            return;

        // Rocks 
        if (value == "0")
        {
            SetVisible(_is50);
            SetGsi(_is50.GetSelectTag());
        }
        // Soil
        else
        {
            SetHidden(_is50);
            SetHidden(_gsiRange);
        }
    }

    private bool IsRockMasses()
    {
        if (_soilType == null)
            return false;

        return _soilType.GetSelectTag() == "0";
    }

    public void OnIs50Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is ComboBox)
        {
            _is50 = (ComboBox)sender;
        }

        if (AllLoaded())
        {
            SetHomogeneity(_homogeneity.GetSelectTag());
        }
    }

    /// <summary>
    /// The GSI list is rebuilt only while soil type is "0".
    /// </summary>
    public void OnIs50Changed(object sender, SelectionChangedEventArgs e)
    {
        if (IsRockMasses())
        {
            SetGsi(_is50.GetSelectTag());
        }
    }

    public void OnGsiRangeLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is ComboBox)
        {
            _gsiRange = (ComboBox)sender;
        }

        if (AllLoaded())
        {
            SetHomogeneity(_homogeneity.GetSelectTag());
        }
    }

    /// <summary>
    /// The current GSI tag is read before the items are cleared, so the same position is reselected
    /// in the new list. Tag "100" maps to index 0, the blank entry. Tags "1" to "4" are used
    /// directly as indexes, since the blank entry occupies 0. For example, with "35&lt;GSI&lt;55"
    /// (tag "2") selected and is50 switching to "0", Items[2] "30&lt;GSI&lt;50" becomes selected.
    /// With nothing selected, the tag is null and no item is selected.
    /// </summary>
    private void SetGsi(string value)
    {
        if (!AllLoaded())
            return;

        var tag = ((_gsiRange.SelectedItem as ComboBoxItem)?.Tag);

        if (!IsHomogenous())
            return;

        if (!IsRockMasses())
            return;

        if (_gsiRange == null)
            return;

        SetVisible(_gsiRange);

        // For any is50 tag other than "0" or "1", the existing items stay, and only the
        // reselection below runs.
        if (value == "1")
        {
            _gsiRange.Items.Clear();

            _gsiRange.Items.Add(new ComboBoxItem() { Content = "", Tag = "100" });
            _gsiRange.Items.Add(new ComboBoxItem() { Content = "GSI≤35", Tag = "1" });
            _gsiRange.Items.Add(new ComboBoxItem() { Content = "35<GSI<55", Tag = "2" });
            _gsiRange.Items.Add(new ComboBoxItem() { Content = "55≤GSI<70", Tag = "3" });
            _gsiRange.Items.Add(new ComboBoxItem() { Content = "GSI≥70", Tag = "4" });
        }
        else if (value == "0")
        {
            _gsiRange.Items.Clear();

            _gsiRange.Items.Add(new ComboBoxItem() { Content = "", Tag = "100" });
            _gsiRange.Items.Add(new ComboBoxItem() { Content = "GSI≤30", Tag = "1" });
            _gsiRange.Items.Add(new ComboBoxItem() { Content = "30<GSI<50", Tag = "2" });
            _gsiRange.Items.Add(new ComboBoxItem() { Content = "50≤GSI<60", Tag = "3" });
            _gsiRange.Items.Add(new ComboBoxItem() { Content = "GSI≥60", Tag = "4" });
        }

        if (tag != null && int.TryParse(tag.ToString(), out int index))
        {
            if (index == 100)
            {
                _gsiRange.SelectedItem = _gsiRange.Items[0];
            }
            else
            {
                _gsiRange.SelectedItem = _gsiRange.Items[index];
            }
        }
    }

    private void SetVisible(ComboBox comboBox)
    {
        if (comboBox != null)
            comboBox.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Collapsed also removes the control from layout. Resetting to the first item stops a hidden
    /// control from keeping a stale choice; for the GSI list that is the blank "100" entry. The
    /// reset can raise SelectionChanged and re-enter the handlers above.
    /// </summary>
    private void SetHidden(ComboBox comboBox)
    {
        if (comboBox != null)
        {
            comboBox.Visibility = Visibility.Collapsed;

            if (comboBox.Items.Count > 0)
            {
                comboBox.SelectedItem = comboBox.Items[0];
            }
        }
    }

    private void OnHardMatOver50Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is ComboBox)
        {
            _hardMatOver50 = (ComboBox)sender;
        }

        if (AllLoaded())
        {
            SetHomogeneity(_homogeneity.GetSelectTag());
        }
    }

    /// <summary>
    /// Every open window named QuavaraUIMainWindow is searched by name for a SmartixWindow, and
    /// that window is asked for details of its grid's focused row. If nothing matches, nothing
    /// happens.
    /// </summary>
    private void BtnRowDetails_OnClick(object sender, RoutedEventArgs e)
    {
        var app = System.Windows.Application.Current;
        var windows = app.Windows;

        for (int i = 0; i < windows.Count; i++)
        {
            if (windows[i].Name == "QuavaraUIMainWindow")
            {
                var item = LogicalTreeHelper.FindLogicalNode(windows[i], "QuavaraUiWindowsSmartixWindow");

                if (item != null && item is UI.Windows.SmartixWindow)
                {
                    var win = item as UI.Windows.SmartixWindow;

                    win.SiteDetails(win.grid.View, win.grid.View.FocusedRowHandle);
                }
            }
        }

    }

    #endregion

    #region ToolTip behaviour

    /// <summary>
    /// Tooltips here open on click rather than hover. A tooltip given as a plain value is replaced
    /// by a ToolTip object holding its ToString text, so IsOpen can be toggled. The replacement
    /// stays on the element, so later clicks reuse it.
    /// </summary>
    private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        var fe = sender as FrameworkElement;
            
        var any = fe?.GetType().GetProperties().Any(x => x.Name == "ToolTip");
        if (any.GetValueOrDefault() && fe!.ToolTip != null)
        {
            ToolTip toolTip;
            if (fe.ToolTip is not ToolTip)
            {
                var text = fe.ToolTip.ToString();
                toolTip = new ToolTip();
                toolTip.Content = text;
                fe.ToolTip = toolTip;
            }
            else
            {
                toolTip = fe.ToolTip as ToolTip;
            }

            if (toolTip.IsOpen)
                toolTip.IsOpen = false;
            else
                toolTip.IsOpen = true;
        }
    }

    /// <summary>
    /// Only ToolTip objects are closed; a tooltip still held as a plain value is left alone.
    /// </summary>
    private void UIElement_OnLostFocus(object sender, RoutedEventArgs e)
    {
        var fe = sender as FrameworkElement;
            
        if (fe.ToolTip != null && fe.ToolTip is ToolTip)
        {
            ((ToolTip)fe.ToolTip).IsOpen = false;
        }
    }

    private void UIElement_OnMouseLeave(object sender, MouseEventArgs e)
    {
        var fe = sender as FrameworkElement;
            
        if (fe.ToolTip != null && fe.ToolTip is ToolTip)
        {
            ((ToolTip)fe.ToolTip).IsOpen = false;
        }
    }

    #endregion

    #region Star ToolTip

    /// <summary>
    /// The sender may be the text next to an icon, so GetStarComponent resolves the icon first. The
    /// tooltip is built on the first click, without style and with transparent brushes. Its
    /// template is chosen by the model's AddedCost for imgAddedCost or Difficulty for
    /// imgDifficulty: "1", "2" and "3" get numbered templates, and any other value, including other
    /// icon names, gets ucStarTemplate. Without an ExcavationOutputModel data context, no tooltip
    /// is attached.
    /// </summary>
    private void UIElement_OnMouseLeftButtonDownStar(object sender, MouseButtonEventArgs e)
    {
        var fa = GetStarComponent(sender);

        if (fa != null)
        {
            var toolTip = fa.ToolTip as ToolTip;

            if (toolTip == null)
            {
                toolTip = new ToolTip();
                toolTip.Style = null;
                toolTip.Background = Brushes.Transparent;
                toolTip.BorderBrush = Brushes.Transparent;

                var model = fa.DataContext as ExcavationOutputModel;

                if (model != null)
                {
                    var ressourceKey = fa.Name == "imgAddedCost" ? model.AddedCost :
                        fa.Name == "imgDifficulty" ? model.Difficulty :
                        string.Empty;

                    var dataTemplate = ressourceKey switch
                    {
                        "1" => System.Windows.Application.Current.FindResource("ucStarTemplate_1"),
                        "2" => System.Windows.Application.Current.FindResource("ucStarTemplate_2"),
                        "3" => System.Windows.Application.Current.FindResource("ucStarTemplate_3"),
                        _ => System.Windows.Application.Current.FindResource("ucStarTemplate")
                    };

                    // The tooltip is attached only when the found resource is a DataTemplate.
                    if (dataTemplate is DataTemplate)
                    {
                        toolTip.ContentTemplate = dataTemplate as DataTemplate;
                        fa.ToolTip = toolTip;
                    }
                }
            }

            // If no template was found the icon still has no ToolTip object, so there is nothing
            // to open.
            toolTip = fa.ToolTip as ToolTip;
            if (toolTip == null) return;

            if (toolTip.IsOpen)
                toolTip.IsOpen = false;
            else
                toolTip.IsOpen = true;
        }
    }

    private void UIElement_OnLostFocusStar(object sender, RoutedEventArgs e)
    {
        var fa = GetStarComponent(sender);

        if (fa != null && fa.ToolTip != null && fa.ToolTip is ToolTip)
        {
            ((ToolTip)fa.ToolTip).IsOpen = false;
        }
    }

    private void UIElement_OnMouseLeaveStar(object sender, MouseEventArgs e)
    {
        var fa = GetStarComponent(sender);

        if (fa != null && fa.ToolTip != null && fa.ToolTip is ToolTip)
        {
            ((ToolTip)fa.ToolTip).IsOpen = false;
        }
    }

    /// <summary>
    /// Maps txtAddedCost to imgAddedCost and txtDifficulty to imgDifficulty, then looks the icon up
    /// with FindName; other sender names get no mapped name.
    /// </summary>
    private FontAwesome.WPF.FontAwesome GetStarComponent(object sender)
    {
        var fe = sender as FrameworkElement;
        if (fe == null)
            return null;

        // In case of star ToolTip, sender is *PAP*TextBlock, we have to get the FontAwesome component
        // So search for the *PAP*Img FontAwesome component
        string componentName = string.Empty;
        switch (fe.Name)
        {
            case "txtAddedCost":
                componentName = "imgAddedCost";
                break;
            case "txtDifficulty":
                componentName = "imgDifficulty";
                break;
        }

        return fe.FindName(componentName) as FontAwesome.WPF.FontAwesome;
    }

    /// <summary>
    /// LayoutUpdated can fire on every layout pass, and each call writes one empty line to the
    /// console.
    /// </summary>
    private void PART_Editor_OnLayoutUpdated(object sender, EventArgs e)
    {
        Console.WriteLine("");
    }
    #endregion
}
