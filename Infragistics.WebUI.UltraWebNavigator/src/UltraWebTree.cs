/*
 * Hosts a tree of nodes as a server control whose properties nearly all read or write one shared
 * RenderProps object, rp, which the renderers, view state, data binding and XML reading and
 * writing all work on. On a postback, LoadViewState restores rp and the selected node, and
 * LoadPostData parses the client's posted XML state, deferring it until DataBind rebuilds the
 * nodes when none exist yet. RaisePostBackEvent and RaisePostDataChangedEvent then raise node
 * events, the latter from a queue filled while the XML was applied. PreRenderTree chooses a
 * renderer for the requesting browser and registers scripts, and Render writes the markup. Nodes
 * are addressed by underscore-separated, 1-based position ids such as "T_2_3".
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Xml;

using Infragistics.WebUI.Shared;
using Infragistics.WebUI.WebControls;
using Infragistics.WebUI.Design;
using Infragistics.WebUI.Util.Serialization;

namespace Infragistics.WebUI.UltraWebNavigator
{
	[IntellisenseTargetNamespace("http://schemas.infragistics.example/ASPNET/WebControls/WebTree")]
	[ToolboxData("<{0}:UltraWebTree runat=server></{0}:UltraWebTree>")]
	[ParseChildren(true)]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[UltraLicense("UltraWebNavigator")]
	[DefaultProperty("Nodes")]
	[DefaultEvent("NodeClicked")]
	[Designer("Infragistics.WebUI.UltraWebTree.Design.UltraTreeDesigner,Infragistics.WebUI.UltraWebTree.v6.1.Design, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	public partial class UltraWebTree : System.Web.UI.WebControls.WebControl, IPostBackDataHandler, IPostBackEventHandler, IUltraLicensedComponent, IGetClientSideEvents, ISupportPresetSerialization
	{
		#region Class Variables
		/// <summary>
		/// Path of an XML file read by DataBind. A relative name resolves against the application's
		/// physical root, and the file is not read at design time.
		/// </summary>
		private string fileUrl;
		/// <summary>
		/// When set together with fileUrl, DataBind transforms the file with this stylesheet
		/// instead of reading it directly, and FileFlags is then not consulted.
		/// </summary>
		private string xslFile;
		private DataBinding dataBinding;
		/// <summary>
		/// Node events queued as Pair (type, node) or Triplet (type, node, extra) while post data
		/// is applied. RaisePostDataChangedEvent raises them in this order, and ProcessPostData
		/// replaces the list each time it runs.
		/// </summary>
		private ArrayList eventList;
		/// <summary>
		/// Ids of nodes the client reported as expanded, cut at the first underscore (for example
		/// "_1_2"). ProcessLoadOnDemandData fills it, DataBind passes it to the data binder, and
		/// RaisePostDataChangedEvent loads children for those still empty.
		/// </summary>
		private ArrayList expandList;
		/// <summary>
		/// The parsed posted document, kept so that DataBind or RaisePostDataChangedEvent can apply
		/// it later when LoadPostData had to defer it.
		/// </summary>
		private XmlNode xmlPostDataNode;
		/// <summary>
		/// Single store for most of the control's settings, nodes and styles. It is created first
		/// in the constructor, so every property works from then on, and its own view state carries
		/// those settings across postbacks.
		/// </summary>
		internal RenderProps rp = null;
		/// <summary>
		/// Held on the control rather than in rp, and copied into rp.Style.Cursor only in Render.
		/// </summary>
		private Cursors cursor = Cursors.Default;
		/// <summary>
		/// Created on first read of AutoPostBackFlags, so code inside this class goes through the
		/// property rather than this field.
		/// </summary>
		private WebTreeAutoPostback autoPostBackFlags = null;
		private FileFlags fileFlags = FileFlags.StylesAndItems;
		/// <summary>
		/// Chosen by getRenderer and reused for the life of the instance, except at design time,
		/// where Render builds a new one on every call.
		/// </summary>
		private NavRendererBase renderer = null;
		private string dataMember = null;
		private object dataSource = null;
		/// <summary>
		/// Raw URL-encoded client state posted under the control's UniqueID, kept as received.
		/// </summary>
		private string _value = "";
		/// <summary>
		/// Non-empty only when the request carried __CALLBACKPARAM. PreRenderTree then answers the
		/// callback and ends the response.
		/// </summary>
		private string _callbackParam = "";
		/// <summary>
		/// True when post data arrived with view state off and no nodes yet. DataBind or
		/// RaisePostDataChangedEvent, whichever comes first, clears it and applies the stored
		/// document.
		/// </summary>
		private bool bDeferPostDataProcessing = false;
		/// <summary>
		/// Created for each callback request in RaiseCallbackEventHandler and read back in
		/// GetCallbackResultHandler.
		/// </summary>
		private SmartCallback smartCallback = null;
		/// <summary>
		/// Stays null when licence validation in the constructor throws a NullReferenceException.
		/// Dispose releases it and sets it back to null.
		/// </summary>
		private UltraLicense license = null;
		/// <summary>
		/// Preset filter document, loaded from an embedded resource on first successful read and
		/// cached here.
		/// </summary>
		private XmlDocument filterDoc = null;

		/// <summary>
		/// Default expand and collapse image names. The constructor copies them into rp, so later
		/// changes to these statics affect only trees created afterwards.
		/// </summary>
		internal static string TreeExpandImage = "ig_treePlus.gif";
		internal static string TreeCollapseImage = "ig_treeMinus.gif";
		/// <summary>
		/// Default path of the tree script. JavaScriptFilename maps two other paths to it, and
		/// PreRenderTree passes it as the default when registering the tree script.
		/// </summary>
		internal static string JavaScriptFileNameDefault = "/ig_common/20061/scripts/ig_webtree.js";
		#endregion

		#region Constructors
		/// <summary>
		/// Builds rp and all its collections before anything reads them, and attaches the Init and
		/// PreRender handlers to this instance's own events.
		/// </summary>
		public UltraWebTree()
		{
			// The render properties hold all tree state. They must exist before the collections
			// and styles below are assigned.
			rp = new RenderProps();
			rp.webTree = this;
			rp.ImageDirectory = "/ig_common/images";
			try
			{
				// Licence validation that fails with a null reference, for example outside a
				// hosted page, leaves the licence null.
				license = LicenseManager.Validate(typeof(UltraWebTree), this) as UltraLicense;
			}
			catch (NullReferenceException)
			{
			}
			rp.Nodes = new Nodes();
			rp.styles = new Styles();
			rp.Levels = new Levels();
			rp.Style = new Infragistics.WebUI.Shared.Style(false);
			rp.projectProps = new ProjectProps();
			dataBinding = new DataBinding(this);
			rp.CollapseImage = TreeCollapseImage;
			rp.ExpandImage = TreeExpandImage;
			// PreRenderTree must run before Render on a normal request, because it fixes rp's
			// names, chooses the renderer and registers the scripts that the rendered markup
			// calls.
			base.PreRender += new EventHandler(PreRenderTree);
			base.Init += new EventHandler(Control_Init);
		}
		#endregion

		/// <summary>
		/// Runs on the control's Init event, so the declared root nodes receive this control
		/// through setControl before later page stages touch them.
		/// </summary>
		private void Control_Init(object sender, EventArgs e)
		{
			this.Nodes.setControl(this);
		}

		/// <summary>
		/// Returns the same Style object that rp holds, so the control style used by the base
		/// WebControl and rp.Style are one object, and changes through either show in both.
		/// </summary>
		protected override System.Web.UI.WebControls.Style CreateControlStyle()
		{
			return rp.Style;
		}

		#region Properties
		/// <summary>
		/// Pixel offset. When it is positive and no node was passed to ScrollNodeIntoView,
		/// PreRenderTree emits a startup script that sets the tree element's scrollTop to it.
		/// </summary>
		[DefaultValue(0)]
		[LocalizedDescription("LD_ScrollTop")]
		[LocalizedCategory("LC_Behavior")]
		public int ScrollTopPos
		{
			get { return rp.ScrollTop; }
			set { rp.ScrollTop = value; }
		}

		[DefaultValue(false)]
		[LocalizedDescription("LD_Section508Compliant")]
		[LocalizedCategory("LC_Behavior")]
		public bool Section508Compliant
		{
			get { return rp.Section508Compliant; }
			set { rp.Section508Compliant = value; }
		}

		/// <summary>
		/// AllowDrag and AllowDrop are kept in rp.TreeProps rather than on rp itself, the same
		/// place as the node styles below.
		/// </summary>
		[LocalizedDescription("LD_AllowDrag")]
		[DefaultValue(false)]
		[LocalizedCategory("LC_Behavior")]
		public bool AllowDrag
		{
			get { return rp.TreeProps.AllowDrag; }
			set { rp.TreeProps.AllowDrag = value; }
		}

		[DefaultValue(false)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_AllowDrop1")]
		public bool AllowDrop
		{
			get { return rp.TreeProps.AllowDrop; }
			set { rp.TreeProps.AllowDrop = value; }
		}

		[LocalizedDescription("LD_TargetUrl")]
		[Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor))]
		[LocalizedCategory("LC_Behavior")]
		public string TargetUrl
		{
			get { return rp.TargetUrl; }
			set { rp.TargetUrl = value; }
		}

		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_TargetFrame")]
		public string TargetFrame
		{
			get { return rp.TargetFrame; }
			set { rp.TargetFrame = value; }
		}

		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_MaxDataBindDepth")]
		[DefaultValue(-1)]
		public int MaxDataBindDepth
		{
			get { return rp.MaxDataBindDepth; }
			set { rp.MaxDataBindDepth = value; }
		}

		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_InitialExpandDepth")]
		[DefaultValue(0)]
		public int InitialExpandDepth
		{
			get { return rp.InitialExpandDepth; }
			set { rp.InitialExpandDepth = value; }
		}

		/// <summary>
		/// Builds a new list on every read, so adding to or removing from the returned list does
		/// not change which nodes are checked.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ArrayList CheckedNodes
		{
			get
			{
				ArrayList list = new ArrayList();
				// Walks every node in the tree through NodeEnumerator, not only the root level.
				foreach (Node node in this)
				{
					if (node.Checked)
					{
						list.Add(node);
					}
				}
				return list;
			}
		}

		[LocalizedCategory("LC_Images")]
		[Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))]
		[LocalizedDescription("LD_LeafNodeImageUrl")]
		public string LeafNodeImageUrl
		{
			get { return rp.LeafNodeImageUrl; }
			set { rp.LeafNodeImageUrl = value; }
		}

		[LocalizedDescription("LD_ParentNodeImageUrl")]
		[LocalizedCategory("LC_Images")]
		[Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))]
		public string ParentNodeImageUrl
		{
			get { return rp.ParentNodeImageUrl; }
			set { rp.ParentNodeImageUrl = value; }
		}

		[LocalizedCategory("LC_Images")]
		[LocalizedDescription("LD_RootNodeImageUrl")]
		[Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))]
		public string RootNodeImageUrl
		{
			get { return rp.RootNodeImageUrl; }
			set { rp.RootNodeImageUrl = value; }
		}

		/// <summary>
		/// The node styles are read-only properties returning objects held in rp.TreeProps. Callers
		/// change them in place, and no setter can replace them.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedDescription("LD_NodeEditStyle")]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Styles")]
		public Infragistics.WebUI.Shared.Style NodeEditStyle
		{
			get { return rp.TreeProps.NodeEditStyle; }
		}

		/// <summary>
		/// The designer serializer finds each ShouldSerialize method by its name. Each one keeps a
		/// style or collection out of the persisted markup while it is empty.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeNodeEditStyle()
		{
			return !NodeEditStyle.IsEmpty();
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedCategory("LC_Styles")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[LocalizedDescription("LD_DisabledStyle")]
		[NotifyParentProperty(true)]
		public Infragistics.WebUI.Shared.Style DisabledStyle
		{
			get { return rp.TreeProps.DisabledStyle; }
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedDescription("LD_IslandStyle")]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Styles")]
		public Infragistics.WebUI.Shared.Style IslandStyle
		{
			get { return rp.TreeProps.IslandStyle; }
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[LocalizedDescription("LD_NodeStyle")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public Infragistics.WebUI.Shared.Style NodeStyle
		{
			get { return rp.TreeProps.NodeStyle; }
		}

		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[LocalizedDescription("LD_RootNodeStyle")]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public Infragistics.WebUI.Shared.Style RootNodeStyle
		{
			get { return rp.TreeProps.RootNodeStyle; }
		}

		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Styles")]
		[LocalizedDescription("LD_ParentNodeStyle")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public Infragistics.WebUI.Shared.Style ParentNodeStyle
		{
			get { return rp.TreeProps.ParentNodeStyle; }
		}

		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[LocalizedDescription("LD_LeafNodeStyle")]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public Infragistics.WebUI.Shared.Style LeafNodeStyle
		{
			get { return rp.TreeProps.LeafNodeStyle; }
		}

		[LocalizedCategory("LC_Styles")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedDescription("LD_HoverNodeStyle")]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public Infragistics.WebUI.Shared.Style HoverNodeStyle
		{
			get { return rp.TreeProps.HoverNodeStyle; }
		}

		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Styles")]
		[LocalizedDescription("LD_SelectedNodeStyle")]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public Infragistics.WebUI.Shared.Style SelectedNodeStyle
		{
			get { return rp.TreeProps.SelectedNodeStyle; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSelectedNodeStyle()
		{
			return !SelectedNodeStyle.IsEmpty();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHoverNodeStyle()
		{
			return !HoverNodeStyle.IsEmpty();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLeafNodeStyle()
		{
			return !LeafNodeStyle.IsEmpty();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeParentNodeStyle()
		{
			return !ParentNodeStyle.IsEmpty();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeRootNodeStyle()
		{
			return !RootNodeStyle.IsEmpty();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeIslandStyleStyle()
		{
			return !IslandStyle.IsEmpty();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeNodeStyle()
		{
			return !NodeStyle.IsEmpty();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeDisabledStyle()
		{
			return !DisabledStyle.IsEmpty();
		}

		/// <summary>
		/// Nodes are written to markup only when at least one root node exists, and Levels likewise
		/// only when non-empty.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeNodes()
		{
			return this.Nodes.Count > 0;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLevels()
		{
			return this.Levels.Count > 0;
		}

		/// <summary>
		/// Returns ID, not UniqueID, as the name used for client-side events.
		/// </summary>
		string IGetClientSideEvents.GetClientSideControlName()
		{
			return this.ID;
		}

		object IGetClientSideEvents.GetClientSideEvents()
		{
			return ClientSideEvents;
		}

		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_LoadOnDemandPrompt")]
		[DefaultValue("<b>Loading...</b>")]
		public string LoadOnDemandPrompt
		{
			get { return rp.LoadOnDemandPrompt; }
			set { rp.LoadOnDemandPrompt = value; }
		}

		/// <summary>
		/// Manual mode raises DemandLoad from a postback in RaisePostBackEvent. Automatic and the
		/// two smart-callback modes are driven from the posted XML in LoadPostData, and the
		/// smart-callback modes are answered in PreRenderTree.
		/// </summary>
		[LocalizedDescription("LD_LoadOnDemand")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(typeof(LoadOnDemand), "NotSet")]
		public LoadOnDemand LoadOnDemand
		{
			get { return rp.LoadOnDemand; }
			set { rp.LoadOnDemand = value; }
		}

		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]
		[LocalizedDescription("LD_CompactRendering")]
		public bool CompactRendering
		{
			get { return rp.CompactRendering; }
			set { rp.CompactRendering = value; }
		}

		/// <summary>
		/// Read by RaisePostBackEvent: an Expand or DemandLoad postback first collapses the whole
		/// tree, then reopens only the path to the chosen node.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		[LocalizedDescription("LD_SingleBranchExpand")]
		public bool SingleBranchExpand
		{
			get { return rp.SingleBranchExpand; }
			set { rp.SingleBranchExpand = value; }
		}

		[DefaultValue(false)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_CheckBoxes")]
		public bool CheckBoxes
		{
			get { return rp.CheckBoxes; }
			set { rp.CheckBoxes = value; }
		}

		[LocalizedDescription("LD_UltraWebTree_P_DisabledClass")]
		[LocalizedCategory("LC_CSS Classes")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Editor(typeof(ClassUIEditor), typeof(UITypeEditor))]
		public string DisabledClass
		{
			get { return rp.DisabledClass; }
			set { rp.DisabledClass = value; }
		}

		[NotifyParentProperty(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraWebTree_P_ClientSideEvents")]
		public TreeClientSideEvents ClientSideEvents
		{
			get { return rp.TreeClientSideEvents; }
			set { rp.TreeClientSideEvents = value; }
		}

		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraWebTree_P_WebTreeTarget")]
		public WebTreeTarget WebTreeTarget
		{
			get { return rp.WebTreeTarget; }
			set { rp.WebTreeTarget = value; }
		}

		/// <summary>
		/// No setter, so callers fill or clear this collection rather than replace it, and rp keeps
		/// the same instance for its whole life.
		/// </summary>
		[LocalizedDescription("LD_UltraWebTree_P_Nodes")]
		[LocalizedCategory("LC_Data")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Browsable(false)]
		public Nodes Nodes
		{
			get { return rp.Nodes; }
		}

		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraWebTree_P_Styles")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public Styles Styles
		{
			get { return rp.styles; }
		}

		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Browsable(false)]
		[LocalizedDescription("LD_UltraWebTree_P_Levels")]
		public Levels Levels
		{
			get { return rp.Levels; }
		}

		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraWebTree_P_Cursor")]
		[DefaultValue("Default")]
		public Cursors Cursor
		{
			get { return cursor; }
			set { cursor = value; }
		}

		[LocalizedDescription("LD_UltraWebTree_P_NodeMargins")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue((string)null)]
		public Margin NodeMargins
		{
			get { return rp.NodeMargins; }
			set
			{
				// Null is ignored, so the existing margins are kept.
				if (value != null)
				{
					rp.NodeMargins = value;
				}
			}
		}

		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraWebTree_P_NodePaddings")]
		[DefaultValue("null")]
		public Padding NodePaddings
		{
			get { return rp.NodePaddings; }
			set { rp.NodePaddings = value; }
		}

		/// <summary>
		/// Margin and Padding return the objects inside rp.Style, which is also the control style,
		/// so they are changed in place.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraWebTree_P_Margin")]
		[DefaultValue((string)null)]
		public Margin Margin
		{
			get { return rp.Style.Margin; }
		}

		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraWebTree_P_Padding")]
		[DefaultValue((string)null)]
		public Padding Padding
		{
			get { return rp.Style.Padding; }
		}

		/// <summary>
		/// When false, PreRenderTree leaves the ancestors of the selected node as they are instead
		/// of expanding them.
		/// </summary>
		[DefaultValue(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraWebTree_P_Expandable")]
		public bool Expandable
		{
			get { return rp.Expandable; }
			set { rp.Expandable = value; }
		}

		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraWebTree_P_ExpandAnimation")]
		[DefaultValue(ExpandAnimation.Decelerate)]
		public ExpandAnimation ExpandAnimation
		{
			get { return rp.ExpandAnimation; }
			set { rp.ExpandAnimation = value; }
		}

		[DefaultValue(false)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraWebTree_P_ExpandOnClick")]
		public bool ExpandOnClick
		{
			get { return rp.ExpandOnClick; }
			set { rp.ExpandOnClick = value; }
		}

		[DefaultValue(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraWebTree_P_ExpandImagesVisible")]
		public bool ExpandImagesVisible
		{
			get { return rp.ExpandImagesVisible; }
			set { rp.ExpandImagesVisible = value; }
		}

		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraWebTree_M_Editable")]
		[DefaultValue(false)]
		public bool Editable
		{
			get { return rp.Editable; }
			set
			{
				// Making the tree editable also makes it selectable. Turning editing off leaves
				// Selectable unchanged.
				rp.Editable = value;
				if (value)
				{
					rp.Selectable = true;
				}
			}
		}

		[LocalizedDescription("LD_UltraWebTree_P_Selectable")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]
		public bool Selectable
		{
			get { return rp.Selectable; }
			set { rp.Selectable = value; }
		}

		[LocalizedDescription("LD_UltraWebTree_P_AutoPostBackFlags")]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public WebTreeAutoPostback AutoPostBackFlags
		{
			get
			{
				// Created on first use. It starts tracking view state if the control already does,
				// so later changes are saved.
				if (autoPostBackFlags == null)
				{
					autoPostBackFlags = new WebTreeAutoPostback();
					if (base.IsTrackingViewState)
					{
						((IStateManager)autoPostBackFlags).TrackViewState();
					}
				}
				return autoPostBackFlags;
			}
			set { autoPostBackFlags = value; }
		}

		/// <summary>
		/// When true, PreRenderTree marks every client node event to post back, whether or not a
		/// handler is attached. When false, each event needs a handler and, where one exists, its
		/// AutoPostBackFlags flag.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		[LocalizedDescription("LD_UltraWebTree_P_AutoPostBack")]
		public bool AutoPostBack
		{
			get { return rp.AutoPostBack; }
			set { rp.AutoPostBack = value; }
		}

		[DefaultValue(false)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraWebTree_P_RenderAnchors")]
		public bool RenderAnchors
		{
			get { return rp.RenderAnchors; }
			set { rp.RenderAnchors = value; }
		}

		/// <summary>
		/// Saved across postbacks as the node's id string and resolved back by position in
		/// LoadViewState. Setting it also affects which branches PreRenderTree opens.
		/// </summary>
		[LocalizedDescription("LD_UltraWebTree_P_SelectedNode")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Node SelectedNode
		{
			get { return rp.SelectedNode; }
			set { rp.SelectedNode = value; }
		}

		/// <summary>
		/// Defaults come from TreeExpandImage and TreeCollapseImage, which the constructor assigns.
		/// </summary>
		[LocalizedCategory("LC_Images")]
		[LocalizedDescription("LD_UltraWebTree_P_ExpandImage")]
		[Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))]
		public string ExpandImage
		{
			get { return rp.ExpandImage; }
			set { rp.ExpandImage = value; }
		}

		[LocalizedCategory("LC_Images")]
		[Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))]
		[LocalizedDescription("LD_UltraWebTree_P_CollapseImage")]
		public string CollapseImage
		{
			get { return rp.CollapseImage; }
			set { rp.CollapseImage = value; }
		}

		[LocalizedCategory("LC_Images")]
		[DefaultValue("/ig_common/images/")]
		[LocalizedDescription("LD_UltraWebTree_P_ImageDirectory")]
		public string ImageDirectory
		{
			get { return rp.ImageDirectory; }
			set { rp.ImageDirectory = value; }
		}

		/// <summary>
		/// Stored as the background image of rp.Style, which is also the control style.
		/// </summary>
		[Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))]
		[LocalizedCategory("LC_Images")]
		[LocalizedDescription("LD_BackImageUrl")]
		public string BackImageUrl
		{
			get { return rp.Style.BackgroundImage; }
			set { rp.Style.BackgroundImage = value; }
		}

		[LocalizedCategory("LC_CSS Classes")]
		[Editor(typeof(ClassUIEditor), typeof(UITypeEditor))]
		[LocalizedDescription("LD_UltraWebTree_P_DefaultItemClass")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string DefaultItemClass
		{
			get { return rp.DefaultItemClass; }
			set { rp.DefaultItemClass = value; }
		}

		[LocalizedCategory("LC_CSS Classes")]
		[Browsable(false)]
		[Editor(typeof(ClassUIEditor), typeof(UITypeEditor))]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LocalizedDescription("LD_UltraWebTree_P_NodeEditClass")]
		public string NodeEditClass
		{
			get { return rp.NodeEditClass; }
			set { rp.NodeEditClass = value; }
		}

		[Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))]
		[LocalizedCategory("LC_Images")]
		[LocalizedDescription("LD_UltraWebTree_P_DefaultImage")]
		public string DefaultImage
		{
			get { return rp.DefaultImage; }
			set { rp.DefaultImage = value; }
		}

		[LocalizedCategory("LC_Images")]
		[Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))]
		[LocalizedDescription("LD_UltraWebTree_P_DefaultSelectedImage")]
		public string DefaultSelectedImage
		{
			get { return rp.TreeProps.DefaultSelectedImage; }
			set { rp.TreeProps.DefaultSelectedImage = value; }
		}

		[Editor(typeof(ClassUIEditor), typeof(UITypeEditor))]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraWebTree_P_CSSClass")]
		public string CssClass
		{
			get { return rp.CssClass; }
			set { rp.CssClass = value; }
		}

		[LocalizedDescription("LD_UltraWebTree_P_HiliteClass")]
		[LocalizedCategory("LC_CSS Classes")]
		[Editor(typeof(ClassUIEditor), typeof(UITypeEditor))]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string HiliteClass
		{
			get { return rp.HiliteClass; }
			set { rp.HiliteClass = value; }
		}

		[LocalizedCategory("LC_CSS Classes")]
		[Editor(typeof(ClassUIEditor), typeof(UITypeEditor))]
		[LocalizedDescription("LD_UltraWebTree_P_HoverClass")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string HoverClass
		{
			get { return rp.HoverClass; }
			set { rp.HoverClass = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Editor(typeof(ClassUIEditor), typeof(UITypeEditor))]
		[LocalizedCategory("LC_CSS Classes")]
		[LocalizedDescription("LD_UltraWebTree_P_DefaultIslandClass")]
		[Browsable(false)]
		public string DefaultIslandClass
		{
			get { return rp.DefaultIslandClass; }
			set { rp.DefaultIslandClass = value; }
		}

		/// <summary>
		/// Only DataBind reads this value.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor))]
		[Browsable(true)]
		[LocalizedDescription("LD_UltraWebTree_P_FileUrl")]
		public string FileUrl
		{
			get { return fileUrl; }
			set { fileUrl = value; }
		}

		[LocalizedDescription("LD_DataKeyOnClient")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue(false)]
		public bool DataKeyOnClient
		{
			get { return rp.DataKeyOnClient; }
			set { rp.DataKeyOnClient = value; }
		}

		[LocalizedDescription("LD_UltraWebTree_P_FileFlags")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue(typeof(FileFlags), "StylesAndItems")]
		public FileFlags FileFlags
		{
			get { return fileFlags; }
			set { fileFlags = value; }
		}

		[LocalizedCategory("LC_File URLs")]
		[Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor))]
		[LocalizedDescription("LD_UltraWebTree_P_XslFile")]
		[DefaultValue("")]
		public string XslFile
		{
			get { return xslFile; }
			set { xslFile = value; }
		}

		[DefaultValue("/ig_common/20061/scripts/ig_webtree.js")]
		[LocalizedDescription("LD_UltraWebTree_P_JavaScriptFilename")]
		[LocalizedCategory("LC_JavaScript_Files")]
		public string JavaScriptFilename
		{
			get { return rp.TreeProps.JavaScriptFileName; }
			set
			{
				// These two script paths are mapped to the current default script.
				if (value == "/ig_scripts2/ig_webtree2.js" || value == "/ig_common/WebNavigator3/ig_webtree.js")
				{
					rp.TreeProps.JavaScriptFileName = JavaScriptFileNameDefault;
					return;
				}
				rp.TreeProps.JavaScriptFileName = value;
			}
		}

		/// <summary>
		/// Registered as the shared script resource on every PreRenderTree, ahead of the tree's own
		/// script.
		/// </summary>
		[Editor(typeof(FilePathUIEditor), typeof(UITypeEditor))]
		[DefaultValue("/ig_common/20061/scripts/ig_shared.js")]
		[LocalizedDescription("LD_UltraWebTree_P_JavaScriptFileNameCommon2")]
		[LocalizedCategory("LC_JavaScript_Files")]
		public string JavaScriptFileNameCommon
		{
			get { return rp.JavaScriptFileNameCommon; }
			set { rp.JavaScriptFileNameCommon = value; }
		}

		/// <summary>
		/// Read by getRenderer: Auto inspects the request's browser name and version, while
		/// DownLevel and UpLevel choose the renderer without that check.
		/// </summary>
		[DefaultValue(typeof(BrowserTarget), "Auto")]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraWebTree_P_BrowserTarget")]
		public BrowserTarget BrowserTarget
		{
			get { return rp.ProjectProps.BrowserTarget; }
			set { rp.ProjectProps.BrowserTarget = value; }
		}

		/// <summary>
		/// Pixel step per level. The classic down-level renderer pads each row by Level multiplied
		/// by this value.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraWebTree_P_Indentation")]
		public int Indentation
		{
			get { return rp.Indentation; }
			set { rp.Indentation = value; }
		}

		/// <summary>
		/// Names the table when DataSource is a DataSet, and DataBind throws if it is null or empty
		/// in that case. For a DataTable or another IEnumerable it is passed to the data binder as
		/// given, and it stays null until first set.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Windows.Forms.Design.DLL", typeof(UITypeEditor))]
		[DefaultValue((string)null)]
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_UltraWebTree_P_DataMember")]
		[Browsable(false)]
		public string DataMember
		{
			get { return dataMember; }
			// Null is stored as an empty string.
			set { dataMember = value == null ? "" : value; }
		}

		/// <summary>
		/// DataBind accepts a DataSet, a DataTable or any IEnumerable, tested in that order. Any
		/// other non-null object binds nothing.
		/// </summary>
		[DefaultValue((string)null)]
		[LocalizedDescription("LD_UltraWebTree_P_DataSource")]
		[LocalizedCategory("LC_Data")]
		[Browsable(false)]
		public object DataSource
		{
			get { return dataSource; }
			set { dataSource = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Optionally resets the tree styles, then applies at most one preset. A value that matches
		/// none of the three presets leaves the styles as they are after the reset.
		/// </summary>
		[Obsolete("Deprecated in NetAdvantage 2004 Volume 3: Use the LoadPreset method instead to access the XML preset.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetStylePresets(WebTreeStylePresets preset, bool resetStyles)
		{
			if (resetStyles)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.ResetTreeStyles(rp);
			}
			rp.webTree = this;
			if (preset == WebTreeStylePresets.StandardTree)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.DoStandardTree(rp);
			}
			if (preset == WebTreeStylePresets.ClassicTree)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.DoClassicTree(rp);
			}
			if (preset == WebTreeStylePresets.MSDNTree)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.DoMSDNTree(rp);
			}
		}

		public void InitializeDefaultStyles()
		{
			rp.InitializeDefaultTreeStyles();
		}

		/// <summary>
		/// Removes only the root nodes, and with them their subtrees. Styles, levels and the
		/// control style are kept, unlike Reset.
		/// </summary>
		public void ClearAll()
		{
			rp.Nodes.Clear();
		}

		/// <summary>
		/// Resets the control style and empties nodes, styles and levels. Other values held in rp,
		/// such as images and behaviour flags, are not changed.
		/// </summary>
		public void Reset()
		{
			rp.Style.Reset();
			this.Nodes.Clear();
			this.Styles.Clear();
			this.Levels.Clear();
		}

		/// <summary>
		/// Sets Expanded on every node at every depth. Only children that already exist are walked,
		/// so nothing is loaded on demand.
		/// </summary>
		public void ExpandAll()
		{
			expandChildren(this.Nodes);
		}

		/// <summary>
		/// Depth-first recursion whose depth equals the tree's nesting. The child count is read
		/// once before the loop.
		/// </summary>
		private void expandChildren(Nodes nodes)
		{
			int count = nodes.Count;
			for (int i = 0; i < count; i++)
			{
				Node node = nodes[i];
				node.Expanded = true;
				// Recurses only into nodes that have children.
				if (node.FirstNode != null)
				{
					expandChildren(node.Nodes);
				}
			}
		}

		/// <summary>
		/// Also used by RaisePostBackEvent for single-branch expansion, before it reopens one path.
		/// </summary>
		public void CollapseAll()
		{
			collapseChildren(this.Nodes);
		}

		private void collapseChildren(Nodes nodes)
		{
			int count = nodes.Count;
			for (int i = 0; i < count; i++)
			{
				Node node = nodes[i];
				node.Expanded = false;
				if (node.FirstNode != null)
				{
					collapseChildren(node.Nodes);
				}
			}
		}

		/// <summary>
		/// Find and FindNext all go through Nodes.Search with either the text or the data tag set
		/// and the other null. Find passes null as the start node and FindNext passes the node to
		/// continue after. Data-tag searches always pass false for case sensitivity.
		/// </summary>
		public Node Find(string text, bool caseSensitive)
		{
			return this.Nodes.Search(text, null, null, caseSensitive);
		}

		public Node Find(object dataTag)
		{
			return this.Nodes.Search(null, dataTag, null, false);
		}

		public Node FindNext(Node startAfterNode, string text, bool caseSensitive)
		{
			return this.Nodes.Search(text, null, startAfterNode, caseSensitive);
		}

		public Node FindNext(Node startAfterNode, object dataTag)
		{
			return this.Nodes.Search(null, dataTag, startAfterNode, false);
		}

		/// <summary>
		/// Lets foreach over the control walk nodes through NodeEnumerator, which CheckedNodes
		/// relies on.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new NodeEnumerator(this);
		}

		public Node FindByTargetURL(string Url, bool CaseSensitive)
		{
			return this.Nodes.SearchByTargetURL(Url, null, CaseSensitive);
		}

		/// <summary>
		/// Picks the renderer from BrowserTarget. DownLevel chooses a table renderer by
		/// WebTreeTarget, UpLevel chooses the DHTML renderer, and Auto decides from the request's
		/// browser name and major version. It also sets rp.Browser in several branches, stores the
		/// result in the renderer field and returns it.
		/// </summary>
		private NavRendererBase getRenderer()
		{
			// At design time the DHTML renderer is always used.
			if (base.Site != null && base.Site.DesignMode)
			{
				renderer = new RenderDhtmlTree(rp);
				return renderer;
			}
			// Browser name and version come from the request's browser capabilities. The split
			// version is used only in the Auto branch.
			string browser = this.Page.Request.Browser.Browser;
			string version = this.Page.Request.Browser.Version;
			string[] versionParts = version.Split('.');
			if (this.BrowserTarget == BrowserTarget.DownLevel)
			{
				rp.Browser = "Nav4";
				if (this.WebTreeTarget == WebTreeTarget.HierarchicalTree)
				{
					renderer = new RenderDownLevelTree(rp);
				}
				else
				{
					// Any WebTreeTarget other than HierarchicalTree, ClassicTree included, gets
					// the classic table renderer in this branch.
					renderer = new RenderDownLevelClassicTree(rp);
				}
			}
			else if (this.BrowserTarget == BrowserTarget.UpLevel)
			{
				renderer = new RenderDhtmlTree(rp);
				// rp.Browser is changed only for a browser reported as "Netscape"; for any other
				// name it keeps its earlier value.
				if (browser == "Netscape")
				{
					rp.Browser = "Nav6";
				}
			}
			else
			{
				// The major version is the text before the first '.', e.g. "6.0" gives 6. If it is
				// not numeric, it stays 0 and the browser is treated as down-level.
				int majorVersion = 0;
				try
				{
					if (versionParts.Length > 0)
					{
						majorVersion = Convert.ToInt32(versionParts[0]);
					}
				}
				catch (InvalidCastException)
				{
				}
				catch (FormatException)
				{
				}
				// Example: version "5.5" gives major 5 and the DHTML renderer, while "4.01" gives
				// 4 and the down-level path with rp.Browser set to "Nav4".
				if (browser == "IE")
				{
					// Only major versions above 4 get the DHTML renderer.
					if (majorVersion > 4)
					{
						renderer = new RenderDhtmlTree(rp);
					}
					else
					{
						createDownLevelRenderer();
						rp.Browser = "Nav4";
					}
				}
				else if (browser == "Netscape")
				{
					if (majorVersion > 4)
					{
						rp.Browser = "Nav6";
						renderer = new RenderDhtmlTree(rp);
					}
					else
					{
						rp.Browser = "Nav4";
						createDownLevelRenderer();
						rp.Browser = "Nav4";
					}
				}
				else
				{
					// Any other browser name in Auto mode gets a down-level renderer, and
					// rp.Browser is left unchanged.
					createDownLevelRenderer();
				}
			}
			return renderer;
		}

		/// <summary>
		/// Unlike the DownLevel branch of getRenderer, a WebTreeTarget that is neither
		/// HierarchicalTree nor ClassicTree leaves the renderer field as it was.
		/// </summary>
		private void createDownLevelRenderer()
		{
			if (this.WebTreeTarget == WebTreeTarget.HierarchicalTree)
			{
				renderer = new RenderDownLevelTree(rp);
			}
			else if (this.WebTreeTarget == WebTreeTarget.ClassicTree)
			{
				renderer = new RenderDownLevelClassicTree(rp);
			}
		}

		/// <summary>
		/// Runs on PreRender. It copies UniqueID and owner into rp, answers a pending smart
		/// callback, chooses the renderer, decides which client events post back, registers for
		/// postback and scripts, and expands the selected node's ancestors. The renderer has to
		/// exist before its script and style blocks are requested, so getRenderer runs before those
		/// calls.
		/// </summary>
		private void PreRenderTree(object sender, EventArgs e)
		{
			// UniqueID depends on the control's place in the page's naming containers, so it is
			// copied into rp here, once the control is in the page.
			rp.UniqueID = this.UniqueID;
			rp.CleanName();
			rp.webTree = this;
			rp.owner = this;
			// A smart callback answers with the rendered child nodes only. Ending the response
			// stops the rest of page rendering.
			if (_callbackParam.Length > 0)
			{
				if (this.LoadOnDemand == LoadOnDemand.ManualSmartCallbacks || this.LoadOnDemand == LoadOnDemand.AutomaticSmartCallbacks)
				{
					string result = GetCallbackResultHandler();
					this.Page.Response.Clear();
					this.Page.Response.Write(result);
					this.Page.Response.End();
				}
			}
			// Major and minor versions are parsed separately: "5.1" gives 5 and 1. A non-numeric
			// part stops parsing, leaving it and any later part at 0, so "5.x" gives 5 and 0.
			string browser = this.Page.Request.Browser.Browser;
			string version = this.Page.Request.Browser.Version;
			string[] versionParts = version.Split('.');
			int majorVersion = 0;
			int minorVersion = 0;
			try
			{
				if (versionParts.Length > 0)
				{
					majorVersion = Convert.ToInt32(versionParts[0]);
				}
				if (versionParts.Length > 1)
				{
					minorVersion = Convert.ToInt32(versionParts[1]);
				}
			}
			catch (InvalidCastException)
			{
			}
			catch (FormatException)
			{
			}
			// IE 5.1 is always rendered as a hierarchical tree, whatever the configured target.
			if (browser == "IE" && majorVersion == 5 && minorVersion == 1)
			{
				this.WebTreeTarget = WebTreeTarget.HierarchicalTree;
			}
			// The renderer is created only once. A renderer already chosen, for example on an
			// earlier PreRender, is reused.
			if (renderer == null)
			{
				renderer = getRenderer();
			}
			if (AutoPostBack)
			{
				rp.FireNodeDroppedEvent = true;
				rp.FireNodeChangedEvent = true;
				rp.FireNodeClickedEvent = true;
				rp.FireNodeExpandedEvent = true;
				rp.FireNodeCollapsedEvent = true;
				rp.FireNodeCheckedEvent = true;
				rp.FireNodeSelectionChangedEvent = true;
				rp.FireDemandLoadEvent = true;
			}
			else
			{
				// Without AutoPostBack, an event posts back only if it has a handler and, where a
				// flag exists, that flag is set. Click, selection and demand-load need only a
				// handler.
				rp.FireNodeDroppedEvent = NodeDropped != null && AutoPostBackFlags.NodeDropped;
				rp.FireNodeChangedEvent = NodeChanged != null && AutoPostBackFlags.NodeChanged;
				rp.FireNodeClickedEvent = NodeClicked != null;
				rp.FireNodeExpandedEvent = NodeExpanded != null && AutoPostBackFlags.NodeExpanded;
				rp.FireNodeCollapsedEvent = NodeCollapsed != null && AutoPostBackFlags.NodeCollapsed;
				rp.FireNodeSelectionChangedEvent = NodeSelectionChanged != null;
				rp.FireNodeCheckedEvent = NodeChecked != null && AutoPostBackFlags.NodeChecked;
				rp.FireDemandLoadEvent = DemandLoad != null;
			}
			// The control registers for both postback data and raised events, so it receives
			// client state on every postback.
			this.Page.RegisterRequiresRaiseEvent(this);
			this.Page.RegisterRequiresPostBack(this);
			// Both scripts are registered on every pre-render. The tree script uses
			// JavaScriptFilename, with JavaScriptFileNameDefault and the fixed key
			// "IGWebTreeScript" passed alongside.
			Infragistics.WebUI.Shared.Util.ClientScript.RegisterCommonScriptResource(this.Page, rp.JavaScriptFileNameCommon);
			Infragistics.WebUI.Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(JavaScriptFileNameDefault, string.Empty, JavaScriptFilename, "ig_webtree.js", this, "IGWebTreeScript");
			// The startup scroll script is emitted only when no node was passed to
			// ScrollNodeIntoView.
			if (rp.ScrollTop > 0 && rp.scrollNode == null)
			{
				// The script sets scrollTop twice on the element with id "T_" plus rp.Name, once
				// through igtree_getElementById and once through document.all. The key rp.Name +
				// "_scroll" gives each tree its own script.
				string script = "\r\n\t<script language=javascript>\r\n";
				script += "\tigtree_getElementById('T_" + rp.Name + "').scrollTop=" + rp.ScrollTop.ToString() + ";";
				script += "\tdocument.all['T_" + rp.Name + "'].scrollTop=" + rp.ScrollTop.ToString() + ";";
				script += "\r\n\t</script>";
				this.Page.RegisterStartupScript(rp.Name + "_scroll", script);
			}
			// The returned reference is discarded. The call is made for its side effect of having
			// the page emit its postback script.
			this.Page.GetPostBackEventReference(this);
			// The general script block uses a fixed key, so with several trees on a page only the
			// first registration is emitted.
			string generalScript = renderer.RenderGeneralJavaScript();
			this.Page.RegisterClientScriptBlock("IGServerTreeJS", generalScript);
			// Every ancestor of the selected node is expanded so the selection is visible when
			// rendered.
			if (Expandable)
			{
				Node node = SelectedNode;
				if (node != null)
				{
					for (node = (Node)node.Owner; node != null; node = (Node)node.Owner)
					{
						node.Expanded = true;
					}
				}
			}
			// Style classes and the tree-specific script are keyed by rp.Name, so each tree on a
			// page registers its own blocks.
			string styleClasses = renderer.RenderStyleClasses();
			this.Page.RegisterClientScriptBlock("IGSTree_" + rp.Name, styleClasses);
			string specificScript = renderer.RenderSpecificJavaScript();
			this.Page.RegisterClientScriptBlock(rp.Name + "JavaScript", specificScript);
		}

		/// <summary>
		/// Copies current values (client machine, design mode, enabled, visibility, view-state
		/// setting, CSS position) into rp just before rendering, then leaves all markup to the
		/// renderer.
		/// </summary>
		protected override void Render(HtmlTextWriter output)
		{
			rp.Client = new Infragistics.Shared.ClientMachine(this);
			if (base.Site != null && base.Site.DesignMode)
			{
				rp.DesignMode = true;
			}
			rp.owner = this;
			// If PreRenderTree has not copied UniqueID into rp, it is set here together with
			// CleanName, so the renderer always has a name.
			if (rp.UniqueID == null || rp.UniqueID.Length == 0)
			{
				rp.UniqueID = this.UniqueID;
				rp.CleanName();
			}
			// At design time the renderer is rebuilt on every render, so it reflects property
			// changes.
			if (renderer == null || rp.DesignMode)
			{
				renderer = getRenderer();
			}
			rp.Style.Cursor = Cursor;
			rp.Enabled = Enabled;
			rp.Visible = this.Visible;
			rp.enableViewState = this.EnableViewState;
			// Position values come from the control's own style attribute. Each is null when that
			// entry is not set.
			rp.Left = base.Attributes.CssStyle["LEFT"];
			rp.Top = base.Attributes.CssStyle["TOP"];
			rp.Position = base.Attributes.CssStyle["POSITION"];
			renderer.Render(output);
		}

		/// <summary>
		/// Starts tracking on the base state, on rp and on the postback flags together. Reading
		/// AutoPostBackFlags creates the flags object if it does not exist yet.
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState();
			((IStateManager)rp).TrackViewState();
			((IStateManager)AutoPostBackFlags).TrackViewState();
		}

		protected override object SaveViewState()
		{
			// The flags and the selected node's id are put into ViewState before
			// base.SaveViewState runs, so they travel inside the base half of the saved pair.
			this.ViewState["AutoPostBackFlags"] = ((IStateManager)AutoPostBackFlags).SaveViewState();
			// The selected node is stored by its id string, not as an object. LoadViewState
			// resolves that id back to a node after the nodes are restored.
			if (SelectedNode != null)
			{
				this.ViewState["SelectedNode"] = SelectedNode.GetIdString();
			}
			else
			{
				this.ViewState["SelectedNode"] = null;
			}
			// Returning null when both halves are null lets the page store nothing for this
			// control.
			object baseState = base.SaveViewState();
			object propsState = ((IStateManager)rp).SaveViewState();
			// The state is saved as a pair of base state and render-property state. LoadViewState
			// requires exactly two entries.
			if (baseState != null || propsState != null)
			{
				return new object[] { baseState, propsState };
			}
			return null;
		}

		/// <summary>
		/// Mirrors SaveViewState: it restores the base half first, which also brings back the flags
		/// and the selected id, then rp, and then reattaches the nodes. Only after that does it
		/// resolve the selected id, because GetNodeFromId walks the restored nodes.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			object baseState = null;
			object[] states = null;
			if (savedState != null)
			{
				states = (object[])savedState;
				if (states.Length != 2)
				{
					throw new ArgumentException(SR.GetString("InvalidViewState"));
				}
				baseState = states[0];
			}
			base.LoadViewState(baseState);
			if (states != null && states[1] != null)
			{
				((IStateManager)rp).LoadViewState(states[1]);
			}
			// Restored nodes and the data binder are reattached to this control and its current
			// render properties.
			rp.Nodes.setControl(this);
			dataBinding.rp = rp;
			((IStateManager)AutoPostBackFlags).LoadViewState(this.ViewState["AutoPostBackFlags"]);
			object selected = this.ViewState["SelectedNode"];
			if (selected != null)
			{
				string id = (string)selected;
				if (id != null && id.Length > 0)
				{
					// If the saved id no longer resolves in the restored tree, SelectedNode is set
					// to null.
					SelectedNode = GetNodeFromId(id);
				}
			}
		}

		/// <summary>
		/// Loads nodes from up to two sources in turn: first the XML file in fileUrl, through
		/// xslFile if one is set, then DataSource. Binding a data source clears the root nodes
		/// first, so it replaces anything the file loaded.
		/// </summary>
		public override void DataBind()
		{
			base.DataBind();
			// Reading from the file is skipped at design time. An XSL file, if set, takes
			// precedence over FileFlags.
			if (fileUrl != null && fileUrl.Length > 0)
			{
				if (this.Page.Site != null && this.Page.Site.DesignMode)
				{
					return;
				}
				if (xslFile != null && xslFile.Length > 0)
				{
					TransformXmlFileIn(fileUrl, xslFile);
				}
				else
				{
					// ItemsOnly reads data, StylesOnly reads styles, and StylesAndItems reads
					// both. Any other value reads nothing, although the nodes are still reattached
					// below.
					if (fileFlags == FileFlags.ItemsOnly)
					{
						ReadXmlFile(fileUrl, true, false);
					}
					if (fileFlags == FileFlags.StylesOnly)
					{
						ReadXmlFile(fileUrl, false, true);
					}
					if (fileFlags == FileFlags.StylesAndItems)
					{
						ReadXmlFile(fileUrl, true, true);
					}
					this.Nodes.setControl(this);
				}
			}
			if (DataSource != null)
			{
				if (DataSource is DataSet)
				{
					// A DataSet needs DataMember to name the table that is bound.
					if (DataMember == null || DataMember.Length == 0)
					{
						throw new DataException(SR.GetString("LE_V2_Exception_3"));
					}
					DataSet dataSet = (DataSet)DataSource;
					DataView view = dataSet.Tables[DataMember].DefaultView;
					rp.Nodes.Clear();
					// expandList comes from the last load-on-demand post data and is null when
					// none was processed.
					dataBinding.DataBind(view, DataMember, rp.Nodes, expandList);
				}
				else if (DataSource is DataTable)
				{
					IEnumerable view = ((DataTable)DataSource).DefaultView;
					rp.Nodes.Clear();
					dataBinding.DataBind(view, DataMember, rp.Nodes, expandList);
				}
				else if (DataSource is IEnumerable)
				{
					IEnumerable enumerable = (IEnumerable)DataSource;
					rp.Nodes.Clear();
					dataBinding.DataBind(enumerable, DataMember, rp.Nodes, expandList);
				}
				// This replays post data that LoadPostData deferred because the tree was empty
				// when it arrived. The flag is cleared first, so the data is applied once and its
				// events are left for the page's RaisePostDataChangedEvent.
				if (bDeferPostDataProcessing)
				{
					bDeferPostDataProcessing = false;
					ProcessPostData(xmlPostDataNode);
				}
			}
		}

		/// <summary>
		/// Reads a file into rp, with the two flags choosing data, styles or both. Because path
		/// starts empty, a relative filename resolves from the application root, and an absolute
		/// one is used as it is.
		/// </summary>
		public void ReadXmlFile(string filename, bool bReadData, bool bReadStyles)
		{
			string path = "";
			string oldDirectory = "";
			// The current directory is switched to the application root so relative file names
			// resolve there. The previous directory is restored afterwards. The current directory
			// is process-wide, so the switch is made under a lock that each such switch takes.
			string appPath = this.Page.Request.ServerVariables["APPL_PHYSICAL_PATH"];
			lock (XmlRead.CurrentDirectoryLock)
			{
				oldDirectory = Directory.GetCurrentDirectory();
				Directory.SetCurrentDirectory(appPath);
				path += filename;
				XmlTextReader reader = null;
				try
				{
					reader = new XmlTextReader(path);
					// With no resolver, external entities and DTDs referenced by the file are not
					// fetched.
					reader.XmlResolver = null;
					ReadXmlText(reader, bReadData, bReadStyles);
				}
				catch (Exception ex)
				{
					// Read failures are rethrown at run time but swallowed at design time.
					if (this.Page.Site == null || !this.Page.Site.DesignMode)
					{
						// The exception thrown here carries only the message, not the type or
						// stack of the original one.
						throw new Exception(ex.Message);
					}
				}
				finally
				{
					if (reader != null)
					{
						reader.Close();
					}
					if (oldDirectory.Length > 0)
					{
						Directory.SetCurrentDirectory(oldDirectory);
					}
				}
			}
		}

		/// <summary>
		/// Parses the whole string before reading, so malformed XML throws before rp is touched.
		/// </summary>
		public void ReadXmlString(string xmlString, bool bReadData, bool bReadStyles)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(xmlString);
			ReadXmlDoc(doc, bReadData, bReadStyles);
		}

		public int ReadXmlText(XmlTextReader xmlReader, bool bReadData, bool bReadStyles)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(xmlReader);
			return ReadXmlDoc(doc, bReadData, bReadStyles);
		}

		/// <summary>
		/// All the readers end here, handing the document, rp.projectProps and rp to a new XmlRead
		/// and returning its result.
		/// </summary>
		public int ReadXmlDoc(XmlDocument xmlDoc, bool bReadData, bool bReadStyles)
		{
			XmlRead reader = new XmlRead();
			return reader.ReadXmlDoc(bReadData, bReadStyles, xmlDoc, rp.projectProps, rp);
		}

		/// <summary>
		/// Clears the root nodes first, then has XmlRead apply the stylesheet to the data file with
		/// the current directory switched to the application root, so both paths may be relative to
		/// it. The directory is restored even when the transform throws.
		/// </summary>
		public void TransformXmlFileIn(string dataUrl, string xslFile)
		{
			this.Nodes.Clear();
			string appPath = this.Page.Request.ServerVariables["APPL_PHYSICAL_PATH"];
			lock (XmlRead.CurrentDirectoryLock)
			{
				string oldDirectory = Directory.GetCurrentDirectory();
				Directory.SetCurrentDirectory(appPath);
				try
				{
					XmlRead reader = new XmlRead();
					reader.TransformXmlDocIn(xslFile, dataUrl, rp.projectProps, rp);
				}
				finally
				{
					Directory.SetCurrentDirectory(oldDirectory);
				}
			}
		}

		/// <summary>
		/// Creates the file, UTF-8 encoded, relative to the application root. The directory is
		/// restored before the writer is closed, including when writing throws.
		/// </summary>
		public void WriteXmlFile(string fileName, bool bWriteData, bool bWriteStyles)
		{
			string appPath = this.Page.Request.ServerVariables["APPL_PHYSICAL_PATH"];
			lock (XmlRead.CurrentDirectoryLock)
			{
				string oldDirectory = Directory.GetCurrentDirectory();
				Directory.SetCurrentDirectory(appPath);
				XmlTextWriter writer = null;
				try
				{
					writer = new XmlTextWriter(fileName, Encoding.UTF8);
					WriteXmlText(writer, bWriteData, bWriteStyles);
				}
				finally
				{
					Directory.SetCurrentDirectory(oldDirectory);
					if (writer != null)
					{
						writer.Close();
					}
				}
			}
		}

		/// <summary>
		/// Builds the document in memory through WriteXmlDoc and returns its OuterXml.
		/// </summary>
		public string WriteXmlString(bool bWriteData, bool bWriteStyles)
		{
			XmlDocument doc = new XmlDocument();
			WriteXmlDoc(doc, bWriteData, bWriteStyles);
			return doc.OuterXml;
		}

		public void WriteXmlText(XmlTextWriter xmlWriter, bool bWriteData, bool bWriteStyles)
		{
			XmlDocument doc = new XmlDocument();
			WriteXmlDoc(doc, bWriteData, bWriteStyles);
			doc.WriteTo(xmlWriter);
		}

		/// <summary>
		/// A name is assigned first, so rp.Name is never empty when XmlWrite runs. Without a Page
		/// the fixed name "Unknown" is used.
		/// </summary>
		public void WriteXmlDoc(XmlDocument xmlDoc, bool bWriteData, bool bWriteStyles)
		{
			if (rp.Name == null || rp.Name.Length == 0)
			{
				if (this.Page != null)
				{
					// If no name is set, one is derived from UniqueID with the colons removed,
					// e.g. "a:tree1" becomes "atree1".
					rp.Name = this.UniqueID.Replace(":", "");
				}
				else
				{
					rp.Name = "Unknown";
				}
			}
			XmlWrite writer = new XmlWrite();
			writer.WriteXmlDoc(bWriteData, bWriteStyles, xmlDoc, rp.projectProps, rp);
		}
		#endregion

		#region Events
		/// <summary>
		/// Raised by the On methods below. PreRenderTree checks which of these have handlers to
		/// decide what the client posts back.
		/// </summary>
		public event DemandLoadEventHandler DemandLoad;
		public event NodeClickedEventHandler NodeClicked;
		public event NodeExpandedEventHandler NodeExpanded;
		public event NodeCollapsedEventHandler NodeCollapsed;
		public event NodeChangedEventHandler NodeChanged;
		public event NodeBoundEventHandler NodeBound;
		public event NodeSelectionChangeEventHandler NodeSelectionChanged;
		public event NodeDroppedEventHandler NodeDropped;
		public event NodeAddedEventHandler NodeAdded;
		public event NodeRemovedEventHandler NodeRemoved;
		public event NodeCheckedEventHandler NodeChecked;

		/// <summary>
		/// Stores the node in rp.scrollNode. While it is set, PreRenderTree does not emit the
		/// ScrollTopPos script.
		/// </summary>
		public void ScrollNodeIntoView(Node node)
		{
			rp.scrollNode = node;
		}

		/// <summary>
		/// Resolves an id such as "T_2_3" by position. The first part is skipped, and each later
		/// part is a 1-based index into the current level: "T_2_3" is the third child of the second
		/// root node. An index out of range, or a missing node, yields null. The parts after the
		/// first must be numeric and fit in a short.
		/// </summary>
		public Node GetNodeFromId(string address)
		{
			// Example: "T_2_3" splits into "T", "2" and "3", giving list indexes 1 and then 2. An
			// id with no underscore, such as "T", never enters the loop and returns null.
			string[] parts = address.Split('_');
			Nodes nodes = this.Nodes;
			Node node = null;
			for (int i = 1; i < parts.Length; i++)
			{
				// The ids carry 1-based positions, so "1" maps to list index 0.
				int index = Convert.ToInt16(parts[i]) - 1;
				if (index < 0 || index >= nodes.Count)
				{
					return null;
				}
				node = nodes[index];
				if (node == null)
				{
					return null;
				}
				nodes = node.Nodes;
			}
			return node;
		}

		/// <summary>
		/// Each On method raises its event only when a handler is attached, wrapping the node in
		/// event arguments. They are virtual, so a subclass can act before raising or in place of
		/// it.
		/// </summary>
		public virtual void OnDemandLoad(Node node)
		{
			if (DemandLoad != null)
			{
				DemandLoad(this, new WebTreeNodeEventArgs(node));
			}
		}

		public virtual void OnNodeClicked(Node node)
		{
			if (NodeClicked != null)
			{
				NodeClicked(this, new WebTreeNodeEventArgs(node));
			}
		}

		public virtual void OnNodeExpand(Node node)
		{
			if (NodeExpanded != null)
			{
				NodeExpanded(this, new WebTreeNodeEventArgs(node));
			}
		}

		public virtual void OnNodeCollapse(Node node)
		{
			if (NodeCollapsed != null)
			{
				NodeCollapsed(this, new WebTreeNodeEventArgs(node));
			}
		}

		/// <summary>
		/// The previous text is passed along with the node, so handlers see both the old and the
		/// current values.
		/// </summary>
		public virtual void OnNodeChanged(Node node, string oldText)
		{
			if (NodeChanged != null)
			{
				NodeChanged(this, new WebTreeNodeEventArgs(node, oldText));
			}
		}

		public virtual void OnNodeChecked(Node node, bool oldChecked)
		{
			if (NodeChecked != null)
			{
				NodeChecked(this, new WebTreeNodeCheckedEventArgs(node, oldChecked));
			}
		}

		public virtual void OnNodeBound(Node node)
		{
			if (NodeBound != null)
			{
				NodeBound(this, new WebTreeNodeEventArgs(node, null));
			}
		}

		public virtual void OnNodeSelectionChanged(Node node)
		{
			if (NodeSelectionChanged != null)
			{
				NodeSelectionChanged(this, new WebTreeNodeEventArgs(node, null));
			}
		}

		/// <summary>
		/// sourceName is null when the drop comes from the posted XML queue, and set when it comes
		/// from a postback argument.
		/// </summary>
		public virtual void OnNodeDropped(Node node, string sourceName, string nodeData)
		{
			if (NodeDropped != null)
			{
				NodeDropped(this, new WebTreeNodeDroppedEventArgs(node, sourceName, nodeData));
			}
		}

		public virtual void OnNodeAdded(Node node)
		{
			if (NodeAdded != null)
			{
				NodeAdded(this, new WebTreeNodeEventArgs(node, null));
			}
		}

		public virtual void OnNodeRemoved(Node node)
		{
			if (NodeRemoved != null)
			{
				NodeRemoved(this, new WebTreeNodeEventArgs(node, null));
			}
		}
		#endregion

		#region Postback
		/// <summary>
		/// Handles one client action per postback: it splits the argument, resolves the node by
		/// position, updates the node's state and raises the matching event. Unknown actions and
		/// ids that no longer resolve are ignored.
		/// </summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			if (eventArgument == null)
			{
				return;
			}
			// The argument has the form "id:Action", and "Dropped" adds ":source:data", e.g.
			// "T_1_4:Dropped:Tree2:abc". Anything with fewer than two parts is ignored.
			string[] args = eventArgument.Split(':');
			if (args.Length < 2)
			{
				return;
			}
			Node node = GetNodeFromId(args[0]);
			if (node == null)
			{
				return;
			}
			// An Edit action is accepted but raises nothing on this path.
			if (args[1] == "Edit")
			{
				return;
			}
			if (args[1] == "Clicked")
			{
				// A click both selects the node and raises NodeClicked. NodeSelectionChanged is
				// not raised on this path.
				SelectedNode = node;
				OnNodeClicked(node);
				return;
			}
			if (args[1] == "Expand")
			{
				// With single-branch expansion, every node is collapsed first. Only the chain from
				// the root down to the expanded node is then reopened.
				if (SingleBranchExpand)
				{
					// Example: expanding "T_1_2_1" collapses everything, reopens T_1_2 and then
					// T_1 through the Parent chain, and finally expands the node itself.
					CollapseAll();
					for (Node parent = node.Parent; parent != null; parent = parent.Parent)
					{
						parent.Expanded = true;
					}
				}
				node.Expanded = true;
				OnNodeExpand(node);
				return;
			}
			if (args[1] == "Collapse")
			{
				// When the collapsed node is an ancestor of the selected node, the selection moves
				// to the collapsed node and a click is raised. This keeps the selection on a node
				// that stays visible.
				Node selected = SelectedNode;
				if (selected != null)
				{
					// The walk starts at the selected node's owner, so collapsing the selected
					// node itself does not move the selection or raise a click.
					for (selected = (Node)selected.Owner; selected != null; selected = (Node)selected.Owner)
					{
						if (selected == node)
						{
							SelectedNode = node;
							OnNodeClicked(node);
						}
					}
				}
				node.Expanded = false;
				OnNodeCollapse(node);
				return;
			}
			if (args[1] == "Checked")
			{
				// Checked and Unchecked set an explicit value rather than toggling, and
				// NodeChecked is raised even when the value did not change.
				bool oldChecked = node.Checked;
				node.Checked = true;
				OnNodeChecked(node, oldChecked);
				return;
			}
			if (args[1] == "Unchecked")
			{
				bool oldChecked = node.Checked;
				node.Checked = false;
				OnNodeChecked(node, oldChecked);
				return;
			}
			if (args[1] == "DemandLoad")
			{
				if (SingleBranchExpand && node != null)
				{
					CollapseAll();
					// Unlike Expand, no event is raised here. DemandLoad follows only in Manual
					// mode, and other modes fall through with nothing raised.
					node.Expanded = true;
					for (Node parent = node.Parent; parent != null; parent = parent.Parent)
					{
						parent.Expanded = true;
					}
				}
				// Only manual load-on-demand raises DemandLoad from a postback. The other modes
				// raise it from the posted XML in RaisePostDataChangedEvent.
				if (rp.LoadOnDemand == LoadOnDemand.Manual)
				{
					OnDemandLoad(node);
					return;
				}
			}
			else if (args[1] == "Dropped")
			{
				// The source name and the URL-encoded node data are read as the third and fourth
				// parts of the argument.
				string sourceName = args[2];
				string nodeData = HttpUtility.UrlDecode(args[3]);
				OnNodeDropped(node, sourceName, nodeData);
			}
		}

		public bool LoadPostData(string postDataKey, NameValueCollection values)
		{
			// The client posts the tree state as URL-encoded XML under the control's UniqueID. If
			// it is missing, empty or unparsable, this returns false, so no change event is
			// raised.
			_value = values[this.UniqueID];
			if (_value == null || _value.Length == 0)
			{
				return false;
			}
			// A smart callback request is registered here. Its response is written and the request
			// ended in PreRenderTree.
			if (values["__CALLBACKPARAM"] != null)
			{
				_callbackParam = values["__CALLBACKPARAM"];
				RaiseCallbackEventHandler(_callbackParam);
			}
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try
			{
				// The value is URL-decoded with Encoding.Default, the server's default code page,
				// and trimmed before parsing, so surrounding whitespace does not break the XML.
				doc.LoadXml(HttpUtility.UrlDecode(_value, Encoding.Default).Trim());
			}
			catch (Exception)
			{
				return false;
			}
			if (!doc.HasChildNodes)
			{
				return false;
			}
			// The parsed document is kept even when it is applied at once, so a later deferred
			// replay has something to use.
			xmlPostDataNode = doc;
			// Load-on-demand parsing runs before the main processing, so expandList is ready for
			// DataBind and RaisePostDataChangedEvent, and collapsed branches are already emptied.
			if (this.LoadOnDemand == LoadOnDemand.Automatic || this.LoadOnDemand == LoadOnDemand.AutomaticSmartCallbacks || this.LoadOnDemand == LoadOnDemand.ManualSmartCallbacks)
			{
				ProcessLoadOnDemandData(xmlPostDataNode);
			}
			bDeferPostDataProcessing = false;
			// Post data can be applied at once only if the nodes already exist, either restored
			// from view state or added earlier. Otherwise it is kept and replayed after DataBind
			// rebuilds the tree.
			if (this.EnableViewState)
			{
				ProcessPostData(xmlPostDataNode);
			}
			else if (this.Nodes.Count > 0)
			{
				ProcessPostData(xmlPostDataNode);
			}
			else
			{
				bDeferPostDataProcessing = true;
			}
			// Returning true makes the page call RaisePostDataChangedEvent later, which raises the
			// queued events.
			return true;
		}

		/// <summary>
		/// Reads the same posted document as ProcessPostData but acts only on node elements'
		/// Expanded and Collapsed flags. It records expanded nodes in a fresh expandList and, in
		/// the automatic modes, empties collapsed branches. The tree element's own attributes are
		/// also passed to ClientStateXmlParser along with the current eventList.
		/// </summary>
		private void ProcessLoadOnDemandData(XmlNode doc)
		{
			// The root element must be named WebTree. Any other root leaves expandList empty and
			// changes nothing.
			XmlNode treeNode = doc.FirstChild;
			expandList = new ArrayList();
			if ("WebTree".Equals(treeNode.Name))
			{
				ClientStateXmlParser.ProcessXmlData(this, treeNode, this, true, eventList);
				for (XmlNode child = treeNode.FirstChild; child != null; child = child.NextSibling)
				{
					if ("Nodes".Equals(child.Name))
					{
						for (XmlNode nodeElement = child.FirstChild; nodeElement != null; nodeElement = nodeElement.NextSibling)
						{
							foreach (XmlAttribute attribute in nodeElement.Attributes)
							{
								if (attribute.Name == "Expanded" && attribute.Value == "true")
								{
									string name = nodeElement.Name;
									// Substring keeps the leading underscore, so "T_1_2" gives
									// "_1_2". GetNodeFromId skips the first, empty part, so the
									// result resolves to the same node.
									int pos = name.IndexOf("_");
									expandList.Add(name.Substring(pos));
								}
								else if (this.LoadOnDemand == LoadOnDemand.Automatic || this.LoadOnDemand == LoadOnDemand.AutomaticSmartCallbacks)
								{
									if (attribute.Name == "Collapsed" && attribute.Value == "true")
									{
										string name = nodeElement.Name;
										int pos = name.IndexOf("_");
										string id = name.Substring(pos);
										Node node = GetNodeFromId(id);
										// In the automatic modes a collapsed branch drops its
										// children. They are loaded again when the branch next
										// expands.
										if (node != null && node.HasNodes)
										{
											node.Nodes.Clear();
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies the client's changes in document order. Each child of the Nodes element is an
		/// add, remove, drop or plain update keyed by an element name such as "T_1_2". Events are
		/// queued in a fresh eventList rather than raised, so handlers run only after every change
		/// is in place.
		/// </summary>
		private void ProcessPostData(XmlNode doc)
		{
			XmlNode treeNode = doc.FirstChild;
			eventList = new ArrayList();
			if ("WebTree".Equals(treeNode.Name))
			{
				ClientStateXmlParser.ProcessXmlData(this, treeNode, this, true, eventList);
				for (XmlNode child = treeNode.FirstChild; child != null; child = child.NextSibling)
				{
					if (!"Nodes".Equals(child.Name))
					{
						continue;
					}
					XmlNode nodeElement = child.FirstChild;
					while (nodeElement != null)
					{
						Node node = null;
						// A node that is both added and removed within the same client round trip
						// is skipped entirely.
						if (nodeElement.Attributes["Add"] != null)
						{
							if (nodeElement.Attributes["Remove"] != null)
							{
								nodeElement = nodeElement.NextSibling;
								continue;
							}
							node = new Node();
							// The element name is the new node's id. Its parent id is everything
							// before the last '_'. An index of -1 appends the node; any other
							// value inserts it at that position. A null parent means the root
							// level.
							int index = Convert.ToInt32(nodeElement.Attributes["Add"].Value);
							// Example: element "T_2_3" with Add="-1" is appended to T_2's
							// children. Element "T_4" gives parent id "T", which resolves to null
							// and so to the root level, and Add="0" inserts at the front.
							string parentId = nodeElement.Name;
							int pos = parentId.LastIndexOf('_');
							parentId = parentId.Substring(0, pos);
							Node parent = GetNodeFromId(parentId);
							if (index == -1)
							{
								if (parent == null)
								{
									this.Nodes.Add(node);
								}
								else
								{
									parent.Nodes.Add(node);
								}
							}
							else if (parent == null)
							{
								this.Nodes.Insert(index, node);
							}
							else
							{
								parent.Nodes.Insert(index, node);
							}
							// The new node's own properties are filled in after insertion, by the
							// ProcessXmlData call below.
							eventList.Add(new Pair(EventType.AddNode, node));
						}
						else if (nodeElement.Attributes["Remove"] != null)
						{
							// Removals apply in document order, so later ids in the same post
							// refer to positions after earlier removals.
							node = GetNodeFromId(nodeElement.Name);
							if (node != null)
							{
								if (node.Parent == null)
								{
									this.Nodes.Remove(node);
								}
								else
								{
									node.Parent.Nodes.Remove(node);
								}
							}
							// The removal event is queued even when the id no longer resolves, in
							// which case the node passed is null.
							eventList.Add(new Pair(EventType.RemoveNode, node));
							node = null;
						}
						else if (nodeElement.Attributes["Drop"] != null)
						{
							// A drop on an id that no longer resolves queues nothing.
							node = GetNodeFromId(nodeElement.Name);
							if (node != null)
							{
								XmlAttribute dataAttribute = nodeElement.Attributes["nodeData"];
								string nodeData = null;
								if (dataAttribute != null)
								{
									nodeData = dataAttribute.Value;
								}
								eventList.Add(new Triplet(EventType.DropNode, node, nodeData));
							}
						}
						else
						{
							node = GetNodeFromId(nodeElement.Name);
						}
						// The node's remaining attributes are applied only for added, dropped or
						// plain nodes. Removed nodes were set to null above.
						if (node != null)
						{
							ClientStateXmlParser.ProcessXmlData(this, nodeElement, node, true, eventList);
						}
						nodeElement = nodeElement.NextSibling;
					}
				}
				// Selection is applied after all adds and removes. Its id therefore refers to
				// positions in the updated tree.
				treeNode = doc.FirstChild;
				XmlAttribute selectedAttribute = treeNode.Attributes["SelectedNode"];
				if (selectedAttribute != null)
				{
					Node selected = GetNodeFromId(selectedAttribute.Value);
					if (selected != null)
					{
						SelectedNode = selected;
						// SelectionChange is queued whenever the posted id resolves, even when it
						// names the node that was already selected.
						eventList.Add(new Pair(EventType.SelectionChange, selected));
					}
				}
			}
			// If processing was still deferred, the queued events are raised immediately.
			if (bDeferPostDataProcessing)
			{
				RaisePostDataChangedEvent();
			}
		}

		/// <summary>
		/// Called by the page after all post data is loaded. It first finishes deferred processing,
		/// then requests children for expanded nodes, and finally raises the queued events in
		/// order.
		/// </summary>
		public virtual void RaisePostDataChangedEvent()
		{
			// In manual load-on-demand mode, deferred post data is processed here if DataBind did
			// not already consume it. The flag is cleared first, so the nested call below does not
			// come back here.
			if (this.LoadOnDemand == LoadOnDemand.Manual && bDeferPostDataProcessing && xmlPostDataNode != null)
			{
				bDeferPostDataProcessing = false;
				ProcessPostData(xmlPostDataNode);
			}
			// A node that the client expanded and whose children the server does not hold (loaded
			// by a callback, or dropped when collapsed) gets them again, parents first.
			if (expandList != null)
			{
				foreach (string id in expandList)
				{
					// Example: "_1_2" resolves to the second child of the first root node. If that
					// node has no children, it is marked expanded and DemandLoad is raised for it.
					Node node = GetNodeFromId(id);
					if (node != null && !node.HasNodes)
					{
						node.Expanded = true;
						OnDemandLoad(node);
					}
				}
			}
			// Events fire in the order they were queued while the post data was processed.
			if (eventList != null)
			{
				foreach (object item in eventList)
				{
					EventType eventType = EventType.None;
					Node node = null;
					object extra = null;
					// An item that is neither a Pair nor a Triplet leaves eventType at None, which
					// matches no case and is skipped.
					if (item is Pair)
					{
						Pair pair = (Pair)item;
						eventType = (EventType)pair.First;
						node = (Node)pair.Second;
						extra = null;
					}
					else if (item is Triplet)
					{
						Triplet triplet = (Triplet)item;
						eventType = (EventType)triplet.First;
						node = (Node)triplet.Second;
						extra = triplet.Third;
					}
					// The third item of a Triplet is cast by event type: a string for EditNode and
					// DropNode, a bool for CheckNode.
					switch (eventType)
					{
						case EventType.AddNode:
							OnNodeAdded(node);
							break;
						case EventType.RemoveNode:
							OnNodeRemoved(node);
							break;
						case EventType.SelectionChange:
							OnNodeSelectionChanged(node);
							break;
						case EventType.ExpandNode:
							OnNodeExpand(node);
							break;
						case EventType.CollapseNode:
							OnNodeCollapse(node);
							break;
						case EventType.EditNode:
							OnNodeChanged(node, (string)extra);
							break;
						case EventType.CheckNode:
							OnNodeChecked(node, (bool)extra);
							break;
						case EventType.DropNode:
							OnNodeDropped(node, null, (string)extra);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Builds the SmartCallback from the raw __CALLBACKPARAM value and registers this control
		/// with it. The response is produced later, in PreRenderTree.
		/// </summary>
		private void RaiseCallbackEventHandler(string eventArgument)
		{
			smartCallback = new SmartCallback(eventArgument);
			smartCallback.RegisterControl(this);
		}

		/// <summary>
		/// Reads nodeId, dataPath, displayChain and level from the callback context, raises
		/// DemandLoad for that node and writes its new children as HTML into the callback response.
		/// If the id resolves to no node, a new Node that is not in the tree receives the data path
		/// instead. Exceptions inside the try are written into the response text rather than
		/// thrown.
		/// </summary>
		private string GetCallbackResultHandler()
		{
			string nodeId = (string)smartCallback.Context["nodeId"];
			string dataPath = (string)smartCallback.Context["dataPath"];
			string displayChain = (string)smartCallback.Context["displayChain"];
			int level = Convert.ToInt32((string)smartCallback.Context["level"]);
			Node node = null;
			try
			{
				node = GetNodeFromId(nodeId);
				if (node == null)
				{
					node = new Node();
				}
				node.SetDataPath(dataPath);
				OnDemandLoad(node);
				// Nothing is written when the handler added no children, and EmitResponse still
				// runs below.
				if (node.Nodes.Count > 0)
				{
					HtmlTextWriter writer = smartCallback.GetHtmlTextWriter(this);
					WriteNodesToHtml(node, nodeId, level, displayChain, writer);
				}
			}
			catch (Exception ex)
			{
				HtmlTextWriter writer = smartCallback.GetHtmlTextWriter(this);
				writer.Write("Exception:" + SR.GetString("SCB_Exception") + "<BR>" + ex.Message);
			}
			return smartCallback.EmitResponse();
		}
		#endregion

		#region Licensing and Presets
		/// <summary>
		/// Releases the licence at most once, clearing the field, then disposes the base control.
		/// </summary>
		public override void Dispose()
		{
			if (license != null)
			{
				license.Dispose();
				license = null;
			}
			base.Dispose();
		}

		/// <summary>
		/// Null when licence validation in the constructor failed with a null reference.
		/// </summary>
		UltraLicense IUltraLicensedComponent.License
		{
			get { return license; }
		}

		/// <summary>
		/// The getter always returns null. Only the design-time editor attached to this property
		/// gives it any behaviour.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Editor("Infragistics.WebUI.Shared.AboutDialogEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[DesignOnly(true)]
		[LocalizedDescription("LD_UltraWebTree_P_Aboutgetreturn")]
		[LocalizedCategory("LC_Design")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[ParenthesizePropertyName(true)]
		public object About
		{
			get { return null; }
		}

		XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get
			{
				// The preset mask is loaded once from an embedded resource and then cached. If it
				// is missing, or fails to load, null is returned and loading is retried on the
				// next access.
				if (filterDoc != null)
				{
					return filterDoc;
				}
				XmlDocument doc = null;
				Stream stream = null;
				XmlTextReader reader = null;
				try
				{
					// The name must match the embedded file's full manifest resource name, or
					// stream is null and the property returns null.
					stream = typeof(UltraWebTree).Assembly.GetManifestResourceStream("Infragistics.WebUI.UltraWebNavigator.UltraWebTreePresetMask.xml");
					if (stream == null)
					{
						return null;
					}
					reader = new XmlTextReader(stream);
					doc = new XmlDocument();
					doc.Load(reader);
					filterDoc = doc;
				}
				catch (Exception)
				{
				}
				finally
				{
					if (reader != null)
					{
						reader.Close();
					}
					reader = null;
					if (stream != null)
					{
						stream.Close();
					}
					stream = null;
				}
				return filterDoc;
			}
		}

		/// <summary>
		/// The three SavePreset overloads differ only in their target, a file path, a TextWriter or
		/// a Stream, and all hand this control to Serializer.
		/// </summary>
		public void SavePreset(string filePath, string name, string desc, PresetType presetType)
		{
			Serializer.SavePreset(this, filePath, name, desc, presetType);
		}

		public void SavePreset(TextWriter xtw, string name, string desc, PresetType presetType)
		{
			Serializer.SavePreset(this, xtw, name, desc, presetType);
		}

		public void SavePreset(Stream stream, string name, string desc, PresetType presetType)
		{
			Serializer.SavePreset(this, stream, name, desc, presetType);
		}

		/// <summary>
		/// The LoadPreset overloads pass the source and the reset flag through to
		/// Serializer.LoadPreset unchanged.
		/// </summary>
		public void LoadPreset(string filePath, bool reset)
		{
			Serializer.LoadPreset(this, filePath, reset);
		}

		public void LoadPreset(Stream xtw, bool reset)
		{
			Serializer.LoadPreset(this, xtw, reset);
		}

		public void LoadPreset(TextReader xtw, bool reset)
		{
			Serializer.LoadPreset(this, xtw, reset);
		}
		#endregion
	}
}
