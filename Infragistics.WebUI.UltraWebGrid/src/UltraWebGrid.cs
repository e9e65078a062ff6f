/*
 * Server-side data grid control built on BaseDataList that keeps nearly all of its state in one
 * layout object (lo), which holds the bands, the root rows and the frame style that most inherited
 * appearance properties read and write. The constructor creates that layout, a style resolver
 * bound to it and a data-binding helper, then hooks the page Init, Load and PreRender events.
 * Initialize links bands, columns and rows back to the layout once, and Init runs it before the
 * columns' own OnInit. On Load the grid can bind itself on a first request, and presets are saved
 * and loaded through Serializer, which reads a filter document that is loaded lazily from an
 * embedded resource. ValidationProperty lets page validators check changed cell values one at a
 * time.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
    using System;
    using System.Reflection;
    using System.Collections;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Data;
    using System.Drawing;
    using System.Security.Permissions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.Design;
    using System.Web.UI.WebControls;
    using System.Web.SessionState;

    using Infragistics.WebUI.Shared;
    using Infragistics.WebUI.Design;
    using Infragistics.WebUI.WebControls;
    using Infragistics.WebUI.Util.Serialization;
    using Infragistics.WebUI.UltraWebGrid.Design;
    using Infragistics.WebUI.Util;

    [
	Designer("Infragistics.WebUI.UltraWebGrid.Design.UltraGridDesigner,Infragistics.WebUI.UltraWebGrid.v6.1.Design, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb"),
	DefaultProperty("DisplayLayout"),
	DefaultEvent("InitializeLayout"),
	LicenseProvider(typeof(UltraLicenseProvider)),
	ToolboxData("<{0}:UltraWebGrid runat=server></{0}:UltraWebGrid>"),
	UltraLicense("UltraWebGrid"),
	IntellisenseTargetNamespace("http://schemas.gridvendor.example/ASPNET/WebControls/UltraWebGrid")
    ]
#region Interface comment UltraWebGrid
	/// <SUMMARY>
	/// Summary description for UltraWebGrid.
	/// </SUMMARY>
#endregion
	[ValidationProperty("ValidationProperty")]
	public partial class UltraWebGrid : BaseDataList, IPostBackDataHandler, IPostBackEventHandler, IUltraLicensedComponent, 
								INamingContainer, IGetClientSideEvents, IPlugInConsumer, IProvideDesignTimeHtml, ICanEditNavBar, ISupportPresetSerialization,
                                Infragistics.WebUI.CalcEngine.IUltraCalcParticipant, IResolveStyles, IProvideImageDirectoryResolution
	{

		public const string defaultPreset = "InfragisticsDefault.xml";

		/// <summary>
		/// Cache for the embedded preset mask; it stays null until a load succeeds, so a failed
		/// load is tried again on the next read.
		/// </summary>
		private System.Xml.XmlDocument filterDoc = null;

		/// <summary>
		/// Explicit interface member, reachable only through an ISupportPresetSerialization
		/// reference such as the one each SavePreset and LoadPreset overload hands to Serializer.
		/// </summary>
		System.Xml.XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get
			{
			    
				if (null != filterDoc)
					return filterDoc;

				System.Xml.XmlDocument presetDoc = null;
				Stream stream = null;
				System.Xml.XmlTextReader presetXml = null;
				try
				{
					// GetManifestResourceStream returns null when no resource has this name; the
					// getter then returns null without throwing.
					stream = typeof(UltraWebGrid).Assembly.GetManifestResourceStream("Infragistics.WebUI.UltraWebGrid.UltraWebGridPresetMask.xml");
					if (null != stream)
					{
						presetXml = new System.Xml.XmlTextReader(stream);
						if (null != presetXml) 
						{
							presetDoc = new System.Xml.XmlDocument();
							presetDoc.Load(presetXml);
						}
						// Reached only after Load completes, so a document that fails to parse is
						// never cached.
						filterDoc = presetDoc;
					}
				}
				catch(Exception e)
				{
					e.ToString();
				}
				finally
				{
					// The finally block closes the reader and the stream on success and on failure
					// alike, so the resource stream is not left open.
					if (null != presetXml)
						presetXml.Close();
					presetXml = null;
					if (null != stream)
						stream.Close();
					stream = null;
				}
				return filterDoc;
			}
		}



		/// <summary>
		/// Each Save overload only changes the target (file path, writer or stream); the grid is
		/// passed as ISupportPresetSerialization so Serializer can read its settings and
		/// FilterDocument.
		/// </summary>
		public void SavePreset(string filePath, string name, string desc, PresetType presetType)
		{
			Serializer.SavePreset((ISupportPresetSerialization)this, filePath, name, desc, presetType);
		}

		public void SavePreset(TextWriter xtw, string name, string desc, PresetType presetType)
		{
			Serializer.SavePreset((ISupportPresetSerialization)this, xtw, name, desc, presetType);
		}

		public void SavePreset(Stream stream, string name, string desc, PresetType presetType)
		{
			Serializer.SavePreset((ISupportPresetSerialization)this, stream, name, desc, presetType);
		}

		/// <summary>
		/// Load overloads forward the reset flag unchanged to Serializer for the matching source
		/// type.
		/// </summary>
		public void LoadPreset(string filePath, bool reset)
		{
			Serializer.LoadPreset((ISupportPresetSerialization)this, filePath, reset);
		}

		public void LoadPreset(Stream xtw, bool reset)
		{
			Serializer.LoadPreset((ISupportPresetSerialization)this, xtw, reset);
		}

		public void LoadPreset(TextReader xtw, bool reset)
		{
			Serializer.LoadPreset((ISupportPresetSerialization)this, xtw, reset);
		}

		#region Static
		/// <summary>
		/// True for null or a zero-length string; a string of spaces such as " " returns false.
		/// </summary>
		internal static bool IsNullOrEmpty(string s)
		{
			return (s == null || s.Length == 0);
		}
		#endregion Static

        public override ControlCollection Controls {
            get {
                return base.Controls;
            }
        }

        #region PostBack event arguments' types and data
		internal UltraGridLayout designLayout = null;
        internal RowsCollection tempRows = null;
        internal BandsCollection tempBands = null;
        private string[] rowPath = null; 
        private System.Collections.ArrayList addedRowsLevels = new System.Collections.ArrayList();
        private System.Collections.ArrayList deletedRowsLevels = new System.Collections.ArrayList();

        /// <summary>
        /// Packs three values into one 64-bit key: objectType in bits 48 to 63, operationType in
        /// bits 32 to 47 and index in bits 0 to 31. Each value is widened to ulong before it is
        /// shifted, so no bits are lost. Example: objectType 2, operationType 1 and index 5 give
        /// 0x0002000100000005.
        /// </summary>
        internal static ulong CreateCollectionChangeTriplet(ushort operationType, uint index, ushort objectType)
        {
            return (ulong)objectType << 48 | (ulong)operationType << 32 | index;
        }

        /// <summary>
        /// Masks bits 32 to 47 and shifts them down; for 0x0002000100000005 this returns 1.
        /// </summary>
        internal static ushort GetOperationTypeFromCollectionChangeTriplet(ulong triplet) 
        {
            return (ushort)((0xFFFF00000000 & triplet) >> 32);
        }

        /// <summary>
        /// Keeps the low 32 bits; for 0x0002000100000005 this returns 5.
        /// </summary>
        internal static uint GetIndexFromCollectionChangeTriplet(ulong triplet)
        {
            return (uint)(0xFFFFFFFF & triplet);
        }

        /// <summary>
        /// Masks the top 16 bits and shifts them down; for 0x0002000100000005 this returns 2.
        /// </summary>
        internal static ushort GetObjectTypeFromCollectionChangeTriplet(ulong triplet)
        {
            return (ushort)((0xFFFF000000000000 & triplet) >> 48);
        }


        #endregion PostBack event arguments' types and data

        #region Event Handlers
        internal SelectedRowsCollection oldSelRows;
        internal SelectedCellsCollection oldSelCells;
		internal SelectedColsCollection oldSelCols;
		internal bool enableClientSideSorting = false;
		internal bool addNewIncl = false;

        private ActiveCellChangeEventHandler ActiveCellChangeHandler;
        private ActiveRowChangeEventHandler ActiveRowChangeHandler;
        private AddRowEventHandler AddRowHandler;
       
        private AddRowBatchEventHandler AddRowBatchHandler;
        private ClickCellButtonEventHandler ClickCellButtonHandler;
        private ClickEventHandler ClickHeaderHandler;
        private CollapseRowEventHandler CollapseRowHandler;
        private ColumnMoveEventHandler ColumnMoveHandler;
        private ColumnSizeChangeEventHandler ColumnSizeChangeHandler;
        private ClickEventHandler DbClickHandler;
        private DeleteRowEventHandler DeleteRowHandler;
        private DeleteRowBatchEventHandler DeleteRowBatchHandler;
        private ExpandRowEventHandler ExpandRowHandler;
        private GroupColumnEventHandler GroupColumnHandler;
        private InitializeBandEventHandler InitializeBandHandler;
        private InitializeDataSourceEventHandler InitializeDataSourceHandler;
        private XmlHTTPRequestEventHandler XmlHTTPRequestHandler;
        private InitializeFooterEventHandler InitializeFooterHandler;
        private InitializeLayoutEventHandler InitializeLayoutHandler;
        private InitializeRowEventHandler InitializeRowHandler;
        private InitializeGroupByRowEventHandler InitializeGroupByRowHandler;
        private MoveRowEventHandler MoveRowHandler;
        
        private PageIndexChangedEventHandler PageIndexChangedHandler;
        private RowSizeChangeEventHandler RowSizeChangeHandler;
        private SelectedCellsChangeEventHandler SelectedCellsChangeHandler;
        private SelectedColumnsChangeEventHandler SelectedColumnsChangeHandler;
        private SelectedRowsChangeEventHandler SelectedRowsChangeHandler;
        private SortColumnEventHandler SortColumnHandler;
        private UnGroupColumnEventHandler UnGroupColumnHandler;
        private UpdateGridEventHandler DataChangedHandler;
        private UpdateCellEventHandler UpdateCellHandler;
        private UpdateCellBatchEventHandler UpdateCellBatchHandler;
        private UpdateRowEventHandler UpdateRowHandler;
        private UpdateRowBatchEventHandler UpdateRowBatchHandler;
        private DemandLoadEventHandler DemandLoadHandler;
        private System.EventHandler ClientLayoutHandler;
        private TemplatedColumnRestoredEventHandler TemplatedColumnRestoredHandler;
        private ItemCommandEventHandler ItemCommandHandler;
        #endregion

        private bool isDisposing;

		public System.Web.UI.Design.TemplatedControlDesigner gridDesigner = null;

		/// <summary>
		/// Guard that makes Initialize a no-op after its first full run.
		/// </summary>
		internal bool bInitialized = false;
		internal bool needPerformGroupRows = false;
		internal bool bCreateChildrenAllowed = true;
		internal int expandingRow = -1;

		/// <summary>
		/// Starts at -1 so the first read of ValidationProperty advances it to validator index 0.
		/// </summary>
		private int validatorNumber = -1;
		/// <summary>
		/// While this is non-null, ValidationProperty returns it directly, which is how a validator
		/// started from inside that property sees the cell value under test.
		/// </summary>
		private object tempValidationProperty = null;
		/// <summary>
		/// Changed cell pairs that failed validation; cleared each time the validator scan wraps
		/// back to the first validator.
		/// </summary>
		internal System.Collections.ArrayList invalidChangedCellPairs = new System.Collections.ArrayList();
		internal UltraGridCell lastSearchedCell = null;
		internal string lookingString = null;
		internal bool backwardSearch = false;
		internal bool findExact = false;
		System.ComponentModel.IComponent navBar = null;

		private DBBinding dataBinding;

        /// <summary>
        /// The layout and the resolver are created before any markup is applied, and lo.Grid is set
        /// at once so the layout can reach its grid. Initialize is not called here; Control_Init
        /// calls it when the page raises Init.
        /// </summary>
        public UltraWebGrid()
        {
            dataBinding = new DBBinding(this);
            lo = new UltraGridLayout();
            lo.Grid = this;
            resolver = new StyleResolver(lo);

            this.PreRender += new EventHandler(this.PreRenderGrid);
            this.Init += new EventHandler(this.Control_Init);
            this.Load += new EventHandler(this.Control_Load);

            license = LicenseManager.Validate(typeof(Infragistics.WebUI.UltraWebGrid.UltraWebGrid), this) as Infragistics.WebUI.Shared.UltraLicense;

            mRendererConsumer = new RendererConsumerBase();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the license check and the renderer consumer
        /// run again here. It then sets ID before calling Initialize, so GetGridName builds the
        /// layout name from this ID instead of waiting for Init.
        /// </summary>
        public UltraWebGrid (string id): this()
        {
            this.ID = id;
            license = LicenseManager.Validate(typeof(Infragistics.WebUI.UltraWebGrid.UltraWebGrid), this) as Infragistics.WebUI.Shared.UltraLicense;

            mRendererConsumer = new RendererConsumerBase();

            this.Initialize();
        }

		/// <summary>
		/// Replaces every underscore in ClientID with 'x'; for example "ctl00_Grid1" becomes
		/// "ctl00xGrid1".
		/// </summary>
		internal string GetGridName()
		{
			string name = this.ClientID;
			name = name.Replace("_", "x");
			return name;
		}

		/// <summary>
		/// Runs once per grid. It recreates the layout if it is missing, moves in any bands and
		/// rows that were collected before a layout existed, sets back-references from the bands,
		/// add-new box, group-by box and every column, and makes sure at least one band exists.
		/// </summary>
		internal void Initialize()
		{
			if (bInitialized)
				return;

			if (null == lo)
			{
				lo = new UltraGridLayout();
				resolver = new StyleResolver(lo);
			}

			lo.Name = GetGridName();

			// Bands and rows created through the Bands and Rows getters while lo was null are
			// handed to the layout here.
			if (null != tempBands)
				lo.setBands(tempBands);

			if (null != tempRows)
				lo.Rows = tempRows;

			lo.Bands.Lo = lo;

			if (lo.HasAddNewBox)
				lo.AddNewBox.lo = lo;

			if (null != lo.GroupByBox)
				lo.GroupByBox.lo = lo;

			// Guarantees that Bands[0] exists, which Columns, ShouldSerializeColumns and the
			// root-row binding below all index directly.
			if (lo.Bands.Count == 0)
			{
				UltraGridBand newBand = new UltraGridBand();

				lo.Bands.Add(newBand);
				lo.Rows.Band = newBand;
			}

			foreach (UltraGridBand band in lo.Bands) 
			{
				band.Layout = lo;
				band.Columns.setBand(band);

				foreach (UltraGridColumn column in band.Columns)
					column.setPrimaryCollection(band.Columns);
			}

			// Set again because a layout recreated above has no grid reference yet.
			lo.Grid = this;

			// Root rows always belong to the first band, including when the bands came from
			// tempBands.
			lo.Rows.Band = lo.Bands[0];

			bInitialized = true;
		}

        bool needDataBind = false;
        bool isXmlHttpRequest = false;

        /// <summary>
        /// base.OnInit raises the Init event, which runs Control_Init, so the layout is initialized
        /// before the grid registers with a calc manager that is already set.
        /// </summary>
        protected override void OnInit (System.EventArgs e) 
        {
			base.OnInit(e);

			if (null != this.calcManager)
				this.RegisterWithCalcManager();
		}

		private void Control_Init(object sender, System.EventArgs e)
		{
			Initialize();

			// Column setup runs only after Initialize has given every band its layout and column
			// collection.
			for (int i=0, count = Bands.Count; i < count; i++)
				Bands[i].Columns.OnInit();
            
		}

		#region DisplayLayout
        /// <summary>
        /// Xml load-on-demand needs an InitializeDataSource handler, so without one Load throws
        /// with a localized message.
        /// </summary>
        private void Control_Load(object sender, EventArgs e) 
        {
            if (this.DisplayLayout.LoadOnDemand == LoadOnDemand.Xml && !this.InitializeDataSourceHandled()) 
                throw new Exception(SR.GetString("LD_UltraGridLayout_LoadOnDemand_Xml_Settings"));

            FindCalcManagerAndRegisterWithIt();

            // Binds automatically only on a first request with no rows, and only when
            // OnInitializeDataSource returns false; on postbacks the rows already present are
            // kept.
            if (!this.Page.IsPostBack && Rows.Count == 0 && !this.OnInitializeDataSource()) 
                this.DataBind();
        }
		#endregion

		#region IGetClientSideEvents implementation
		object IGetClientSideEvents.GetClientSideEvents() 
		{ 

			// Without a layout no client-side events exist, so the caller receives null.
			if (lo == null)
                return null;

			return lo.ClientSideEvents;
		}

		string IGetClientSideEvents.GetClientSideControlName()
		{
			// The client-side name returned here is ID, not the underscore-free name that
			// GetGridName derives from ClientID.
			return ID;
		}
		#endregion

		#region DisplayLayout property
		/// <summary>
		/// Most appearance getters use this without a null check, so they rely on the constructor
		/// having created it.
		/// </summary>
		internal UltraGridLayout lo;

		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebGrid_P_DisplayLayout"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty),
		TypeConverter(typeof(ExpandableObjectConverter)),
		NotifyParentProperty(true)
		]
		public UltraGridLayout DisplayLayout
		{
			get
			{
				return lo;
			}
			// Replacing the layout also rebuilds the style resolver, because the resolver is tied
			// to one layout instance. The new layout keeps what the page's markup put in the old one
			// before it (the grid tag's attributes, earlier bands and rows) where it has none of it.
			set
			{
				// Adopt is called on the incoming value before anything else, so assigning null
				// throws.
				value.Adopt( lo );
				lo = value;
				lo.Grid = this;
				resolver = new StyleResolver(lo);
			}
		}
		#endregion

		/// <summary>
		/// Stored in ViewState; reads Auto when nothing was stored.
		/// </summary>
		[
		DefaultValue(typeof(BrowserLevel), "Auto"),
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_UltraWebGrid_P_Browser"),
		NotifyParentProperty(true)
		]
		public BrowserLevel Browser 
		{
			get
			{ 
				object browser = ViewState["Browser"];

				if (browser != null)
					return (BrowserLevel)browser;

				return BrowserLevel.Auto;
			}
			set
			{
				// For any level other than Xml, settings that only work on the client fall back:
				// ReadOnly is cleared, Xml load-on-demand becomes NotSet, and client column moving
				// becomes server moving on the layout default and on every band. Setting Xml
				// leaves them unchanged.
				if ((value != BrowserLevel.Xml) && (DisplayLayout != null))
				{
					if (DisplayLayout.ReadOnly != ReadOnly.NotSet)
						DisplayLayout.ReadOnly = ReadOnly.NotSet;

					if (DisplayLayout.LoadOnDemand == LoadOnDemand.Xml)
						DisplayLayout.LoadOnDemand = LoadOnDemand.NotSet;

					if (DisplayLayout.AllowColumnMovingDefault == AllowColumnMoving.OnClient)
						DisplayLayout.AllowColumnMovingDefault = AllowColumnMoving.OnServer;

					for (int i = 0; i < Bands.Count; i++)
					{
						if (Bands[i].AllowColumnMoving == AllowColumnMoving.OnClient)
							Bands[i].AllowColumnMoving = AllowColumnMoving.OnServer;
					}
				}

				ViewState["Browser"] = value;
			}
		}

		#region BaseDataList property: BackColor
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebGrid_P_BackColor"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public override Color BackColor 
		{ 
			// Colour, border and size properties forward to the layout's frame style instead of
			// the control's own style.
			get{return  lo.FrameStyle.BackColor;}
			set
			{
				lo.FrameStyle.BackColor = value;
				if (IsDesign) RaiseComponentChanged();
			}
		}
		#endregion
		#region BaseDateList property: BorderColor
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebGrid_P_BorderColor"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NotifyParentProperty(true)
		]
		public override Color BorderColor 
		{ 
			get{ return lo.FrameStyle.BorderColor;}
			set
			{  
				lo.FrameStyle.BorderColor = value ;
				if (IsDesign) RaiseComponentChanged();
			}
		}
		#endregion
		#region BaseDataList property: BorderStyle
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebGrid_P_BorderStyle"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NotifyParentProperty(true)
		]
		public override BorderStyle BorderStyle 
		{ 
			// Unlike BackColor and BorderColor, this setter calls RaiseComponentChanged without
			// checking IsDesign; CellPadding, CellSpacing and HorizontalAlign do the same.
			get{ return lo.FrameStyle.BorderStyle;}
			set
			{
				lo.FrameStyle.BorderStyle = value;
				RaiseComponentChanged();
			}
		}
		#endregion
		#region BaseDataList property: BorderWidth
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebGrid_P_BorderWidth"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NotifyParentProperty(true)
		]
		public override Unit BorderWidth 
		{ 
			get{ return lo.FrameStyle.BorderWidth;}
			set
			{ 
				lo.FrameStyle.BorderWidth = value; 
				if (IsDesign) RaiseComponentChanged();
			}
		}
		#endregion
		#region BaseDataList property: Font
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebGrid_P_Font"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NotifyParentProperty(true)
		]
		public override FontInfo Font 
		{ 
			// Get-only; callers change the font by editing the returned FontInfo in place.
			get{ return lo.FrameStyle.Font;}
		}
		#endregion
		#region BaseDataList property: ForeColor
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebGrid_P_ForeColor"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NotifyParentProperty(true)
		]
		public override Color ForeColor 
		{
			get{ return lo.FrameStyle.ForeColor;}
			set
			{
				lo.FrameStyle.ForeColor = value;
                if (IsDesign) RaiseComponentChanged();
			}
		}
		#endregion
		#region BaseDataList property: CellPadding
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebGrid_P_CellPadding"),
		DefaultValue(0),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NotifyParentProperty(true)
		]
		public override int CellPadding 
		{ 
			get{ return lo.CellPaddingDefault;}
			// Padding is kept as the layout's default cell padding, not on the frame style.
			set { lo.CellPaddingDefault = value; RaiseComponentChanged(); }
		}
		#endregion
		#region BaseDataList property: CellSpacing
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraWebGrid_P_CellSpacing"),
		DefaultValue(0),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NotifyParentProperty(true)
		]
		public override int CellSpacing 
		{ 
			get{ return lo.CellSpacingDefault;}
			set { lo.CellSpacingDefault = value; RaiseComponentChanged();}
		}
		#endregion
		#region BaseDataList property: HorizontalAlign
		[
		LocalizedDescription("LD_UltraWebGrid_P_HorizontalAlign"),
		DefaultValue(HorizontalAlign.NotSet),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NotifyParentProperty(true)
		]
		public override HorizontalAlign HorizontalAlign 
		{ 
			get{return lo.FrameStyle.HorizontalAlign;}
			set 
			{ 
				lo.FrameStyle.HorizontalAlign = value; 
				RaiseComponentChanged();
			}
		}
		#endregion
		#region BaseDataList property: GridLines
		[
		LocalizedDescription("LD_UltraWebGrid_P_UltraGridLines"),
		DefaultValue(UltraGridLines.Both),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NotifyParentProperty(true)
		]
		public UltraGridLines GridLines 
		{ 
			get{ return lo.GridLinesDefault;}
			// Writes the layout default without notifying the designer.
			set{ lo.GridLinesDefault = value;}
		}
		#endregion
		#region BaseDataList property: CssClass
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string CssClass { 
			get{return lo.FrameStyle.CssClass;} 
			// Assignments made while no layout exists are discarded.
			set{
				if (lo != null)
					lo.FrameStyle.CssClass = value;
			}
		}
		#endregion
		#region Collections
		#region Rows property
		/// <summary>
		/// Returns the collection of UltraGridRows in the grid.
		/// </summary>
		[
		LocalizedCategory("LC_Data"),
		LocalizedDescription("LD_UltraWebGrid_P_Rows")
		]
		public RowsCollection Rows
		{
			// With no layout, returns a lazily created holding collection that Initialize later
			// gives to the layout; otherwise returns the layout's root rows.
			get
			{
				if (lo == null)
				{
					if (tempRows == null)
						tempRows = new RowsCollection();
					return tempRows;
				}

				return lo.Rows;
			}
		}
		/// <summary>
		/// Returns whether the rows should be serialized.
		/// </summary>
		/// <returns></returns>
		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		protected bool ShouldSerializeRows()
		{
			// Rows are persisted only when the layout holds at least one.
			return (lo != null && (lo.Rows.Count > 0));
		}

		/// <summary>
		/// Resets rows.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetRows()
		{
			// Returns early when there is nothing to persist, so the designer is not told of a
			// change.
			if (!ShouldSerializeRows()) return;
			Rows.Clear(true);
			if (IsDesign)
				Infragistics.WebUI.Shared.Style.UpdateDesigner(this, "Rows");
		}
		#endregion
		#region Columns property

		/// <summary>
		/// Returns the shortcut property that reurns the first band of the colection.
		/// </summary>
		[
	    LocalizedCategory("LC_Data"),
		LocalizedDescription("LD_UltraWebGrid_P_Columns"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Editor(typeof(ColumnsEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public ColumnsCollection Columns
		{
			get
			{
			    // Shortcut to the first band's columns; it depends on Initialize having created
			    // band 0.
			    return lo.Bands[0].Columns;
			}
		}


		/// <summary>
		/// Returns whether the columns should be serialized.
		/// </summary>
		/// <returns></returns>
		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		protected bool ShouldSerializeColumns()
		{
			return (lo != null && lo.Bands[0] != null && lo.Bands[0].Columns != null && lo.Bands[0].Columns.Count > 0);
		}

		/// <summary>
		/// Resets columns.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetColumns()
		{
			// Returns early when the first band has no columns.
			if (!ShouldSerializeColumns()) return;
			Columns.Clear();
			if (IsDesign)
				Infragistics.WebUI.Shared.Style.UpdateDesigner(this, "Columns");	
		}
		#endregion
		#region BaseDataList property: Bands

		/// <summary>
		/// Returns the collection of UltraGridBands in the grid.
		/// </summary>
		[
		LocalizedCategory("LC_Data"),
		LocalizedDescription("LD_UltraWebGrid_P_Bands"),
		Editor(typeof(BandsEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public BandsCollection Bands 
		{
			// Like Rows, falls back to a holding collection that Initialize moves into the layout.
			get
			{
				if (lo == null)
				{
					if (tempBands == null)
						tempBands = new BandsCollection();
					return tempBands;
				}
				return lo.Bands;
			}
		}
		/// <summary>
		/// Returns whether the bands should be serialized.
		/// </summary>
		/// <returns></returns>
		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		protected bool ShouldSerializeBands()
		{
			// Persists only when more than one band exists, since the single default band is
			// always recreated by Initialize.
			return (lo != null && lo.Bands.Count > 1);
		}

		/// <summary>
		/// Resets bands.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBands()
		{
			if (!ShouldSerializeBands()) return;
			// Removes bands from the last one down to index 1, so band 0 always survives and the
			// remaining indexes stay valid while it runs.
			for(int i = Bands.Count-1; i > 0; i--) 
				Bands.RemoveAt(i);
			if (IsDesign)
				Infragistics.WebUI.Shared.Style.UpdateDesigner(this, "Bands");
		}
		#endregion
		#endregion Collections
		#region Height/Width
		#region BaseWebControls property: Height
		/// <summary>
		/// Return the (property) .Style.Height value from BaseControl
		/// </summary>
		[
		LocalizedCategory("LC_Layout"),
		LocalizedDescription("LD_UltraWebGrid_P_Height"),
		NotifyParentProperty(true)
		]
		public override Unit Height 
		{
			// The getter needs a layout; the setter skips storing the value when there is none but
			// still notifies the designer in design mode.
			get{ return lo.FrameStyle.Height;}
			set
			{ 
                if (lo != null)
				    lo.FrameStyle.Height = value;
				if (IsDesign) RaiseComponentChanged();
			}
		}

		#endregion BaseWebControls property: Height
		#region BaseWebControls property: Width
		#region property: Width
		/// <summary>
		/// Return the (property) .Style.Width value from BaseControl
		/// </summary>
		[
		LocalizedCategory("LC_Layout"),
		LocalizedDescription("LD_UltraWebGrid_P_Width"),
		NotifyParentProperty(true)
		]
		public override Unit Width 
		{
			get{ return lo.FrameStyle.Width;}
			set
			{ 
                if (lo != null) 
				    lo.FrameStyle.Width = value;
				if (IsDesign) RaiseComponentChanged();
			}
		}

		#endregion
		#endregion BaseWebControls property: Width
		#endregion Height/Width

        
		#region PageSize and related props

		#region DropDownCombo perties
		/// <summary>
		/// Gets or sets if should use Drop Down Combo
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DefaultValue(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		NotifyParentProperty(true)
		]
		public bool DropDownCombo
		{
			get 
			{ 
				return dropDownCombo;
			}
			set 
			{
				dropDownCombo = value;
			}
		}

		bool dropDownCombo = false;
		#endregion

		#endregion 

		#region AccessKey

		/// <summary>
		/// Hidden from the property grid and IntelliSense; the getter always returns an empty
		/// string and the setter discards the value.
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string AccessKey 
		{ 
			get{return "";}
			set{}
		}
		#endregion
		#region Enabled
		/// <summary>
		/// Always reports true, and the setter ignores the value assigned.
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override bool Enabled 
		{ 
			get{return true;}
			set{}
		}
		#endregion
		#region ToolTip
		/// <summary>
		/// Always empty; assigned tooltips are dropped.
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string ToolTip 
		{ 
			get{return "";}
			set{}
		}
		#endregion
		#region DataKeyField
		///<summary>
		///Not supported.
		///</summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public override string DataKeyField
		{
			get{return "";}
			set{}
		}
		#endregion
        		
		internal RendererConsumerBase mRendererConsumer = null;

		private System.Text.StringBuilder renderedPostJavaScript = null;
		internal string sqlWhere = null;
		internal string sortOrder = null;
		internal int [] rowToExpand = null;
		internal int serverRowsLength = -1;
		internal int rowToStart = 0;
		internal int indexToStart = 0;
		internal bool selRowsChanged = false;
		internal bool selColsChanged = false;
		internal bool selCellsChanged = false;
		internal bool gridUpdated = false;
		/// <summary>
		/// Bound to one layout instance; replaced whenever DisplayLayout is assigned.
		/// </summary>
		private StyleResolver resolver = null;

        private HtmlForm _originalForm = null;
        private Control _originalParent = null;
        private Infragistics.WebUI.Shared.UltraLicense license = null;

        internal HtmlForm OriginalForm
        {
            get { return this._originalForm; }
            set { this._originalForm = value; }
        }
        
        internal Control OriginalParent
        {
            get { return this._originalParent; }
            set { this._originalParent = value; }
        }



        /// <summary>
        /// Read-only; one response object is created with the grid and used for its whole lifetime.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public XmlHTTPResponse ClientResponse 
        { 
            get { return clientResponse; }
		}

        private XmlHTTPResponse clientResponse = new XmlHTTPResponse();

		#region ValidationProperty
		/// <summary>
		/// Each read serves the next page validator whose ControlToValidate equals this grid's ID.
		/// For every column that lists that validator, it sets each changed postback value as
		/// tempValidationProperty and calls Validate, which reads this property back and gets that
		/// value. Example with three validators where only index 1 targets the grid: the first read
		/// moves from -1 to 0 and then to 1 and checks the cells; the second read moves to 3 and
		/// returns null; the third read wraps to 0, clears the failures and moves to 1 again.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public object ValidationProperty
		{
			get
			{
				// Returns the value currently under test while a Validate call started below is
				// running.
				if (tempValidationProperty != null)
					return tempValidationProperty;

				if (this.Page.Validators.Count > 0)
				{
					validatorNumber++;
					// Wrapping past the last validator starts a new pass, so failures recorded in
					// the previous pass are cleared.
					if (validatorNumber >= this.Page.Validators.Count)
					{
						validatorNumber = 0;
						invalidChangedCellPairs.Clear();
					}

					while (validatorNumber < this.Page.Validators.Count &&
						(!(this.Page.Validators[validatorNumber] is BaseValidator) ||
						((BaseValidator)this.Page.Validators[validatorNumber]).ControlToValidate != this.ID))
						validatorNumber++;

					if (validatorNumber < this.Page.Validators.Count)
					{
						BaseValidator validator = (BaseValidator)this.Page.Validators[validatorNumber];
						ChangedCellPair lastPair = null;

						for (int bandIndex = 0; bandIndex < Bands.Count; bandIndex++)
						{
							for (int colIndex = 0; colIndex < Bands[bandIndex].Columns.Count; colIndex++)
							{
								UltraGridColumn column = Bands[bandIndex].Columns[colIndex];
								UltraGridCell cell = null;

								for (int itemIndex = 0; column.HasValidators && itemIndex < column.Validators.Count; itemIndex++)
								{
									if (((ValidatorItem)column.Validators[itemIndex]).Value == validator.ID)
									{
										ChangedCellPair pair = null;
										// Walks the column's changed values: it starts with a null
										// cell and continues from each returned pair's cell until
										// GetChangedPostBackValue returns null.
										for (; (pair = GetChangedPostBackValue(column, cell)) != null; cell = pair.Cell)
										{
											tempValidationProperty = pair.ChangedValue;
											validator.Validate();

											// A failing pair is recorded and becomes the returned
											// value. For a RequiredFieldValidator, passing pairs
											// also become lastPair, so the value returned is the
											// last pair seen.
											if (!this.Page.Validators[validatorNumber].IsValid)
											{
												invalidChangedCellPairs.Add(pair);
												lastPair = pair;
											}
											else if (this.Page.Validators[validatorNumber] is RequiredFieldValidator)
												lastPair = pair;
										}
									}
								}
							}

							// Cleared after each band so later reads and the fallback checks below
							// do not see a leftover cell value.
							tempValidationProperty = null;
						}
						if (lastPair != null)
							return lastPair.ChangedValue;
					}
				}

				// When no pair produced a value and the current validator is a
				// RequiredFieldValidator, true is returned, a non-empty value; for any other
				// validator the result is null.
				if (this.Page.Validators != null && this.Page.Validators.Count > 0 &&
					validatorNumber < this.Page.Validators.Count &&
					this.Page.Validators[validatorNumber] != null &&
					this.Page.Validators[validatorNumber] is RequiredFieldValidator)
					return true;

				return null;
			}
		}
		#endregion

		private bool renderStarted = false;

        internal GridRendererBase renderer = null;

		private bool firstTimeInit = true;
		internal string _value = "";
		internal System.Xml.XmlDocument _valueXml = null;
		private string _eventArguments = "";
		private bool bInsidePageChange = false;

		/// <summary>
		/// When set before Init, OnInit registers the grid with this manager.
		/// </summary>
		private Infragistics.WebUI.CalcEngine.IUltraCalcManager calcManager = null;
		private Infragistics.WebUI.CalcEngine.IUltraCalcManager lastCalcManagerGridRegisteredTo = null;
		private System.Object mTag = null;

		private string caption = string.Empty;
		private bool useAccessibleHeader = false;
		private bool customBind = false;
    }
}
