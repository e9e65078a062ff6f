/*
 * Holds the tree's per-event postback switches in a private StateBag and takes part in view state
 * through IStateManager. Each switch reads its key from the bag and falls back to its DefaultValue
 * when the key is unset, so an unset value and an explicitly default value act alike. The bag is
 * created on first access and starts tracking at once if TrackViewState already ran; SetDirty
 * forces every stored key into the saved state. SaveViewState and LoadViewState exchange a
 * one-element array holding the bag's own state.
 */
using System.Web.UI;
using System.ComponentModel;


namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>
	/// <p class="body">WebTreeAutoPostback class.</p>
    /// <p>The <b>AutoPostback</b> property determines if an action will cause the tree to fire the
    /// <b>AutoPostback</b> event (i.e. posting the tree data back to the server n a round trip - it is 
    /// the equivalent of submiting a form back to the server).</p>
	/// <p class="body"></p>
	/// </summary>
	public class WebTreeAutoPostback : IStateManager
	{
        /// <summary>
        /// Set by TrackViewState and read when the bag is created late, so that bag starts tracking
        /// too.
        /// </summary>
        private bool isTrackingViewState = false;
        /// <summary>
        /// Created lazily by ViewState; stays null until a switch is read or written.
        /// </summary>
        private StateBag _viewState;

        public WebTreeAutoPostback( )
        {
        }

        #region Properties

        /// <summary>
        /// <p class="body">NodeDropped property.</p>
        /// <p class="body">This property determines if a postback will occur when a Node is Dropped in
        /// in the tree</p>
        /// </summary>
        [ LocalizedDescription("LD_AutoPostBack_NodeDropped") ]
        [NotifyParentProperty( true )]
        [DefaultValue( true )]
        public bool NodeDropped
        {
            get 
            {
                // An absent key means the switch was never set, so the getter returns true to
                // match the DefaultValue attribute.
                if (null == ViewState["NodeDropped"])
                    return true;
                return (bool) ViewState["NodeDropped"];
            }
            set
            {
                ViewState["NodeDropped"] = value;
            }
        }

        /// <summary>
        /// <p class="body">NodeExpanded property.</p>
        /// <p class="body">This property determines if a postback will occur when a Node is Expanded</p>
        /// </summary>
        [ LocalizedDescription("LD_AutoPostBack_NodeExpanded") ]
        [NotifyParentProperty( true )]
        [DefaultValue( true )]
        public bool NodeExpanded
        {
            get 
            {
                if (null == ViewState["NodeExpanded"])
                    return true;
                return (bool) ViewState["NodeExpanded"];
            }
            set
            {
                ViewState["NodeExpanded"] = value;
            }
        }

        /// <summary>
        /// <p class="body">AutoPostBack property.</p>
        /// <p class="body">This property determines if a postback will occur when a Node is Collapsed.</p>
        /// </summary>
        [DefaultValue( true )]
        [NotifyParentProperty( true )]
        [ LocalizedDescription("LD_AutoPostBack_NodeCollapsed") ]
        public bool NodeCollapsed
        {
            get 
            {
                if (null == ViewState["NodeCollapsed"])
                    return true;
                return (bool) ViewState["NodeCollapsed"];
            }
            set
            {
                ViewState["NodeCollapsed"] = value;
            }
        }

        /// <summary>
        /// <p class="body">AutoPostBack property.</p>
        /// <p class="body">This property determines if a postback will occur when a Node has been Changed <i>(text has been modified)</i></p>
        /// </summary>
        [LocalizedDescription("LD_AutoPostBack_NodeChanged")]
        [DefaultValue( false )]
        [NotifyParentProperty( true )]
        public bool NodeChanged
        {
            get 
            {
                // Unlike the other switches, this one defaults to false, again matching its
                // DefaultValue attribute.
                if (null == ViewState["NodeChanged"])
                    return false;
                return (bool) ViewState["NodeChanged"];
            }
            set
            {
                ViewState["NodeChanged"] = value;
            }
        }

        /// <summary>
        /// <p class="body">AutoPostBack property.</p>
        /// <p class="body">This property determines if a postback will occur when a Node.Checked changes.</p>
        /// </summary>
        [DefaultValue( true )]
        [LocalizedDescription("LD_AutoPostBack_NodeChecked")]
        [NotifyParentProperty( true )]
        public bool NodeChecked
        {
            get 
            {
                if (null == ViewState["NodeChecked"])
                    return true;
                return (bool) ViewState["NodeChecked"];
            }
            set
            {
                ViewState["NodeChecked"] = value;
            }
        }




        /// <summary>
        /// Indicates whether the autopostback object is tracking viewstate changes.
        /// </summary>
        protected bool IsTrackingViewState
        {
            get { return isTrackingViewState; }
            set { isTrackingViewState = value; }
        }
		
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected StateBag ViewState
        {
            get 
			{
                if (_viewState == null) 
				{
                    // Passing false makes the StateBag keys case-sensitive.
                    _viewState = new StateBag(false);
                    // Without this, a bag created after TrackViewState would not mark changes
                    // dirty, and they would be left out of the saved state.
                    if (IsTrackingViewState)
                        ((IStateManager)_viewState).TrackViewState();
                }
                return _viewState;
            }
        }
		#endregion Properties
		
		#region Methods

        /// <summary>
        /// Called internally to mark items passed as dirty.
        /// </summary>
        internal void SetDirty()
        {
            // With no bag nothing is stored, so there is nothing to mark.
            if (_viewState != null) 
			{
                System.Collections.ICollection vsKeys = _viewState.Keys;

                // Marking every key dirty makes StateBag.SaveViewState include values that were
                // set before tracking began.
                foreach (string key in vsKeys)
                    _viewState.SetItemDirty(key, true);
            }
        }

        #endregion
        
        #region IStateManager Members

		#region System.Web.UI.IStateManager.IsTrackingViewState

		bool System.Web.UI.IStateManager.IsTrackingViewState 
		{
			get { 
				return IsTrackingViewState; 
			}
		}

		#endregion System.Web.UI.IStateManager.IsTrackingViewState
		
		#region System.Web.UI.IStateManager.LoadViewState

		void System.Web.UI.IStateManager.LoadViewState(object savedState) 
		{
			object[] myState = null;

			// A null savedState leaves every switch at its default.
			if (savedState == null )
				return;

			myState = (object[])savedState;

			// Slot 0 is null when no bag existed at save time; reading ViewState here creates the
			// bag before loading into it.
			if (myState[0] != null) 
			{
                ((System.Web.UI.IStateManager)ViewState).LoadViewState(myState[0]);
            }
		}

		#endregion System.Web.UI.IStateManager.LoadViewState

		#region System.Web.UI.IStateManager.SaveViewState

		object System.Web.UI.IStateManager.SaveViewState()
		{
			object[] myState = new object[1];
			// The array is returned even when slot 0 is null, so LoadViewState always receives an
			// object[] from this class.
			if ( _viewState != null)
                myState[0] = ((System.Web.UI.IStateManager)_viewState).SaveViewState();
            return myState;
		}

		#endregion System.Web.UI.IStateManager.SaveViewState

		#region System.Web.UI.IStateManager.TrackViewState

		void System.Web.UI.IStateManager.TrackViewState() 
		{

			// The flag is set first so that a bag created later also tracks; a bag that already
			// exists is switched on here.
			IsTrackingViewState = true;

			if (null != _viewState) 
                ((System.Web.UI.IStateManager)_viewState).TrackViewState();
        }

		#endregion System.Web.UI.IStateManager.TrackViewState

        #endregion

		/// <summary>
		/// Overriden toString method for the WebTreeAutoPostback object.
		/// </summary>
		/// <returns></returns>
        public override string ToString()
        {
            // Returns an empty string, so the object shows no text wherever it is converted to a
            // string.
            return "";
        }
		
    }

		
}
