using System;
using System.Collections;
using System.Data;
using System.Reflection;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>The menu's data binding: a row or an object becomes an item.</summary>
	internal partial class DataBinding
	{
		private UltraWebMenu webMenu;

		internal DataBinding(UltraWebMenu webMenu)
		{
			this.webMenu = webMenu;
		}

		/// <summary>Adds an item per row or object of the source, its sub-items from the row's child relations or the object's first list property, raising MenuItemBound for each.</summary>
		internal void DataBind(IEnumerable source, string dataMember, Items items)
		{
			DataBind(source, items, 0);
		}

		private void DataBind(IEnumerable source, Items items, int depth)
		{
			foreach (object data in source)
			{
				Item item = new Item();
				items.Add(item);
				DataRowView row = data as DataRowView;
				if (row != null)
				{
					DataTable table = row.Row.Table;
					DataColumn text = table.Columns[0];
					foreach (DataColumn column in table.Columns)
					{
						if (column.DataType == typeof(string))
						{
							text = column;
							break;
						}
					}
					item.Text = Convert.ToString(row[text.ColumnName]);
					item.Tag = item.DataKey = table.PrimaryKey.Length > 0 ? row[table.PrimaryKey[0].ColumnName] : row[0];
					foreach (DataRelation relation in table.ChildRelations)
					{
						DataBind(row.CreateChildView(relation), item.Items, depth + 1);
					}
				}
				else
				{
					item.Text = Convert.ToString(data);
					item.Tag = data;
					if (webMenu.MaxDataBindDepth < 0 || depth < webMenu.MaxDataBindDepth)
					{
						foreach (PropertyInfo property in data.GetType().GetProperties())
						{
							if (typeof(IEnumerable).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(string) && property.GetIndexParameters().Length == 0)
							{
								IEnumerable children = property.GetValue(data, null) as IEnumerable;
								if (children != null)
								{
									DataBind(children, item.Items, depth + 1);
								}
								break;
							}
						}
					}
				}
				webMenu.OnMenuItemBound(item);
			}
		}
	}
}
