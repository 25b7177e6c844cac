/*
 * Carries one named output value and fills its display name, comment and group from
 * OutputInformation for the given module.
 */
namespace Quavara.Models.Models
{
	public class OutputModel : Interface.IOutputModel
	{
		public OutputModel() 
		{

		}

		public OutputModel(string name, string value, ModuleType moduleType) : this()
		{
			Name = name;
			Value = value;
			Module = moduleType;
			// Get runs once for each of the three fields with the same name and module; if it
			// returns null, all three labels stay null.
			DisplayName = OutputInformation.Get(Name, moduleType)?.DisplayName;
			Comment = OutputInformation.Get(Name, moduleType)?.Comment;
			Group = OutputInformation.Get(Name, moduleType)?.Group;
		}
		public string DisplayName { get; set; }
		public string Comment { get; set; }
		public string Name { get; set; }
		public string Value { get; set; }
		public string Group { get; set; }
		public ModuleType Module { get; set; }

	}
}
