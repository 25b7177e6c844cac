/*
 * Wraps a private ObservableCollection of output entries together with a Recommendation string.
 * Entries enter through the list constructor, Add or the indexer setter, and leave through
 * enumeration, the indexer or ToList. The inner collection is never exposed, so outside code
 * cannot subscribe to its change events.
 */
using Quavara.Models.Interface;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Quavara.Models.Models
{
	public class OutputModelCollection : IEnumerable
	{
		public string Recommendation { get; set; }
		private ObservableCollection<IOutputModel> _collection;
		public OutputModelCollection()
		{
			_collection = new ObservableCollection<IOutputModel>();
		}
		/// <summary>
		/// Copies entries in the given order, nulls included; a null list throws once the foreach
		/// starts.
		/// </summary>
		public OutputModelCollection(IEnumerable<IOutputModel> list) : this()
		{
			foreach(IOutputModel om in list)
			{
				_collection.Add(om);
			}
		}

		public void Add(IOutputModel model)
		{
			_collection.Add(model);
		}

		/// <summary>
		/// This is a method, not a property, and it calls LINQ's Count over the wrapped collection.
		/// </summary>
		public int Count()
		{
			return _collection.Count();
		}

		/// <summary>
		/// The non-generic enumerator delegates to the generic one, so it also skips nulls.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Enumeration skips null items, while Count, the indexer and ToList still include them.
		/// </summary>
		public IEnumerator<IOutputModel> GetEnumerator()
		{
			foreach (IOutputModel value in _collection)
				if (value == null)
					continue;
				else
					yield return value;
		}
		
		public IOutputModel this[int index] {
			get { return _collection[index]; }
			set { _collection[index] = value; }
		}

		/// <summary>
		/// Returns a new list, so changing it leaves this collection unchanged.
		/// </summary>
		public List<IOutputModel> ToList()
		{
			return _collection.ToList();
		}
	}
}
