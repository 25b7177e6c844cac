/*
 * Holds one input datum with its names, value, type, unit and grouping data. Of all its properties
 * only Value notifies bound listeners through PropertyChanged, and only when the new string
 * differs; the rest change silently.
 */
using Quavara.Models.Interface;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Quavara.Models.Models
{
	public class DataModel : IData, INotifyPropertyChanged
	{
		public DataModel(int index, string inputName, string outputName, string value, ValueTypes valueType, string unit, string comment, string group, ModuleType module, CategoryType? categoryType = null, bool? required = false, bool IsNonCoreData = false) 
		{
			Index = index;
			InputName = inputName;
			OutputName = outputName;
			// This goes through the setter, but no handler can be attached while the constructor
			// runs, so no event fires here.
			Value = value;
			ValueType = valueType;
			Unit = unit;
			Comment = comment;
			Group = group;
			Module = module;
			Category = categoryType;
			Required = required;
			// The parameter has the same name as the property, so this. is needed to assign the
			// property rather than the parameter itself.
			this.IsNonCoreData = IsNonCoreData;
		}

		public int Index { get; set; }
		public string InputName { get; set; }
		public string OutputName { get; set; }

		private string _value = string.Empty;
		public string Value
		{
			get { return _value; }
			set 
			{
				// String != compares by value, so assigning an equal string raises no event.
				if(_value != value)
				{
					_value = value;
					OnPropertyChanged();
				}
			}
		}
		public ValueTypes ValueType { get; set; }
		public string Unit { get; set; }
		public string Comment { get; set; }
		public string Group { get; set; }
		public CategoryType? Category { get; set; }
		public ModuleType Module { get; set; }
		public bool? Required { get; set; }
		public bool IsNonCoreData { get; set; }

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName fills name with the calling member, so the Value setter reports "Value"
		/// without passing it.
		/// </summary>
		protected void OnPropertyChanged([CallerMemberName] string name = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}
