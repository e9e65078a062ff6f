using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>The menu's settings and items, as its renderers read them.</summary>
	public partial class RenderProps
	{
		internal UltraWebMenu webMenu;
		public Items Items = new Items();
		public MenuProps MenuProps = new MenuProps();
		public MenuClientSideEvents MenuClientSideEvents = new MenuClientSideEvents();
		public ExpandEffects ExpandEffects = new ExpandEffects();
		public Infragistics.WebUI.Misc.TextAlignment TopAlignment = Infragistics.WebUI.Misc.TextAlignment.Left;
		public string SeparatorClass;
		public string ScrollImageTop;
		public string ScrollImageTopDisabled;
		public string ScrollImageBottom;
		public string ScrollImageBottomDisabled;
		public string SubMenuImage;
		public string CheckedImage;
		public string UncheckedImage;
		public bool MergeStyles = true;
		public int ItemPaddingTop = 2;
		public int ItemSpacingTop = 1;
		public int ItemPaddingSubMenus = 2;
		public int ItemSpacingSubMenus;
		public bool FireMenuItemClickedEvent;
		public bool FireMenuItemCheckedEvent;

		/// <summary>Gives the menu's item styles their plain default look.</summary>
		public void InitializeDefaultMenuStyles()
		{
			MenuProps.HoverItemStyle.BackColor = System.Drawing.Color.Navy;
			MenuProps.HoverItemStyle.ForeColor = System.Drawing.Color.White;
			MenuProps.DisabledStyle.ForeColor = System.Drawing.Color.Gray;
		}

		/// <summary>The menu's items and client-side events as view state.</summary>
		private object SaveMenuState()
		{
			object[] items = new object[Items.Count];
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = Items[i].SaveState();
			}
			return new object[] { items, ((IStateManager)MenuClientSideEvents).SaveViewState() };
		}

		private void LoadMenuState(object state)
		{
			object[] s = (object[])state;
			Items.Clear();
			foreach (object item in (object[])s[0])
			{
				Items.Add(Item.FromState(item));
			}
			((IStateManager)MenuClientSideEvents).LoadViewState(s[1]);
		}
	}

	/// <summary>The settings that the tree and the menu share: the menu's kind.</summary>
	public partial class ProjectProps
	{
		public ComponentTarget ComponentTarget = ComponentTarget.HorizontalMenu;
	}

	/// <summary>The menu's own settings: its look, its item styles and its script files.</summary>
	public class MenuProps
	{
		public WebMenuStyle WebMenuStyle = WebMenuStyle.WebStandard;
		public bool hideDropDowns = true;
		public bool leftHandDisplay;
		public bool borderCollapse;
		public string XpSpacerImage = "ig_menuXPSpacer1.gif";
		public Unit XpSpacerWidth = Unit.Pixel(25);
		public string topSelectedClass;
		public string JavaScriptFileName = UltraWebMenu.JavaScriptFileNameDefault;
		/// <summary>The file that the down-level menu writes its items' arrays into.</summary>
		public string javaArraysFileName;
		public Infragistics.WebUI.Shared.Style TopLevelParentItemStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style TopLevelLeafItemStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style ParentItemStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style LeafItemStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style TopSelectedStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style SeparatorStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style DisabledStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style IslandStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style ItemStyle = new Infragistics.WebUI.Shared.Style();
		public Infragistics.WebUI.Shared.Style HoverItemStyle = new Infragistics.WebUI.Shared.Style();
	}

	/// <summary>How the menu's sub-menus open in the browser.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ExpandEffects
	{
		/// <summary>Milliseconds before a sub-menu opens or closes.</summary>
		[DefaultValue(0), NotifyParentProperty(true)]
		public int Delay { get; set; }
	}

	/// <summary>The names of the page's script functions that handle the menu's client events.</summary>
	[Serializable]
	public class MenuClientSideEvents : IStateManager
	{
		private StateBag viewState = new StateBag();

		[DefaultValue(""), NotifyParentProperty(true)]
		public string InitializeMenu { get { return Get("InitializeMenu"); } set { viewState["InitializeMenu"] = value; } }

		[DefaultValue(""), NotifyParentProperty(true)]
		public string ItemClick { get { return Get("ItemClick"); } set { viewState["ItemClick"] = value; } }

		[DefaultValue(""), NotifyParentProperty(true)]
		public string ItemChecked { get { return Get("ItemChecked"); } set { viewState["ItemChecked"] = value; } }

		[DefaultValue(""), NotifyParentProperty(true)]
		public string ItemHover { get { return Get("ItemHover"); } set { viewState["ItemHover"] = value; } }

		[DefaultValue(""), NotifyParentProperty(true)]
		public string SubMenuDisplay { get { return Get("SubMenuDisplay"); } set { viewState["SubMenuDisplay"] = value; } }

		private string Get(string name)
		{
			return (string)viewState[name];
		}

		bool IStateManager.IsTrackingViewState
		{
			get { return ((IStateManager)viewState).IsTrackingViewState; }
		}

		void IStateManager.TrackViewState()
		{
			((IStateManager)viewState).TrackViewState();
		}

		object IStateManager.SaveViewState()
		{
			return ((IStateManager)viewState).SaveViewState();
		}

		void IStateManager.LoadViewState(object state)
		{
			((IStateManager)viewState).LoadViewState(state);
		}
	}

	/// <summary>The kind of control that the shared settings describe.</summary>
	public enum ComponentTarget { HorizontalMenu, VerticalMenu, PopupMenu }

	/// <summary>The kind of menu: a horizontal bar, a vertical bar or a popup menu.</summary>
	public enum WebMenuTarget { HorizontalMenu, VerticalMenu, PopupMenu }

	/// <summary>How the menu's sub-menus are laid out.</summary>
	public enum WebMenuStyle { WebStandard, XPClient, MSDN, OriginalMac }

	/// <summary>The looks that SetStylePresets applies.</summary>
	public enum WebMenuStylePresets { WebStandard, JetBlack, Office2003Silver, Office2003Blue, Office2003Olive, Win2000, WinXPSilver, WinXPBlue, WinXPOlive, MSDN }

	/// <summary>The item that a menu event is about.</summary>
	public class WebMenuItemEventArgs : EventArgs
	{
		private Item item;

		public WebMenuItemEventArgs(Item item)
		{
			this.item = item;
		}

		/// <summary>The item.</summary>
		public Item Item { get { return item; } }
	}

	/// <summary>The item whose check mark changed, and its value before.</summary>
	public class WebMenuItemCheckedEventArgs : WebMenuItemEventArgs
	{
		private bool oldChecked;

		public WebMenuItemCheckedEventArgs(Item item, bool oldChecked) : base(item)
		{
			this.oldChecked = oldChecked;
		}

		/// <summary>Checked before the change.</summary>
		public bool OldChecked { get { return oldChecked; } }
	}

	public delegate void MenuItemClickedEventHandler(object sender, WebMenuItemEventArgs e);
	public delegate void MenuItemCheckedEventHandler(object sender, WebMenuItemCheckedEventArgs e);
	public delegate void MenuItemBoundEventHandler(object sender, WebMenuItemEventArgs e);
}
