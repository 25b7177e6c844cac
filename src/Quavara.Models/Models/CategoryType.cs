namespace Quavara.Models.Models
{
	/// <summary>
	/// Splits a module's inputs into investigation and laboratory data.
	/// </summary>
	public enum CategoryType
	{
		InvestigationData,
		LaboratoryData
	}
}
