using System;
using System.Collections;

namespace PesLib
{
	/// <summary>
	/// The base of every list: an ArrayList of IdObject. Lookups walk the list, so they also work
	/// on lists that are never sorted and on lists whose Ids repeat.
	/// </summary>
	public class IdArrayList : ArrayList
	{
		/// <summary>
		/// Lookups go by Id alone, so the element type is not kept.
		/// </summary>
		public IdArrayList(Type type)
		{
		}

		/// <summary>
		/// Gives the first element with this Id, or null.
		/// </summary>
		public IdObject SearchId(int id)
		{
			foreach (IdObject o in this)
			{
				if (o.Id == id)
					return o;
			}
			return null;
		}

		public IdObject SearchId(IdObject o)
		{
			return SearchId(o.Id);
		}

		public void SortId()
		{
			Sort(new IdObjectComparer());
		}

		/// <summary>
		/// The base list has nothing to filter by, so it gives itself.
		/// </summary>
		public virtual IdArrayList Filter(IdObject filter)
		{
			return this;
		}
	}
}
