using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>Builds nodes from a data source, one level of nodes a level of the data.</summary>
	internal class DataBinding
	{
		internal RenderProps rp;
		private Control control;

		internal DataBinding(Control control)
		{
			this.control = control;
			if (control is UltraWebTree)
			{
				rp = ((UltraWebTree)control).rp;
			}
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
				Node node = new Node();
				if (level.ColumnName != null && level.ColumnName.Length > 0)
				{
					node.Text = Convert.ToString(DataBinder.GetPropertyValue(item, level.ColumnName));
				}
				else
				{
					node.Text = Convert.ToString(item is DataRowView ? ((DataRowView)item)[0] : item);
				}
				if (level.DataKeyField != null && level.DataKeyField.Length > 0)
				{
					node.DataKey = DataBinder.GetPropertyValue(item, level.DataKeyField);
				}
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
				if (control is UltraWebTree)
				{
					((UltraWebTree)control).OnNodeBound(node);
				}
			}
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
