/*
 * Describes how an output field is labelled: its display name, comment and group within a module.
 */
namespace Quavara.Models.Models
{
	public class OutputInformationModel
	{
		public string Name { get; set; }
		public string DisplayName { get; set; }
		public string Comment { get; set; }
		public string Group { get; set; }
		public ModuleType Module { get; set; }

		/// <summary>
		/// A null comment or group becomes an empty string, so objects made here never start with a
		/// null Comment or Group.
		/// </summary>
		public static OutputInformationModel Create(ModuleType moduleType, string name, string displayName, string comment = null, string group = null)
		{
			return new OutputInformationModel()
			{
				Module = moduleType,
				Name = name,
				DisplayName = displayName,
				Comment = comment == null ? string.Empty : comment,
				Group = group == null ? string.Empty : group
			};
		}
	}
}
