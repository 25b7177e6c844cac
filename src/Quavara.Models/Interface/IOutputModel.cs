namespace Quavara.Models.Interface
{
	/// <summary>
	/// One output of the calculation script: its key and its value.
	/// </summary>
	public interface IOutputModel
	{
		string Name { get; set; }
		string Value { get; set; }
	}
}
