using System.Web.UI;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// The base class of the controls' settings objects: they keep their values in a view state
	/// of their own, which the owning control saves and loads with its own.
	/// </summary>
	public abstract class WebComponentBase : IStateManager
	{
		private StateBag viewState;
		private bool isTrackingViewState;

		protected StateBag ViewState
		{
			get
			{
				if ( this.viewState == null )
				{
					this.viewState = new StateBag();
					if ( this.isTrackingViewState )
						((IStateManager)this.viewState).TrackViewState();
				}
				return this.viewState;
			}
		}

		public bool IsTrackingViewState
		{
			get { return this.isTrackingViewState; }
		}

		public virtual void TrackViewState()
		{
			this.isTrackingViewState = true;
			if ( this.viewState != null )
				((IStateManager)this.viewState).TrackViewState();
		}

		public virtual object SaveViewState()
		{
			return this.viewState == null ? null : ((IStateManager)this.viewState).SaveViewState();
		}

		public virtual void LoadViewState( object state )
		{
			if ( state != null )
				((IStateManager)this.ViewState).LoadViewState( state );
		}

		/// <summary>True when some setting holds a value.</summary>
		public virtual bool HasChanges
		{
			get { return this.viewState != null && this.viewState.Count > 0; }
		}

		private System.Collections.Hashtable backup;

		/// <summary>Keeps a copy of the settings that Rollback returns to.</summary>
		public virtual void CreateBackup()
		{
			this.backup = new System.Collections.Hashtable();
			if ( this.viewState != null )
				foreach ( string key in this.viewState.Keys )
					this.backup[key] = this.viewState[key];
		}

		/// <summary>Keeps the settings as they are and drops the backup.</summary>
		public virtual void Commit()
		{
			this.backup = null;
		}

		/// <summary>Returns the settings to the backup.</summary>
		public virtual void Rollback()
		{
			if ( this.backup == null )
				return;
			Reset();
			foreach ( System.Collections.DictionaryEntry entry in this.backup )
				ViewState[(string)entry.Key] = entry.Value;
			this.backup = null;
		}

		/// <summary>
		/// Clears every setting back to its default.
		/// </summary>
		public virtual void Reset()
		{
			if ( this.viewState != null )
				this.viewState.Clear();
		}
	}
}
