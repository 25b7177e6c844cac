/*
 * Drives a WPF window in which the user picks or edits a site in a DevExpress grid, fills the
 * input grids for that site (or loads demo data), runs an external script on those inputs and
 * shows what it returns. Opening a site (SiteDetails) or demo mode (SetDemo) fills the seven input
 * DataGrids and unlocks the input and result tabs. btnCalculateResult_Click then gathers every
 * input row, writes them to a timestamped input workbook and awaits LaunchScript; if an output
 * workbook appears, it reads it with ExcelOutput and binds each section to both the per-section
 * and the summary result grids. The output path is kept in _lastOutputFile so that
 * btnGenerateReport_onClick can build a report from the same run, and _site holds the opened site
 * for report naming and deletion handling. Site rows are saved through the shared QuavaraContext
 * on row validation and deletion, and the template import buttons overwrite grid values with those
 * read from a workbook.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Serilog;
using Quavara.Export.Export;
using Quavara.Export.Import;
using Quavara.Models.Interface;
using Quavara.Models.Models;
using Quavara.Persistence.Context;
using Quavara.Persistence.List;
using Quavara.Script.Business;

namespace Quavara.UI.Windows;

using System.Windows.Data;
using Export.Reporting;
using Pages;
using Persistence.Entities;
using Persistence.Models;

/// <summary>
///     Interaction logic for SmartixWindow.xaml
/// </summary>
public partial class SmartixWindow
{
    /// <summary>
    /// Filter for the site import open dialog, and for save dialogs whenever
    /// SelectTargetFileDestination gets no filter of its own.
    /// </summary>
    private static readonly string SaveFileDialogFilter = "Excel file (*.xlsx)|*.xlsx";
    private readonly ILogger _logger;
    /// <summary>
    /// Used only by Back_Home to return to StartWindow.
    /// </summary>
    private readonly Navigator _navigator;
    /// <summary>
    /// One context is shared by the site grid, the seed data lists, site export and the database
    /// import, so entities loaded here stay tracked for SaveChanges.
    /// </summary>
    private readonly QuavaraContext _context;
    private bool _loaded;
    /// <summary>
    /// Empty until the first calculation. It is set before the script runs, so it can name a file
    /// that was never written, which is why report generation checks File.Exists.
    /// </summary>
    private string _lastOutputFile = string.Empty;
    /// <summary>
    /// The site opened from the grid. It is null in demo mode and after that site is deleted, and
    /// the report then falls back to the name "demo".
    /// </summary>
    private Site? _site;

    /// <summary>
    /// The constructor queries the Sites table right away, so the context must be usable as soon as
    /// the window is built.
    /// </summary>
    public SmartixWindow(QuavaraContext context, ILogger logger, Navigator navigator)
    {
        Loaded += OnLoaded;
        _context = context;
        _logger = logger;
        _navigator = navigator;

        InitializeComponent();
        // Must come after InitializeComponent, because the site grid it fills is created there.
        LoadGridData();
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        _loaded = true;
    }

    /// <summary>
    ///     Set demo mode
    /// </summary>
    public void SetDemo()
    {
        // Clearing old results first keeps the previous site's output from showing next to demo
        // inputs. The site tab is then disabled while the input and result tabs are enabled.
        ResetResult(); // reset result
        SetSiteName("Demo");
        tiSite.IsEnabled = false;
        tiInputData.IsEnabled = true;
        tiResults.IsEnabled = true;

        // The tab switch is queued on the dispatcher rather than set directly, so it runs after
        // this method has returned.
        Dispatcher.BeginInvoke(new Action(() => { SmartixControlTab.SelectedItem = tiInputData; }));

        var demoData = new SeedDataDemo();

        // Demo views are bound as they come, while LoadList wraps the site lists in grouped
        // ListCollectionViews.
        dgGeophysicsInvestigation.ItemsSource = demoData.GetGeophysicsInvestigationView();
        dgExcavationInvestigation.ItemsSource = demoData.GetExcavationInvestigationView();
        dgMineralInvestigation.ItemsSource = demoData.GetMineralInvestigationView();
        dgMineralLaboratory.ItemsSource = demoData.GetMineralLaboratoryView();
        dgMetalInvestigation.ItemsSource = demoData.GetMetalInvestigationView();
        dgMetalLaboratory.ItemsSource = demoData.GetMetalLaboratoryView();
        dgEcocatalystInvestigation.ItemsSource = demoData.GetEcocatalystView();
        // The soil criteria control receives the excavation rows keyed by Index. ToDictionary
        // throws if two rows share an Index.
        ccSoilCriteria.Content = demoData.GetExcavationInvestigationList().ToDictionary(x => x.Index);

        // Import buttons are hidden for demo data, and SiteDetails does not make them visible
        // again.
        btnGeophysicsImportTemplate.Visibility = Visibility.Collapsed;
        btnExcavationImportTemplate.Visibility = Visibility.Collapsed;
        btnMineralImportTemplate.Visibility = Visibility.Collapsed;
        btnMetalImportTemplate.Visibility = Visibility.Collapsed;
        btnEcocatalystImportTemplate.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Builds the site-specific lists from SeedDataList and binds them to the input grids.
    /// Investigation grids get a ListCollectionView grouped by the row property named "Group",
    /// while the excavation and laboratory lists are bound ungrouped.
    /// </summary>
    private  void LoadList(Guid siteId)
    {
        var seedDataList = new SeedDataList(_context, siteId);

        var groupedDataGeophysicsList = new ListCollectionView(seedDataList.GetGeophysicsInvestigationList());
        // The string must match a property name on the row type for the grid to show the groups.
        groupedDataGeophysicsList.GroupDescriptions.Add(new PropertyGroupDescription("Group"));

        dgGeophysicsInvestigation.ItemsSource = groupedDataGeophysicsList;
        dgExcavationInvestigation.ItemsSource = seedDataList.GetExcavationInvestigationList();
        // Each row is keyed by Index here as well, so a duplicate Index makes ToDictionary throw.
        ccSoilCriteria.Content = seedDataList.GetExcavationInvestigationList().ToDictionary(x => x.Index);

        var groupedDataMinerallist = new ListCollectionView(seedDataList.GetMineralInvestigationList());
        groupedDataMinerallist.GroupDescriptions.Add(new PropertyGroupDescription("Group"));


        dgMineralInvestigation.ItemsSource = groupedDataMinerallist;
        dgMineralLaboratory.ItemsSource = seedDataList.GetMineralLaboratoryList();

        var groupedDataMetallist = new ListCollectionView(seedDataList.GetMetalInvestigationList());
        groupedDataMetallist.GroupDescriptions.Add(new PropertyGroupDescription("Group"));


        dgMetalInvestigation.ItemsSource = groupedDataMetallist;
        dgMetalLaboratory.ItemsSource = seedDataList.GetMetalLaboratoryList();

        var groupedDataEcocatalystList = new ListCollectionView(seedDataList.GetEcocatalystLaboratoryList());
        groupedDataEcocatalystList.GroupDescriptions.Add(new PropertyGroupDescription("Group"));

        
        dgEcocatalystInvestigation.ItemsSource = groupedDataEcocatalystList;
      
    }

    /// <summary>
    /// Runs the full calculation: collect inputs, decide which result sections may be shown, write
    /// the input workbook, await the script, then read and format its output. The spinner covers
    /// the whole run and is hidden in finally.
    /// </summary>
    private async void btnCalculateResult_Click(object sender, RoutedEventArgs e)
    {
        cnvSpinner.Visibility = Visibility.Visible;

        // Enumerating a grouped ListCollectionView yields its rows, not its groups, so the Cast
        // works for both grouped and plain sources.
        var dataModels = dgMineralInvestigation.ItemsSource?.Cast<DataModel>().ToList();


        dataModels.AddRange(dgMineralLaboratory.ItemsSource.Cast<DataModel>());
        dataModels.AddRange(dgGeophysicsInvestigation.ItemsSource.Cast<DataModel>());


        // Each lookup expects a row with that Index in the excavation grid.
        var excavationDataModel =
            dgExcavationInvestigation.ItemsSource.Cast<DataModel>().ToList();
        var exogenousLess5 =
            excavationDataModel.FirstOrDefault(x => x.Index == 2002);

        var waterTable =
            excavationDataModel.FirstOrDefault(x => x.Index == 2005);

        var homogeneity =
            excavationDataModel.FirstOrDefault(x => x.Index == 2006);

        var soilType =
            excavationDataModel.FirstOrDefault(x => x.Index == 2007);

        var is50 =
            excavationDataModel.FirstOrDefault(x => x.Index == 2008);

        var gsiRange =
            excavationDataModel.FirstOrDefault(x => x.Index == 2009);

        var osha =
            excavationDataModel.FirstOrDefault(x => x.Index == 2011);

        // True as soon as any one of the seven fields has a value. For example, with only soilType
        // filled the excavation grid is shown and its warning hidden. Index 2010 is not part of
        // this test.
        var showExcavationResult = false;
        if (exogenousLess5.Value == string.Empty && waterTable.Value == string.Empty &&
            homogeneity.Value == string.Empty && soilType.Value == string.Empty &&
            is50.Value == string.Empty &&
            gsiRange.Value == string.Empty && osha.Value == string.Empty)
            showExcavationResult = false;
        else
            showExcavationResult = true;


        var metalDataModel = dgMetalInvestigation.ItemsSource.Cast<DataModel>().ToList();
        metalDataModel.AddRange(dgMetalLaboratory.ItemsSource.Cast<DataModel>().ToList());
        var metalEmpty = metalDataModel.Count(x => x.Value == string.Empty);
        // The share of filled rows across metal investigation and laboratory. For example, 20 rows
        // with 5 empty give 100 - (5/20)*100 = 75, which is below 80, so the warning replaces the
        // grid. With no rows, 0f/0 gives NaN, and since NaN < 80 is false, the grid is shown.
        var metalPercent = 100 - ((float)metalEmpty / metalDataModel.Count) * 100;

        var mineralDataModel = dgMineralInvestigation.ItemsSource.Cast<DataModel>().ToList();
        mineralDataModel.AddRange(dgMineralLaboratory.ItemsSource.Cast<DataModel>().ToList());
        var mineralEmpty = mineralDataModel.Count(x => x.Value == string.Empty);
        // The same fill percentage for the mineral investigation and laboratory rows.
        var mineralPercent = 100 - ((float)mineralEmpty / mineralDataModel.Count) * 100;

        var ecocatalystDataModel = dgEcocatalystInvestigation.ItemsSource.Cast<DataModel>().ToList();
        var znContent = ecocatalystDataModel.FirstOrDefault(x => x.Index == 5003);

        var showEcocatResult = false;
        // The Zn content row must exist and be non-empty for the ecocatalyst result grid to
        // appear.
        if (znContent != null && znContent.Value != string.Empty) showEcocatResult = true;

        var showEcocatWarningResult = false;
        var pHSoil = ecocatalystDataModel.FirstOrDefault(x => x.Index == 5007);
        var cationExchange = ecocatalystDataModel.FirstOrDefault(x => x.Index == 5008);
        var caCO3 = ecocatalystDataModel.FirstOrDefault(x => x.Index == 5009);
        var phosphorus = ecocatalystDataModel.FirstOrDefault(x => x.Index == 5010);
        var corgNtot = ecocatalystDataModel.FirstOrDefault(x => x.Index == 5011);
        var elecCond = ecocatalystDataModel.FirstOrDefault(x => x.Index == 5012);
        // The warning is set when any of the six soil parameters is empty. It is independent of
        // showEcocatResult, so the grid and the warning can both be visible.
        if (pHSoil.Value == string.Empty ||
            cationExchange.Value == string.Empty ||
            caCO3.Value == string.Empty ||
            phosphorus.Value == string.Empty ||
            corgNtot.Value == string.Empty ||
            elecCond.Value == string.Empty) showEcocatWarningResult = true;

        // The remaining sections are appended after the percentages are computed. The final order
        // is: mineral investigation, mineral laboratory, geophysics, metal investigation, metal
        // laboratory, excavation, ecocatalyst.
        dataModels.AddRange(dgMetalInvestigation.ItemsSource.Cast<DataModel>());
        dataModels.AddRange(dgMetalLaboratory.ItemsSource.Cast<DataModel>());
        dataModels.AddRange(dgExcavationInvestigation.ItemsSource.Cast<DataModel>());
        dataModels.AddRange(dgEcocatalystInvestigation.ItemsSource.Cast<DataModel>());

        // One tick stamp is shared by the input, output and log names, pairing the three files of
        // a run. The relative "Files" folder resolves against the process's current directory.
        var dateTime = DateTime.Now.Ticks;
        var inputFilename = Path.Combine("Files", $"input_{dateTime}.xlsx");
        var outputFilename = Path.Combine("Files", $"output_{dateTime}.xlsx");
        // Recorded before the script runs, so a failed run still leaves this path set. The report
        // handler guards with File.Exists.
        _lastOutputFile = outputFilename;
        var logFileName = Path.Combine("Files", $"log_{dateTime}.txt");

        _logger.Information("inputFilename : " + inputFilename);
        _logger.Information("outputFilename : " + outputFilename);

        try
        {
            var excelInput = new ExcelInput(dataModels);
            excelInput.GenerateFile(inputFilename);


            var launcher = new LaunchScript(inputFilename, outputFilename, logFileName,
                ProcessWindowStyle.Hidden, true);
            // Awaiting keeps the UI thread free while the external script runs. Control returns
            // here on the UI thread, so the control updates below are valid.
            await launcher.StartAsync();

            // If the script produced no output file, the result area is left as it was and no
            // message is shown; only the spinner is hidden.
            if (File.Exists(outputFilename))
            {
                ExpandResult();
                SetGridResultVisibilty(Visibility.Visible);
                btnGenerateReport.IsEnabled = true;

                // The excavation grid and its warning are complementary: exactly one of them is
                // visible.
                if (showExcavationResult) gridExcavationResult.Visibility = Visibility.Visible;
                else gridExcavationResult.Visibility = Visibility.Collapsed;
                if (!showExcavationResult) warningExcavationResult.Visibility = Visibility.Visible;
                else warningExcavationResult.Visibility = Visibility.Collapsed;

                // A section is shown only when at least 80% of its input values are filled.
                if (metalPercent < 80)
                {
                    warningMetalResult.Visibility = Visibility.Visible;
                    gridMetalResult.Visibility = Visibility.Collapsed;
                }
                else
                {
                    warningMetalResult.Visibility = Visibility.Collapsed;
                    gridMetalResult.Visibility = Visibility.Visible;
                }

                if (mineralPercent < 80)
                {
                    warningMineralResult.Visibility = Visibility.Visible;
                    gridMineralResult.Visibility = Visibility.Collapsed;
                }
                else
                {
                    warningMineralResult.Visibility = Visibility.Collapsed;
                    gridMineralResult.Visibility = Visibility.Visible;
                }

                if (showEcocatResult) gridEcocatalystResult.Visibility = Visibility.Visible;
                else gridEcocatalystResult.Visibility = Visibility.Collapsed;

                if (showEcocatWarningResult) warningEcocatalystResult.Visibility = Visibility.Visible;
                else warningEcocatalystResult.Visibility = Visibility.Collapsed;


                var excelOutput = new ExcelOutput(outputFilename);

                // Both totals sum every excavation output row, not only the rows later shown,
                // which are filtered to Value "true".
                var storageCost =
                    excelOutput.Excavation.Cast<ExcavationOutputModel>().Sum(x =>
                        Convert.ToInt32(x.AddedCost));
                var storageDifficulty =
                    excelOutput.Excavation.Cast<ExcavationOutputModel>().Sum(x =>
                        Convert.ToInt32(x.Difficulty));
                var geo = excelOutput.Geophysics.Cast<OutputModel>().ToList();
                // A numeric fraction is turned into a rounded percentage. For example, "0.456"
                // gives 45.6, which rounds to 46 and becomes "46%". Math.Round rounds halves to
                // even, so 0.125 gives "12%". Non-numeric values are left unchanged.
                foreach (var geophysicsItem in geo!)
                    if (float.TryParse(geophysicsItem.Value, out var result))
                        geophysicsItem.Value = Convert.ToString(Math.Round(result * 100)) + "%";


                // Ecocatalyst items are rewritten in place before binding, so the grid shows
                // labels instead of raw numbers.
                var ecocatalyst = excelOutput.Ecocat;
                foreach (var item in ecocatalyst)
                {
                    if (item.Name == "soilTexture")
                    {
                        // Only "0" and "1" are mapped; any other soilTexture value is shown as
                        // returned.
                        if (item.Value == "0")
                            item.Value = "Amendments recommended";
                        else if (item.Value == "1") item.Value = "Optimal";
                    }
                    else if (item.Name == "Fertility")
                    {
                        if (float.TryParse(item.Value, out var result))
                        {
                            string intervalValue;
                            // The boundaries are checked top-down: 0.5 gives Low, exactly 1 and 2
                            // give Medium, and 2.5 gives High. Any value below 0 or above 3
                            // throws, and the outer catch logs and rethrows it, which ends the
                            // result update partway.
                            switch (result)
                            {
                                case < 1 and >= 0:
                                    intervalValue = "Low";
                                    break;
                                case >= 1 and <= 2:
                                    intervalValue = "Medium";
                                    break;
                                case > 2 and <= 3:
                                    intervalValue = "High";
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException(nameof(result), result,
                                        "Unexpected value!");
                            }

                            item.Value = intervalValue;
                        }
                    }
                    else if (item.Name == "Zn in plant")
                    {
                        if (float.TryParse(item.Value, out var result))
                        {
                            string intervalValue;
                            // For example, 85 becomes "<100mg/kg" and 123.456 becomes
                            // "123.46mg/kg". The two cases cover every comparable value, so only
                            // NaN reaches default.
                            switch (result)
                            {
                                case < 100:
                                    intervalValue = "<100mg/kg";
                                    break;
                                case >= 100:
                                    intervalValue = Math.Round(result, 2) + "mg/kg";
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException(nameof(result), result,
                                        "Unexpected value!");
                            }

                            item.Value = intervalValue;
                        }
                    }
                }

                // Keeps excavation rows whose Value is "true" in any letter case. The query is
                // deferred and runs each time the bound grid enumerates it.
                var trueValues =
                    excelOutput.Excavation.ToList().Where(x => x.Value.ToLower() == "true");

                dgGeophysicsResult.ItemsSource = geo;
                tbGeophysicsRecommendation.Text = excelOutput.Geophysics.Recommendation;

                dgExcavationResult.ItemsSource = trueValues;
                tbExcavationOverall.Text = $"Overall cost : {storageCost} & complexity : {storageDifficulty}";
                tbExcavationRecommendation.Text = excelOutput.Excavation.Recommendation;

                // value = 1
                var mineralItems = new ListCollectionView(
                    excelOutput.Mineral.ToList().Where(x => x.Value == "1").ToList());
                // Like the input grids, the result rows are grouped on the property named "Group".
                mineralItems.GroupDescriptions.Add(new PropertyGroupDescription("Group"));

                dgMineralResult.ItemsSource = mineralItems;

                tbMineralRecommendation.Text = excelOutput.Mineral.Recommendation;

                // value = 1
                var metalItems = new ListCollectionView(
                    excelOutput.Metal.ToList().Where(x => x.Value == "1").ToList());
                metalItems.GroupDescriptions.Add(new PropertyGroupDescription("Group"));

                dgMetalResult.ItemsSource = metalItems;
                tbMetalRecommendation.Text = excelOutput.Metal.Recommendation;


                // All ecocatalyst rows are bound, including those whose values were left unmapped
                // above.
                dgEcocatalystResult.ItemsSource = ecocatalyst;
                tbEcocatalystRecommendation.Text = excelOutput.Ecocat.Recommendation;


                // new result tab

                dgGeophysicsSumResult.ItemsSource = dgGeophysicsResult.ItemsSource;
                // The summary tab reuses the same item sources as the section grids, so both views
                // share one collection per section, including the grouped ListCollectionViews.
                tbGeophysicsSumRecommendation.Text = excelOutput.Geophysics.Recommendation;

                dgExcavationSumResult.ItemsSource = dgExcavationResult.ItemsSource;
                tbExcavationSumRecommendation.Text = excelOutput.Excavation.Recommendation;

                dgMineralSumResult.ItemsSource = dgMineralResult.ItemsSource;
                tbMineralSumRecommendation.Text = excelOutput.Mineral.Recommendation;

                dgMetalSumResult.ItemsSource = dgMetalResult.ItemsSource;
                tbMetalSumRecommendation.Text = excelOutput.Metal.Recommendation;

                dgEcocatalystSumResult.ItemsSource = dgEcocatalystResult.ItemsSource;
                tbEcocatalystSumRecommendation.Text = excelOutput.Ecocat.Recommendation;
            }
        }
        catch (Exception ex)
        {
            // After logging, the exception is rethrown from an async void handler, so it surfaces
            // through the dispatcher's unhandled-exception handling rather than to any caller.
            Console.WriteLine(ex);
            _logger.Error(ex, "Error on Export");
            throw;
        }
        finally
        {
            // Runs on every path, including an early exception or a missing output file.
            cnvSpinner.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Opens or closes all five result accordions together. It defaults to opening them;
    /// ResetResult passes false.
    /// </summary>
    private void ExpandResult(bool expand = true)
    {
        accGeophysicsResult.IsExpanded = expand;
        accExcavationResult.IsExpanded = expand;
        accMineralResult.IsExpanded = expand;
        accMetalResult.IsExpanded = expand;
        accEcocatalystResult.IsExpanded = expand;
    }

    /// <summary>
    /// Returns the result area to its empty state before new inputs are loaded. It is called by
    /// both SetDemo and SiteDetails.
    /// </summary>
    private void ResetResult()
    {
        ExpandResult(false);


        // _lastOutputFile is not cleared, so disabling this button is what stops an earlier run's
        // output from being reported for a newly loaded site.
        btnGenerateReport.IsEnabled = false;
        warningExcavationResult.Visibility = Visibility.Collapsed;
        warningMineralResult.Visibility = Visibility.Collapsed;
        warningMetalResult.Visibility = Visibility.Collapsed;
        warningEcocatalystResult.Visibility = Visibility.Collapsed;
        tbGeophysicsRecommendation.Text = string.Empty;
        tbExcavationRecommendation.Text = string.Empty;
        tbMineralRecommendation.Text = string.Empty;
        tbMetalRecommendation.Text = string.Empty;
        tbEcocatalystRecommendation.Text = string.Empty;
        tbExcavationOverall.Text = string.Empty;

        tbGeophysicsSumRecommendation.Text = string.Empty;
        tbExcavationSumRecommendation.Text = string.Empty;
        tbMineralSumRecommendation.Text = string.Empty;
        tbMetalSumRecommendation.Text = string.Empty;
        tbEcocatalystSumRecommendation.Text = string.Empty;

        UnloadResult();
        // Collapses every result grid; the next successful calculation makes them visible again.
        SetGridResultVisibilty(Visibility.Collapsed);

        dgGeophysicsSumResult.ItemsSource = null;
        dgGeophysicsSumResult.Items.Refresh();

        dgExcavationSumResult.ItemsSource = null;
        dgExcavationSumResult.Items.Refresh();

        dgMineralSumResult.ItemsSource = null;
        dgMineralSumResult.Items.Refresh();

        dgMetalSumResult.ItemsSource = null;
        dgMetalSumResult.Items.Refresh();

        dgEcocatalystSumResult.ItemsSource = null;
        dgEcocatalystSumResult.Items.Refresh();
    }

    /// <summary>
    /// Sets the five section grids and the summary grid together. The calculation then overrides
    /// the excavation, metal, mineral and ecocatalyst grids one by one, and the warning panels are
    /// not touched here.
    /// </summary>
    private void SetGridResultVisibilty(Visibility visibility)
    {
        gridGeophysicsResult.Visibility = visibility;
        gridExcavationResult.Visibility = visibility;
        gridMineralResult.Visibility = visibility;
        gridMetalResult.Visibility = visibility;
        gridEcocatalystResult.Visibility = visibility;
        gridSumResultDataGrid.Visibility = visibility; // Result tab
    }

    /// <summary>
    /// Unbinds the per-section result grids. Only the geophysics and excavation recommendation
    /// texts are cleared here; ResetResult clears the rest.
    /// </summary>
    private void UnloadResult()
    {
        dgGeophysicsResult.ItemsSource = null;
        dgGeophysicsResult.Items.Refresh();
        tbGeophysicsRecommendation.Text = string.Empty;

        dgExcavationResult.ItemsSource = null;
        dgExcavationResult.Items.Refresh();
        tbExcavationRecommendation.Text = string.Empty;

        dgMineralResult.ItemsSource = null;
        dgMineralResult.Items.Refresh();

        dgMetalResult.ItemsSource = null;
        dgMetalResult.Items.Refresh();

        dgEcocatalystResult.ItemsSource = null;
        dgEcocatalystResult.Items.Refresh();
    }

    private void RedirectToLink(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
    {
        // UseShellExecute is needed on .NET Core and later for a URL to open in the default
        // browser. Marking the event handled stops the hyperlink from also navigating the host.
        Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
        e.Handled = true;
    }

    private void navigateBackButton(object sender, RoutedEventArgs e)
    {
        // Returns null when the window is not hosted in a navigation container; that case shows a
        // message instead of navigating.
        var nav = System.Windows.Navigation.NavigationService.GetNavigationService(this);
        if (nav != null)
        {
            nav.GoBack();
        }
        else
        {
            MessageBox.Show("No entries in back navigation history.");
        }
    }

    private void navigateNextButton(object sender, RoutedEventArgs e)
    {
        var nav = System.Windows.Navigation.NavigationService.GetNavigationService(this);
        if (nav != null)
        {
            nav.GoForward();
        }
        else
        {
            MessageBox.Show("No entries in next navigation history.");
        }
    }

    private void Back_Home(object sender, RoutedEventArgs e)
    {
        // Leaving is confirmed first, because the results exist only in this window's controls.
        if (MessageBox.Show("Warning: the computed results will be lost.", "Warning", MessageBoxButton.YesNo,
                MessageBoxImage.Warning) == MessageBoxResult.Yes)
            _navigator.NavigateTo<StartWindow>(this);
    }

    /// <summary>
    /// Loads the entire Sites table into the grid. It runs at construction, on grid refresh and
    /// after a database import.
    /// </summary>
    private void LoadGridData()
    {
        grid.ItemsSource = _context.Sites.ToList();
    }

    /// <summary>
    /// Persists a validated grid row. New sites get a "100" value for each of the eight listed
    /// excavation indexes before being added, while edited existing sites are saved through the
    /// context's change tracking. An invalid row saves nothing, and this handler does not flag it.
    /// </summary>
    private void OnValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e)
    {
        var model = (Site)e.Row;
        if (model.IsValid())
        {
            if (e.IsNewItem)
            {
                model.AddValue(2002, "100");
                model.AddValue(2005, "100");
                model.AddValue(2006, "100");
                model.AddValue(2007, "100");
                model.AddValue(2008, "100");
                model.AddValue(2009, "100");
                model.AddValue(2010, "100");
                model.AddValue(2011, "100");

                _context.Sites.Add(model);
            }

            _context.SaveChanges();
        }
    }


    private void OnValidateRowDeletion(object sender, DevExpress.Xpf.Grid.GridValidateRowDeletionEventArgs e)
    {
        // Expects exactly one row, since Single throws for zero or several. The site is removed
        // from the database before the UI is updated.
        var site = (Site)e.Rows.Single();
        _context.Sites.Remove(site);
        _context.SaveChanges();

        // If the deleted site is the one currently open, the tabs return to site selection. The
        // input and result grids keep their contents.
        if (_site != null && _site.Id == site.Id)
        {
            _site = null;
            tiSite.IsEnabled = true;
            tiInputData.IsEnabled = false;
            tiResults.IsEnabled = false;
            Dispatcher.BeginInvoke(new Action(() => { SmartixControlTab.SelectedItem = tiSite; }));
        }
    }

    private void OnDataSourceRefresh(object sender, DevExpress.Xpf.Grid.DataSourceRefreshEventArgs e)
    {
        LoadGridData();
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
        // Add new row 
        gridSiteView.AddNewRow(false);
        gridSiteView.Commands.EditFocusedRow.Execute(null);
    }


    private void SetSiteName(string title)
    {
        tbInputDataSiteName.Text = title;
        tbResultsSiteName.Text = title;
    }

    private void Grid_OnSelectionChanged(object sender, DevExpress.Xpf.Grid.GridSelectionChangedEventArgs e)
    {
    }

    private void gridSiteView_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
    {
        // The hit row handle is passed on, and SiteDetails ignores negative handles.
        SiteDetails(sender, e.HitInfo.RowHandle);
    }

    /// <summary>
    /// Opens a site from the grid. The sender must be a DevExpress TableView, and the row handle is
    /// used directly as an index into VisibleItems. Only Site rows proceed; they reset earlier
    /// results, load that site's lists and unlock the input and result tabs.
    /// </summary>
    public void SiteDetails(object sender, int rowHandle)
    {
        var view = sender as DevExpress.Xpf.Grid.TableView;
        var gRef = view.Grid;

        if (gRef != null && rowHandle >= 0)
        {
            var theSelectedRowRef = gRef.VisibleItems[rowHandle];


            if (theSelectedRowRef is Site site)
            {
                _site = site;
                var siteId = site.Id;

                // Results are reset before LoadList so that old output never sits beside the new
                // site's inputs.
                ResetResult(); // reset result
                SetSiteName(site.Name);
                LoadList(siteId);
                tiInputData.IsEnabled = true;
                tiResults.IsEnabled = true;

                Dispatcher.BeginInvoke(new Action(() => { SmartixControlTab.SelectedItem = tiInputData; }));
            }
        }
    }

    /// <summary>
    /// Asks once for a base path, then writes one workbook per selected site. For example, a chosen
    /// path ending in "export.xlsx" and a site named North produce "export-North.xlsx".
    /// </summary>
    private async void btnExportSite_Click(object sender, RoutedEventArgs e)
    {
        var destination = SelectTargetFileDestination("export");
        if (string.IsNullOrEmpty(destination)) return;

        var selectedItems = grid.SelectedItems;
        for (var index = 0; index < selectedItems.Count; index++)
        {
            var site = selectedItems[index] as Site;
            var seedDataList = new SeedDataList(_context, site.Id);

            var values = _context.Values.Where(x => x.Site.Id == site.Id).ToList();

            // All seven input lists are concatenated into one collection for ExcelExport.
            var data = seedDataList.GetGeophysicsInvestigationList().ToList();
            data.AddRange(seedDataList.GetExcavationInvestigationList().ToList());
            data.AddRange(seedDataList.GetMineralInvestigationList().ToList());
            data.AddRange(seedDataList.GetMineralLaboratoryList().ToList());
            data.AddRange(seedDataList.GetMetalInvestigationList().ToList());
            data.AddRange(seedDataList.GetMetalLaboratoryList().ToList());
            data.AddRange(seedDataList.GetEcocatalystLaboratoryList().ToList());


            try
            {
                // excel export 
                var excelExport = new ExcelExport(data, site);
                // Replace affects every ".xlsx" occurrence in the full path, not only the
                // extension.
                var copyDestination = destination.Replace(".xlsx", "-" + site.Name + ".xlsx");
                excelExport.GenerateFile(copyDestination);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error on Export");
                // Rethrowing stops the loop, so files already written for earlier sites remain.
                throw;
            }
        }
    }

    private void btnImportSite_Click(object sender, RoutedEventArgs e)
    {
        var openFileDialog = new System.Windows.Forms.OpenFileDialog();
        openFileDialog.DefaultExt = ".xlsx";
        openFileDialog.Filter = SaveFileDialogFilter;
        // The dialog result is not checked; cancelling leaves FileName empty, which the test below
        // treats as no selection.
        openFileDialog.ShowDialog();
        if (!string.IsNullOrEmpty(openFileDialog.FileName))
        {
            try
            {
                // The workbook is written into the database, then the site grid is reloaded to
                // show the imported rows. Failures are shown to the user, not rethrown.
                new ExcelImportDb(openFileDialog.FileName, _context, _logger).Save();
                LoadGridData();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{ex.Message} : {ex.InnerException}");
            }
        }
    }


    private void gridSiteView_ValidateCell(object sender, DevExpress.Xpf.Grid.GridCellValidationEventArgs e)
    {
        var fieldName = e.Column.FieldName;
        // Only these four columns are checked: three must be non-empty text and DepositNumber must
        // be a positive number. Every other column passes.
        switch (fieldName)
        {
            case "Name":
                InValidString(e);
                break;
            case "DepositName":
                InValidString(e);
                break;
            case "EncoderName":
                InValidString(e);
                break;
            case "DepositNumber":
                InValidNumber(e);
                break;
            default:
                break;
        }
    }

    private void InValidString(DevExpress.Xpf.Grid.GridCellValidationEventArgs e)
    {
        // A null or empty text marks the cell with a critical error, which blocks the edit from
        // being committed.
        if (string.IsNullOrEmpty((string)e.Value))
        {
            e.IsValid = false;
            e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
            e.ErrorContent = e.Column.FieldName + " can't be null";
        }
    }

    private void InValidNumber(DevExpress.Xpf.Grid.GridCellValidationEventArgs e)
    {
        // Fails when the text does not parse as a double or parses to zero or less. For example,
        // "0" and "-3" fail while "2.5" passes. Parsing follows the current culture.
        if (!double.TryParse(e.Value.ToString(), out _) || Convert.ToDouble(e.Value.ToString()) <= 0.0)
        {
            e.IsValid = false;
            e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
            e.ErrorContent = "Name can't be null";
        }
    }


    /// <summary>
    /// Copies values from the mineral grids to the matching metal grids, investigation to
    /// investigation and laboratory to laboratory. A field is copied only when the sync model maps
    /// its OutputName and the target row exists, and empty values are copied too.
    /// </summary>
    private void btnSyncMineral_Click(object sender, RoutedEventArgs e)
    {
        var sync = new SynchronizationMineralMetalModel();

        foreach (var item in dgMineralInvestigation.Items)
            if (item is DataModel)
            {
                var mineralItem = item as DataModel;
                // GetMetalProperty gives the metal-side OutputName, and the first metal row with
                // that name receives the value.
                if (sync.CanBeSync(mineralItem.OutputName))
                {
                    var metalItem = dgMetalInvestigation.Items.Cast<DataModel>().FirstOrDefault(x =>
                        x.OutputName == sync.GetMetalProperty(mineralItem.OutputName));
                    if (metalItem != null) metalItem.Value = mineralItem.Value;
                }
            }

        foreach (var item in dgMineralLaboratory.Items)
            if (item is DataModel)
            {
                var mineralItem = item as DataModel;
                if (sync.CanBeSync(mineralItem.OutputName))
                {
                    var metalItem = dgMetalLaboratory.Items.Cast<DataModel>().FirstOrDefault(x =>
                        x.OutputName == sync.GetMetalProperty(mineralItem.OutputName));
                    if (metalItem != null) metalItem.Value = mineralItem.Value;
                }
            }
    }

    /// <summary>
    /// Mirror of btnSyncMineral_Click, copying metal values onto the matching mineral rows using
    /// GetMineralProperty.
    /// </summary>
    private void btnSyncMetal_Click(object sender, RoutedEventArgs e)
    {
        var sync = new SynchronizationMineralMetalModel();

        foreach (var item in dgMetalInvestigation.Items)
            if (item is DataModel)
            {
                var metalItem = item as DataModel;
                if (sync.CanBeSync(metalItem.OutputName))
                {
                    var mineralItem = dgMineralInvestigation.Items.Cast<DataModel>().FirstOrDefault(x =>
                        x.OutputName == sync.GetMineralProperty(metalItem.OutputName));
                    if (mineralItem != null) mineralItem.Value = metalItem.Value;
                }
            }

        foreach (var item in dgMetalLaboratory.Items)
            if (item is DataModel)
            {
                var metalItem = item as DataModel;
                if (sync.CanBeSync(metalItem.OutputName))
                {
                    var mineralItem = dgMineralLaboratory.Items.Cast<DataModel>().FirstOrDefault(x =>
                        x.OutputName == sync.GetMineralProperty(metalItem.OutputName));
                    if (mineralItem != null) mineralItem.Value = metalItem.Value;
                }
            }
    }

    /// <summary>
    /// Builds a report workbook from the last calculation's output plus the current inputs. It
    /// needs a loaded site or demo and an existing output file. Errors are logged and shown but not
    /// rethrown, unlike in the calculation handler.
    /// </summary>
    private void btnGenerateReport_onClick(object sender, RoutedEventArgs e)
    {
        cnvSpinner.Visibility = Visibility.Visible;

        try
        {
            // This ItemsSource stays null until a site or demo data has been loaded.
            if (dgMineralLaboratory.ItemsSource == null)
            {
                MessageBox.Show("Load a site");
                return;
            }

            if (!File.Exists(_lastOutputFile))
            {
                MessageBox.Show("Output file not found", "Generate report", MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return;
            }

            var excelOutput = new ExcelOutput(_lastOutputFile);
            var siteName = _site != null ? _site.Name : "demo";
            // The suggested name combines the site name (or "demo") with a local yyyyMMddHHmmss
            // timestamp.
            var fileName = $"report_{siteName}_{DateTime.Now:yyyyMMddHHmmss}.xlsx";
            var destination = SelectTargetFileDestination(fileName);
            if (string.IsNullOrEmpty(destination)) return;

            var inputs = new Dictionary<string, IEnumerable<DataModel>>();
            inputs.Add("Geophysics", dgGeophysicsInvestigation.ItemsSource.Cast<DataModel>());
            inputs.Add("Excavation", dgExcavationInvestigation.ItemsSource.Cast<DataModel>());
            inputs.Add("MineralInvestigation", dgMineralInvestigation.ItemsSource.Cast<DataModel>());
            inputs.Add("MineralLaboratory", dgMineralLaboratory.ItemsSource.Cast<DataModel>());
            inputs.Add("MetalInvestigation", dgMetalInvestigation.ItemsSource.Cast<DataModel>());
            inputs.Add("MetalLaboratory", dgMetalLaboratory.ItemsSource.Cast<DataModel>());
            inputs.Add("Ecocatalyst", dgEcocatalystInvestigation.ItemsSource.Cast<DataModel>());

            var output = new Dictionary<string, OutputModelCollection>();
            output.Add("Geophysics", excelOutput.Geophysics);
            output.Add("Excavation", excelOutput.Excavation);
            output.Add("Mineral", excelOutput.Mineral);
            output.Add("Metal", excelOutput.Metal);
            output.Add("Ecocatalyst", excelOutput.Ecocat);

            // Only the geophysics recommendation text is passed to the report builder.
            var recommendation = new Dictionary<string, string>
                { { "Geophysics", tbGeophysicsRecommendation.Text } };

            var builder = new ExcelReportBuilder();
            var data = builder.GenerateReport(_site, inputs, output, recommendation);

            // WriteAllBytes creates the file or overwrites an existing one at the chosen path.
            File.WriteAllBytes(destination, data);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error on creating report");
            MessageBox.Show("Error on creating report", "Generate report", MessageBoxButton.OK,
                MessageBoxImage.Error);
        }
        finally
        {
            cnvSpinner.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Shows a save dialog and returns the chosen path, or an empty string when the user does not
    /// confirm with OK. Every caller treats the empty string as a cancel.
    /// </summary>
    private string SelectTargetFileDestination(string fileName = null, string filter = null)
    {
        var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
        saveFileDialog.DefaultExt = ".xlsx";
        saveFileDialog.FileName = fileName ?? string.Empty;
        saveFileDialog.Filter = filter ?? SaveFileDialogFilter;

        var dialogResult = saveFileDialog.ShowDialog();
        if (dialogResult == System.Windows.Forms.DialogResult.OK) return saveFileDialog.FileName;
        return string.Empty;
    }

    private void BtnExcavationHelp_OnClick(object sender, RoutedEventArgs e)
    {
        // Opens a new, non-modal help window fitted to its width at a fixed page.
        var helpWindow = new HelpWindow();
        helpWindow.HelpViewer.FitToWidth();
        helpWindow.HelpViewer.GoToPage(10);
        helpWindow.Show();
    }

    private void BtnInfo_OnClick(object sender, RoutedEventArgs e)
    {
        cnvInformation.Visibility = Visibility.Visible;
    }

    private void BtnCloseInformation_OnClick(object sender, RoutedEventArgs e)
    {
        cnvInformation.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Lets the user pick any file, since no filter is set, and wraps it in a TemplateImport bound
    /// to a new, unsaved Site. It returns null when nothing is chosen; the callers' using
    /// declarations accept null.
    /// </summary>
    private TemplateImport? ImportFromFile()
    {
        var openFileDialog = new System.Windows.Forms.OpenFileDialog();
        openFileDialog.ShowDialog();

        if (!string.IsNullOrEmpty(openFileDialog.FileName))
            return new TemplateImport(openFileDialog.FileName, new Site());

        return null;
    }

    /// <summary>
    /// Replaces the geophysics input values with those from a template workbook. The spinner
    /// appears only after a file has been picked. An incomplete template leaves the grid untouched
    /// and reports the errors, and any exception is shown to the user instead of being rethrown.
    /// </summary>
    private void BtnGeophysicsImportTemplate_OnClick(object sender, RoutedEventArgs e)
    {
        try
        {
            using var import = ImportFromFile();
            if (import != null)
            {
                cnvSpinner.Visibility = Visibility.Visible;
                var values = import.ImportGeophysics();
                if (import.IsComplete())
                {
                    // Values are cleared before importing, so rows missing from the template end
                    // up empty rather than keeping old values.
                    DeleteValues(dgGeophysicsInvestigation.Items);
                    ImportValue(values, dgGeophysicsInvestigation.Items);
                }
                else
                {
                    _logger.Error("Error in geophysics template : {Errors}", import.GetErrors());
                    MessageBox.Show(import.GetErrors());
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error on import template geophysics : {ExMessage} - {ExInnerException}", ex.Message,
                ex.InnerException);
            MessageBox.Show($"{ex.Message} : {ex.InnerException}");
        }
        finally
        {
            cnvSpinner.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Same flow as the geophysics import, applied to the excavation grid.
    /// </summary>
    private void BtnExcavationImportTemplate_OnClick(object sender, RoutedEventArgs e)
    {
        try
        {
            using var import = ImportFromFile();
            if (import != null)
            {
                cnvSpinner.Visibility = Visibility.Visible;
                var values = import.ImportExcavation();


                if (import.IsComplete())
                {
                    DeleteValues(dgExcavationInvestigation.Items);
                    ImportValue(values, dgExcavationInvestigation.Items);
                }
                else
                {
                    _logger.Error("Error in excavation template : {Errors}", import.GetErrors());
                    MessageBox.Show(import.GetErrors());
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error on import template excavation : {ExMessage} - {ExInnerException}", ex.Message,
                ex.InnerException);
            MessageBox.Show($"{ex.Message} : {ex.InnerException}");
        }
        finally
        {
            cnvSpinner.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Same flow, applied to the mineral grids.
    /// </summary>
    private void BtnMineralImportTemplate_OnClick(object sender, RoutedEventArgs e)
    {
        try
        {
            using var import = ImportFromFile();
            if (import != null)
            {
                cnvSpinner.Visibility = Visibility.Visible;
                var values = import.ImportMineral();
                if (import.IsComplete())
                {
                    DeleteValues(dgMineralInvestigation.Items);
                    // One imported list feeds both the investigation and the laboratory grid; each
                    // row picks its value by Index.
                    ImportValue(values, dgMineralInvestigation.Items);

                    DeleteValues(dgMineralLaboratory.Items);
                    ImportValue(values, dgMineralLaboratory.Items);
                }
                else
                {
                    _logger.Error("Error in mineral template : {Errors}", import.GetErrors());
                    MessageBox.Show(import.GetErrors());
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error on import template mineral : {ExMessage} - {ExInnerException}", ex.Message,
                ex.InnerException);
            MessageBox.Show($"{ex.Message} : {ex.InnerException}");
        }
        finally
        {
            cnvSpinner.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Same flow as the mineral import, filling the metal investigation and laboratory grids from a
    /// single list.
    /// </summary>
    private void BtnMetalImportTemplate_OnClick(object sender, RoutedEventArgs e)
    {
        try
        {
            using var import = ImportFromFile();
            if (import != null)
            {
                cnvSpinner.Visibility = Visibility.Visible;
                var values = import.ImportMetal();
                if (import.IsComplete())
                {
                    DeleteValues(dgMetalInvestigation.Items);
                    ImportValue(values, dgMetalInvestigation.Items);

                    DeleteValues(dgMetalLaboratory.Items);
                    ImportValue(values, dgMetalLaboratory.Items);
                }
                else
                {
                    _logger.Error("Error in metal template : {Errors}", import.GetErrors());
                    MessageBox.Show(import.GetErrors());
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error on import template metal : {ExMessage} - {ExInnerException}", ex.Message,
                ex.InnerException);
            MessageBox.Show($"{ex.Message} : {ex.InnerException}");
        }
        finally
        {
            cnvSpinner.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Same flow as the geophysics import, applied to the ecocatalyst grid.
    /// </summary>
    private void BtnEcocatalystImportTemplate_OnClick(object sender, RoutedEventArgs e)
    {
        try
        {
            using var import = ImportFromFile();
            if (import != null)
            {
                cnvSpinner.Visibility = Visibility.Visible;
                var values = import.ImportEcocatalyst();
                if (import.IsComplete())
                {
                    DeleteValues(dgEcocatalystInvestigation.Items);
                    ImportValue(values, dgEcocatalystInvestigation.Items);
                }
                else
                {
                    _logger.Error("Error in ecocatalyst template : {Errors}", import.GetErrors());
                    MessageBox.Show(import.GetErrors());
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error on import template ecocatalyst : {ExMessage} - {ExInnerException}", ex.Message,
                ex.InnerException);
            MessageBox.Show($"{ex.Message} : {ex.InnerException}");
        }
        finally
        {
            cnvSpinner.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Clears each DataModelDb row by blanking its Value and calling DeleteValue. Rows of any other
    /// type are left unchanged.
    /// </summary>
    private void DeleteValues(ItemCollection items)
    {
        for (var i = 0; i < items.Count; i++)
            if (items[i] is DataModelDb)
            {
                var element = items[i] as DataModelDb;
                element.Value = "";
                element.DeleteValue();
            }

    }

    /// <summary>
    /// For each grid row, takes the first imported Value with the same Index and copies its Text.
    /// Rows with no match, or whose match has null or empty Text, keep their current value, which
    /// after DeleteValues is empty.
    /// </summary>
    private void ImportValue(List<Value> values, ItemCollection items)
    {
        foreach (var item in items)
            if (item is DataModel)
            {
                var data = item as DataModel;
                var element = values.FirstOrDefault(x => x.Index == data.Index);

                if (element != null)
                    if (!string.IsNullOrEmpty(element.Text))
                        data.Value = element.Text;
            }
    }
}
