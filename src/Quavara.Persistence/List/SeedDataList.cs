/*
 * Builds the fixed catalogue of questions and measurements that a site is assessed with, grouped
 * into five modules, and hands them out per module and per category. The constructor creates every
 * item at once, passes each one the same site id and context, and stores them in five private
 * collections that no other member of the class changes. The getters either return a collection
 * field itself or build a new collection from the items of one category. That is how mineral and
 * metal items are split into field and laboratory views on every call. An instance is usable as
 * soon as it is constructed, and no getter depends on another being called first.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Quavara.Models.Models;
using Quavara.Persistence.Models;
using Quavara.Persistence.Context;
using System;

namespace Quavara.Persistence.List;
#nullable disable
/// <summary>
/// Each instance holds its own set of 80 items tied to one siteId, so two instances built for the
/// same site hold separate objects. The item ids share a leading digit per module: 1xxx geophysics,
/// 2xxx excavation, 3xxx mineral, 4xxx metal and 5xxx ecocatalyst, and no id repeats across the
/// five lists.
/// </summary>
public class SeedDataList
{
    /// <summary>
    /// Geophysics questions 1001 to 1011, all ValueTypes.Bool. GetGeophysicsInvestigationList
    /// returns this field as is, so a caller that adds or removes items changes it here too.
    /// </summary>
    private ObservableCollection<DataModel> _geophysicsList = new ();
    /// <summary>
    /// Excavation items 2001 to 2012, all tagged InvestigationData, handed out as the live field
    /// like the geophysics list.
    /// </summary>
    private ObservableCollection<DataModel> _excavationList = new ();
    /// <summary>
    /// Holds both mineral categories in one collection, 9 field items followed by 15 laboratory
    /// items. The two mineral getters copy out one category each and never return this field
    /// itself, so callers can't add to it or remove from it through them, though the item objects
    /// are shared.
    /// </summary>
    private ObservableCollection<DataModel> _mineralList = new ();
    /// <summary>
    /// Like the mineral field, this mixes 8 InvestigationData items with 13 LaboratoryData items
    /// and is only handed out as filtered copies.
    /// </summary>
    private ObservableCollection<DataModel> _metalList = new ();
    /// <summary>
    /// Ecocatalyst items 5001 to 5012, returned whole, with no copy and no filter, by
    /// GetEcocatalystLaboratoryList.
    /// </summary>
    private ObservableCollection<DataModel> _ecocatalystList = new ();
    /// <summary>
    /// The order of the Add calls is the order the items keep in each collection and in the
    /// filtered copies, since Where keeps source order. For every item the twelfth argument is null
    /// and the thirteenth is true, while the last is true only for 5003.
    /// </summary>
    public SeedDataList(QuavaraContext context, Guid siteId)
    {
        #region GeophysicsInvestigation

        // Every geophysics item is a yes/no question tagged InvestigationData. The value in the
        // third argument, Q1 to Q11, follows the number in the question text, so renumbering one
        // means changing both.
        _geophysicsList.Add(new DataModelDb(1001, "Q1 : Is the expected depth to target > 5 m?", "Q1", ValueTypes.Bool, "", "", "Historical analysis", ModuleType.Geophysics, CategoryType.InvestigationData, siteId, context, null, true, false));
        // Q1 to Q5 carry "Historical analysis" as their seventh argument and Q6 to Q11 carry "Site
        // visit informations". All eleven leave the unit and help strings empty.
        _geophysicsList.Add(new DataModelDb(1002, "Q2 : Is the max deployable profile length < 3 * thickness of deposit?", "Q2", ValueTypes.Bool, "", "", "Historical analysis", ModuleType.Geophysics, CategoryType.InvestigationData, siteId, context, null, true, false));
        _geophysicsList.Add(new DataModelDb(1003, "Q3 : Is a top geomembrane present?", "Q3", ValueTypes.Bool, "", "", "Historical analysis", ModuleType.Geophysics, CategoryType.InvestigationData, siteId, context, null, true, false));
        _geophysicsList.Add(new DataModelDb(1004, "Q4 : Presence of layer of clay or loam above target?", "Q4", ValueTypes.Bool, "", "", "Historical analysis", ModuleType.Geophysics, CategoryType.InvestigationData, siteId, context, null, true, false));
        _geophysicsList.Add(new DataModelDb(1005, "Q5 : Presence of abundant buried refractors/scatterrers? (from reports)", "Q5", ValueTypes.Bool, "", "", "Historical analysis", ModuleType.Geophysics, CategoryType.InvestigationData, siteId, context, null, true, false));
        // The group string changes from this item on. An item moved between the two sets needs
        // that string changed as well as its position.
        _geophysicsList.Add(new DataModelDb(1006, "Q6 : Does the site have areas with slopes > 25%?", "Q6", ValueTypes.Bool, "", "" ,"Site visit informations", ModuleType.Geophysics, CategoryType.InvestigationData, siteId, context, null, true, false));
        _geophysicsList.Add(new DataModelDb(1007, "Q7 : Does the site have areas with dense vegetation?", "Q7", ValueTypes.Bool, "", "", "Site visit informations", ModuleType.Geophysics, CategoryType.InvestigationData, siteId, context, null, true, false));
        _geophysicsList.Add(new DataModelDb(1008, "Q8 : Abundant presence of scraps, metals or metallic structures on surface?", "Q8", ValueTypes.Bool, "", "", "Site visit informations", ModuleType.Geophysics, CategoryType.InvestigationData, siteId, context, null, true, false));
        _geophysicsList.Add(new DataModelDb(1009, "Q9 : Are there metallic fences or power lines closer than 4m to the area of study?", "Q9", ValueTypes.Bool, "", "", "Site visit informations", ModuleType.Geophysics, CategoryType.InvestigationData, siteId, context, null, true, false));
        _geophysicsList.Add(new DataModelDb(1010, "Q10 : Are there industrial activities or power generators or road with traffic closer than 10m to the area study?", "Q10", ValueTypes.Bool, "", "", "Site visit informations", ModuleType.Geophysics, CategoryType.InvestigationData, siteId, context, null, true, false));
        _geophysicsList.Add(new DataModelDb(1011, "Q11 : Are there abundand refractors scatterers? (visible on surface- site visit)", "Q11", ValueTypes.Bool, "", "", "Site visit informations", ModuleType.Geophysics, CategoryType.InvestigationData, siteId, context, null, true, false));
        #endregion

        #region ExcavationInvestigation

        // Unlike the geophysics items, excavation items leave the seventh argument empty and put
        // their explanation in the sixth. Their keys are words rather than Q numbers.
        _excavationList.Add(new DataModelDb(2001, "Presence of hazardous waste (radioactive, asbestos,…)", "hazardous", ValueTypes.Bool, "", "Hazardous waste such as asbestos, HCN, other toxic substances, liquid layers (tar), other hazardous materials", "", ModuleType.Excavation, CategoryType.InvestigationData, siteId, context, null, true, false));
        // Of the twelve excavation items only 2001, 2003, 2004 and 2012 are Bool. The rest,
        // starting here, each use a value type of their own.
        _excavationList.Add(new DataModelDb(2002, "Estimated proportion of large and hard exogenous material in the deposit", "exogenousLess5", ValueTypes.ExogenousLess, "", "Structures to remove beforehand such as foundation, rock masses, pipes, tanks, etc", "", ModuleType.Excavation, CategoryType.InvestigationData, siteId, context, null, true, false));
        _excavationList.Add(new DataModelDb(2003, "Gaz content", "gaz", ValueTypes.Bool, "", "Gases such as CH4, CO2, CO, SO2\u00A0and other industrial gases", "", ModuleType.Excavation, CategoryType.InvestigationData, siteId, context, null, true, false));
        _excavationList.Add(new DataModelDb(2004, "Steep slope (>15°)", "slope", ValueTypes.Bool, "", "Standard value to indicate potential stability issue, issue with circulation of machines (15° from horizontal)", "", ModuleType.Excavation, CategoryType.InvestigationData, siteId, context, null, true, false));
        _excavationList.Add(new DataModelDb(2005, "Water table position", "waterTable", ValueTypes.WaterTable, "", "Position of the water table or presence of leachate from the materials", "", ModuleType.Excavation, CategoryType.InvestigationData, siteId, context, null, true, false));
        _excavationList.Add(new DataModelDb(2006, "Estimated homogeneity of the material", "homogeneity", ValueTypes.Homogeneity, "", $"Homogeneous (1m3): only one material stream can be found in any sample, one layer of similar composition", "", ModuleType.Excavation, CategoryType.InvestigationData, siteId, context, null, true, false));
        _excavationList.Add(new DataModelDb(2007, "Type of soil", "soilType", ValueTypes.SoilType, "", "","", ModuleType.Excavation, CategoryType.InvestigationData, siteId, context, null, true, false));
        // Key and value type follow no shared pattern in this item and the next: here the key is
        // ISRangeOver3 with ValueTypes.Is50, while 2009 has key gsiRange with
        // ValueTypes.GsiRangeOver3, so neither name can be derived from the other.
        _excavationList.Add(new DataModelDb(2008, "IS₅₀ (rock masses only)", "ISRangeOver3", ValueTypes.Is50, "", "Point Load Index. See Table 1 in 'PDF help' Benchmark report on excavation technics for potential resource extraction for reuse, on a PMSD", "", ModuleType.Excavation, CategoryType.InvestigationData, siteId, context, null, true, false));
        _excavationList.Add(new DataModelDb(2009, "GSI Range (rock masses only)", "gsiRange", ValueTypes.GsiRangeOver3, "", "Geological Strength Index. See Figure 1 in 'PDF help' Benchmark report on excavation technics for potential resource extraction for reuse, on a PMSD", "", ModuleType.Excavation, CategoryType.InvestigationData, siteId, context, null, true, false));
        _excavationList.Add(new DataModelDb(2010, "Proportion of hard material (only for heterogenous material)", "hardMatOver50", ValueTypes.HardMatOver50, "", "", "", ModuleType.Excavation, CategoryType.InvestigationData, siteId, context, null, true, false));
        // The help text here is the multi-line CST_EXCAVATION_SOILTYPE. Because it is a static
        // readonly field, it is already set when this constructor reads it.
        _excavationList.Add(new DataModelDb(2011, "Soil type (according to Osha standards)", "osha", ValueTypes.Osha, "", CST_EXCAVATION_SOILTYPE, "", ModuleType.Excavation, CategoryType.InvestigationData, siteId, context, null, true, false));
        // The 2 T/m³ threshold exists only in the label, and the item itself is a plain Bool.
        _excavationList.Add(new DataModelDb(2012, "Bulk density >2T/m³", "bulkDensity", ValueTypes.Bool, "", "", "", ModuleType.Excavation, CategoryType.InvestigationData, siteId, context, null, true, false));
        #endregion

        #region MineralInvestigation-InvestigationData

        // The items from here to 3009 are mineral field data tagged InvestigationData. Only their
        // category separates them from the laboratory items that follow in the same _mineralList.
        _mineralList.Add(new DataModelDb(3001, "Accessibility", "Accessibility", ValueTypes.Accessibility, "-", "Presence of access road wide enough for the transit of vehicles (excavators, etc.)", "General information", ModuleType.Mineral, CategoryType.InvestigationData, siteId, context, null, true, false));
        // Tonnage is entered as a whole number in kt through ValueTypes.EditInt, while 3004 onward
        // are all EditPercent in "%".
        _mineralList.Add(new DataModelDb(3002, "Approximative tonnage ", "Tonnage", ValueTypes.EditInt, "kt", "Economic quantity given as an indicative threshold. Minimum economic quantity has to be assessed in a cost-benefit analysis", "General information", ModuleType.Mineral, CategoryType.InvestigationData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3003, "Hazardness", "Hazardness", ValueTypes.Bool, "-", "Presence of leachable heavy metals, PAHs, BTEX, hydrocarbons, …", "General information", ModuleType.Mineral, CategoryType.InvestigationData, siteId, context, null, true, false));
        // Items 3004 to 3007 have an empty help string and the group "Gross percentage of metal
        // scrap in waste". This is the reverse of 3001 to 3003, which carry help text and "General
        // information".
        _mineralList.Add(new DataModelDb(3004, "Fe/Steel scrap", "Steel", ValueTypes.EditPercent, "%", "", "Gross percentage of metal scrap in waste", ModuleType.Mineral, CategoryType.InvestigationData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3005, "Al scrap", "Al", ValueTypes.EditPercent, "%", "", "Gross percentage of metal scrap in waste", ModuleType.Mineral, CategoryType.InvestigationData, siteId, context, null, true, false));
        // The scrap keys here are Steel, Al, Znscrap and Pbscrap, while the metal module uses
        // Steel, Al_scrap, Zn_scrap and Pb_scrap for the same labels. A key therefore identifies
        // an item only together with its module.
        _mineralList.Add(new DataModelDb(3006, "Zn scrap", "Znscrap", ValueTypes.EditPercent, "%", "", "Gross percentage of metal scrap in waste", ModuleType.Mineral, CategoryType.InvestigationData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3007, "Pb scrap", "Pbscrap", ValueTypes.EditPercent, "%", "", "Gross percentage of metal scrap in waste", ModuleType.Mineral, CategoryType.InvestigationData, siteId, context, null, true, false));
        // The particle-size keys size and microsize are reused by 4007 and 4008 in the metal
        // module.
        _mineralList.Add(new DataModelDb(3008, "> 100 mm", "size", ValueTypes.EditPercent, "%", "", "Particle size of waste In-situ ", ModuleType.Mineral, CategoryType.InvestigationData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3009, "< 100 µm", "microsize", ValueTypes.EditPercent, "%", "", "Particle size of waste In-situ ", ModuleType.Mineral, CategoryType.InvestigationData, siteId, context, null, true, false));
        #endregion

        #region MineralInvestigation-LaboratoryData

        // From here on, the mineral items are tagged LaboratoryData and go to the same list as
        // the field items above. GetMineralLaboratoryList picks them out by category.
        _mineralList.Add(new DataModelDb(3010, "Fe grade", "Fe", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        // All 15 laboratory items, 3010 to 3024, are EditPercent in "%" under "Chemical
        // composition". Only 3011, 3018, 3019 and 3021 carry help text.
        _mineralList.Add(new DataModelDb(3011, "Fe° (metal) grade ", "FeMetal", ValueTypes.EditPercent, "%", "Native Fe in waste (BF slag for ex)", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3012, "Zn grade", "Zngrade", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3013, "Pb grade", "Pb", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3014, "C grade", "C", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3015, "S grade", "S", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3016, "Cu grade", "Cu", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3017, "Al₂O₃ grade", "Al2O3", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3018, "CaO grade", "CaO", ValueTypes.EditPercent, "%", "cement, C sequestration", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3019, "Free lime grade", "FreeLime", ValueTypes.EditPercent, "%", "cement, C sequestration", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        // The key is SiO2 although the label names the sum of three oxides, and 4017 uses
        // SiO2_grade for the same label.
        _mineralList.Add(new DataModelDb(3020, "SiO₂+Al₂O3+Fe₂O₃ grade", "SiO2", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3021, "MgO grade", "MgO", ValueTypes.EditPercent, "%", "Swelling", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3022, "Cr₂O₃ grade", "Cr2O3", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _mineralList.Add(new DataModelDb(3023, "ZrO grade", "ZrO", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));
        // This is the last mineral item, which gives GetMineralInvestigationList 9 items and
        // GetMineralLaboratoryList 15.
        _mineralList.Add(new DataModelDb(3024, "Cl grade", "Cl", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, siteId, context, null, true, false));

        #endregion

        #region MetalInvestigationList
        // The key here is "tonnage " with a trailing space, kept exactly as written, so an exact
        // string comparison against it has to include that space.
        _metalList.Add(new DataModelDb(4001, "Approximative tonnage", "tonnage ", ValueTypes.EditInt, "Kt", "Economic quantity given as an indicative threshold. Minimum economic quantity has to be assessed\u00A0 in a cost-benefit analysis", "Inventory", ModuleType.Metal, CategoryType.InvestigationData, siteId, context, null, true, false));
        // Items 4001 to 4008 mirror mineral items 3002 to 3009 in order, with no accessibility
        // item, and the first two use the group "Inventory" instead of "General information".
        _metalList.Add(new DataModelDb(4002, "Hazardness", "Hazardness", ValueTypes.Bool, "-", "Leachable heavy metals, PAHs, BTEX, hydrocarbons", "Inventory", ModuleType.Metal, CategoryType.InvestigationData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4003, "Fe/Steel scrap", "Steel", ValueTypes.EditPercent, "%", "", "Gross percentage of metal scrap in waste", ModuleType.Metal, CategoryType.InvestigationData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4004, "Al scrap", "Al_scrap", ValueTypes.EditPercent, "%", "", "Gross percentage of metal scrap in waste", ModuleType.Metal, CategoryType.InvestigationData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4005, "Zn scrap", "Zn_scrap", ValueTypes.EditPercent, "%", "", "Gross percentage of metal scrap in waste", ModuleType.Metal, CategoryType.InvestigationData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4006, "Pb scrap", "Pb_scrap", ValueTypes.EditPercent, "%", "", "Gross percentage of metal scrap in waste", ModuleType.Metal, CategoryType.InvestigationData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4007, "> 100 mm", "size", ValueTypes.EditPercent, "%", "", "Particle size of waste In-situ", ModuleType.Metal, CategoryType.InvestigationData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4008, "< 100 µm", "microsize", ValueTypes.EditPercent, "%", "", "Particle size of waste In-situ", ModuleType.Metal, CategoryType.InvestigationData, siteId, context, null, true, false));
        // This is the first metal item tagged LaboratoryData. It is returned by
        // GetMetalLaboratoryList even though it shares a group label with the field items above.
        _metalList.Add(new DataModelDb(4009, "Fe grade", "Fe", ValueTypes.EditPercent, "%", "", "Particle size of waste In-situ", ModuleType.Metal, CategoryType.LaboratoryData, siteId, context, null, true, false));
        // From this item on the group string is empty, so 4009 is the only metal laboratory item
        // that carries one.
        _metalList.Add(new DataModelDb(4010, "Fe° (metal) grade ", "Fe_metal", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, siteId, context, null, true, false));
        // Most metal laboratory keys end in _grade. Fe, Fe_metal and Al2O3 are the ones that
        // don't, and Fe and Al2O3 equal the mineral keys of 3010 and 3017.
        _metalList.Add(new DataModelDb(4011, "Zn grade", "Zn_grade", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4012, "C grade", "C_grade", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4013, "S grade", "S_grade", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4014, "Cu grade", "Cu_grade", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4015, "Al₂O₃ grade", "Al2O3", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4016, "CaO grade", "CaO_grade", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4017, "SiO₂+Al₂O3+Fe₂O₃ grade", "SiO2_grade", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4018, "MgO grade", "MgO_grade", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4019, "Cr₂O₃ grade", "Cr2O3_grade", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _metalList.Add(new DataModelDb(4020, "ZrO grade", "ZrO_grade", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, siteId, context, null, true, false));
        // The metal laboratory set has no Pb grade and no free lime item, so it has 13 items
        // against the mineral set's 15.
        _metalList.Add(new DataModelDb(4021, "Cl grade", "Cl_grade", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, siteId, context, null, true, false));
        #endregion

        #region EcocatalystInvestigation
        // Every ecocatalyst item is tagged LaboratoryData, and they are split into groups only
        // by the "Inventory" and "Laboratory analyses" strings.
        _ecocatalystList.Add(new DataModelDb(5001, "Available bareland area", "surface", ValueTypes.EditSurface, "ha", "Bare land: having no building attached or sealed surface ( sealed = covered with a waterproof coating such as roads or parkings)", "Inventory", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, siteId, context, null, true, false));
        // This item and 5001 before it form the "Inventory" group. 5001 uses its own EditSurface
        // type in hectares, while this one is a plain Bool.
        _ecocatalystList.Add(new DataModelDb(5002, "Area easily accessible with machines", "accessibility", ValueTypes.Bool, "-", "", "Inventory", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, siteId, context, null, true, false));
        // 5003 is the only item in the class whose last constructor argument is true, and the only
        // one whose label says "(required)".
        _ecocatalystList.Add(new DataModelDb(5003, "Soil contamination : Zn content (required)", "Zn content", ValueTypes.EditZnContent, "mg/kg", "Total concentration of Zinc in the soil (NF EN ISO 54321)", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, siteId, context, null, true, true));
        // Sand, silt and clay are three separate EditPercent items, and nothing in this class
        // checks that their values add up to 100.
        _ecocatalystList.Add(new DataModelDb(5004, "Sand fraction (granulometry)", "sand fraction", ValueTypes.EditPercent, "%", "Soil texture can be determined through granulometry and by using textural triangles", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _ecocatalystList.Add(new DataModelDb(5005, "Silt fraction (granulometry)", "silt fraction", ValueTypes.EditPercent, "%", "", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _ecocatalystList.Add(new DataModelDb(5006, "Clay fraction (granulometry)", "clay fraction", ValueTypes.EditPercent, "%", "", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _ecocatalystList.Add(new DataModelDb(5007, "Soil pH", "pHsoil", ValueTypes.EditPhSoil, "-", "Norm: ISO 10390", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, siteId, context, null, true, false));
        // The key here ends with a space, and the key of 5010 has a space on both sides. Both are
        // kept as written, so an exact match on either needs those spaces.
        _ecocatalystList.Add(new DataModelDb(5008, "Cation exchange capacity", "cation exchance capacity ", ValueTypes.CationExchange, "cmol+/kg", "Norm: NF X 31-130", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _ecocatalystList.Add(new DataModelDb(5009, "CaCO₃", "CaCO3", ValueTypes.CaCO3, "g/kg", "Norm: ISO 10693", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, siteId, context, null, true, false));
        _ecocatalystList.Add(new DataModelDb(5010, "Available phosphorus", " phosphorus ", ValueTypes.Phosphorus, "g/kg", "Norm: NF X31-161", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, siteId, context, null, true, false));
        // The label uses Unicode subscript letters, while the key Corg_Ntot is its plain ASCII
        // form.
        _ecocatalystList.Add(new DataModelDb(5011, "Cₒᵣg / Nₜₒₜ", "Corg_Ntot", ValueTypes.CorgNtot, "-", "Organic carbon (Corg) norm: ISO 10694, total nitrogen (Ntot) norm: ISO 13878", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, siteId, context, null, true, false));
        // This last item brings GetEcocatalystLaboratoryList to 12 items, two of them from the
        // "Inventory" group.
        _ecocatalystList.Add(new DataModelDb(5012, "Electrical conductivity", "ElecCond", ValueTypes.ElecCond, "Ms/cm", "Norm: ISO 11265", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, siteId, context, null, true, false));

        #endregion
    }

    /// <summary>
    /// Hands out the field itself, so the caller and this instance share one collection. Any Add or
    /// Remove by the caller shows up in later calls.
    /// </summary>
    public ObservableCollection<DataModel> GetGeophysicsInvestigationList()
    {
        return _geophysicsList;
    }

    /// <summary>
    /// Works like the geophysics getter: it returns the live field of 12 items with no copy.
    /// </summary>
    public ObservableCollection<DataModel> GetExcavationInvestigationList()
    {
        return _excavationList;
    }

    /// <summary>
    /// Returns 3001 to 3009, the nine items whose category is InvestigationData. Each call builds a
    /// fresh collection, so handlers attached to one result's change events don't see changes made
    /// to another result.
    /// </summary>
    public ObservableCollection<DataModel> GetMineralInvestigationList()
    {
        // The ObservableCollection constructor enumerates the Where query right away, so the copy
        // is fixed at call time. Adding to or removing from it leaves _mineralList as it was, but
        // changing an item's values changes the shared object.
        return new ObservableCollection<DataModel>(_mineralList.Where(x => x.Category == CategoryType.InvestigationData));
    }
    
    /// <summary>
    /// Returns the 15 LaboratoryData items 3010 to 3024 in their Add order, again as a new
    /// collection per call. An item given any other category would appear in neither mineral
    /// getter.
    /// </summary>
    public ObservableCollection<DataModel> GetMineralLaboratoryList()
    {
        return new ObservableCollection<DataModel>(_mineralList.Where(x => x.Category == CategoryType.LaboratoryData));
    }
    
    /// <summary>
    /// Like the mineral getters, each call returns a new collection built from the field, never the
    /// field itself.
    /// </summary>
    public ObservableCollection<DataModel> GetMetalInvestigationList()
    {
        // This uses the same split as the mineral getters. Items 4001 to 4008 carry
        // InvestigationData and are returned here. A new metal item must be given one of the two
        // categories or no getter will return it.
        return new ObservableCollection<DataModel>(_metalList.Where(x => x.Category == CategoryType.InvestigationData));
    }
    
    public ObservableCollection<DataModel> GetMetalLaboratoryList()
    {
        // Items 4009 to 4021 carry LaboratoryData and are returned here. The category, not the
        // position in _metalList, decides the group, so 4009 lands here even though its group
        // label matches the field items above it.
        return new ObservableCollection<DataModel>(_metalList.Where(x => x.Category == CategoryType.LaboratoryData));
    }
    
    public ObservableCollection<DataModel> GetEcocatalystLaboratoryList()
    {
        // This returns the live field without filtering by category, so it returns every
        // ecocatalyst item. All of them are currently tagged LaboratoryData, including the
        // inventory items 5001 and 5002.
        return _ecocatalystList;
    }
    
    /// <summary>
    /// Built once when the class is initialised and used only by item 2011. Each bullet line ends
    /// with Environment.NewLine, so the breaks are CRLF on Windows and LF on other systems, and the
    /// text itself ends without a line break.
    /// </summary>
    private static readonly string CST_EXCAVATION_SOILTYPE =
        $"Osha classification before excavation (linked with stability, type of material and water table). Type C includes presence or 1 or more warning signs: {Environment.NewLine}" +
        $"- Crest cracking, subsidence near crest, steep slope blow crest, increasing crest displacement rates{Environment.NewLine}" +
        $"- Seepage at the toe, building or spreading of dump toe, cracks well behind dump crest{Environment.NewLine}" +
        $"- Cracking of dump surface back as far as contact with ground, settlement of entire platform{Environment.NewLine}" +
        $"- Building pressure at toe, cracking, and settlement well behind crest, rock noise, possible scarps well behind crest{Environment.NewLine}" +
        $"- Spreading of toe, yielding of foundation soil or dump material at toe{Environment.NewLine}" +
        $"- High piezometric pressure in foundation in same cases, sand soils may present prior to complete failure{Environment.NewLine}" +
        $"- Slumping of dump crest, building of toe or face crack on platform well behind crest{Environment.NewLine}" +
        $"See section 2.3.1.2 of the help document (Benchmark) for more information." ;

}
