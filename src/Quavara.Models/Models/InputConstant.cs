/*
 * Collects the string keys for sheets, file-name parts and each group's input fields, grouped by
 * constant prefix. Every member is a public const string, so only the exact text matters: spaces
 * and letter case are part of each value, and some values repeat between groups.
 */
namespace Quavara.Models.Models
{
	/// <summary>
	/// Being const, these values are copied into any assembly compiled against them, so changing
	/// one means rebuilding those assemblies too.
	/// </summary>
	public class InputConstant
	{
		/// <summary>
		/// Sheet values are all lower case, and the eco group's value "ecocat" is shorter than its
		/// constant name.
		/// </summary>
		public const string CST_SHEET_GEOPHYSICS = "geophysics";
		public const string CST_SHEET_EXCAVATION = "excavation";
		public const string CST_SHEET_MINERAL = "mineral";
		public const string CST_SHEET_METAL = "metal";
		public const string CST_SHEET_ECOCATALYST = "ecocat";
		public const string CST_SHEET_SITE = "site";

		/// <summary>
		/// These are fragments, not full names: for example CST_FILE_OUTPUT + "site" +
		/// CST_EXCEL_EXTENSION concatenates to "output_site.xlsx".
		/// </summary>
		public const string CST_FILE_INPUT = "input_";
		public const string CST_FILE_OUTPUT = "output_";
		public const string CST_FILE_EXPORT = "export_";
		public const string CST_EXCEL_EXTENSION = ".xlsx";

		/// <summary>
		/// Site keys are PascalCase and match their constant names.
		/// </summary>
		public const string CST_SITE_NAME = "Name";
		public const string CST_SITE_ADDRESS = "Address";
		public const string CST_SITE_NUMBER = "Number";
		public const string CST_SITE_POSTCODE = "PostCode";
		public const string CST_SITE_CITY = "City";
		public const string CST_SITE_DEPOSITNAME = "DepositName";
		public const string CST_SITE_DEPOSITNUMBER = "DepositNumber";
		public const string CST_SITE_LASTENCODINGDATE = "LastEncodingDate";
		public const string CST_SITE_ENCODERNAME = "EncoderName";
		public const string CST_SITE_ENCODINGDATE = "EncodingDate";

		/// <summary>
		/// Eleven numbered keys, Q1 through Q11, with no gaps.
		/// </summary>
		public const string CST_GEOPHYSICS_Q1 = "Q1";
		public const string CST_GEOPHYSICS_Q2 = "Q2";
		public const string CST_GEOPHYSICS_Q3 = "Q3";
		public const string CST_GEOPHYSICS_Q4 = "Q4";
		public const string CST_GEOPHYSICS_Q5 = "Q5";
		public const string CST_GEOPHYSICS_Q6 = "Q6";
		public const string CST_GEOPHYSICS_Q7 = "Q7";
		public const string CST_GEOPHYSICS_Q8 = "Q8";
		public const string CST_GEOPHYSICS_Q9 = "Q9";
		public const string CST_GEOPHYSICS_Q10 = "Q10";
		public const string CST_GEOPHYSICS_Q11 = "Q11";

		/// <summary>
		/// Most excavation keys are camelCase; two values do not follow their constant names, since
		/// CST_EXCAVATION_IS50 holds "ISRangeOver3" and CST_EXCAVATION_GSIRANGEOVER3 holds
		/// "gsiRange", so match on the value.
		/// </summary>
		public const string CST_EXCAVATION_HAZARDOUS = "hazardous";
		public const string CST_EXCAVATION_EXOGENOUSLESS5 = "exogenousLess5";
		public const string CST_EXCAVATION_GAZ = "gaz";
		public const string CST_EXCAVATION_SLOPE = "slope";
		public const string CST_EXCAVATION_WATERTABLE = "waterTable";
		public const string CST_EXCAVATION_HOMOGENEITY = "homogeneity";
		public const string CST_EXCAVATION_SOILTYPE = "soilType";
		public const string CST_EXCAVATION_IS50 = "ISRangeOver3";
		public const string CST_EXCAVATION_GSIRANGEOVER3 = "gsiRange";
		public const string CST_EXCAVATION_HARDMATOVER50 = "hardMatOver50";
		public const string CST_EXCAVATION_OSHA = "osha";
		public const string CST_EXCAVATION_BULKDENSITY = "bulkDensity";

		/// <summary>
		/// Mineral keys mix case ("Steel" but "size"). Several of them, such as "Hazardness",
		/// "Steel", "size", "Fe" and "Al2O3", are also metal keys, so a value alone does not
		/// identify its group.
		/// </summary>
		public const string CST_MINERAL_ACCESSIBILITY = "Accessibility";
		public const string CST_MINERAL_TONNAGE = "Tonnage";
		public const string CST_MINERAL_HAZARDNESS = "Hazardness";
		public const string CST_MINERAL_STEEL = "Steel";
		public const string CST_MINERAL_AL = "Al";
		public const string CST_MINERAL_ZNSCRAP = "Znscrap";
		public const string CST_MINERAL_PBSCRAP = "Pbscrap";
		public const string CST_MINERAL_SIZE = "size";
		public const string CST_MINERAL_MICROSIZE = "microsize";
		public const string CST_MINERAL_FE = "Fe";
		public const string CST_MINERAL_FEMETAL = "FeMetal";
		public const string CST_MINERAL_ZNGRADE = "Zngrade";
		public const string CST_MINERAL_PB = "Pb";
		public const string CST_MINERAL_C = "C";
		public const string CST_MINERAL_S = "S";
		public const string CST_MINERAL_CU = "Cu";              
		public const string CST_MINERAL_AL2O3 = "Al2O3";
		public const string CST_MINERAL_CAO = "CaO";
		public const string CST_MINERAL_FREELIME = "FreeLime";
		public const string CST_MINERAL_SIO2 = "SiO2";
		public const string CST_MINERAL_MGO = "MgO";
		public const string CST_MINERAL_CR2O3 = "Cr2O3";
		public const string CST_MINERAL_ZRO = "ZrO";
		public const string CST_MINERAL_CL = "Cl";

		/// <summary>
		/// The tonnage key ends in a space, and most metal grades carry a "_grade" suffix that
		/// their mineral counterparts lack; an exact comparison must include both.
		/// </summary>
		public const string CST_METAL_TONNAGE = "tonnage ";
		public const string CST_METAL_HAZARDNESS = "Hazardness";
		public const string CST_METAL_STEEL = "Steel";
		public const string CST_METAL_ALSCRAP = "Al_scrap";
		public const string CST_METAL_ZNSCRAP = "Zn_scrap";
		public const string CST_METAL_PBSCRAP = "Pb_scrap";
		public const string CST_METAL_SIZE = "size";
		public const string CST_METAL_MICROSIZE = "microsize";
		public const string CST_METAL_FE = "Fe";
		public const string CST_METAL_FE_METAL = "Fe_metal";
		public const string CST_METAL_ZN_GRADE = "Zn_grade";
		public const string CST_METAL_C_GRADE = "C_grade";
		public const string CST_METAL_S_GRADE = "S_grade";
		public const string CST_METAL_CU_GRADE = "Cu_grade";
		public const string CST_METAL_AL2O3 = "Al2O3";
		public const string CST_METAL_CAO_GRADE = "CaO_grade";
		public const string CST_METAL_SIO2_GRADE = "SiO2_grade";
		public const string CST_METAL_MGO_GRADE = "MgO_grade";
		public const string CST_METAL_CR2O3_GRADE = "Cr2O3_grade";
		public const string CST_METAL_ZRO_GRADE = "ZrO_grade";
		public const string CST_METAL_CL_GRADE = "Cl_grade";

		/// <summary>
		/// Several eco keys contain inner spaces, and "cation exchance capacity " and " phosphorus
		/// " carry edge spaces that are part of the key. The mineral value "Accessibility" and this
		/// "accessibility" differ under case-sensitive comparison.
		/// </summary>
		public const string CST_ECOCAT_SURFACE = "surface";
		public const string CST_ECOCAT_ACCESSIBILITY = "accessibility";
		public const string CST_ECOCAT_ZNCONTENT = "Zn content";
		public const string CST_ECOCAT_SANDFRACTION = "sand fraction";
		public const string CST_ECOCAT_SILTFRACTION = "silt fraction";
		public const string CST_ECOCAT_CLAYFRACTION = "clay fraction";
		public const string CST_ECOCAT_PHSOIL = "pHsoil";
		public const string CST_ECOCAT_CATIONEXCHANCECAPACITY = "cation exchance capacity ";
		public const string CST_ECOCAT_CACO3 = "CaCO3";
		public const string CST_ECOCAT_PHOSPHORUS = " phosphorus ";
		public const string CST_ECOCAT_CORG_NTOT = "Corg_Ntot";
		public const string CST_ECOCAT_ELECCOND = "ElecCond";
		public const string CST_ECOCAT_ = "";


	}
}
