using System.Collections;
using System.Web.UI;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.WebControls;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>The tree's settings and nodes, as its renderers read them.</summary>
	public partial class RenderProps : IStateManager
	{
		internal UltraWebTree webTree;
		internal Control owner;
		internal ProjectProps projectProps = new ProjectProps();
		internal Styles styles = new Styles();
		internal Node scrollNode;
		internal bool enableViewState = true;
		private bool isTrackingViewState;

		public Nodes Nodes = new Nodes();
		public Levels Levels = new Levels();
		public Infragistics.WebUI.Shared.Style Style = new Infragistics.WebUI.Shared.Style(false);
		public TreeProps TreeProps = new TreeProps();
		public TreeClientSideEvents TreeClientSideEvents = new TreeClientSideEvents();
		public Infragistics.Shared.ClientMachine Client;
		public Node SelectedNode;
		public string Name;
		public string UniqueID;
		public string Browser;
		public string Left;
		public string Top;
		public string Position;
		public bool DesignMode;
		public bool Enabled = true;
		public bool Visible = true;

		public string TargetUrl;
		public string TargetFrame;
		public string ImageDirectory;
		public string ExpandImage;
		public string CollapseImage;
		public string LeafNodeImageUrl;
		public string ParentNodeImageUrl;
		public string RootNodeImageUrl;
		public string DefaultImage;
		public string CssClass;
		public string DisabledClass;
		public string DefaultItemClass;
		public string DefaultIslandClass;
		public string NodeEditClass;
		public string HiliteClass;
		public string HoverClass;
		public string LoadOnDemandPrompt = "<b>Loading...</b>";
		public string JavaScriptFileNameCommon = "/ig_common/20061/scripts/ig_shared.js";
		public LoadOnDemand LoadOnDemand = LoadOnDemand.NotSet;
		public WebTreeTarget WebTreeTarget = WebTreeTarget.HierarchicalTree;
		public ExpandAnimation ExpandAnimation = ExpandAnimation.Decelerate;
		public Margin NodeMargins = new Margin();
		public Padding NodePaddings = new Padding();
		public int ScrollTop;
		public int MaxDataBindDepth = -1;
		public int InitialExpandDepth;
		public int Indentation = 20;
		public bool Section508Compliant;
		public bool CompactRendering = true;
		public bool SingleBranchExpand;
		public bool CheckBoxes;
		public bool Expandable = true;
		public bool ExpandOnClick;
		public bool ExpandImagesVisible = true;
		public bool Editable;
		public bool Selectable = true;
		public bool AutoPostBack;
		public bool RenderAnchors;
		public bool DataKeyOnClient;

		public bool FireNodeDroppedEvent;
		public bool FireNodeChangedEvent;
		public bool FireNodeClickedEvent;
		public bool FireNodeExpandedEvent;
		public bool FireNodeCollapsedEvent;
		public bool FireNodeSelectionChangedEvent;
		public bool FireNodeCheckedEvent;
		public bool FireDemandLoadEvent;

		/// <summary>The settings that the tree shares with the menu.</summary>
		public ProjectProps ProjectProps
		{
			get { return projectProps; }
			set { projectProps = value; }
		}

		/// <summary>Names the tree in the client's ids: its UniqueID without the separators that node ids use.</summary>
		public void CleanName()
		{
			Name = UniqueID.Replace(":", "").Replace("$", "").Replace("_", "");
		}

		/// <summary>Gives the tree's node styles their plain default look.</summary>
		public void InitializeDefaultTreeStyles()
		{
			TreeProps.SelectedNodeStyle.BackColor = System.Drawing.Color.Navy;
			TreeProps.SelectedNodeStyle.ForeColor = System.Drawing.Color.White;
			TreeProps.DisabledStyle.ForeColor = System.Drawing.Color.Gray;
		}

		bool IStateManager.IsTrackingViewState
		{
			get { return isTrackingViewState; }
		}

		void IStateManager.TrackViewState()
		{
			isTrackingViewState = true;
			((IStateManager)TreeClientSideEvents).TrackViewState();
			((IStateManager)MenuClientSideEvents).TrackViewState();
		}

		/// <summary>The nodes and the client-side events, then the menu's.</summary>
		object IStateManager.SaveViewState()
		{
			object[] nodes = new object[Nodes.Count];
			for (int i = 0; i < nodes.Length; i++)
			{
				nodes[i] = Nodes[i].SaveState();
			}
			return new object[] { nodes, ((IStateManager)TreeClientSideEvents).SaveViewState(), SaveMenuState() };
		}

		void IStateManager.LoadViewState(object state)
		{
			object[] s = (object[])state;
			Nodes.Clear();
			foreach (object node in (object[])s[0])
			{
				Nodes.Add(Node.FromState(node));
			}
			((IStateManager)TreeClientSideEvents).LoadViewState(s[1]);
			LoadMenuState(s[2]);
		}
	}

	/// <summary>The tree's own settings: drag and drop, the script file and the node styles.</summary>
	public class TreeProps
	{
		public bool AllowDrag;
		public bool AllowDrop;
		public string DefaultSelectedImage;
		public string JavaScriptFileName = UltraWebTree.JavaScriptFileNameDefault;
		public Infragistics.WebUI.Shared.Style NodeEditStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style DisabledStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style IslandStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style NodeStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style RootNodeStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style ParentNodeStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style LeafNodeStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style HoverNodeStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style SelectedNodeStyle = new Infragistics.WebUI.Shared.Style();
	}

	/// <summary>The settings that the tree and the menu share.</summary>
	public partial class ProjectProps
	{
		public BrowserTarget BrowserTarget = BrowserTarget.Auto;
	}

	/// <summary>The named CSS classes that the page gets for the tree.</summary>
	public class Styles : CollectionBase
	{
		public Style this[int index]
		{
			get { return (Style)List[index]; }
		}

		public int Add(Style style)
		{
			return List.Add(style);
		}
	}

	/// <summary>The settings of one depth of the tree.</summary>
	[ParseChildren(true)]
	public class Level
	{
		private Infragistics.WebUI.Shared.Style levelStyle;

		public int LevelNumber { get; set; }
		/// <summary>The column or property that gives the nodes' text when the tree is bound.</summary>
		public string ColumnName { get; set; }
		/// <summary>The column or property that gives the nodes' DataKey when the tree is bound.</summary>
		public string DataKeyField { get; set; }
		/// <summary>The DataRelation or collection property that gives the next level when the tree is bound.</summary>
		public string RelationName { get; set; }

		/// <summary>The style of the nodes at this depth.</summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public Infragistics.WebUI.Shared.Style LevelStyle
		{
			get { return levelStyle ?? (levelStyle = new Infragistics.WebUI.Shared.Style()); }
		}
	}

	/// <summary>The tree's per-depth settings.</summary>
	public class Levels : CollectionBase
	{
		public Level this[int index]
		{
			get { return (Level)List[index]; }
		}

		public int Add(Level level)
		{
			return List.Add(level);
		}

		/// <summary>The settings for the depth, or null.</summary>
		public Level Find(int levelNumber)
		{
			foreach (Level level in List)
			{
				if (level.LevelNumber == levelNumber)
				{
					return level;
				}
			}
			return null;
		}
	}
}
