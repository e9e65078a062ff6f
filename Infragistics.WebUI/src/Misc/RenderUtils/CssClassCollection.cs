#region Using Directives
using System;
#endregion

namespace Infragistics.WebUI.Misc.RenderUtils
{
	#region CssClassCollection Class
	/// <summary>
	/// A collection containing the CSS style classes used by a control.
	/// </summary>
	internal class CssClassCollection : Infragistics.WebUI.Shared.KeyedObjectCollectionBase
	{
		/// <summary>
		/// Indicates whether the collection is read only.
		/// Added to support the KeyedObjectCollectionBase.
		/// Will always be false.
		/// </summary>
		public override bool IsReadOnly { get { return false; } }

		/// <summary>
		/// Accesses the items by their key or index.
		/// </summary>
		public CssStyleClass this[ Object keyOrIndex ] { get {
			// An int key is treated as a position; any other key is looked up by its string form.
			// An out-of-range index or unknown key yields null rather than throwing.
			if ( keyOrIndex is int )
			{
				int index = (int) keyOrIndex;
				if ( ( 0 > index ) || ( index > ( base.Count - 1 ) ) )
					return null;
				return base.GetItem( index ) as CssStyleClass;
			}
			else
			{
				String key = keyOrIndex.ToString();
				if ( !base.Exists( key ) )
					return null;
				return base.GetItem( key ) as CssStyleClass;
			}
		} }

		/// <summary>
		/// Adds a Style to the collection.
		/// </summary>
		public CssStyleClass Add( CssStyleClass newClass )
		{
			// Returns the same instance so callers can add and keep a reference in one step.
			base.InternalAdd( newClass );
			return newClass;
		}

		/// <summary>
		/// Removes a Style from the collection.
		/// </summary>
		public CssStyleClass Remove( CssStyleClass classToRemove )
		{
			// Returns null when the class is not held, so a double remove is harmless.
			if ( base.Contains( classToRemove ) )
			{
				base.RemoveAt( base.IndexOf( classToRemove ) );
				return classToRemove;
			}
			return null;
		}

		/// <summary>
		/// Removes a Style from the collection getting it by Key.
		/// </summary>
		public CssStyleClass RemoveAt( String key )
		{
			// A missing key returns null, which lets renderers remove a region that may already be
			// gone.
			if ( base.Exists( key ) )
			{
				CssStyleClass styleToRemove = this[ key ];
				return Remove( styleToRemove );
			}
			return null;
		}
	}
	#endregion
}
