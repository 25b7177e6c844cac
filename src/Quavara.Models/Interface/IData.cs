namespace Quavara.Models.Interface
{
	/// <summary>
	/// Marker for an input row (DataModel).
	/// </summary>
	public interface IData
	{
	}
}
