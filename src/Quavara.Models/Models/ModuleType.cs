namespace Quavara.Models.Models
{
	/// <summary>
	/// The five modules.
	/// </summary>
	public enum ModuleType
	{
		Geophysics,
		Excavation,
		Mineral,
		Metal,
		Ecocatalyst
	}
}
