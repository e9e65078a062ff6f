/*
 * Holds the menu's side of the navigator's settings. RenderProps keeps the menu's items, its
 * MenuProps, its client event names and its expand effects, and reads most scalar settings from
 * its view state through Get, passing a default for each. SaveMenuState and LoadMenuState carry
 * the items and the expand delay as a two-element array. MenuProps keeps its look in its own
 * StateBag and its styles as plain fields, and lists those styles for the presets' reset.
 * MenuClientSideEvents hands its state to ASP.NET through IStateManager; the event argument
 * classes and delegates carry the item that a menu event concerns.
 */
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
		/// <summary>
		/// These are created with the object, so they are not null unless a caller replaces them.
		/// </summary>
		public Items Items = new Items();
		public MenuProps MenuProps = new MenuProps();
		public MenuClientSideEvents MenuClientSideEvents = new MenuClientSideEvents();
		public ExpandEffects ExpandEffects = new ExpandEffects();
		/// <summary>
		/// Each property stores its value under its own name, and its getter passes Get that key
		/// and a default, here Left.
		/// </summary>
		public Infragistics.WebUI.Misc.TextAlignment TopAlignment { get { return Get(viewState, "TopAlignment", Infragistics.WebUI.Misc.TextAlignment.Left); } set { viewState["TopAlignment"] = value; } }
		public string SeparatorClass { get { return Get<string>(viewState, "SeparatorClass", null); } set { viewState["SeparatorClass"] = value; } }
		public string ScrollImageTop { get { return Get<string>(viewState, "ScrollImageTop", null); } set { viewState["ScrollImageTop"] = value; } }
		public string ScrollImageTopDisabled { get { return Get<string>(viewState, "ScrollImageTopDisabled", null); } set { viewState["ScrollImageTopDisabled"] = value; } }
		public string ScrollImageBottom { get { return Get<string>(viewState, "ScrollImageBottom", null); } set { viewState["ScrollImageBottom"] = value; } }
		public string ScrollImageBottomDisabled { get { return Get<string>(viewState, "ScrollImageBottomDisabled", null); } set { viewState["ScrollImageBottomDisabled"] = value; } }
		public string SubMenuImage { get { return Get<string>(viewState, "SubMenuImage", null); } set { viewState["SubMenuImage"] = value; } }
		public string CheckedImage { get { return Get<string>(viewState, "CheckedImage", null); } set { viewState["CheckedImage"] = value; } }
		public string UncheckedImage { get { return Get<string>(viewState, "UncheckedImage", null); } set { viewState["UncheckedImage"] = value; } }
		public bool MergeStyles { get { return Get(viewState, "MergeStyles", true); } set { viewState["MergeStyles"] = value; } }
		/// <summary>
		/// Defaults passed to Get: top-level items get 2 padding and 1 spacing, sub-menu items 2
		/// padding and 0 spacing.
		/// </summary>
		public int ItemPaddingTop { get { return Get(viewState, "ItemPaddingTop", 2); } set { viewState["ItemPaddingTop"] = value; } }
		public int ItemSpacingTop { get { return Get(viewState, "ItemSpacingTop", 1); } set { viewState["ItemSpacingTop"] = value; } }
		public int ItemPaddingSubMenus { get { return Get(viewState, "ItemPaddingSubMenus", 2); } set { viewState["ItemPaddingSubMenus"] = value; } }
		public int ItemSpacingSubMenus { get { return Get(viewState, "ItemSpacingSubMenus", 0); } set { viewState["ItemSpacingSubMenus"] = value; } }
		/// <summary>
		/// Plain fields outside the view state, so they keep their value only for the life of this
		/// object.
		/// </summary>
		public bool FireMenuItemClickedEvent;
		public bool FireMenuItemCheckedEvent;

		/// <summary>Gives the menu's item styles their plain default look.</summary>
		public void InitializeDefaultMenuStyles()
		{
			// Sets only the hover colours and the disabled fore colour; the other item styles stay
			// as they are.
			MenuProps.HoverItemStyle.BackColor = System.Drawing.Color.Navy;
			MenuProps.HoverItemStyle.ForeColor = System.Drawing.Color.White;
			MenuProps.DisabledStyle.ForeColor = System.Drawing.Color.Gray;
		}

		/// <summary>The menu's items and its sub-menus' delay as view state.</summary>
		private object SaveMenuState()
		{
			// Element 0 holds each item's SaveState result and element 1 the delay; LoadMenuState
			// reads them back in this order.
			return new object[] { States(Items, item => ((Item)item).SaveState()), ExpandEffects.Delay };
		}

		private void LoadMenuState(object state)
		{
			object[] s = (object[])state;
			// Clears first, so loading replaces the items rather than adding to them.
			Items.Clear();
			foreach (object item in (object[])s[0])
			{
				// Each saved state is rebuilt through Item.FromState, in the saved order.
				Items.Add(Item.FromState(item));
			}
			// The second element must be a boxed int, as SaveMenuState writes it, or the cast
			// throws.
			ExpandEffects.Delay = (int)s[1];
		}
	}

	/// <summary>The settings that the tree and the menu share: the menu's kind.</summary>
	public partial class ProjectProps
	{
		/// <summary>
		/// Defaults to a horizontal menu.
		/// </summary>
		public ComponentTarget ComponentTarget { get { return RenderProps.Get(viewState, "ComponentTarget", ComponentTarget.HorizontalMenu); } set { viewState["ComponentTarget"] = value; } }
	}

	/// <summary>The menu's own settings: its look, its item styles and its script files.</summary>
	public class MenuProps
	{
		/// <summary>The settings below, kept through the menu's view state.</summary>
		internal StateBag viewState = new StateBag();
		/// <summary>
		/// Kept in MenuProps' own view state under the property's name, with WebStandard as the
		/// default.
		/// </summary>
		public WebMenuStyle WebMenuStyle { get { return RenderProps.Get(viewState, "WebMenuStyle", WebMenuStyle.WebStandard); } set { viewState["WebMenuStyle"] = value; } }
		public bool hideDropDowns { get { return RenderProps.Get(viewState, "hideDropDowns", true); } set { viewState["hideDropDowns"] = value; } }
		public bool leftHandDisplay { get { return RenderProps.Get(viewState, "leftHandDisplay", false); } set { viewState["leftHandDisplay"] = value; } }
		public bool borderCollapse { get { return RenderProps.Get(viewState, "borderCollapse", false); } set { viewState["borderCollapse"] = value; } }
		/// <summary>
		/// The spacer image name and its 25-pixel width are the defaults passed to Get.
		/// </summary>
		public string XpSpacerImage { get { return RenderProps.Get(viewState, "XpSpacerImage", "ig_menuXPSpacer1.gif"); } set { viewState["XpSpacerImage"] = value; } }
		public Unit XpSpacerWidth { get { return RenderProps.Get(viewState, "XpSpacerWidth", Unit.Pixel(25)); } set { viewState["XpSpacerWidth"] = value; } }
		public string topSelectedClass { get { return RenderProps.Get<string>(viewState, "topSelectedClass", null); } set { viewState["topSelectedClass"] = value; } }
		/// <summary>
		/// Defaults to the menu's default script file name.
		/// </summary>
		public string JavaScriptFileName { get { return RenderProps.Get(viewState, "JavaScriptFileName", UltraWebMenu.JavaScriptFileNameDefault); } set { viewState["JavaScriptFileName"] = value; } }
		/// <summary>The file that the down-level menu writes its items' arrays into.</summary>
		public string javaArraysFileName;
		/// <summary>
		/// The styles are plain fields, not kept in viewState; the presets write into them
		/// directly.
		/// </summary>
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

		/// <summary>The item styles.</summary>
		internal Infragistics.WebUI.Shared.Style[] ItemStyles()
		{
			// All ten style fields; ResetMenuStyles resets each one in this list.
			return new[] { ItemStyle, HoverItemStyle, TopSelectedStyle, IslandStyle, SeparatorStyle, DisabledStyle, TopLevelParentItemStyle, TopLevelLeafItemStyle, ParentItemStyle, LeafItemStyle };
		}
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
		/// <summary>
		/// Holds the handler names, and is what the IStateManager members save and load.
		/// </summary>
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
			// A StateBag returns null for a key that was never set, so an unset handler name comes
			// back as null rather than "".
			return (string)viewState[name];
		}

		bool IStateManager.IsTrackingViewState
		{
			get { return ((IStateManager)viewState).IsTrackingViewState; }
		}

		/// <summary>
		/// StateBag marks only values set while tracking as dirty, and SaveViewState writes only
		/// those, so tracking must start before handler names change if they are to persist.
		/// </summary>
		void IStateManager.TrackViewState()
		{
			((IStateManager)viewState).TrackViewState();
		}

		object IStateManager.SaveViewState()
		{
			// Returns the StateBag's saved state; LoadViewState expects that same object back.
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
		/// <summary>
		/// Set once by the constructor; there is no setter.
		/// </summary>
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

		/// <summary>
		/// Passes the item to the base class and keeps the earlier checked value.
		/// </summary>
		public WebMenuItemCheckedEventArgs(Item item, bool oldChecked) : base(item)
		{
			this.oldChecked = oldChecked;
		}

		/// <summary>Checked before the change.</summary>
		public bool OldChecked { get { return oldChecked; } }
	}

	/// <summary>
	/// Click and bind handlers share WebMenuItemEventArgs; the check handler also receives the old
	/// checked value.
	/// </summary>
	public delegate void MenuItemClickedEventHandler(object sender, WebMenuItemEventArgs e);
	public delegate void MenuItemCheckedEventHandler(object sender, WebMenuItemCheckedEventArgs e);
	public delegate void MenuItemBoundEventHandler(object sender, WebMenuItemEventArgs e);
}
