using System;
using System.Web.UI;

namespace Infragistics.WebUI.UltraWebNavigator
{
	public partial class UltraWebTree
	{
		/// <summary>True while the posted client state is applied to the tree.</summary>
		internal bool IsProcessingClientStateXml { get; set; }

		/// <summary>Placeholder: writes the node's children for a smart callback; the load-on-demand issue writes it.</summary>
		internal void WriteNodesToHtml(Node node, string nodeId, int level, string displayChain, HtmlTextWriter writer)
		{
			throw new NotImplementedException();
		}
	}
}
