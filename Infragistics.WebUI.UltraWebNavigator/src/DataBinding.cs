using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>Builds nodes or menu items from a data source, one level of them a level of the data.</summary>
	internal class DataBinding
	{
		internal RenderProps rp;
		private Control control;

		internal DataBinding(Control control)
		{
			this.control = control;
			rp = control is UltraWebTree ? ((UltraWebTree)control).rp : ((UltraWebMenu)control).rp;
		}

		/// <summary>Binds the source's items as nodes and expands those whose ids ("_1_2") the list holds.</summary>
		internal void DataBind(IEnumerable source, string dataMember, Nodes nodes, ArrayList expandList)
		{
			Bind(source, nodes, 0, expandList, new Level());
		}

		internal void DataBind(IEnumerable source, string dataMember, Nodes nodes)
		{
			Bind(source, nodes, 0, null, new Level());
		}

		/// <summary>Binds the items at the depth, then their children (a relation or a collection member) below them; a depth without a Level takes its parent's.</summary>
		private void Bind(IEnumerable source, Nodes nodes, int depth, ArrayList expandList, Level parentLevel)
		{
			if (rp.MaxDataBindDepth >= 0 && depth > rp.MaxDataBindDepth)
			{
				return;
			}
			Level level = rp.Levels.Find(depth) ?? parentLevel;
			foreach (object item in source)
			{
				Node node = new Node(Text(item, level), null);
				node.DataKey = Key(item, level);
				nodes.Add(node);
				IEnumerable children = Children(item, level.RelationName);
				if (children != null)
				{
					Bind(children, node.Nodes, depth + 1, expandList, level);
				}
				if (expandList != null && expandList.Contains(node.GetIdString().Substring(1)))
				{
					node.Expanded = true;
				}
				((UltraWebTree)control).OnNodeBound(node);
			}
		}

		/// <summary>Binds the source's items as menu items, raising MenuItemBound for each.</summary>
		internal void DataBind(IEnumerable source, string dataMember, Items items)
		{
			Bind(source, items, 0, new Level());
		}

		/// <summary>Binds the items at the depth as menu items, then their children, as the nodes' Bind does.</summary>
		private void Bind(IEnumerable source, Items items, int depth, Level parentLevel)
		{
			if (rp.MaxDataBindDepth >= 0 && depth > rp.MaxDataBindDepth)
			{
				return;
			}
			Level level = rp.Levels.Find(depth) ?? parentLevel;
			foreach (object data in source)
			{
				Item item = new Item(Text(data, level), null);
				item.DataKey = Key(data, level);
				items.Add(item);
				IEnumerable children = Children(data, level.RelationName);
				if (children != null)
				{
					Bind(children, item.Items, depth + 1, level);
				}
				((UltraWebMenu)control).OnMenuItemBound(item);
			}
		}

		/// <summary>The level's column of the item, or its first column or the item itself.</summary>
		private static string Text(object item, Level level)
		{
			if (level.ColumnName != null && level.ColumnName.Length > 0)
			{
				return Convert.ToString(DataBinder.GetPropertyValue(item, level.ColumnName));
			}
			return Convert.ToString(item is DataRowView ? ((DataRowView)item)[0] : item);
		}

		/// <summary>The level's key field of the item, or null.</summary>
		private static object Key(object item, Level level)
		{
			return level.DataKeyField != null && level.DataKeyField.Length > 0 ? DataBinder.GetPropertyValue(item, level.DataKeyField) : null;
		}

		/// <summary>The item's member (a DataRelation's name for a row) that holds its children; unnamed, the first that is a collection.</summary>
		private static IEnumerable Children(object item, string member)
		{
			if (item is string)
			{
				return null;
			}
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(item))
			{
				if (member == null || member.Length == 0
					? typeof(IEnumerable).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(string)
					: property.Name == member)
				{
					return property.GetValue(item) as IEnumerable;
				}
			}
			return null;
		}
	}
}
