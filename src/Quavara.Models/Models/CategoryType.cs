namespace Quavara.Models.Models
{
	/// <summary>
	/// Splits a module's inputs into investigation and laboratory data; SeedDataList names them
	/// QuavaraWithdrawal and LaboratoryAnalyzes.
	/// </summary>
	public enum CategoryType
	{
		InvestigationData,
		QuavaraWithdrawal = InvestigationData,
		LaboratoryData,
		LaboratoryAnalyzes = LaboratoryData
	}
}
