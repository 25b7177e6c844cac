namespace Quavara.Models.Models
{
	/// <summary>
	/// How an input is entered and checked. SeedDataDemo and SeedDataList name some types with
	/// other words; two members that name one type share one value.
	/// </summary>
	public enum ValueTypes
	{
		Bool,
		Boolean = Bool,
		Percent,
		EditPercent = Percent,
		Tonnage,
		EditInt = Tonnage,
		Surface,
		EditSurface = Surface,
		PH,
		EditPhSoil = PH,
		Concentration,
		EditZnContent = Concentration,
		EC,
		ElecCond = EC,
		ECEC,
		CationExchange = ECEC,
		PAvailable,
		Phosphorus = PAvailable,
		SizeTable,
		ExogenousLess = SizeTable,
		MaterialTable,
		SoilType = MaterialTable,
		ISRangeOver3,
		Is50 = ISRangeOver3,
		GsiRange,
		GsiRangeOver3 = GsiRange,
		WaterTable,
		Homogeneity,
		HardMatOver50,
		Osha,
		Accessibility,
		CaCO3,
		CorgNtot
	}
}
