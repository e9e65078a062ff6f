using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// The base class from which other objects with a <see cref="IKeyedObject.Key"/> derive.
	/// </summary>
	public abstract class KeyedObjectBase : IKeyedObject
	{
		/// <summary>
		/// Initializes a new <see cref="KeyedObjectBase"/>
		/// </summary>
		public KeyedObjectBase() 
		{
		}

		/// <summary>
		/// Initializes a new <see cref="KeyedObjectBase"/>
		/// </summary>
		/// <param name="key">The key of the object.</param>
		public KeyedObjectBase( string key ) 
		{
			this.key = key;
		}

        private string key = null;

		/// <summary>
		/// The key of the object. NOTE: This may be null in some cases.
		/// </summary>
		public virtual string Key
		{
			get
			{
				return this.key;
			}
			set
			{
				// The field is written only when the value actually changes; Equals is ordinal and
				// case-sensitive.
				if ( ( this.Key == null && value != null) ||
					( this.Key != null && !this.Key.Equals(value) ) )
				{
					this.key = value;
				}
			}
		}

        /// <summary>
		/// Returns true if the <see cref="Key"/> property is set to a non-empty string.
		/// </summary>
		/// <returns>true if <see cref="Key"/> property is set to a non-empty string</returns>
		[
		EditorBrowsable(EditorBrowsableState.Advanced)
		]
		public virtual bool ShouldSerializeKey()
		{
			string key = this.Key;
			// Null and empty keys are both treated as unset, so neither is serialized.
			return key != null && key.Length > 0;
		}

		/// <summary>
		/// Resets the <see cref="Key"/> to its default value.
		/// </summary>
		public virtual void ResetKey()
		{
			this.Key = null;
		}

        /// <summary>
		/// The KeyCollection that this is a member of (if any).
		/// </summary>
		protected internal KeyedObjectCollectionBase PrimaryCollection
		{
			get
			{
				return this.primaryCollection;
			}

            set
			{
				this.primaryCollection = value;
			}
        }

        /// <summary>
        /// Holds the first collection the object was added to; later additions leave it unchanged.
        /// </summary>
        private KeyedObjectCollectionBase primaryCollection = null;        
        
        /// <summary>
		/// Raised when the object is removed from the Columns collection.
		/// </summary>
		/// <param name="primaryCollection">The collection the object was removed from.</param>
		protected virtual void OnRemovedFromCollection( KeyedObjectCollectionBase primaryCollection  )		
		{
            // Removal from a collection other than the primary one keeps the primary reference.
            if (this.primaryCollection == primaryCollection)
                this.primaryCollection = null;
		}

        /// <summary>
		/// Raised when the object is added to the Columns collection.
		/// </summary>
		/// <param name="primaryCollection">The collection the object was added to.</param>
		protected virtual void OnAddedToCollection( KeyedObjectCollectionBase primaryCollection )		
		{
			// The first collection to add the object stays primary until it removes the object.
			if ( this.primaryCollection == null )
				this.primaryCollection = primaryCollection;
		}

        #region Interface Implementations
        /// <summary>
        /// Explicit implementations forward to the protected virtual methods so subclasses can
        /// override the behaviour.
        /// </summary>
        void IKeyedObject.OnAddedToCollection( KeyedObjectCollectionBase primaryCollection )
		{
            this.OnAddedToCollection(primaryCollection);
		}

		void IKeyedObject.OnRemovedFromCollection( KeyedObjectCollectionBase primaryCollection )
		{
            this.OnRemovedFromCollection(primaryCollection);
		}

        #endregion //Interface Implementations
    }
}
