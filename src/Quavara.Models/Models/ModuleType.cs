namespace Quavara.Models.Models
{
	/// <summary>
	/// The five modules; the Investigation names of SeedDataList share the values of the short names.
	/// </summary>
	public enum ModuleType
	{
		Geophysics,
		GeophysicsInvestigation = Geophysics,
		Excavation,
		ExcavationInvestigation = Excavation,
		Mineral,
		MineralInvestigation = Mineral,
		Metal,
		MetalInvestigation = Metal,
		Ecocatalyst,
		EcocatalystInvestigation = Ecocatalyst
	}
}
