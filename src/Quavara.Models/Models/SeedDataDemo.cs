/*
 * Builds a fixed set of sample input records for five modules (geophysics, excavation, mineral,
 * metal, ecocatalyst) and exposes each set both as an observable collection and as a WPF
 * collection view grouped by the items' Group property. All seeding happens in the constructor.
 * The five backing collections are filled first, and only then are the views built, because the
 * mineral and metal views copy filtered snapshots at that moment. The geophysics, excavation and
 * ecocatalyst getters hand out the same backing collection on every call, so a change made by one
 * caller reaches the others and the matching view. The mineral and metal list getters instead
 * build a new filtered collection on each call.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace Quavara.Models.Models
{
    /// <summary>
    /// Every collection, view and record belongs to the instance; only the soil-type help text is
    /// static. Two instances therefore never share collections or views.
    /// </summary>
    public class SeedDataDemo
    {
        /// <summary>
        /// Multi-line help text passed as the description of excavation entry 2007. It is built
        /// once, when the type is first used. Environment.NewLine makes the line breaks follow the
        /// running platform, so code that splits or compares this text must not assume a fixed
        /// newline sequence.
        /// </summary>
        private static readonly string CST_EXCAVATION_SOILTYPE = $"Osha classification before excavation (linked with stability, type of material and water table). Type C includes presence or 1 or more warning signs: {Environment.NewLine}" +
                "- Crest cracking, subsidence near crest, steep slope blow crest, increasing crest displacement rates" + Environment.NewLine +
                "- Seepage at the toe, building or spreading of dump toe, cracks well behind dump crest" + Environment.NewLine +
                "- Cracking of dump surface back as far as contact with ground, settlement of entire platform" + Environment.NewLine +
                "- Building pressure at toe, cracking, and settlement well behind crest, rock noise, possible scarps well behind crest" + Environment.NewLine +
                "- Spreading of toe, yielding of foundation soil or dump material at toe" + Environment.NewLine +
                "- High piezometric pressure in foundation in same cases, sand soils may present prior to complete failure" + Environment.NewLine +
                "- Slumping of dump crest, building of toe or face crack on platform well behind crest" + Environment.NewLine +
                "See section 2.3.1.2 of the help document (Benchmark) for more information.";

        /// <summary>
        /// Views over the geophysics and excavation backing collections themselves. An entry added
        /// to or removed from those collections after construction also appears in or leaves the
        /// view.
        /// </summary>
        private ListCollectionView _geophysicsView;
        private ListCollectionView _excavationView;

        /// <summary>
        /// Mineral views are split by category. Each wraps a List snapshot taken in the
        /// constructor, so entries added to _mineralList afterwards never appear in either view.
        /// </summary>
        private ListCollectionView _mineralInvestigationView;
        private ListCollectionView _mineralLaboratoryView;

        /// <summary>
        /// Same split and snapshot approach as the mineral views, taken from _metalList.
        /// </summary>
        private ListCollectionView _metalInvestigationView;
        private ListCollectionView _metalLaboratoryView;

        /// <summary>
        /// Wraps the live ecocatalyst collection. All its seed entries are LaboratoryData, so it
        /// has no investigation/laboratory pair.
        /// </summary>
        private ListCollectionView _ecocatalystView;

        /// <summary>
        /// Backing stores filled once by the constructor. The mineral and metal collections mix
        /// InvestigationData and LaboratoryData entries, and only the filters in the views and
        /// getters separate them.
        /// </summary>
        ObservableCollection<DataModel> _geophysicsList = new ObservableCollection<DataModel>();
        ObservableCollection<DataModel> _excavationList = new ObservableCollection<DataModel>();
        ObservableCollection<DataModel> _mineralList = new ObservableCollection<DataModel>();
        ObservableCollection<DataModel> _metalList = new ObservableCollection<DataModel>();
        ObservableCollection<DataModel> _ecocatalystList = new ObservableCollection<DataModel>();

        /// <summary>
        /// Order matters here: every list must be fully populated before the views are created,
        /// since the mineral and metal views copy filtered results only once. A ListCollectionView
        /// is tied to the dispatcher of the thread that creates it, so this constructor should run
        /// on the thread that binds to the views.
        /// </summary>
        public SeedDataDemo()
        {
            // Geophysics seed: eleven yes/no questions with ids 1001 to 1011. Defaults are text,
            // with "1" or "0" for the Bool answers; Q1 and Q5 start at "1" and the rest at "0".
            // Entries 1001 to 1005 carry "Historical analysis" in the eighth argument, and 1006 to
            // 1011 carry "Site visit informations".
            _geophysicsList.Add(new DataModel(1001, "Q1 : Is the expected depth to target > 5 m?", "Q1", "1", ValueTypes.Bool, "", "", "Historical analysis", ModuleType.Geophysics, CategoryType.InvestigationData, IsNonCoreData: false));
            _geophysicsList.Add(new DataModel(1002, "Q2 : Is the max deployable profile length < 3 * thickness of deposit?", "Q2", "0", ValueTypes.Bool, "", "", "Historical analysis", ModuleType.Geophysics, CategoryType.InvestigationData, IsNonCoreData: false));
            _geophysicsList.Add(new DataModel(1003, "Q3 : Is a top geomembrane present?", "Q3", "0", ValueTypes.Bool, "", "", "Historical analysis", ModuleType.Geophysics, CategoryType.InvestigationData, IsNonCoreData: false));
            _geophysicsList.Add(new DataModel(1004, "Q4 : Presence of layer of clay or loam above target?", "Q4", "0", ValueTypes.Bool, "", "", "Historical analysis", ModuleType.Geophysics, CategoryType.InvestigationData, IsNonCoreData: false));
            _geophysicsList.Add(new DataModel(1005, "Q5 : Presence of abundant buried refractors/scatterrers? (from reports)", "Q5", "1", ValueTypes.Bool, "", "", "Historical analysis", ModuleType.Geophysics, CategoryType.InvestigationData, IsNonCoreData: false));
            // From this entry on, the questions come from the site visit. Q11 repeats the Q5
            // question about refractors and scatterers, limited to what is visible on the surface.
            _geophysicsList.Add(new DataModel(1006, "Q6 : Does the site have areas with slopes > 25%?", "Q6", "0", ValueTypes.Bool, "", "", "Site visit informations", ModuleType.Geophysics, CategoryType.InvestigationData, IsNonCoreData: false));
            _geophysicsList.Add(new DataModel(1007, "Q7 : Does the site have areas with dense vegetation?", "Q7", "0", ValueTypes.Bool, "", "", "Site visit informations", ModuleType.Geophysics, CategoryType.InvestigationData, IsNonCoreData: false));
            _geophysicsList.Add(new DataModel(1008, "Q8 : Abundant presence of scraps, metals or metallic structures on surface?", "Q8", "0", ValueTypes.Bool, "", "", "Site visit informations", ModuleType.Geophysics, CategoryType.InvestigationData, IsNonCoreData: false));
            _geophysicsList.Add(new DataModel(1009, "Q9 : Are there metallic fences or power lines closer than 4m to the area of study?", "Q9", "0", ValueTypes.Bool, "", "", "Site visit informations", ModuleType.Geophysics, CategoryType.InvestigationData, IsNonCoreData: false));
            _geophysicsList.Add(new DataModel(1010, "Q10 : Are there industrial activities or power generators or road with traffic closer than 10m to the area study?", "Q10", "0", ValueTypes.Bool, "", "", "Site visit informations", ModuleType.Geophysics, CategoryType.InvestigationData, IsNonCoreData: false));
            _geophysicsList.Add(new DataModel(1011, "Q11 : Are there abundand refractors scatterers? (visible on surface- site visit)", "Q11", "0", ValueTypes.Bool, "", "", "Site visit informations", ModuleType.Geophysics, CategoryType.InvestigationData, IsNonCoreData: false));

            // Excavation seed: twelve entries with ids 2001 to 2012, all InvestigationData.
            // Besides Bool, they use dedicated ValueTypes such as ExogenousLess, WaterTable,
            // Homogeneity, SoilType, Is50, GsiRangeOver3, HardMatOver50 and Osha. Their text
            // defaults, such as "0", "3" or "2", mean whatever the reader of each type makes of
            // them.
            _excavationList.Add(new DataModel(2001, "Presence of hazardous waste (radioactive, asbestos,…)", "hazardous", "", ValueTypes.Bool, "", "Hazardous waste such as asbestos, HCN, other toxic substances, liquid layers (tar), other hazardous materials", "", ModuleType.Excavation, CategoryType.InvestigationData, IsNonCoreData: false));
            _excavationList.Add(new DataModel(2002, "Estimated proportion of large and hard exogenous material in the deposit", "exogenousLess5", "0", ValueTypes.ExogenousLess, "", "Structures to remove beforehand such as foundation, rock masses, pipes, tanks, etc", "", ModuleType.Excavation, CategoryType.InvestigationData, IsNonCoreData: false));
            _excavationList.Add(new DataModel(2003, "Gaz content", "gaz", "", ValueTypes.Bool, "", "Gases such as CH4, CO2, CO, SO2\u00A0and other industrial gases", "", ModuleType.Excavation, CategoryType.InvestigationData, IsNonCoreData: false));
            _excavationList.Add(new DataModel(2004, "Steep slope (>15°)", "slope", "", ValueTypes.Bool, "", "Standard value to indicate potential stability issue, issue with circulation of machines (15° from horizontal)", "", ModuleType.Excavation, CategoryType.InvestigationData, IsNonCoreData: false));
            _excavationList.Add(new DataModel(2005, "Water table position", "waterTable", "3", ValueTypes.WaterTable, "", "Position of the water table or presence of leachate from the materials", "", ModuleType.Excavation, CategoryType.InvestigationData, IsNonCoreData: false));
            _excavationList.Add(new DataModel(2006, "Estimated homogeneity of the material", "homogeneity", "0", ValueTypes.Homogeneity, "", "Homogeneous (1m3): only one material stream can be found in any sample, one layer of similar composition", "", ModuleType.Excavation, CategoryType.InvestigationData, IsNonCoreData: false));
            // The only excavation entry with a non-empty sixth argument ("1", the same as its
            // default). It is also the one that takes the shared multi-line soil-type description.
            _excavationList.Add(new DataModel(2007, "Soil type (according to Osha standards)", "soilType", "1", ValueTypes.SoilType, "1", CST_EXCAVATION_SOILTYPE, "", ModuleType.Excavation, CategoryType.InvestigationData, IsNonCoreData: false));
            // Entries 2008 and 2009 apply to rock masses only. Their descriptions point to a table
            // and a figure in the help report.
            _excavationList.Add(new DataModel(2008, "IS₅₀ (rock masses only)", "ISRangeOver3", "", ValueTypes.Is50, "", "Point Load Index. See Table 1 in 'PDF help' Benchmark report on excavation technics for potential resource extraction for reuse, on a PMSD", "", ModuleType.Excavation, CategoryType.InvestigationData, IsNonCoreData: false));
            _excavationList.Add(new DataModel(2009, "GSI Range (rock masses only)", "gsiRange", "", ValueTypes.GsiRangeOver3, "", "Geological Strength Index. See Figure 1 in 'PDF help' Benchmark report on excavation technics for potential resource extraction for reuse, on a PMSD", "", ModuleType.Excavation, CategoryType.InvestigationData, IsNonCoreData: false));
            _excavationList.Add(new DataModel(2010, "Proportion of hard material (only for heterogenous material)", "hardMatOver50", "", ValueTypes.HardMatOver50, "", "", "", ModuleType.Excavation, CategoryType.InvestigationData, IsNonCoreData: false));
            _excavationList.Add(new DataModel(2011, "Soil type (according to Osha standards)", "osha", "2", ValueTypes.Osha, "", "", "", ModuleType.Excavation, CategoryType.InvestigationData, IsNonCoreData: false));
            // Yes/no threshold entry with an empty default, like 2001, 2003, 2004 and the
            // rock-mass entries above.
            _excavationList.Add(new DataModel(2012, "Bulk density >2T/m³", "bulkDensity", "", ValueTypes.Bool, "", "", "", ModuleType.Excavation, CategoryType.InvestigationData, IsNonCoreData: false));

            // Mineral seed: ids 3001 to 3009 are InvestigationData and 3010 to 3024 are
            // LaboratoryData, giving 9 and 15 entries for the two filtered views. Percent defaults
            // use a comma as the decimal mark ("2,00", "14,30"), so code that turns them into
            // numbers needs a culture that reads commas that way.
            _mineralList.Add(new DataModel(3001, "Accessibility", "Accessibility", "0", ValueTypes.Accessibility, "-", "Presence of access road wide enough for the transit of vehicles (excavators, etc.)", "General information", ModuleType.Mineral, CategoryType.InvestigationData, IsNonCoreData: false));
            // Tonnage is an EditInt with unit kt. Its default "150" is a whole number with no
            // decimal part, unlike the percent entries.
            _mineralList.Add(new DataModel(3002, "Approximative tonnage ", "Tonnage", "150", ValueTypes.EditInt, "kt", "Economic quantity given as an indicative threshold. Minimum economic quantity has to be assessed in a cost-benefit analysis", "General information", ModuleType.Mineral, CategoryType.InvestigationData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3003, "Hazardness", "Hazardness", "", ValueTypes.Bool, "-", "Presence of leachable heavy metals, PAHs, BTEX, hydrocarbons, …", "General information", ModuleType.Mineral, CategoryType.InvestigationData, IsNonCoreData: false));
            // Scrap entries 3004 to 3007 share the group text "Gross percentage of metal scrap in
            // waste". Only Fe/Steel starts above zero, at 2 %.
            _mineralList.Add(new DataModel(3004, "Fe/Steel scrap", "Steel", "2,00", ValueTypes.EditPercent, "%", "", "Gross percentage of metal scrap in waste", ModuleType.Mineral, CategoryType.InvestigationData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3005, "Al scrap", "Al", "0,00", ValueTypes.EditPercent, "%", "", "Gross percentage of metal scrap in waste", ModuleType.Mineral, CategoryType.InvestigationData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3006, "Zn scrap", "Znscrap", "0,00", ValueTypes.EditPercent, "%", "", "Gross percentage of metal scrap in waste", ModuleType.Mineral, CategoryType.InvestigationData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3007, "Pb scrap", "Pbscrap", "0,00", ValueTypes.EditPercent, "%", "", "Gross percentage of metal scrap in waste", ModuleType.Mineral, CategoryType.InvestigationData, IsNonCoreData: false));
            // Two particle-size shares: 3008 is the share above 100 mm and 3009 the share below
            // 100 µm, with defaults of 15 % and 0 %.
            _mineralList.Add(new DataModel(3008, "> 100 mm", "size", "15,00", ValueTypes.EditPercent, "%", "", "Particle size of waste In-situ ", ModuleType.Mineral, CategoryType.InvestigationData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3009, "< 100 µm", "microsize", "0,00", ValueTypes.EditPercent, "%", "", "Particle size of waste In-situ ", ModuleType.Mineral, CategoryType.InvestigationData, IsNonCoreData: false));

            // Laboratory block: chemical grades, all EditPercent in %, with the group text
            // "Chemical composition". Only 3011, 3018, 3019 and 3021 carry a description.
            _mineralList.Add(new DataModel(3010, "Fe grade", "Fe", "14,30", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3011, "Fe° (metal) grade ", "FeMetal", "0,00", ValueTypes.EditPercent, "%", "Native Fe in waste (BF slag for ex)", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3012, "Zn grade", "Zngrade", "0,02", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3013, "Pb grade", "Pb", "0,00", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3014, "C grade", "C", "0,00", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3015, "S grade", "S", "0,30", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3016, "Cu grade", "Cu", "0,00", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3017, "Al₂O₃ grade", "Al2O3", "19,00", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3018, "CaO grade", "CaO", "26,00", ValueTypes.EditPercent, "%", "cement, C sequestration", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3019, "Free lime grade", "FreeLime", "0,00", ValueTypes.EditPercent, "%", "cement, C sequestration", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            // A single entry holds the combined SiO₂+Al₂O₃+Fe₂O₃ grade under the key "SiO2", with
            // a default of 52 %.
            _mineralList.Add(new DataModel(3020, "SiO₂+Al₂O3+Fe₂O₃ grade", "SiO2", "52,00", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3021, "MgO grade", "MgO", "7,00", ValueTypes.EditPercent, "%", "Swelling", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3022, "Cr₂O₃ grade", "Cr2O3", "0,90", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3023, "ZrO grade", "ZrO", "0,00", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));
            _mineralList.Add(new DataModel(3024, "Cl grade", "Cl", "0,02", ValueTypes.EditPercent, "%", "", "Chemical composition", ModuleType.Mineral, CategoryType.LaboratoryData, IsNonCoreData: false));

            // Metal seed: ids 4001 to 4008 are InvestigationData (8 entries) and 4009 to 4021 are
            // LaboratoryData (13 entries). Keys differ from the mineral ones (for example
            // "Al_scrap" versus "Al"), so a lookup by key must use the set for its own module.
            // Every metal entry has an empty group text.
            _metalList.Add(new DataModel(4001, "Approximative tonnage", "tonnage ", "150", ValueTypes.EditInt, "Kt", "Minimum Economic Quantity", "", ModuleType.Metal, CategoryType.InvestigationData, IsNonCoreData: false));
            // Unlike the mineral entry of the same name, Hazardness starts at "1" here.
            _metalList.Add(new DataModel(4002, "Hazardness", "Hazardness", "1", ValueTypes.Bool, "-", "Leachable heavy metals, PAHs, BTEX, hydrocarbons", "", ModuleType.Metal, CategoryType.InvestigationData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4003, "Fe/Steel scrap", "Steel", "0,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.InvestigationData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4004, "Al scrap", "Al_scrap", "0,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.InvestigationData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4005, "Zn scrap", "Zn_scrap", "0,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.InvestigationData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4006, "Pb scrap", "Pb_scrap", "0,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.InvestigationData, IsNonCoreData: false));
            // Size shares here are 0 % above 100 mm and 100 % below 100 µm, the reverse weighting
            // of the mineral defaults.
            _metalList.Add(new DataModel(4007, "> 100 mm", "size", "0,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.InvestigationData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4008, "< 100 µm", "microsize", "100,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.InvestigationData, IsNonCoreData: false));

            // Laboratory block for metal. Unlike the mineral list, it has no Pb grade and no free
            // lime entry, so the metal laboratory view holds two fewer grades.
            _metalList.Add(new DataModel(4009, "Fe grade", "Fe", "41,89", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4010, "Fe° (metal) grade ", "Fe_metal", "0,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4011, "Zn grade", "Zn_grade", "0,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4012, "C grade", "C_grade", "0,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4013, "S grade", "S_grade", "0,30", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4014, "Cu grade", "Cu_grade", "0,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4015, "Al₂O₃ grade", "Al2O3", "19,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4016, "CaO grade", "CaO_grade", "26,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4017, "SiO₂+Al₂O3+Fe₂O₃ grade", "SiO2_grade", "52,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4018, "MgO grade", "MgO_grade", "7,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4019, "Cr₂O₃ grade", "Cr2O3_grade", "0,90", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4020, "ZrO grade", "ZrO_grade", "0,00", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, IsNonCoreData: false));
            _metalList.Add(new DataModel(4021, "Cl grade", "Cl_grade", "0,02", ValueTypes.EditPercent, "%", "", "", ModuleType.Metal, CategoryType.LaboratoryData, IsNonCoreData: false));

            // Ecocatalyst seed: twelve entries with ids 5001 to 5012. All are tagged
            // LaboratoryData, including the two "Inventory" ones, so GetEcocatalystLaboratoryList
            // returns only LaboratoryData entries even though it does not filter.
            _ecocatalystList.Add(new DataModel(5001, "Available bareland area", "surface", "5,00", ValueTypes.EditSurface, "ha", "", "Inventory", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, IsNonCoreData: false));
            _ecocatalystList.Add(new DataModel(5002, "Area easily accessible with machines", "accessibility", "1", ValueTypes.Bool, "-", "", "Inventory", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, IsNonCoreData: false));

            // These entries use dedicated ValueTypes with their own units (mg/kg, cmol+/kg, g/kg).
            // The Zn default "3738,60" also uses a comma as the decimal mark.
            _ecocatalystList.Add(new DataModel(5003, "Soil contamination : Zn content", "Zn content", "3738,60", ValueTypes.EditZnContent, "mg/kg", "", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, IsNonCoreData: false));
            // The sand, silt and clay defaults add up to 100 %: 69 + 30 + 1.
            _ecocatalystList.Add(new DataModel(5004, "Sand fraction (granulometry)", "sand fraction", "69,00", ValueTypes.EditPercent, "%", "", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, IsNonCoreData: false));
            _ecocatalystList.Add(new DataModel(5005, "Silt fraction (granulometry)", "silt fraction", "30,00", ValueTypes.EditPercent, "%", "", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, IsNonCoreData: false));
            _ecocatalystList.Add(new DataModel(5006, "Clay fraction (granulometry)", "clay fraction", "1,00", ValueTypes.EditPercent, "%", "", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, IsNonCoreData: false));
            _ecocatalystList.Add(new DataModel(5007, "Soil pH", "pHsoil", "8,09", ValueTypes.EditPhSoil, "-", "", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, IsNonCoreData: false));
            _ecocatalystList.Add(new DataModel(5008, "Cation exchange capacity", "cation exchance capacity ", "0", ValueTypes.CationExchange, "cmol+/kg", "", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, IsNonCoreData: false));
            _ecocatalystList.Add(new DataModel(5009, "CaCO₃", "CaCO3", "123,59", ValueTypes.CaCO3, "g/kg", "", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, IsNonCoreData: false));
            _ecocatalystList.Add(new DataModel(5010, "Available phosphorus", " phosphorus ", "0,81", ValueTypes.Phosphorus, "g/kg", "", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, IsNonCoreData: false));
            // Corg / Ntot and electrical conductivity start with an empty default, unlike the
            // other laboratory values.
            _ecocatalystList.Add(new DataModel(5011, "Corg / Ntot", "Corg_Ntot", "", ValueTypes.CorgNtot, "-", "", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, IsNonCoreData: false));
            _ecocatalystList.Add(new DataModel(5012, "Electrical conductivity", "ElecCond", "", ValueTypes.ElecCond, "Ms/cm", "", "Laboratory analyses", ModuleType.Ecocatalyst, CategoryType.LaboratoryData, IsNonCoreData: false));

            // Grouping uses the property named "Group". The name is a string, so a renamed
            // property on DataModel is not caught by the compiler.
            _geophysicsView = new ListCollectionView(_geophysicsList);
            _geophysicsView.GroupDescriptions?.Add(new PropertyGroupDescription("Group"));

            _excavationView = new ListCollectionView(_excavationList);
            _excavationView.GroupDescriptions?.Add(new PropertyGroupDescription("Group"));

            // The filter and ToList run only once, here. The view wraps a plain List owned by this
            // view alone, so it does not follow later additions or removals in _mineralList.
            _mineralInvestigationView = new ListCollectionView(_mineralList.Where(x => x.Category == CategoryType.InvestigationData).ToList());
            _mineralInvestigationView.GroupDescriptions?.Add(new PropertyGroupDescription("Group"));
            // Same snapshot approach for the laboratory entries; 15 of the 24 seeded mineral
            // entries land here.
            _mineralLaboratoryView = new ListCollectionView(_mineralList.Where(x => x.Category == CategoryType.LaboratoryData).ToList());
            _mineralLaboratoryView.GroupDescriptions?.Add(new PropertyGroupDescription("Group"));

            // Metal views follow the mineral pattern, holding 8 investigation entries and 13
            // laboratory entries at construction.
            _metalInvestigationView = new ListCollectionView(_metalList.Where(x => x.Category == CategoryType.InvestigationData).ToList());
            _metalInvestigationView.GroupDescriptions?.Add(new PropertyGroupDescription("Group"));
            _metalLaboratoryView = new ListCollectionView(_metalList.Where(x => x.Category == CategoryType.LaboratoryData).ToList());
            _metalLaboratoryView.GroupDescriptions?.Add(new PropertyGroupDescription("Group"));

            // Wraps the live collection, like the geophysics and excavation views, so later
            // changes to _ecocatalystList show up in this view.
            _ecocatalystView = new ListCollectionView(_ecocatalystList);
            _ecocatalystView.GroupDescriptions?.Add(new PropertyGroupDescription("Group"));
        }

        /// <summary>
        /// Returns the shared backing collection itself. Items a caller adds or removes also show
        /// in _geophysicsView and in the results of later calls.
        /// </summary>
        public ObservableCollection<DataModel> GetGeophysicsInvestigationList() => _geophysicsList;
        public ObservableCollection<DataModel> GetExcavationInvestigationList() => _excavationList;
        /// <summary>
        /// Builds a new ObservableCollection on every call from the current _mineralList contents.
        /// Adding to or removing from the result leaves _mineralList and the views unchanged, and
        /// two calls return different collection instances.
        /// </summary>
        public ObservableCollection<DataModel> GetMineralInvestigationList() => new ObservableCollection<DataModel>(_mineralList.Where(x => x.Category == CategoryType.InvestigationData));
        public ObservableCollection<DataModel> GetMineralLaboratoryList() => new ObservableCollection<DataModel>(_mineralList.Where(x => x.Category == CategoryType.LaboratoryData));
        /// <summary>
        /// Same per-call filtering as the mineral getters, applied to _metalList; a fresh
        /// collection is returned each time.
        /// </summary>
        public ObservableCollection<DataModel> GetMetalInvestigationList() => new ObservableCollection<DataModel>(_metalList.Where(x => x.Category == CategoryType.InvestigationData));
        public ObservableCollection<DataModel> GetMetalLaboratoryList() => new ObservableCollection<DataModel>(_metalList.Where(x => x.Category == CategoryType.LaboratoryData));
        /// <summary>
        /// Returns the whole ecocatalyst collection without a filter. With the seeded data every
        /// entry is LaboratoryData, but an InvestigationData entry added later would also be
        /// returned here.
        /// </summary>
        public ObservableCollection<DataModel> GetEcocatalystLaboratoryList() => _ecocatalystList;

        /// <summary>
        /// The view getters return the instances created in the constructor. Every caller therefore
        /// shares one view's current item, sorting and grouping state.
        /// </summary>
        public ListCollectionView GetGeophysicsInvestigationView() => _geophysicsView;
        public ListCollectionView GetExcavationInvestigationView() => _excavationView;
        /// <summary>
        /// The mineral and metal views reflect the snapshot taken at construction, whereas the
        /// matching list getters re-filter the backing collection on each call.
        /// </summary>
        public ListCollectionView GetMineralInvestigationView() => _mineralInvestigationView;
        public ListCollectionView GetMineralLaboratoryView() => _mineralLaboratoryView;
        public ListCollectionView GetMetalInvestigationView() => _metalInvestigationView;
        public ListCollectionView GetMetalLaboratoryView() => _metalLaboratoryView;
        public ListCollectionView GetEcocatalystView() => _ecocatalystView;
    }
}
