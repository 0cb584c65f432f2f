using System;
using System.Collections;
using System.Reflection;

namespace PesLib
{
	/// <summary>
	/// Summary for IdObject.
	/// </summary>
	public class IdObject
	{
		private int m_Id; 
		/*
		 * Construstor
		 */

		public IdObject()
		{
			m_Id = -1;
		}

		public IdObject(int id)
		{
			m_Id=id;
		}

		public int Id {get{return m_Id;} set{m_Id=value;}}

		/// <summary>
		/// Duplicates the object and assigns a new Id
		/// </summary>
		public virtual IdObject Clone(int newId)
		{
			IdObject o = (IdObject)MemberwiseClone();
			o.Id = newId;
			return o;
		}

		/// <summary>
		/// Deletes the item
		/// </summary>
		/// <returns>True if ok, otherwise false</returns>
		public virtual bool Delete()
		{
			return true;
		}

		/// <summary>
		/// Creates an Id object by its type
		/// </summary>
		/// <param name="type">Id Type</param>
		/// <param name="newId">The Id</param>
		/// <returns></returns>
		public static IdObject Create(Type type, int newId)
		{
			ConstructorInfo c = type.GetConstructor(new Type[] { typeof(int) } );
			if (c == null) return null;
			object [] newObject = new object[1] {newId};
			return (IdObject)c.Invoke(newObject);
		}
	}

	/// <summary>
	/// Internal use only
	/// </summary>
	public class IdObjectComparer : IComparer
	{	
		/// <summary>
		/// Orders by ascending Id, giving a negative, zero or positive result.
		/// </summary>
		int IComparer.Compare(object x, object y)
		{
			return ((IdObject)x).Id - ((IdObject)y).Id;
		}
	}
}
