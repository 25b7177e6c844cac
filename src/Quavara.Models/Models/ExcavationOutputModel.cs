/*
 * Adds added cost, difficulty and recommendation strings to an output entry, and fixes the module
 * to Excavation so the base constructor looks up excavation metadata.
 */
using Quavara.Models.Interface;

namespace Quavara.Models.Models
{
	public class ExcavationOutputModel : OutputModel
	{
		public ExcavationOutputModel()
		{

		}
		public ExcavationOutputModel(string name, string value, string addedCost, string difficulty, string recommendation) : base(name, value, ModuleType.Excavation)
		{
			AddedCost = addedCost;
			Difficulty = difficulty;
			Recommendation = recommendation;
		}
		public string AddedCost { get; set; }
		public string Difficulty { get; set; }
		public string Recommendation { get; set; }
	}
}
