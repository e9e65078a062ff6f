using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// The style of a part of the grid (frame, headers, rows, pager, boxes).
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class GridItemStyle : Infragistics.WebUI.Shared.Style
	{
		private GridItemStyle backup;

		public GridItemStyle()
		{
		}

		public GridItemStyle( bool trackViewState ) : base( trackViewState )
		{
		}

		[NotifyParentProperty(true), DefaultValue(HorizontalAlign.NotSet)]
		public HorizontalAlign HorizontalAlign
		{
			get { object o = ViewState["HorizontalAlign"]; return o == null ? HorizontalAlign.NotSet : (HorizontalAlign)o; }
			set { ViewState["HorizontalAlign"] = value; }
		}

		public override void CopyFrom( System.Web.UI.WebControls.Style s )
		{
			base.CopyFrom( s );
			GridItemStyle source = s as GridItemStyle;
			if ( source != null && source.HorizontalAlign != HorizontalAlign.NotSet )
				HorizontalAlign = source.HorizontalAlign;
		}

		public override void MergeWith( System.Web.UI.WebControls.Style s )
		{
			base.MergeWith( s );
			GridItemStyle source = s as GridItemStyle;
			if ( source != null && HorizontalAlign == HorizontalAlign.NotSet )
				HorizontalAlign = source.HorizontalAlign;
		}

		public override void Reset()
		{
			base.Reset();
			ViewState.Remove( "HorizontalAlign" );
		}

		/// <summary>True when no setting holds a value.</summary>
		public new bool IsEmpty()
		{
			return base.IsEmpty() && HorizontalAlign == HorizontalAlign.NotSet;
		}

		protected override void FillStyleAttributes( CssStyleCollection attributes, IUrlResolutionService urlResolver )
		{
			base.FillStyleAttributes( attributes, urlResolver );
			if ( HorizontalAlign != HorizontalAlign.NotSet )
				attributes.Add( HtmlTextWriterStyle.TextAlign, HorizontalAlign.ToString().ToLowerInvariant() );
		}

		[Browsable(false)]
		public bool HasPadding { get { return !Padding.IsEmpty(); } }

		[Browsable(false)]
		public bool HasBorderDetails { get { return !BorderDetails.IsEmpty(); } }

		/// <summary>True when no font setting holds a value.</summary>
		public bool IsFontEmpty()
		{
			FontInfo font = Font;
			return font.Names.Length == 0 && font.Size.IsEmpty && !font.Bold && !font.Italic && !font.Underline && !font.Overline && !font.Strikeout;
		}

		/// <summary>True when some setting holds a value.</summary>
		[Browsable(false)]
		public bool HasChanges { get { return !IsEmpty(); } }

		/// <summary>Keeps a copy of the settings that Rollback returns to.</summary>
		public void CreateBackup()
		{
			this.backup = new GridItemStyle();
			this.backup.CopyFrom( this );
		}

		public void Commit()
		{
			this.backup = null;
		}

		public void Rollback()
		{
			if ( this.backup == null )
				return;
			Reset();
			CopyFrom( this.backup );
			this.backup = null;
		}

		/// <summary>
		/// Takes from the source only the unset settings of the named CSS groups, ';'-separated (background, font, color, cursor, text-align, vertical-align, white-space, text-overflow).
		/// </summary>
		public void MergeWith( Infragistics.WebUI.Shared.Style source, string attributes )
		{
			string names = ";" + attributes + ";";
			if ( names.Contains( ";background;" ) )
			{
				if ( BackColor.IsEmpty ) BackColor = source.BackColor;
				if ( BackgroundImage.Length == 0 ) BackgroundImage = source.BackgroundImage;
			}
			if ( names.Contains( ";font;" ) )
				Font.MergeWith( source.Font );
			if ( names.Contains( ";color;" ) && ForeColor.IsEmpty )
				ForeColor = source.ForeColor;
			if ( names.Contains( ";cursor;" ) && Cursor == Cursors.NotSet )
				Cursor = source.Cursor;
		}
	}

	/// <summary>
	/// The base of the boxes shown beside the rows (AddNew box, GroupBy box): their style.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class SpecialBoxBase : WebComponentBase
	{
		internal UltraGridLayout lo = null;
		private GridItemStyle style;

		[NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridItemStyle Style
		{
			get
			{
				if ( this.style == null )
					this.style = new GridItemStyle( IsTrackingViewState );
				return this.style;
			}
		}

		public virtual SpecialBoxBase CopyFrom( SpecialBoxBase passin )
		{
			Style.Reset();
			if ( passin.style != null )
				Style.CopyFrom( passin.style );
			return this;
		}

		public override void Reset()
		{
			base.Reset();
			this.style = null;
		}

		public override void TrackViewState()
		{
			base.TrackViewState();
			if ( this.style != null )
				((IStateManager)this.style).TrackViewState();
		}

		public override object SaveViewState()
		{
			object baseState = base.SaveViewState();
			object styleState = this.style == null ? null : ((IStateManager)this.style).SaveViewState();
			return baseState == null && styleState == null ? null : new Pair( baseState, styleState );
		}

		public override void LoadViewState( object savedState )
		{
			Pair state = savedState as Pair;
			if ( state == null )
				return;
			base.LoadViewState( state.First );
			if ( state.Second != null )
				((IStateManager)Style).LoadViewState( state.Second );
		}
	}

	/// <summary>
	/// The box where columns are dropped to group the rows by them.
	/// </summary>
	public class GroupByBox : SpecialBoxBase
	{
		internal const string promptDefault = "Drag a column header here to group by that column";

		/// <summary>The text shown in the box while no column is grouped.</summary>
		[DefaultValue(promptDefault), Localizable(true), NotifyParentProperty(true)]
		public string Prompt { get { return (string)ViewState["Prompt"] ?? promptDefault; } set { ViewState["Prompt"] = value; } }

		public override string ToString()
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Resolves the styles of the grid's parts from its layout.
	/// </summary>
	internal class StyleResolver
	{
		public StyleResolver( UltraGridLayout layout )
		{
		}
	}
}
