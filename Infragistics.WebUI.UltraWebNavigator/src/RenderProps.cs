using System;
using System.Collections;
using System.Collections.Generic;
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
		/// <summary>The settings below; those made since tracking began go into the view state.</summary>
		private StateBag viewState = new StateBag();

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

		public string TargetUrl { get { return Get<string>(viewState, "TargetUrl", null); } set { viewState["TargetUrl"] = value; } }
		public string TargetFrame { get { return Get<string>(viewState, "TargetFrame", null); } set { viewState["TargetFrame"] = value; } }
		public string ImageDirectory { get { return Get<string>(viewState, "ImageDirectory", null); } set { viewState["ImageDirectory"] = value; } }
		public string ExpandImage { get { return Get<string>(viewState, "ExpandImage", null); } set { viewState["ExpandImage"] = value; } }
		public string CollapseImage { get { return Get<string>(viewState, "CollapseImage", null); } set { viewState["CollapseImage"] = value; } }
		public string LeafNodeImageUrl { get { return Get<string>(viewState, "LeafNodeImageUrl", null); } set { viewState["LeafNodeImageUrl"] = value; } }
		public string ParentNodeImageUrl { get { return Get<string>(viewState, "ParentNodeImageUrl", null); } set { viewState["ParentNodeImageUrl"] = value; } }
		public string RootNodeImageUrl { get { return Get<string>(viewState, "RootNodeImageUrl", null); } set { viewState["RootNodeImageUrl"] = value; } }
		public string DefaultImage { get { return Get<string>(viewState, "DefaultImage", null); } set { viewState["DefaultImage"] = value; } }
		public string CssClass { get { return Get<string>(viewState, "CssClass", null); } set { viewState["CssClass"] = value; } }
		public string DisabledClass { get { return Get<string>(viewState, "DisabledClass", null); } set { viewState["DisabledClass"] = value; } }
		public string DefaultItemClass { get { return Get<string>(viewState, "DefaultItemClass", null); } set { viewState["DefaultItemClass"] = value; } }
		public string DefaultIslandClass { get { return Get<string>(viewState, "DefaultIslandClass", null); } set { viewState["DefaultIslandClass"] = value; } }
		public string NodeEditClass { get { return Get<string>(viewState, "NodeEditClass", null); } set { viewState["NodeEditClass"] = value; } }
		public string HiliteClass { get { return Get<string>(viewState, "HiliteClass", null); } set { viewState["HiliteClass"] = value; } }
		public string HoverClass { get { return Get<string>(viewState, "HoverClass", null); } set { viewState["HoverClass"] = value; } }
		public string LoadOnDemandPrompt { get { return Get(viewState, "LoadOnDemandPrompt", "<b>Loading...</b>"); } set { viewState["LoadOnDemandPrompt"] = value; } }
		public string JavaScriptFileNameCommon { get { return Get(viewState, "JavaScriptFileNameCommon", "/ig_common/20061/scripts/ig_shared.js"); } set { viewState["JavaScriptFileNameCommon"] = value; } }
		public LoadOnDemand LoadOnDemand { get { return Get(viewState, "LoadOnDemand", LoadOnDemand.NotSet); } set { viewState["LoadOnDemand"] = value; } }
		public WebTreeTarget WebTreeTarget { get { return Get(viewState, "WebTreeTarget", WebTreeTarget.HierarchicalTree); } set { viewState["WebTreeTarget"] = value; } }
		public ExpandAnimation ExpandAnimation { get { return Get(viewState, "ExpandAnimation", ExpandAnimation.Decelerate); } set { viewState["ExpandAnimation"] = value; } }
		public Margin NodeMargins = new Margin();
		public Padding NodePaddings = new Padding();
		public int ScrollTop { get { return Get(viewState, "ScrollTop", 0); } set { viewState["ScrollTop"] = value; } }
		public int MaxDataBindDepth { get { return Get(viewState, "MaxDataBindDepth", -1); } set { viewState["MaxDataBindDepth"] = value; } }
		public int InitialExpandDepth { get { return Get(viewState, "InitialExpandDepth", 0); } set { viewState["InitialExpandDepth"] = value; } }
		public int Indentation { get { return Get(viewState, "Indentation", 20); } set { viewState["Indentation"] = value; } }
		public bool Section508Compliant { get { return Get(viewState, "Section508Compliant", false); } set { viewState["Section508Compliant"] = value; } }
		public bool CompactRendering { get { return Get(viewState, "CompactRendering", true); } set { viewState["CompactRendering"] = value; } }
		public bool SingleBranchExpand { get { return Get(viewState, "SingleBranchExpand", false); } set { viewState["SingleBranchExpand"] = value; } }
		public bool CheckBoxes { get { return Get(viewState, "CheckBoxes", false); } set { viewState["CheckBoxes"] = value; } }
		public bool Expandable { get { return Get(viewState, "Expandable", true); } set { viewState["Expandable"] = value; } }
		public bool ExpandOnClick { get { return Get(viewState, "ExpandOnClick", false); } set { viewState["ExpandOnClick"] = value; } }
		public bool ExpandImagesVisible { get { return Get(viewState, "ExpandImagesVisible", true); } set { viewState["ExpandImagesVisible"] = value; } }
		public bool Editable { get { return Get(viewState, "Editable", false); } set { viewState["Editable"] = value; } }
		public bool Selectable { get { return Get(viewState, "Selectable", true); } set { viewState["Selectable"] = value; } }
		public bool AutoPostBack { get { return Get(viewState, "AutoPostBack", false); } set { viewState["AutoPostBack"] = value; } }
		public bool RenderAnchors { get { return Get(viewState, "RenderAnchors", false); } set { viewState["RenderAnchors"] = value; } }
		public bool DataKeyOnClient { get { return Get(viewState, "DataKeyOnClient", false); } set { viewState["DataKeyOnClient"] = value; } }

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

		/// <summary>The setting kept in the view state, or its default when it was never set.</summary>
		internal static T Get<T>(StateBag viewState, string key, T defaultValue)
		{
			object o = viewState[key];
			return o == null ? defaultValue : (T)o;
		}

		/// <summary>The view state of each entry of the list, as save makes it.</summary>
		internal static object[] States(IList list, Func<object, object> save)
		{
			object[] states = new object[list.Count];
			for (int i = 0; i < states.Length; i++)
			{
				states[i] = save(list[i]);
			}
			return states;
		}

		/// <summary>What keeps its own view state: the tree's, the shared and the menu's settings, the control's style, the node spacing, the client-side events and the node and item styles.</summary>
		private IStateManager[] Parts()
		{
			List<IStateManager> parts = new List<IStateManager> { viewState, TreeProps.viewState, projectProps.viewState, MenuProps.viewState, Style, NodeMargins, NodePaddings,
				TreeClientSideEvents, MenuClientSideEvents };
			parts.AddRange(TreeProps.NodeStyles());
			parts.AddRange(MenuProps.ItemStyles());
			return parts.ToArray();
		}

		bool IStateManager.IsTrackingViewState
		{
			get { return isTrackingViewState; }
		}

		void IStateManager.TrackViewState()
		{
			isTrackingViewState = true;
			foreach (IStateManager part in Parts())
			{
				part.TrackViewState();
			}
		}

		/// <summary>The nodes, the parts' settings made since tracking began, the levels, the menu's items, then the named styles, each through a copy that tracks from the start.</summary>
		object IStateManager.SaveViewState()
		{
			return new object[] { States(Nodes, node => ((Node)node).SaveState()), States(Parts(), part => ((IStateManager)part).SaveViewState()),
				States(Levels, level => ((Level)level).SaveState()), SaveMenuState(), States(styles, style =>
				{
					Infragistics.WebUI.Shared.Style copy = new Infragistics.WebUI.Shared.Style(true);
					copy.CopyFrom((Style)style);
					return ((IStateManager)copy).SaveViewState();
				}) };
		}

		void IStateManager.LoadViewState(object state)
		{
			object[] s = (object[])state;
			Nodes.Clear();
			foreach (object node in (object[])s[0])
			{
				Nodes.Add(Node.FromState(node));
			}
			IStateManager[] parts = Parts();
			object[] partStates = (object[])s[1];
			for (int i = 0; i < parts.Length; i++)
			{
				parts[i].LoadViewState(partStates[i]);
			}
			Levels.Clear();
			foreach (object level in (object[])s[2])
			{
				Levels.Add(Level.FromState(level));
			}
			LoadMenuState(s[3]);
			styles.Clear();
			foreach (object named in (object[])s[4])
			{
				Style style = new Style();
				((IStateManager)style).LoadViewState(named);
				styles.Add(style);
			}
		}
	}

	/// <summary>The tree's own settings: drag and drop, the script file and the node styles.</summary>
	public class TreeProps
	{
		/// <summary>The settings below, kept through the tree's view state.</summary>
		internal StateBag viewState = new StateBag();
		public bool AllowDrag { get { return RenderProps.Get(viewState, "AllowDrag", false); } set { viewState["AllowDrag"] = value; } }
		public bool AllowDrop { get { return RenderProps.Get(viewState, "AllowDrop", false); } set { viewState["AllowDrop"] = value; } }
		public string DefaultSelectedImage { get { return RenderProps.Get<string>(viewState, "DefaultSelectedImage", null); } set { viewState["DefaultSelectedImage"] = value; } }
		public string JavaScriptFileName { get { return RenderProps.Get(viewState, "JavaScriptFileName", UltraWebTree.JavaScriptFileNameDefault); } set { viewState["JavaScriptFileName"] = value; } }
		public Infragistics.WebUI.Shared.Style NodeEditStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style DisabledStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style IslandStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style NodeStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style RootNodeStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style ParentNodeStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style LeafNodeStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style HoverNodeStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style SelectedNodeStyle = new Infragistics.WebUI.Shared.Style();

		/// <summary>The node styles.</summary>
		internal Infragistics.WebUI.Shared.Style[] NodeStyles()
		{
			return new[] { NodeEditStyle, DisabledStyle, IslandStyle, NodeStyle, RootNodeStyle, ParentNodeStyle, LeafNodeStyle, HoverNodeStyle, SelectedNodeStyle };
		}
	}

	/// <summary>The settings that the tree and the menu share.</summary>
	public partial class ProjectProps
	{
		/// <summary>The shared settings, kept through the tree's or the menu's view state.</summary>
		internal StateBag viewState = new StateBag();
		public BrowserTarget BrowserTarget { get { return RenderProps.Get(viewState, "BrowserTarget", BrowserTarget.Auto); } set { viewState["BrowserTarget"] = value; } }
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

		/// <summary>The style of the nodes at this depth; it tracks its view state from the start, so that SaveState keeps all of it.</summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public Infragistics.WebUI.Shared.Style LevelStyle
		{
			get { return levelStyle ?? (levelStyle = new Infragistics.WebUI.Shared.Style(true)); }
		}

		/// <summary>The level's settings and style as view state.</summary>
		internal object SaveState()
		{
			return new object[] { LevelNumber, ColumnName, DataKeyField, RelationName, ((IStateManager)LevelStyle).SaveViewState() };
		}

		/// <summary>A level made from the view state that SaveState wrote.</summary>
		internal static Level FromState(object state)
		{
			object[] s = (object[])state;
			Level level = new Level { LevelNumber = (int)s[0], ColumnName = (string)s[1], DataKeyField = (string)s[2], RelationName = (string)s[3] };
			((IStateManager)level.LevelStyle).LoadViewState(s[4]);
			return level;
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
