using System.Web.UI;

namespace Infragistics.WebUI.UltraWebNavigator
{
	public partial class UltraWebTree : ICallbackEventHandler
	{
		/// <summary>A smart callback, as the page routes it to the tree named by __CALLBACKID.</summary>
		void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument)
		{
			RaiseCallbackEventHandler(eventArgument);
		}

		/// <summary>The smart callback's answer: the loaded children.</summary>
		string ICallbackEventHandler.GetCallbackResult()
		{
			return GetCallbackResultHandler();
		}

		/// <summary>True while the posted client state is applied to the tree.</summary>
		internal bool IsProcessingClientStateXml { get; set; }

		/// <summary>Writes the node's children, at the given level under the given client id, as the DHTML tree writes them.</summary>
		internal void WriteNodesToHtml(Node node, string nodeId, int level, string displayChain, HtmlTextWriter writer)
		{
			new RenderDhtmlTree(rp, node.Nodes, nodeId, level).Render(writer);
		}
	}
}
