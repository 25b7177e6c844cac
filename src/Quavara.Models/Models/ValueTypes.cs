namespace Quavara.Models.Models
{
	/// <summary>
	/// How an input is entered and checked.
	/// </summary>
	public enum ValueTypes
	{
		Bool,
		EditPercent,
		EditInt,
		EditSurface,
		EditPhSoil,
		EditZnContent,
		ElecCond,
		CationExchange,
		Phosphorus,
		ExogenousLess,
		SoilType,
		Is50,
		GsiRangeOver3,
		WaterTable,
		Homogeneity,
		HardMatOver50,
		Osha,
		Accessibility,
		CaCO3,
		CorgNtot
	}
}
