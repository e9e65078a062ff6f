using System;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.WebUI.Design;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>
	/// Summary description for TreeClientSideEvents.
	/// </summary>
	[Serializable()]
	public class TreeClientSideEvents : IStateManager
	{

		#region Private Variables

		/// <summary>
		/// Records that TrackViewState was called before the state bag existed, so a bag created
		/// later starts tracking at once.
		/// </summary>
		private bool _isTrackingViewState = false;

		/// <summary>
		/// Created on first use by the ViewState property. It stays null while no handler has been
		/// read or written, which lets SaveViewState return null.
		/// </summary>
		private StateBag _viewState = null;

		#endregion

		// This empty constructor is needed for property browser editor
		// displaying that this object is set
		/// <summary>
		/// Constructor.
		/// </summary>
		public TreeClientSideEvents()
		{

		}

		/// <summary>
		/// Assembly-qualified type name of the designer editor. It is resolved by name only when a
		/// designer opens it, so this assembly takes no compile-time dependency on the design
		/// assembly.
		/// </summary>
		private const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

		/// <summary>
		/// Gets or sets an event handler to the client-side DragStart event.
		/// </summary>
		/// <remarks><p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>oTree: the ClientTree object instance that the the drag begins from</li>
		/// <li>oNode: the Node object instance that the the drag begins from</li>
		/// <li>oDataTransfer: an object containing the default data that should be communicated between the source and the destination of the drag/drop operation,
		///           regardless of where the drag is happening, if it is within the same page or web browser process, or if it is to a third party application.</li> 
		/// <li>oEvent: reserved for future use</li>
		/// </ul>
		/// </remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_DragStart") ]
        [ ClientSideEventArguments("oTree, oNode, oDataTransfer, oEvent") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string DragStart
		{
			// Returns null when the handler was never assigned, even though DefaultValue is the
			// empty string. CopyFromSerializable uses null to tell "never set" apart from "set to
			// empty".
			get
			{          
				object oValue = this.ViewState["DragStart"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				// Values are stored under the property name. A value written while tracking is on
				// is marked dirty and so persists across postbacks.
				this.ViewState["DragStart"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side Drag event.
		/// </summary>
		/// <remarks><p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>oTree: the ClientTree object instance that the the drag begins from</li>
		/// <li>oNode: the Node object instance that the the drag begins from</li>
		/// <li>oDataTransfer: an object containing the default data that should be communicated between the source and the destination of the drag/drop operation,
		///           regardless of where the drag is happening, if it is within the same page or web browser process, or if it is to a third party application.</li> 
		/// <li>oEvent: reserved for future use</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_Drag") ]
        [ ClientSideEventArguments("oTree, oNode, oDataTransfer, oEvent") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string Drag
		{
			get
			{          
				object oValue = this.ViewState["Drag"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["Drag"] = value;                
			}
		}



		/// <summary>
		/// Gets or sets an event handler to the client-side Drop event.
		/// </summary>
		/// <remarks><p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>oTree: the ClientTree object instance that the the drag begins from</li>
		/// <li>oNode: the Node object instance that the the drag begins from</li>
		/// <li>oDataTransfer: an object containing the default data that should be communicated between the source and the destination of the drag/drop operation,
		///           regardless of where the drag is happening, if it is within the same page or web browser process, or if it is to a third party application.</li> 
		/// <li>oEvent: reserved for future use</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_Drop") ]
        [ ClientSideEventArguments("oTree, oNode, oDataTransfer, oEvent") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string Drop
		{
			get
			{          
				object oValue = this.ViewState["Drop"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["Drop"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side DragEnd event.
		/// </summary>
		/// <remarks><p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>oTree: the ClientTree object instance that the the drag begins from</li>
		/// <li>oNode: the Node object instance that the the drag begins from</li>
		/// <li>oDataTransfer: an object containing the default data that should be communicated between the source and the destination of the drag/drop operation,
		///           regardless of where the drag is happening, if it is within the same page or web browser process, or if it is to a third party application.</li> 
		/// <li>oEvent: reserved for future use</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_DragEnd") ]
        [ ClientSideEventArguments("oTree, oNode, oDataTransfer, oEvent") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string DragEnd
		{
			get
			{          
				object oValue = this.ViewState["DragEnd"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["DragEnd"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side DragEnter event.
		/// </summary>
		/// <remarks><p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>oTree: the ClientTree object instance that the the drag begins from</li>
		/// <li>oNode: the Node object instance that the the drag begins from</li>
		/// <li>oDataTransfer: an object containing the default data that should be communicated between the source and the destination of the drag/drop operation,
		///           regardless of where the drag is happening, if it is within the same page or web browser process, or if it is to a third party application.</li> 
		/// <li>oEvent: reserved for future use</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_DragEnter") ]
        [ ClientSideEventArguments("oTree, oNode, oDataTransfer, oEvent") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string DragEnter
		{
			get
			{          
				object oValue = this.ViewState["DragEnter"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["DragEnter"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side DragLeave event.
		/// </summary>
		/// <remarks><p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>oTree: the ClientTree object instance that the the drag begins from</li>
		/// <li>oNode: the Node object instance that the the drag begins from</li>
		/// <li>oDataTransfer: an object containing the default data that should be communicated between the source and the destination of the drag/drop operation,
		///           regardless of where the drag is happening, if it is within the same page or web browser process, or if it is to a third party application.</li> 
		/// <li>oEvent: reserved for future use</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_DragLeave") ]
        [ ClientSideEventArguments("oTree, oNode, oDataTransfer, oEvent") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string DragLeave
		{
			get
			{          
				object oValue = this.ViewState["DragLeave"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["DragLeave"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets the name of the javascript function or the javascript code to execute when the the <b>DragOver</b> event is triggered on the client.
		/// </summary>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_DragOver") ]
        [ ClientSideEventArguments("oTree, oNode, oDataTransfer, oEvent") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string DragOver
		{
			get
			{          
				object oValue = this.ViewState["DragOver"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["DragOver"] = value;                
			}
		}

		/// <summary>
		/// Gets or sets an event handler to the client-side AfterBeginNodeEdit event.
		/// </summary>
		/// <remarks><p class="body">This event occurs after the node is edited.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>nodeId: the id of the node</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_AfterBeginNodeEdit") ]
		[ ClientSideEventArguments("treeId, nodeId") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string AfterBeginNodeEdit
		{
			get
			{          
				object oValue = this.ViewState["AfterBeginNodeEdit"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["AfterBeginNodeEdit"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side AfterEndNodeEdit event.
		/// </summary>
		/// <remarks><p class="body">This event occurs after the node is edited.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>nodeId: the id of the node</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_AfterEndNodeEdit") ]
		[ ClientSideEventArguments("treeId, nodeId") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string AfterEndNodeEdit
		{
			get
			{          
				object oValue = this.ViewState["AfterEndNodeEdit"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["AfterEndNodeEdit"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side AfterNodeSelectionChange event.
		/// </summary>
		/// <remarks><p class="body">This event occurs after the selected node is changed.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>nodeId: the id of the node</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_AfterNodeSelectionChange") ]
		[ ClientSideEventArguments("treeId, nodeId") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string AfterNodeSelectionChange
		{
			get
			{          
				object oValue = this.ViewState["AfterNodeSelectionChange"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["AfterNodeSelectionChange"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side AfterNodeUpdate event.
		/// </summary>
		/// <remarks><p class="body">This event occurs after a node is updated.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>nodeId: the id of the node</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_AfterNodeUpdate") ]
		[ ClientSideEventArguments("treeId, nodeId") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string AfterNodeUpdate
		{
			get
			{          
				object oValue = this.ViewState["AfterNodeUpdate"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["AfterNodeUpdate"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side BeforeBeginNodeEdit event.
		/// </summary>
		/// <remarks><p class="body">This event occurs before a node is edited.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>nodeId: the id of the node</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_BeforeBeginNodeEdit") ]
		[ ClientSideEventArguments("treeId, nodeId") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string BeforeBeginNodeEdit
		{
			get
			{          
				object oValue = this.ViewState["BeforeBeginNodeEdit"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["BeforeBeginNodeEdit"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side BeforeEndNodeEdit event.
		/// </summary>
		/// <remarks><p class="body">This event occurs before the node is edited.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>nodeId: the id of the node</li>
		/// <li>newValue: the text of the node after the edit</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_BeforeEndNodeEdit") ]
        [ ClientSideEventArguments("treeId, nodeId, newValue") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string BeforeEndNodeEdit
		{
			get
			{          
				object oValue = this.ViewState["BeforeEndNodeEdit"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["BeforeEndNodeEdit"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side BeforeNodeSelectionChange event.
		/// </summary>
		/// <remarks><p class="body">This event occurs before a new node is selected.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>oldNodeId: the node that is currently selected</li>
		/// <li>newNodeId: the node that will be selected</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_BeforeNodeSelectionChange") ]
        [ ClientSideEventArguments("treeId, oldNodeId, newNodeId") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string BeforeNodeSelectionChange
		{
			get
			{          
				object oValue = this.ViewState["BeforeNodeSelectionChange"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["BeforeNodeSelectionChange"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side BeforeNodeUpdate event.
		/// </summary>
		/// <remarks><p class="body">This event occurs before a node has been updated</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>nodeId: the id of the node</li>
		/// <li>newValue: the text of the node after the edit</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_BeforeNodeUpdate") ]
		[ ClientSideEventArguments("treeId, nodeId, newValue") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string BeforeNodeUpdate
		{
			get
			{          
				object oValue = this.ViewState["BeforeNodeUpdate"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["BeforeNodeUpdate"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side NodeChecked event.
		/// </summary>
		/// <remarks><p class="body">This event occurs when the user clicks on a checkbox adjacent a node.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>nodeId: the id of the node</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_NodeChecked") ]
		[ ClientSideEventArguments("treeId, nodeId, bChecked") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string NodeChecked
		{
			get
			{          
				object oValue = this.ViewState["NodeChecked"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["NodeChecked"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side EditKeyDown event.
		/// </summary>
		/// <remarks><p class="body">This event occurs when a user presses a key when the text editing box is visible.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>nodeId: the id of the node</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_EditKeyDown") ]
		[ ClientSideEventArguments("treeId, nodeId, keyCode") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string EditKeyDown
		{
			get
			{          
				object oValue = this.ViewState["EditKeyDown"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["EditKeyDown"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side EditKeyUp event.
		/// </summary>
		/// <remarks><p class="body">This event occurs when a user lets go of a key when the text editing box is visible.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>nodeId: the id of the node</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_EditKeyUp") ]
		[ ClientSideEventArguments("treeId, nodeId, keyCode") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string EditKeyUp
		{
			get
			{          
				object oValue = this.ViewState["EditKeyUp"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["EditKeyUp"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side InitializeTree event.
		/// </summary>
		/// <remarks><p class="body">This event occurs when after the tree has been initialized.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_InitializeTree") ]
		[ ClientSideEventArguments("treeId") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string InitializeTree
		{
			get
			{          
				object oValue = this.ViewState["InitializeTree"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["InitializeTree"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side KeyDown event.
		/// </summary>
		/// <remarks><p class="body">This event occurs when a user presses a key while on the tree.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>keyCode: the id of the pressed key</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_KeyDown") ]
		[ ClientSideEventArguments("treeId, keyCode") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string KeyDown
		{
			get
			{          
				object oValue = this.ViewState["KeyDown"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["KeyDown"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side KeyUp event.
		/// </summary>
		/// <remarks><p class="body">This event occurs when a user lets go of a key while on the tree.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>keyCode: the id of the pressed key</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_KeyUp") ]
		[ ClientSideEventArguments("treeId, keyCode") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string KeyUp
		{
			get
			{          
				object oValue = this.ViewState["KeyUp"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["KeyUp"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side NodeClick event.
		/// </summary>
		/// <remarks><p class="body">This event occurs when a node is clicked on.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>nodeId: the id of the node</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_NodeClick") ]
		[ ClientSideEventArguments("treeId, nodeId, button") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string NodeClick
		{
			get
			{          
				object oValue = this.ViewState["NodeClick"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["NodeClick"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side NodeCollapse event.
		/// </summary>
		/// <remarks><p class="body">This event occurs when a node is collapsed.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>nodeId: the id of the node</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_NodeCollapse") ]
		[ ClientSideEventArguments("treeId, nodeId") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string NodeCollapse
		{
			get
			{          
				object oValue = this.ViewState["NodeCollapse"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["NodeCollapse"] = value;                
			}
		}


		/// <summary>
		/// Gets or sets an event handler to the client-side NodeExpand event.
		/// </summary>
		/// <remarks><p class="body">This event occurs when a node is expanded.</p>
		/// <p class="body">The parameters passed into the function that gets triggered by this event are:</p>
		/// <ul>
		/// <li>treeId: the id of the tree</li>
		/// <li>nodeId: the id of the node</li>
		/// </ul></remarks>
		[ LocalizedDescription("LD_TreeClientSideEvents_P_NodeExpand") ]
		[ ClientSideEventArguments("treeId, nodeId") ]
		[ DefaultValue("")]
		[ NotifyParentProperty(true) ]
		[ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
		public string NodeExpand
		{
			get
			{          
				object oValue = this.ViewState["NodeExpand"];
				if ( oValue != null ) 
				{
					return (string) oValue;
				}
				return null; 
			}
			set
			{
				this.ViewState["NodeExpand"] = value;                
			}
		}

        /// <summary>
        /// Handler run on the client when a node's children are loaded on demand. It receives the
        /// tree id and node id.
        /// </summary>
        [ LocalizedDescription("LD_TreeClientSideEvents_P_DemandLoad") ]
        [ ClientSideEventArguments("treeId, nodeId") ]
        [ DefaultValue("")]
        [ NotifyParentProperty(true) ]
        [ Editor(ClientSideEventEditor, typeof(UITypeEditor)) ]
        public string DemandLoad
        {
            get
            {          
                // Like every handler here, it reads null until it is assigned.
                object oValue = this.ViewState["DemandLoad"];
                if ( oValue != null ) 
                {
                    return (string) oValue;
                }
                return null; 
            }
            set
            {
                this.ViewState["DemandLoad"] = value;                
            }
        }
        /// <summary>
        /// Returns an empty string so the property grid shows a blank line for this expandable
        /// object instead of the type name.
        /// </summary>
        public override string ToString()
		{
			return("");
		}

		/// <summary>
		/// Reset all properties.
		/// </summary>
		public void Reset()
		{    
			// Assigns the empty string rather than null. After Reset, each of these handlers
			// counts as set, so CopyFromSerializable from this object will overwrite the target's
			// values with empty strings.
			AfterBeginNodeEdit = "";
			AfterEndNodeEdit = "";
			AfterNodeSelectionChange = "";
			AfterNodeUpdate = "";
			BeforeBeginNodeEdit = "";
			BeforeEndNodeEdit = "";
			BeforeNodeSelectionChange = "";
			BeforeNodeUpdate = "";
			NodeChecked = "";
			EditKeyDown = "";
			EditKeyUp = "";
			InitializeTree = "";
			KeyDown = "";
			KeyUp = "";
			NodeClick = "";
			NodeCollapse = "";
			NodeExpand = "";
            DemandLoad = "";
			DragStart = "";
			Drag = "";
			Drop = "";
			DragEnd = "";
			DragEnter = "";
			DragLeave = "";
			DragOver = "";
		}


		/// <summary>
		/// Copy all values from another object passed in.
		/// </summary>
		/// <param name="passin">Object to copy from</param>
		public TreeClientSideEvents CopyFrom(TreeClientSideEvents passin)
		{      	
			// Copies every listed handler, including null ones, so unset handlers in the source
			// clear the values here.
			AfterBeginNodeEdit = passin.AfterBeginNodeEdit;
			AfterEndNodeEdit = passin.AfterEndNodeEdit;
			AfterNodeSelectionChange = passin.AfterNodeSelectionChange;
			AfterNodeUpdate = passin.AfterNodeUpdate;
			BeforeBeginNodeEdit = passin.BeforeBeginNodeEdit;
			BeforeEndNodeEdit = passin.BeforeEndNodeEdit;
			BeforeNodeSelectionChange = passin.BeforeNodeSelectionChange;
			BeforeNodeUpdate = passin.BeforeNodeUpdate;
			NodeChecked = passin.NodeChecked;
			EditKeyDown = passin.EditKeyDown;
			EditKeyUp = passin.EditKeyUp;
			InitializeTree = passin.InitializeTree;
			KeyDown = passin.KeyDown;
			KeyUp = passin.KeyUp;
			NodeClick = passin.NodeClick;
			NodeCollapse = passin.NodeCollapse;
			NodeExpand = passin.NodeExpand;
            DemandLoad = passin.DemandLoad;
			DragStart = passin.DragStart;
			Drag = passin.Drag;
			Drop = passin.Drop;
			DragEnd = passin.DragEnd;
			DragEnter = passin.DragEnter;
			DragLeave = passin.DragLeave;
			DragOver = passin.DragOver;
			// Returns the source object rather than this one, so a chained call acts on passin.
			return (passin);
		}


		/// <summary>
		/// Copy all serializable values from the passed in object. This method is
		/// used not to overwrite properties of this object with ones set in the
		/// style (design-time role) object.
		/// </summary>
		/// <param name="passin">The TreeClientSideEvents object from which corresponding serializable 
		/// properties' values are copied to this object.</param>
		internal TreeClientSideEvents CopyFromSerializable( TreeClientSideEvents passin )
		{
			// Copies a handler only when the source has assigned it. A null value, meaning never
			// set, leaves this object's value in place. An empty string still overwrites.
			if ( null != passin.AfterBeginNodeEdit )
				AfterBeginNodeEdit = passin.AfterBeginNodeEdit;

			if ( null != passin.AfterEndNodeEdit )
				AfterEndNodeEdit = passin.AfterEndNodeEdit;

			if ( null != passin.AfterNodeSelectionChange )
				AfterNodeSelectionChange = passin.AfterNodeSelectionChange;

			if ( null != passin.AfterNodeUpdate )
				AfterNodeUpdate = passin.AfterNodeUpdate;

			if ( null != passin.BeforeBeginNodeEdit )
				BeforeBeginNodeEdit = passin.BeforeBeginNodeEdit;

			if ( null != passin.BeforeEndNodeEdit )
				BeforeEndNodeEdit = passin.BeforeEndNodeEdit;

			if ( null != passin.BeforeNodeSelectionChange )
				BeforeNodeSelectionChange = passin.BeforeNodeSelectionChange;

			if ( null != passin.BeforeNodeUpdate )
				BeforeNodeUpdate = passin.BeforeNodeUpdate;

			if ( null != passin.NodeChecked )
				NodeChecked = passin.NodeChecked;

			if ( null != passin.EditKeyDown )
				EditKeyDown = passin.EditKeyDown;

			if ( null != passin.EditKeyUp )
				EditKeyUp = passin.EditKeyUp;

			if ( null != passin.InitializeTree )
				InitializeTree = passin.InitializeTree;

			if ( null != passin.KeyDown )
				KeyDown = passin.KeyDown;

			if ( null != passin.KeyUp )
				KeyUp = passin.KeyUp;

			if ( null != passin.NodeClick )
				NodeClick = passin.NodeClick;

			if ( null != passin.NodeCollapse )
				NodeCollapse = passin.NodeCollapse;

			if ( null != passin.NodeExpand )
				NodeExpand = passin.NodeExpand;

            if ( null != passin.DemandLoad )
                DemandLoad = passin.DemandLoad;

			if ( null != passin.DragStart )
				DragStart = passin.DragStart;

			if ( null != passin.Drag )
				Drag = passin.Drag;

			if ( null != passin.Drop )
				Drop = passin.Drop;

			if ( null != passin.DragEnd )
				DragEnd = passin.DragEnd;

			if ( null != passin.DragEnter )
				DragEnter = passin.DragEnter;

			if ( null != passin.DragLeave )
				DragLeave = passin.DragLeave;

			if ( null != passin.DragOver )
				DragOver = passin.DragOver;

			// Returns the source object, as CopyFrom does.
			return ( passin );
		}


		#region IStateManager Implementation

		/// <summary>
		/// A protected property grids can use to find state store.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected StateBag ViewState
		{
			// Creates the bag on first access. Reading a handler therefore allocates it, even
			// though the getters only read.
			get
			{
				if ( null == _viewState )
				{
					// Passing false makes the keys case-sensitive, so the names used must match
					// the property names exactly.
					_viewState = new StateBag( false );

					// Starts tracking right away if TrackViewState came first. Without this,
					// values set on a bag created later would not be marked dirty and would be
					// lost on postback.
					if ( _isTrackingViewState )
						( (IStateManager)_viewState ).TrackViewState();
				}

				return _viewState;
			}
		}

		bool IStateManager.IsTrackingViewState
		{
			get { return _isTrackingViewState; }
		}

		/// <summary>
		/// Goes through the property so the bag is created, tracking included, before the saved
		/// state is applied.
		/// </summary>
		void IStateManager.LoadViewState( object savedState )
		{
			( (IStateManager)ViewState ).LoadViewState( savedState );
		}

		object IStateManager.SaveViewState()
		{
			// Returns null when nothing was ever accessed, so the page stores no state for an
			// untouched object.
			if ( null != _viewState )
				return ( (IStateManager)_viewState ).SaveViewState();

			return null;
		}

		/// <summary>
		/// Can be called before the bag exists. The flag above makes the bag track once it is
		/// created.
		/// </summary>
		void IStateManager.TrackViewState()
		{
			_isTrackingViewState = true;

			if ( null != _viewState )
				( (IStateManager)_viewState ).TrackViewState();
		}

		#endregion
	}
}
