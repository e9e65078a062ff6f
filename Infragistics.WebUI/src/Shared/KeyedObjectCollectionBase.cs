using System;
using System.Collections;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// An object that a <see cref="KeyedObjectCollectionBase"/> can hold and find by its key.
	/// </summary>
	public interface IKeyedObject
	{
		string Key { get; set; }

		void OnAddedToCollection( KeyedObjectCollectionBase primaryCollection );

		void OnRemovedFromCollection( KeyedObjectCollectionBase primaryCollection );
	}

	/// <summary>
	/// The base class of collections whose items are reached by index or by key.
	/// </summary>
	public abstract class KeyedObjectCollectionBase : ICollection
	{
		private ArrayList list = new ArrayList();

		/// <summary>
		/// Indicates whether the collection is read only.
		/// </summary>
		public abstract bool IsReadOnly { get; }

		public int Count { get { return this.list.Count; } }

		protected object GetItem( int index )
		{
			return this.list[index];
		}

		/// <summary>
		/// The item with the key, or null. Keys are compared without regard to case.
		/// </summary>
		protected object GetItem( string key )
		{
			int index = FindIndex( key );
			return index < 0 ? null : this.list[index];
		}

		public bool Exists( string key )
		{
			return FindIndex( key ) >= 0;
		}

		private int FindIndex( string key )
		{
			for ( int i = 0; i < this.list.Count; i++ )
			{
				string itemKey = ((IKeyedObject)this.list[i]).Key;
				if ( itemKey != null && string.Compare( itemKey, key, StringComparison.OrdinalIgnoreCase ) == 0 )
					return i;
			}
			return -1;
		}

		public int IndexOf( object item )
		{
			return this.list.IndexOf( item );
		}

		public bool Contains( object item )
		{
			return this.list.Contains( item );
		}

		protected int InternalAdd( IKeyedObject item )
		{
			if ( this.IsReadOnly )
				throw new NotSupportedException();
			int index = this.list.Add( item );
			item.OnAddedToCollection( this );
			return index;
		}

		/// <summary>Puts the item at the index.</summary>
		protected void InternalInsert( int index, IKeyedObject item )
		{
			if ( this.IsReadOnly )
				throw new NotSupportedException();
			this.list.Insert( index, item );
			item.OnAddedToCollection( this );
		}

		public void RemoveAt( int index )
		{
			if ( this.IsReadOnly )
				throw new NotSupportedException();
			IKeyedObject item = (IKeyedObject)this.list[index];
			this.list.RemoveAt( index );
			item.OnRemovedFromCollection( this );
		}

		public IEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		void ICollection.CopyTo( Array array, int index ) { this.list.CopyTo( array, index ); }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this.list.SyncRoot; } }
	}
}
