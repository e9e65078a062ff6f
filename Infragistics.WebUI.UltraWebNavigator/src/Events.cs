using System;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>The node that a tree event is about.</summary>
	public class WebTreeNodeEventArgs : EventArgs
	{
		private Node node;
		private string oldText;

		public WebTreeNodeEventArgs(Node node)
		{
			this.node = node;
		}

		public WebTreeNodeEventArgs(Node node, string oldText)
		{
			this.node = node;
			this.oldText = oldText;
		}

		/// <summary>The node.</summary>
		public Node Node { get { return node; } }

		/// <summary>The node's text before an edit.</summary>
		public string OldText { get { return oldText; } }
	}

	/// <summary>The node whose check box changed, and its value before.</summary>
	public class WebTreeNodeCheckedEventArgs : WebTreeNodeEventArgs
	{
		private bool oldChecked;

		public WebTreeNodeCheckedEventArgs(Node node, bool oldChecked) : base(node)
		{
			this.oldChecked = oldChecked;
		}

		/// <summary>Checked before the change.</summary>
		public bool OldChecked { get { return oldChecked; } }
	}

	/// <summary>The node that something was dropped on, where it came from and its data.</summary>
	public class WebTreeNodeDroppedEventArgs : WebTreeNodeEventArgs
	{
		private string sourceName;
		private string nodeData;

		public WebTreeNodeDroppedEventArgs(Node node, string sourceName, string nodeData) : base(node)
		{
			this.sourceName = sourceName;
			this.nodeData = nodeData;
		}

		/// <summary>The name of the drag source.</summary>
		public string SourceName { get { return sourceName; } }

		/// <summary>The data that the drag carried.</summary>
		public string NodeData { get { return nodeData; } }
	}

	public delegate void DemandLoadEventHandler(object sender, WebTreeNodeEventArgs e);
	public delegate void NodeClickedEventHandler(object sender, WebTreeNodeEventArgs e);
	public delegate void NodeExpandedEventHandler(object sender, WebTreeNodeEventArgs e);
	public delegate void NodeCollapsedEventHandler(object sender, WebTreeNodeEventArgs e);
	public delegate void NodeChangedEventHandler(object sender, WebTreeNodeEventArgs e);
	public delegate void NodeBoundEventHandler(object sender, WebTreeNodeEventArgs e);
	public delegate void NodeSelectionChangeEventHandler(object sender, WebTreeNodeEventArgs e);
	public delegate void NodeDroppedEventHandler(object sender, WebTreeNodeDroppedEventArgs e);
	public delegate void NodeAddedEventHandler(object sender, WebTreeNodeEventArgs e);
	public delegate void NodeRemovedEventHandler(object sender, WebTreeNodeEventArgs e);
	public delegate void NodeCheckedEventHandler(object sender, WebTreeNodeCheckedEventArgs e);
}
