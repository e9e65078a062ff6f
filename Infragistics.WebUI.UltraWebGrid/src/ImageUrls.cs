using System;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Drawing.Design;
using Infragistics.WebUI.Design;
using Infragistics.WebUI.Shared.Util;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Container for all image related properties.
	/// </summary>
	public class ImageUrls : IStateManager
	{

		/// <summary>
		/// Default folder used when the view state holds no "ImageDirectory" entry. Setting an
		/// image to a path that starts with "/", "./", "../" or "~" bypasses this folder entirely.
		/// </summary>
		internal const string imageDirectoryDefault		= "/ig_common/Images/";
		internal const string IMG_blankImage = "ig_tblBlank.gif";
		internal const string IMG_fixedHeaderOffImage = "ig_tblFixedOff.gif";
		internal const string IMG_fixedHeaderOnImage = "ig_tblFixedOn.gif";
		internal const string IMG_groupByImage = "ig_tblGroupBy.gif";
		internal const string IMG_collapseImage = "ig_tblMinus.gif";
		internal const string IMG_newRowImage = "ig_tblNewrow.gif";
		internal const string IMG_groupDownArrow = "ig_tblPimgDn.gif";
		internal const string IMG_groupUpArrow = "ig_tblPimgUp.gif";
		internal const string IMG_expandImage = "ig_tblPlus.gif";
		internal const string IMG_sortAscending = "ig_tblSortAsc.gif";
		internal const string IMG_sortDescending = "ig_tblSortDesc.gif";
		internal const string IMG_currentRowImage = "ig_tblTri.gif";
		internal const string IMG_currentEditRowImage = "ig_tblTriEdit.gif";
		internal const string IMG_unGroupByImage = "ig_tblUnGroupBy.gif";
		
		/// <summary>
		/// Each property falls back to its own default below, so an unset property never reads back
		/// as null. Changing one of these constants changes both the designer default and the
		/// rendered image.
		/// </summary>
		internal const string blankImageDefault = "ig_tblBlank.gif";
		internal const string fixedHeaderOffImageDefault = "ig_tblFixedOff.gif";
		internal const string fixedHeaderOnImageDefault = "ig_tblFixedOn.gif";
		internal const string groupByImageDefault = IMG_groupByImage;
		internal const string collapseImageDefault		= IMG_collapseImage;
		internal const string newRowImageDefault		= IMG_newRowImage;
		internal const string groupDownArrowDefault		= IMG_groupDownArrow;
		internal const string groupUpArrowDefault		= IMG_groupUpArrow;
		internal const string expandImageDefault		= IMG_expandImage;
		internal const string sortAscendingDefault		= IMG_sortAscending;
		internal const string sortDescendingDefault		= IMG_sortDescending;
		internal const string currentRowImageDefault	= IMG_currentRowImage;			
		internal const string currentEditRowImageDefault = IMG_currentEditRowImage;			
		internal const string unGroupByImageDefault		= IMG_unGroupByImage;
		

		
		/// <summary>
		/// Remembers that tracking was requested even before the bag exists, so a bag created later
		/// still starts tracking.
		/// </summary>
		private bool _isTrackingViewState;
		private StateBag _viewState;
		
		/// <summary>
		/// Owner grid. It is null until the grid assigns it, so design-time change notification and
		/// URL resolution against the grid must tolerate that.
		/// </summary>
		internal UltraWebGrid grid = null;

		/// <summary>
		/// Constructor for ImageUrls
		/// </summary>
		public ImageUrls()
		{
		}

		/// <summary>
		/// Returns an empty string, so a property grid shows no summary text for this nested
		/// object.
		/// </summary>
		public override string ToString()
		{
			return "";
		}
		

		#region image properties


		/// <summary>
		/// The directory under which all images are stored.  Defaults to "/ig_common/Images/".
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_ImageDirectory"),
		DefaultValue( imageDirectoryDefault ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string ImageDirectory
		{
			get
			{
				// Only values actually stored in the view state are persisted. Reading the default
				// stores nothing.
				object o = ViewState[ "ImageDirectory" ];
				if ( o != null )
					return (string)o;
				else
					return imageDirectoryDefault;
			}
			set 
			{
				string newValue= value;
                                // A null assignment is ignored and leaves the previous directory
                                // in place. Unlike the image setters, this setter does not throw
                                // on null.
                                if (newValue == null)	// nothing to do
					return;
				
				// convert backslashes to forward slashes
				newValue = newValue.Replace('\\', '/');
				// if the value is not blank, make sure there is a trailing slash
				if (newValue != null && newValue.Length > 0 && ! newValue.EndsWith("/") )
					newValue = GridRendererBase.concat( new StringBuilder(), new string[] {newValue,"/"});
				
				ViewState[ "ImageDirectory" ] = newValue;
				// Change notification is raised only in design mode. It lets the designer persist
				// the edit, and it relies on grid being set.
				if ( grid != null && grid.IsDesign )
					RaiseComponentChanged();
			}
		}



		/// <summary>
		/// Gets or sets the name of the collapse image (-)
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_CollapseImage"),
		DefaultValue( IMG_collapseImage ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string CollapseImage
		{
			get 
			{
				object o = ViewState["CollapseImage"];
				if (o != null)
					return (string)o;					
				else return collapseImageDefault;
			}
			set 
			{
				string newValue = value;
				// convert backslashes to forward slashes
				newValue = newValue.Replace('\\', '/');
				ViewState["CollapseImage"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		/// <summary>
		/// Resolves an image name to a URL. A value starting with "/", "./", "../" or "~" is
		/// resolved as its own path, ignoring ImageDirectory. A null or empty value is replaced by
		/// defImg. Any other value is appended to the resolved ImageDirectory. For example, "x.gif"
		/// with the default folder yields the resolved "/ig_common/Images/" followed by "x.gif".
		/// </summary>
		private string LocalImgPath(string img, string defImg)
		{
			if (img != null)
			{
				// The rooted-path check runs before the empty check, so the default image is never
				// treated as a rooted path.
				if (img.StartsWith("/") || img.StartsWith("./") || img.StartsWith("../") || img.StartsWith("~"))
				{ 	// do not resolve using imagedirectory
					return Shared.Util.ClientScript.ResolveUrl(img, grid);
				}
			}
			if (img == null || img == "")
			{	img = defImg;
			}
			
			// The getter never returns null, because it falls back to the default. Assigning ""
			// here would store an empty directory in the view state.
			if (ImageDirectory == null)
				ImageDirectory = "";
		
			// Plain concatenation: it relies on ImageDirectory ending in "/" or being empty, which
			// the setter guarantees for values set through it.
			return Shared.Util.ClientScript.ResolveImageDirectory( ImageDirectory, grid ) + img;				
		}
		
		/// <summary>
		/// Gets the resolved path of the collapse image (-)
		/// </summary>
		internal string CollapseImageResolved
		{	
			get 
			{	
				return LocalImgPath(CollapseImage, collapseImageDefault);				
			}
		}

		/// <summary>
		/// Gets or sets the name of the expand image (+)
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_ExpandImage"),
		DefaultValue( IMG_expandImage ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string ExpandImage
		{
			get 
			{
				object o = ViewState["ExpandImage"];
				if (o != null)
					return (string)o;					
				else  return expandImageDefault;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["ExpandImage"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		/// <summary>
		/// Gets the resolved path of the expand image (+)
		/// </summary>
		internal string ExpandImageResolved
		{	
			get 
			{	
				return LocalImgPath(ExpandImage, expandImageDefault);				
			}
		}

		/// <summary>
		/// A property for getting or setting the row indicator image of the current row.
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_CurrentRowImage"),
		DefaultValue( IMG_currentRowImage ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string CurrentRowImage
		{
			get 
			{
				object o = ViewState["CurrentRowImage"];
				if (o != null)
					return (string)o;
				else
					return currentRowImageDefault;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["CurrentRowImage"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		internal string CurrentRowImageResolved
		{
			get 
			{
				return LocalImgPath(CurrentRowImage, currentRowImageDefault);		
			}
		}

		/// <summary>
		/// A property for getting or setting the row indicator image of the current row when editing.
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_CurrentEditRowImage"),
		DefaultValue( IMG_currentEditRowImage),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string CurrentEditRowImage
		{
			get 
			{
				object o = ViewState["CurrentEditRowImage"];
				if (o != null)
					return (string)o;
				else
					return currentEditRowImageDefault;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["CurrentEditRowImage"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		internal string CurrentEditRowImageResolved
		{
			get 
			{
				return LocalImgPath(CurrentEditRowImage, currentEditRowImageDefault);		
			}
		}

		/// <summary>
		/// A property for getting or setting the row indicator image of the new row in addnew mode.
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_NewRowImage"),
		DefaultValue( IMG_newRowImage ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string NewRowImage
		{
			get 
			{
				object o = ViewState["NewRowImage"];
				if (o != null)
					return (string)o;
				else
					return newRowImageDefault;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["NewRowImage"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		internal string NewRowImageResolved
		{
			get 
			{
				return LocalImgPath(NewRowImage, newRowImageDefault);					
			}
		}


		/// <summary>
		/// The image on header cells where groupby is available.
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_GroupByImage"),
		DefaultValue( IMG_groupByImage ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string GroupByImage
		{
			get 
			{
				object o = ViewState["GroupByImage"];
				if (o != null)
					return (string)o;
				else
					return groupByImageDefault ;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["GroupByImage"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		internal string GroupByImageResolved
		{
			get 
			{
				return LocalImgPath(GroupByImage, groupByImageDefault );					
			}
		}


		/// <summary>
		/// The image on header cells where ungroupby is available.
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_UnGroupByImage"),
		DefaultValue( IMG_unGroupByImage ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string UnGroupByImage
		{
			get 
			{
				object o = ViewState["UnGroupByImage"];
				if (o != null)
					return (string)o;
				else
					return unGroupByImageDefault ;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["UnGroupByImage"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		internal string UnGroupByImageResolved
		{
			get 
			{
				return LocalImgPath(UnGroupByImage, unGroupByImageDefault );					
			}
		}
		

		/// <summary>
		/// Gets or sets the name of the group-row down arrow image
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_GroupDownArrow"),
		DefaultValue( IMG_groupDownArrow ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string GroupDownArrow
		{
			get 
			{
				object o = ViewState["GroupDownArrow"];
				if (o != null)
					return (string)o;
				else
					return groupDownArrowDefault;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["GroupDownArrow"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		internal string GroupDownArrowResolved
		{
			get 
			{
				return LocalImgPath(GroupDownArrow, groupDownArrowDefault);					
			}
		}

		/// <summary>
		/// Gets or sets the name of the group-row up arrow image
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_GroupUpArrow"),
		DefaultValue( IMG_groupUpArrow ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string GroupUpArrow
		{
			get 
			{
				object o = ViewState["GroupUpArrow"];
				if (o != null)
					return (string)o;
				else
					return groupUpArrowDefault;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["GroupUpArrow"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		internal string GroupUpArrowResolved
		{
			get 
			{
				return LocalImgPath(GroupUpArrow, groupUpArrowDefault);					
			}
		}

		/// <summary>
		/// A property for getting or setting the name of the ascending sort order image.
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_SortAscending"),
		DefaultValue( IMG_sortAscending ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string SortAscending
		{
			get 
			{
				object o = ViewState["SortAscending"];
				if (o != null)
					return (string)o;
				else
					return sortAscendingDefault;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["SortAscending"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		internal string SortAscendingResolved
		{
			get 
			{
				return LocalImgPath(SortAscending, sortAscendingDefault);				
			}
		}

		/// <summary>
		/// A property for getting or setting the name of the descending sort order image.
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_SortDescending"),
		DefaultValue( IMG_sortDescending ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string SortDescending
		{
			get 
			{
				object o = ViewState["SortDescending"];
				if (o != null)
					return (string)o;
				else
					return sortDescendingDefault;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["SortDescending"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		internal string SortDescendingResolved
		{
			get 
			{
				return LocalImgPath(SortDescending, sortDescendingDefault);			
			}
		}

		/// <summary>
		/// Used to get or set the image used to fill in midsize spaces
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_BlankImage"),
		DefaultValue( IMG_blankImage ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string BlankImage
		{
			get 
			{
				object o = ViewState["BlankImage"];
				if (o != null)
					return (string)o;
				else
					return blankImageDefault;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["BlankImage"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		internal string BlankImageResolved
		{
			get 
			{
				return LocalImgPath(BlankImage, blankImageDefault);					
			}
		}

		/// <summary>
		/// Used to get or set the image used to fill in the cell to the left of the header row that contains the column headers
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_RowLabelBlankImage"),
		DefaultValue( IMG_blankImage ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string RowLabelBlankImage
		{
			get 
			{
				object o = ViewState["RowLabelBlankImage"];
				if (o != null)
					return (string)o;
				else
					return blankImageDefault;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["RowLabelBlankImage"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		internal string RowLabelBlankImageResolved
		{
			get 
			{
				return LocalImgPath(RowLabelBlankImage, blankImageDefault);					
			}
		}
		

		/// <summary>
		/// Used to set or get the image in the upper left corner of the grid
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_GridCornerImage"),
		DefaultValue( IMG_blankImage ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string GridCornerImage
		{
			get 
			{
				object o = ViewState["GridCornerImage"];
				if (o != null)
					return (string)o;
				else
					return IMG_blankImage;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["GridCornerImage"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		internal string GridCornerImageResolved
		{
			get 
			{
				return LocalImgPath(GridCornerImage, IMG_blankImage);					
			}
		}
		
		/// <summary>
		/// Used to set or get the image used to indicate that fixedheader is off
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_FixedHeaderOffImage"),
		DefaultValue( IMG_fixedHeaderOffImage ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string FixedHeaderOffImage
		{
			get 
			{
				object o = ViewState["FixedHeaderOffImage"];
				if (o != null)
					return (string)o;
				else
					return fixedHeaderOffImageDefault;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["FixedHeaderOffImage"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		
		internal string FixedHeaderOffImageResolved
		{
			get 
			{
				return LocalImgPath(FixedHeaderOffImage, fixedHeaderOffImageDefault);					
			}
		}
		
		/// <summary>
		/// Used to set or get the image used to indicate that fixedheader is on
		/// </summary>
		[
		LocalizedDescription("LD_ImageUrls_P_FixedHeaderOnImage"),
		DefaultValue( IMG_fixedHeaderOnImage ),
		NotifyParentProperty(true),
		Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))
		]
		public string FixedHeaderOnImage
		{
			get 
			{
				object o = ViewState["FixedHeaderOnImage"];
				if (o != null)
					return (string)o;
				else
					return fixedHeaderOnImageDefault;
			}
			set 
			{
				string newValue = value;
				newValue = newValue.Replace('\\', '/');
				ViewState["FixedHeaderOnImage"] = newValue;
				if ( grid != null && grid.IsDesign ) RaiseComponentChanged();
			}
		}

		
		internal string FixedHeaderOnImageResolved
		{
			get 
			{
				return LocalImgPath(FixedHeaderOnImage, fixedHeaderOnImageDefault);					
			}
		}
		
		#endregion


		/// <summary>
		/// Assumes grid is non-null. All callers check for this first.
		/// </summary>
		private void RaiseComponentChanged()
		{
			grid.RaiseComponentChanged();
		}


		/// <summary>
		/// Reset everything to defaults
		/// </summary>
		public void Reset()
		{
			_viewState = null;
		}

		/// <summary>
		/// Copies through the public setters. The clone has no grid, so it raises no design-time
		/// notification until one is assigned.
		/// </summary>
		public ImageUrls Clone()
		{
			ImageUrls newImageUrls = new ImageUrls();
			newImageUrls.CopyFrom(this);
			return newImageUrls;
		}

		/// <summary>
		/// Returns early on self-copy. Every value is read through the getters, so defaults are
		/// written into this bag as explicit entries and will then be persisted as view state.
		/// </summary>
		public ImageUrls CopyFrom(ImageUrls passin)	{
			if (passin == this) return this;

			this.CollapseImage = passin.CollapseImage;
			this.ExpandImage = passin.ExpandImage;
			// The directory setter normalizes the value again. Because stored directories already
			// end in "/", this does not add a second slash.
			this.ImageDirectory = passin.ImageDirectory;
			this.NewRowImage = passin.NewRowImage;
			this.CurrentRowImage = passin.CurrentRowImage;
			this.CurrentEditRowImage = passin.CurrentEditRowImage;
			this.GroupByImage = passin.GroupByImage;
			this.UnGroupByImage = passin.UnGroupByImage;
			this.GroupDownArrow = passin.GroupDownArrow;
			this.GroupUpArrow = passin.GroupUpArrow;
			this.SortAscending = passin.SortAscending;
			this.SortDescending = passin.SortDescending;
			this.BlankImage = passin.BlankImage;
			this.RowLabelBlankImage = passin.RowLabelBlankImage;
			this.GridCornerImage = passin.GridCornerImage;
			this.FixedHeaderOffImage = passin.FixedHeaderOffImage;
			this.FixedHeaderOnImage = passin.FixedHeaderOnImage;
			return this;
		}

		/// <summary>
		/// A StateBag containing this object's state.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected StateBag ViewState
		{
			get
			{
				if (_viewState == null)
				{
					// With ignoreCase set to false, keys are case-sensitive. Every getter and
					// setter must use the exact same key spelling.
					_viewState = new StateBag(false);
					if (_isTrackingViewState)
					{
						((IStateManager)_viewState).TrackViewState();
					}
				}

				return _viewState;
			}
		}

		bool IStateManager.IsTrackingViewState
		{
			get { return _isTrackingViewState; }
		}

		/// <summary>
		/// Goes through the ViewState property, so a bag is created and tracking is applied before
		/// the saved values are loaded.
		/// </summary>
		void IStateManager.LoadViewState(object savedState)
		{
			((IStateManager)ViewState).LoadViewState(savedState);
		}

		object IStateManager.SaveViewState()
		{
			// When no bag was ever created, there is nothing to save, and null is returned.
			if (_viewState != null)
			{
				return  ((IStateManager)_viewState).SaveViewState();
			}
			return null;
		}

		void IStateManager.TrackViewState()
		{
			_isTrackingViewState = true;
			// When no bag exists yet, the flag alone is enough, because the ViewState getter
			// applies tracking when it creates the bag.
			if (_viewState != null)
			{
				((IStateManager)_viewState).TrackViewState();
			}
		}	
		
	}
	
}
