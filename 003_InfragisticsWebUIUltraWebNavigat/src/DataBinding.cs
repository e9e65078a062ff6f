using System;
using System.Collections;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>Placeholder for the tree's data binding, which its own issue writes.</summary>
	internal partial class DataBinding
	{
		internal RenderProps rp;
		private UltraWebTree webTree;

		internal DataBinding(UltraWebTree webTree)
		{
			this.webTree = webTree;
		}

		internal void DataBind(IEnumerable source, string dataMember, Nodes nodes, ArrayList expandList)
		{
			throw new NotImplementedException();
		}

		internal void DataBind(IEnumerable source, string dataMember, Nodes nodes)
		{
			throw new NotImplementedException();
		}
	}
}
