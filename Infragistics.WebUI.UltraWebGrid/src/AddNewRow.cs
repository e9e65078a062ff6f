using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Design;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.Shared;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.WebUI.UltraWebGrid
{
    #region AddNewRow

	/// <summary>
	/// Object used primarily to configure the 'AddNewRow'.
	/// </summary>
	[ TypeConverter (typeof(ExpandableObjectConverter) )]
    public class AddNewRow : WebComponentBase
    {
        #region Private Variables

        /// <summary>
        /// Set only for a layout-level default row; a band's row reaches its layout through Band.
        /// </summary>
        private UltraGridLayout     lo = null;
        private UltraGridBand		band = null;
		private GridItemStyle		style = null;

		private GridItemStyle styleMerged = null;

        #endregion Private Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="AddNewRow"/>.
        /// </summary>
        public AddNewRow() : base() 
        {
        }
				
        #endregion Constructor
        
        #region Private Properties

        [ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        internal UltraGridLayout Layout
        {
            get
            {
                // A band's layout wins over lo, so rows attached to a band ignore the stored lo.
                if (null != this.Band) return this.Band.Layout;
                return this.lo;
            }

            set
            {
                this.lo = value;
            }
        }

        [ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        internal UltraGridBand Band
        {
            get { return this.band; }
            set { this.band = value; }
        }

        #endregion Private Properties
        #region Public Prpoerties

        #region Visible

		/// <summary>
		/// Returns or sets a value indicating whether the AddNew row should be displayed only for the first band, all bands, or no bands.
		/// </summary>
		[ DefaultValue(AddNewRowVisible.No), NotifyParentProperty(true), LocalizedDescription("LD_AddNewRow_P_Visible") ]
		public AddNewRowVisible Visible         
		{
			get
			{
				if (null != this.ViewState["Visible"]) return (AddNewRowVisible)this.ViewState["Visible"];
				// With lo set, an unset value reads as No; without it, NotSet lets the layout
				// default decide.
				if (null != this.lo) return AddNewRowVisible.No;
				return AddNewRowVisible.NotSet;
			}

			set
			{
				this.ViewState["Visible"] = value;
			}
		}

        internal AddNewRowVisible VisibleResolved
        {
            get
            {
                // Only a row attached to a band uses its own value; otherwise the layout default
                // applies, falling back to No.
                if ((null != this.Band) && 
                    (this.Visible != AddNewRowVisible.NotSet))
                {
                    return this.Visible;
                }
                if ((null != this.Layout) && 
                    (this.Layout.AddNewRowDefault.Visible != AddNewRowVisible.NotSet))
                {
                    return this.Layout.AddNewRowDefault.Visible;
                }
                return AddNewRowVisible.No;
            }
        }

        #endregion Visible
        #region View

		/// <summary>
		/// Returns or sets a value indicating whether the AddNew row should be displayed at the top or bottom.
		/// </summary>
		[   NotifyParentProperty(true)
		,   DefaultValue(AddNewRowView.Bottom)
        , LocalizedDescription("LD_AddNewRow_P_View")
		]
		public AddNewRowView View         
		{
			get
			{
				if (null != this.ViewState["View"]) return (AddNewRowView)this.ViewState["View"];
				// Same rule as Visible: the layout-level row reports Bottom, a band row reports
				// NotSet so the default can apply.
				if (null != this.lo) return AddNewRowView.Bottom;
				return AddNewRowView.NotSet;
			}

			set
			{
				this.ViewState["View"] = value;
			}
		}

        internal AddNewRowView ViewResolved
        {
            get
            {
                // A band row's own view comes first, then the layout default, then Bottom.
                if ((null != this.Band) && 
                    (this.View != AddNewRowView.NotSet))
                {
                    return this.View;
                }
                if ((null != this.Layout) && 
                    (this.Layout.AddNewRowDefault.View != AddNewRowView.NotSet))
                {
                    return this.Layout.AddNewRowDefault.View;
                }
                return AddNewRowView.Bottom;
            }
        }

        #endregion View
		#region Style
  
		/// <summary>
		/// Returns a reference to a <B>GridItemStyle</B> object that controls the appearance of the "Add New" row in the grid.
		/// </summary>
		/// <remarks>
		/// <p>This <b>GridItemStyle</b> object controls the appearance of the <b>AddNewRow</b>. To determine whether attributes have been set for this property, use the <b>HasStyle</b> property.</p>
		/// <p><note type="note">If the <b>AddNewRow</b> is not on the grid when its properties are being persisted, the <b>HeaderStyle</b> property will not persist either.</note></p>
		/// </remarks>
		[   
        LocalizedCategory("LC_Appearance"),
        Editor("Infragistics.WebUI.Design.StyleEditor, " + AssemblyRef.Design, typeof(UITypeEditor)),
		NotifyParentProperty(true), 
		PersistenceMode(PersistenceMode.InnerProperty),
        LocalizedDescription("LD_AddNewRow_P_Style")
		]
		public GridItemStyle Style
		{
			get
			{
                if (this.style == null)
                {
                    // The style tracks changes from creation once this row is tracking, so they
                    // are saved in view state.
                    this.style = new GridItemStyle(((IStateManager)this).IsTrackingViewState);
                }
				return this.style;
			}

			set
			{
				this.style = value;
			}
		}

		/// <summary>
		/// Returns true if there is a <see cref="Style"/> object"/>.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasStyle
		{
			get { return null != this.style; }
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal GridItemStyle StyleMerged
        {
            get
            {
                // The merged style is computed once and cached; assign null to rebuild it after a
                // change.
                if (null == this.styleMerged)
                {
                    this.styleMerged = new GridItemStyle();

					// Own attributes are copied first; each later MergeWith fills only what is
					// still unset, so precedence is row, layout default row, band row style.
					if ( this.HasStyle )
						this.styleMerged.CopyFrom( this.Style );

					// Band.Layout is used here while Layout is used inside, which are the same
					// object whenever Band is set.
					if (null != this.Band && this.Band.Layout.MergeStyles)
					{
						if ( Layout.AddNewRowDefault.HasStyle )
							this.styleMerged.MergeWith( this.Layout.AddNewRowDefault.Style );

						this.styleMerged.MergeWith( this.Band.RowStyleMerged ); 
					}
					else if ( null != this.Layout && this.Layout.MergeStyles )
						this.styleMerged.MergeWith( this.Layout.RowStyleMerged );
                }

                return this.styleMerged;
            }

            set
            {
                this.styleMerged = value;
            }
        }

		#endregion Style
        #endregion Public Properties

        #region ToString
        /// <summary>
        /// Returns the string representation of this object.
        /// </summary>
        /// <returns>The string representation of this object.</returns>
        public override string ToString()
        {
            return string.Empty;
        }
        #endregion ToString

        #region IStateManager Implementation

        #region CopyFrom

		/// <summary>
		/// Sets all of the properties of this <see cref="AddNewRow"/> object by copying the propeties from another AddNewRow instance.
		/// </summary>
		/// <param name="source"></param>
        public AddNewRow CopyFrom( AddNewRow source )
        {
            // Visible and View are copied as stored, so NotSet and explicit values carry over
            // unchanged.
            this.View       = source.View;
            this.Visible    = source.Visible;

			// Clearing first keeps attributes the source lacks from lingering.
			if ( this.HasStyle )
				this.Style.Reset();

			if ( source.HasStyle )
				this.Style.CopyFrom( source.Style );
        
            return this;
        }

        #endregion CopyFrom

		#region Reset

		/// <summary>
		/// Resets the properties of this instance to their default values.
		/// </summary>
        public override void Reset()
        {
			// call the base implementation
			//
			base.Reset ();

			// and then our extended implementation
			//
			if ( this.HasStyle )
				this.Style.Reset();

		}

		#endregion // Reset
		
		#region LoadViewState

		/// <summary>
		/// Loads the previously saved state.
		/// </summary>
		/// <param name="savedState"></param>
		public override void LoadViewState(object savedState)
		{
			if (savedState == null)
				return;

			// The saved form is [base state, style state]; any other length throws.
			object [] source = (object[])savedState;
			if ( source.Length != 2 )
				throw new ArgumentException ("Invalid ViewState");

			if ( source[0] != null)
				base.LoadViewState(source[0]);
            
			// Reading Style creates it when only style state was saved.
			if (source[1] != null)
				((IStateManager)this.Style).LoadViewState(source[1]);
        }

		#endregion // LoadViewState
		
		#region SaveViewState

		/// <summary>
		/// Returns an object that contains the current view state for the properties that are modified from their default values.
		/// </summary>
		public override object SaveViewState()
		{

			object[] source = new object[2];
			source[0] = base.SaveViewState();
			if ( this.HasStyle )
				source[1] = ((IStateManager)this.Style).SaveViewState();

			// Null is returned when both parts are null, so an unchanged row adds nothing to view
			// state.
			for (int i = 0; i < source.Length; i++)
			{
				if (source[i] != null)
					return source;
			}
			return null;
        }


		#endregion // SaveViewState


		#region TrackViewState

		/// <summary>
		/// Tracks the properties of this instance so that they can be persisted in viewstate.
		/// </summary>
        public override void TrackViewState()
        {
			base.TrackViewState ();

			if ( this.HasStyle )
				((IStateManager)this.Style).TrackViewState();
        }

        #endregion // TrackViewState

        #endregion // IStateManager Implementation
    }
    #endregion AddNewRow

    #region AssemblyRef
    internal class AssemblyRef   
    {
        /// <summary>
        /// The shared fully qualified assembly verision string.
        /// </summary>
        private const String AssemblyVersionString = "Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
        /// <summary>
        /// design-time assemlby name of this assembly
        /// </summary>
        public const String Design = "Infragistics.WebUI.Design.v6.1, " + AssemblyVersionString;
        /// <summary>
        /// designer-time assemlby name of this assembly
        /// </summary>
        public const String Designer = "Infragistics.WebUI.UltraWebGrid.v6.1.Design, " + AssemblyVersionString;
        /// <summary>
        /// resources base name in the assemlby name of this assembly
        /// </summary>
        public const String BaseResourceName = "Infragistics.WebUI.UltraWebGrid.Strings";
		public const string FormulaBuilderDesign = "Infragistics.WebUI.UltraWebCalcManager.v6.1.Design, " + AssemblyVersionString;
    }
    #endregion //AssemblyRef

    #region RowEditItem

	#region RowEditItem class

	[ToolboxItem(false)]
	public class RowEditItem : Control, INamingContainer
	{
		private UltraGridBand band;
		public RowEditItem( UltraGridBand band ) : base()
		{
			this.band = band;
		}
	}
	
	#endregion RowEditItem class

    #endregion RowEditItem
}
