using System.Collections.Generic;
using System.Linq;

namespace Quavara.Models.Models
{
	/// <summary>
	/// Pairs each mineral input key with the metal input key that holds the same measure. Keys with
	/// no counterpart (Accessibility, Pb, FreeLime) cannot be synchronised.
	/// </summary>
	public class SynchronizationMineralMetalModel
	{
		private static readonly Dictionary<string, string> _mineralToMetal = new Dictionary<string, string>
		{
			{ InputConstant.CST_MINERAL_TONNAGE, InputConstant.CST_METAL_TONNAGE },
			{ InputConstant.CST_MINERAL_HAZARDNESS, InputConstant.CST_METAL_HAZARDNESS },
			{ InputConstant.CST_MINERAL_STEEL, InputConstant.CST_METAL_STEEL },
			{ InputConstant.CST_MINERAL_AL, InputConstant.CST_METAL_ALSCRAP },
			{ InputConstant.CST_MINERAL_ZNSCRAP, InputConstant.CST_METAL_ZNSCRAP },
			{ InputConstant.CST_MINERAL_PBSCRAP, InputConstant.CST_METAL_PBSCRAP },
			{ InputConstant.CST_MINERAL_SIZE, InputConstant.CST_METAL_SIZE },
			{ InputConstant.CST_MINERAL_MICROSIZE, InputConstant.CST_METAL_MICROSIZE },
			{ InputConstant.CST_MINERAL_FE, InputConstant.CST_METAL_FE },
			{ InputConstant.CST_MINERAL_FEMETAL, InputConstant.CST_METAL_FE_METAL },
			{ InputConstant.CST_MINERAL_ZNGRADE, InputConstant.CST_METAL_ZN_GRADE },
			{ InputConstant.CST_MINERAL_C, InputConstant.CST_METAL_C_GRADE },
			{ InputConstant.CST_MINERAL_S, InputConstant.CST_METAL_S_GRADE },
			{ InputConstant.CST_MINERAL_CU, InputConstant.CST_METAL_CU_GRADE },
			{ InputConstant.CST_MINERAL_AL2O3, InputConstant.CST_METAL_AL2O3 },
			{ InputConstant.CST_MINERAL_CAO, InputConstant.CST_METAL_CAO_GRADE },
			{ InputConstant.CST_MINERAL_SIO2, InputConstant.CST_METAL_SIO2_GRADE },
			{ InputConstant.CST_MINERAL_MGO, InputConstant.CST_METAL_MGO_GRADE },
			{ InputConstant.CST_MINERAL_CR2O3, InputConstant.CST_METAL_CR2O3_GRADE },
			{ InputConstant.CST_MINERAL_ZRO, InputConstant.CST_METAL_ZRO_GRADE },
			{ InputConstant.CST_MINERAL_CL, InputConstant.CST_METAL_CL_GRADE }
		};

		/// <summary>
		/// True for a mineral key or a metal key that has a counterpart on the other side.
		/// </summary>
		public bool CanBeSync(string key)
		{
			return _mineralToMetal.ContainsKey(key) || _mineralToMetal.ContainsValue(key);
		}

		/// <summary>
		/// The metal key for a mineral key, or null when there is none.
		/// </summary>
		public string GetMetalProperty(string mineralKey)
		{
			return _mineralToMetal.TryGetValue(mineralKey, out var metalKey) ? metalKey : null;
		}

		/// <summary>
		/// The mineral key for a metal key, or null when there is none.
		/// </summary>
		public string GetMineralProperty(string metalKey)
		{
			return _mineralToMetal.FirstOrDefault(x => x.Value == metalKey).Key;
		}
	}
}
