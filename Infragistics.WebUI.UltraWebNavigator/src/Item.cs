using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>An item of the menu, with its own sub-menu items.</summary>
	[ParseChildren(true)]
	public class Item : NavItemBase
	{
		private Items items;
		internal Items collection;
		internal Item parent;

		public Item()
		{
		}

		public Item(string text, object tag) : base(text, tag)
		{
		}

		/// <summary>Shows a check box before the item, as CheckBoxes does for all items.</summary>
		public bool CheckBox { get; set; }
		/// <summary>The item is a separator line, not a choice.</summary>
		public bool Separator { get; set; }

		/// <summary>The items of the item's sub-menu.</summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public Items Items
		{
			get { return items ?? (items = new Items(this)); }
		}

		/// <summary>The parent item; null for a top-level item.</summary>
		[Browsable(false)]
		public Item Parent
		{
			get { return parent; }
		}

		[Browsable(false)]
		public bool HasItems
		{
			get { return items != null && items.Count > 0; }
		}

		/// <summary>The depth of the item, 0 at the top level.</summary>
		[Browsable(false)]
		public int Level
		{
			get { return parent == null ? 0 : parent.Level + 1; }
		}

		/// <summary>The item's position among its siblings.</summary>
		[Browsable(false)]
		public int Index
		{
			get { return collection == null ? -1 : collection.IndexOf(this); }
		}

		/// <summary>The id that GetItemFromId resolves: "M" then each 1-based position, e.g. "M_2_3".</summary>
		public string GetIdString()
		{
			string id = "";
			for (Item item = this; item != null; item = item.parent)
			{
				id = "_" + (item.Index + 1) + id;
			}
			return "M" + id;
		}

		/// <summary>The item and its sub-items as view state.</summary>
		internal object SaveState()
		{
			object[] children = new object[HasItems ? items.Count : 0];
			for (int i = 0; i < children.Length; i++)
			{
				children[i] = items[i].SaveState();
			}
			return SaveShared(CheckBox, Separator, children);
		}

		/// <summary>An item made from the view state that SaveState wrote.</summary>
		internal static Item FromState(object state)
		{
			object[] s = (object[])state;
			Item item = new Item();
			item.LoadShared(s);
			item.CheckBox = (bool)s[Shared];
			item.Separator = (bool)s[Shared + 1];
			foreach (object child in (object[])s[Shared + 2])
			{
				item.Items.Add(FromState(child));
			}
			return item;
		}
	}

	/// <summary>The items of a sub-menu, or the menu's top-level items.</summary>
	public class Items : CollectionBase
	{
		private Item ownerItem;

		public Items()
		{
		}

		public Items(Item ownerItem)
		{
			this.ownerItem = ownerItem;
		}

		public Item this[int index]
		{
			get { return (Item)List[index]; }
		}

		public int Add(Item item)
		{
			return List.Add(item);
		}

		public int IndexOf(Item item)
		{
			return List.IndexOf(item);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			Item item = (Item)value;
			item.collection = this;
			item.parent = ownerItem;
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((Item)value).collection = null;
			((Item)value).parent = null;
		}

		/// <summary>Called as the menu takes its items; the items need nothing of the menu.</summary>
		public void setControl(UltraWebMenu control)
		{
		}

		/// <summary>Links each item below this level to its collection and its parent, as items rebuilt from state need.</summary>
		public void setReferences(Item parent)
		{
			ownerItem = parent;
			foreach (Item item in List)
			{
				item.collection = this;
				item.parent = parent;
				item.Items.setReferences(item);
			}
		}
	}

	/// <summary>Walks all items depth first, parents before their sub-items.</summary>
	public class ItemEnumerator : NavEnumerator
	{
		public ItemEnumerator(UltraWebMenu menu) : this(menu, null)
		{
		}

		/// <summary>Walks the menu's items, from just after startAfter when it is given.</summary>
		public ItemEnumerator(UltraWebMenu menu, Item startAfter) : base(menu.Items, item => ((Item)item).HasItems ? ((Item)item).Items : null, startAfter)
		{
		}
	}
}
