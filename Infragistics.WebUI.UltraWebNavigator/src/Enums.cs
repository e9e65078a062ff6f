namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>What ReadXmlFile reads from the tree's file.</summary>
	public enum FileFlags { StylesAndItems, ItemsOnly, StylesOnly }

	/// <summary>When and how child nodes are loaded on demand.</summary>
	public enum LoadOnDemand { NotSet, Manual, Automatic, ManualSmartCallbacks, AutomaticSmartCallbacks }

	/// <summary>The down-level form of the tree.</summary>
	public enum WebTreeTarget { HierarchicalTree, ClassicTree }

	/// <summary>How a branch opens in the browser.</summary>
	public enum ExpandAnimation { None, Decelerate }

	/// <summary>The style presets that SetStylePresets applies.</summary>
	public enum WebTreeStylePresets { StandardTree, ClassicTree, MSDNTree }

	/// <summary>The server events that the posted client state queues.</summary>
	public enum EventType { None, AddNode, RemoveNode, SelectionChange, ExpandNode, CollapseNode, EditNode, CheckNode, DropNode }
}
