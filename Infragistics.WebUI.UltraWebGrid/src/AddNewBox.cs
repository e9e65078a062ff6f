using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Design;
using System.Text;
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
	/// <summary>
	/// Object used primarily to configure the 'AddNewBox'.
	/// </summary>
    public class AddNewBox : SpecialBoxBase
    {
        internal const string promptDefault = "Add...";
        private GridItemStyle buttonStyle = null;
        private GridItemStyle buttonStyleMerged = null;

        /// <summary>
        /// Initializes a new instance of <see cref="AddNewBox"/>
        /// </summary>
        public AddNewBox()
        {
            // The localized prompt is stored only when it differs from promptDefault, so an
            // unlocalized build leaves ViewState empty and Prompt keeps matching its DefaultValue.
            string text = SR.GetString("IV_AddNewBox_P_Prompt");

            if (text != AddNewBox.promptDefault)
                this.Prompt = text;
        }

        #region Public Properties
        #region Prompt

        /// <summary>
        /// Returns or sets the text that is displayed in an AddNew box.
        /// </summary>
        [ LocalizedDescription("LD_AddNewBox_P_Prompt")
        , Localizable(true)
        , DefaultValue(AddNewBox.promptDefault)
        , NotifyParentProperty(true)
        ]
        public string Prompt
        {
            get
            {
                // A missing entry means the prompt was never set; an explicit null stored by the
                // setter also reads back as promptDefault.
                object str = ViewState["Prompt"];
                if (str != null)
                    return (string)str;

                return AddNewBox.promptDefault;
            }

            set
            {
                ViewState["Prompt"] = value;
            }
        }

        #endregion //Prompt
        #region Location

        /// <summary>
        /// Returns or sets the location of the AddNew box relative to the rows.
        /// </summary>
        /// <remarks>
        /// <P CLASS="body">
        /// AddNew Box can be positioned relative to the rows only if they can be repeated. In other words the band must be <B>scrollable</B> or <B>Scrolling</B> must be <B>normal</B>.
        /// </P>
        /// </remarks>
        /// <seealso cref="RowScrolling"/>
        [   DefaultValue(BoxLocation.Bottom)
        ,   NotifyParentProperty(true)
        ,   LocalizedDescription("LD_AddNewBox_P_Location")
        ]
        public BoxLocation Location
        {
            get
            {
                // Nothing stored yields Bottom, which must stay in step with the DefaultValue
                // attribute so the designer does not persist the default.
                object o = ViewState["Location"];
                if (o != null) return (BoxLocation)o;
                return BoxLocation.Bottom;
            }

            set
            {
                ViewState["Location"] = value;
            }
        }

        #endregion //Location
        #region ButtonStyle

		/// <summary>
		/// Returns a reference to a <b>GridItemStyle</b> object that controls the
		/// appearance of the button on the <b>AddNewBox</b>.
		/// </summary>
		/// <remarks>
		/// <p>This <b>GridItemStyle</b> object controls the appearance of the <b>AddNewBox</b> button. To determine whether attributes have been set for this property, use the <b>HasStyle</b> property.</p>
		/// <p><note type="note">If the <b>AddNewBox</b> button is not on the grid when its properties are being persisted, the <b>ButtonStyle</b> property will not persist either.</note></p>
		/// </remarks>
        [ NotifyParentProperty(true)
        , Editor("Infragistics.WebUI.Design.StyleEditor, " + AssemblyRef.Design, typeof(UITypeEditor))
        , PersistenceMode(PersistenceMode.InnerProperty)
		, LocalizedDescription("LD_AddNewBox_P_ButtonStyle")
        ]
	    public GridItemStyle ButtonStyle
		{
			get
			{
                if (this.buttonStyle == null)
                {
                    // The new style starts tracking only if this box already is, so changes made
                    // after tracking begins are dirty and reach SaveViewState.
                    this.buttonStyle = new GridItemStyle(this.IsTrackingViewState);
                }

				return this.buttonStyle;
			}
			set
			{
				// Assigning null makes HasButtonStyle false, so the style is then skipped by save,
				// track, backup, commit and rollback.
				this.buttonStyle = value;
			}
		}

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridItemStyle ButtonStyleMerged
        {
            get
            {
                // The merged style is built once and cached; later changes to ButtonStyle or the
                // layout are not seen until the setter clears it.
                if (this.buttonStyleMerged == null)
                {
                    this.buttonStyleMerged = new GridItemStyle();

                    // Own settings are copied first so that MergeWith, applied after, fills only
                    // the attributes the button style left unset.
                    if (this.HasButtonStyle)
                        this.buttonStyleMerged.CopyFrom(this.ButtonStyle);
					
                    // This uses lo directly, so reading the merged style with no layout attached
                    // throws a NullReferenceException.
                    if ( this.lo.MergeStyles)
                        this.buttonStyleMerged.MergeWith( this.lo.HeaderStyleMerged );
                }
                
                return this.buttonStyleMerged;
            }

            set
            {
                this.buttonStyleMerged = value;				
            }
        }

        /// <summary>
        /// Returns true if a unique <see cref="ButtonStyle" /> has been set; otherwise false.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasButtonStyle
        {
            // The getter of ButtonStyle creates the object, so reading ButtonStyle even once turns
            // this true.
            get { return this.buttonStyle != null; }
        }

        #endregion //ButtonStyle
        #region Hidden
  
        /// <summary>
        /// Returns or sets a value that indicates whether the band's AddNewBox should be hidden even if <see cref="View"/> indicates it should be displayed.
        /// </summary>
        [ DefaultValue(true)
        , NotifyParentProperty(true)
        , LocalizedDescription("LD_AddNewBox_P_Hidden")
        ]
        public bool Hidden         
        {
            get
            {
                object o = ViewState["Hidden"];
                // No stored value means hidden; the box shows only after Hidden is explicitly set
                // to false.
                return (o == null || (bool)o);
            }

            set
            {
                // the property can be set when the layout is not read-only,
                // when there is no layout, or when the box is being hidden
                //
                if ((this.lo != null && lo.ReadOnly == ReadOnly.No) ||
                    this.lo == null
                    || value == true)
                    ViewState["Hidden"] = value;
            }
        }
        
        #endregion //Hidden
		#region View
  
		/// <summary>
		/// Returns or sets a value indicating whether the AddNew Box should be displayed only for the first band, all bands, or no bands.
		/// </summary>
		[   NotifyParentProperty(true)
		,   DefaultValue(AddNewBoxView.Full)
        , LocalizedDescription("LD_AddNewBox_P_View")
		]
		public AddNewBoxView View         
		{
			get
			{
				object o = ViewState["View"];
				if (o != null) return (AddNewBoxView)o;
				return AddNewBoxView.Full;
			}

			set
			{
				ViewState["View"] = value;
                
			}
		}
        

#endregion //View
#endregion //Public Properties

        #region IStateManager Implementation

        /// <summary>
        /// Resets the properties of this instance to their default values.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // Dropping the style object, rather than resetting it, makes HasButtonStyle false
            // again so no style state is saved.
            this.buttonStyle    = null;
        }

        #endregion //IStateManager Implementation


        #region CopyFrom

        /// <summary>
		/// Sets all of the properties of this <see cref="AddNewBox"/> object by copying the propeties from another AddNewBox instance.
		/// </summary>
		/// <param name="passin"></param>
        public override SpecialBoxBase CopyFrom(SpecialBoxBase passin)
        {
            // A box of another type is not copied and null is returned, so callers must check the
            // result.
            if (passin is AddNewBox == false)
                return null;

			// Copying onto itself would reset the button style before reading it and lose it.
			if (passin == this)
                return this;

            AddNewBox source = (AddNewBox) passin;

            // call the base implementation
            //
            base.CopyFrom(passin);
		
			// The existing style is cleared first so attributes absent from the source do not
			// survive the copy.
			if (this.HasButtonStyle)
				this.ButtonStyle.Reset();

			if (source.HasButtonStyle)
				this.ButtonStyle.CopyFrom( source.ButtonStyle );
            
            this.View               = source.View;
            // Hidden goes through its setter, so on a read-only layout a source value of false is
            // dropped and this box stays hidden.
            this.Hidden             = source.Hidden;
            this.Prompt             = source.Prompt;
            this.Location           = source.Location;


            return this;
        }

        #endregion //CopyFrom

            #region ToString

        /// <summary>
		/// Returns the string representation.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
        {
            return String.Empty;
        }


		#endregion //ToString

		#region ViewStateObject Members

		/// <summary>
		/// Used to tell the state manager to delegate all state manager function calls.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override void TrackViewState()
		{
			base.TrackViewState ();

			// Only an existing style is tracked; one created later picks up tracking from its
			// constructor argument.
			if ( this.HasButtonStyle )
				((IStateManager)this.ButtonStyle).TrackViewState();

		}

		/// <summary>
		/// Loads the previously saved state.
		/// </summary>
		/// <param name="savedState">Object that represents the state to be restored.</param>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override void LoadViewState(object savedState)
		{

			object[] state = null;
			object baseState = null;
			// A null savedState still calls the base load with null, so the base handles the
			// no-state case.
			if ( savedState != null )
			{
				state = (object[])savedState;
				// The saved form is always [base state, button style state], as SaveViewState
				// writes it.
				if ( state.Length != 2 )
					throw new ArgumentException ("Invalid ViewState");

				baseState = state[0];
			}

			// first, call the base load
			//
			base.LoadViewState (baseState);

			// Reading ButtonStyle here creates the style when only style state was saved.
			if ( state != null && state[1] != null )
				((IStateManager)this.ButtonStyle).LoadViewState(state[1] );
		}

		/// <summary>
		/// Returns an object that contains the current view state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override object SaveViewState()
		{

			object[] state = null;
			object baseState = null;
			object styleState = null;

			baseState = base.SaveViewState ();

			if ( this.HasButtonStyle )
				styleState = ((IStateManager)this.ButtonStyle).SaveViewState();

			// Null is returned when neither part changed, keeping an unchanged box out of view
			// state.
			if ( baseState != null || styleState != null )
			{
				state = new object[2];

				state[0] = baseState;
				state[1] = styleState;
			}

			return state;
		}

		/// <summary>
		/// Returns true if this instance has state that needs to be persisted
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool HasChanges
		{
			get
			{
				return
					base.HasChanges ||
					this.HasButtonStyle && this.ButtonStyle.HasChanges;
			}
		}

		/// <summary>
		/// Creates a backup copy of this instance's state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void CreateBackup()
		{
			base.CreateBackup ();

			if (this.HasButtonStyle)
				this.ButtonStyle.CreateBackup();
		}

		/// <summary>
		/// Commits the state of the instance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Commit()
		{
			base.Commit ();

			if (this.HasButtonStyle)
				this.ButtonStyle.Commit();
		}

		/// <summary>
		/// Rolls back the state of the instance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Rollback()
		{
			base.Rollback ();

			if ( this.HasButtonStyle )
                this.ButtonStyle.Rollback();
		}

		#endregion // ViewStateObject Members
    }

}
