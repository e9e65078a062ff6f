using Infragistics.WebUI.Shared;
namespace Infragistics.WebUI.UltraWebGrid
{
using System;
using System.Web;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Cryptography;
using Infragistics.WebUI.Design;

    /// <summary>
    /// Holds one browser script function name per grid event, each kept in ViewState under a fixed
    /// key so it survives round trips; an unset event always reads back as an empty string, never
    /// null.
    /// </summary>
    public class ClientSideEvents : WebComponentBase
	{
		/// <summary>
		/// The editor is named by assembly-qualified string rather than by type, so this assembly
		/// needs no compile-time reference to the design assembly; the name is resolved only when a
		/// designer asks for the editor, and it must match that assembly's full identity exactly.
		/// </summary>
		private const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
		
		#region Base Class Overrides
		
		/// <summary>
		/// ToString override for the ClientSideEvents object.
		/// </summary>
		/// <returns>string</returns>
		public override string ToString()
		{
			// Returns an empty string instead of the type name, so anything that formats this
			// object as text shows nothing.
			return "";
		}
		#endregion Base Class Overrides

		#region Properties
		/// <summary>
        /// Javascript method to handle the AfterHttpXmlResponseProcessed event in the ClientSideEvents drop-down editor.
        /// </summary>
        [LocalizedDescription("LD_ClientSideEvents_P_AfterHttpXmlResponseProcessed")]
        [Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
        [ClientSideEventArguments("gridName")]
        [NotifyParentProperty(true)]
        [SwitchToDesignView(true)]
        [DefaultValue("")]
        public string AfterXmlHttpResponseProcessed
        {
            get 
			{
				// Every getter in this class follows this pattern: an absent key, or a key holding
				// null, yields String.Empty, so callers never need a null check. The cast assumes
				// only strings are ever stored under the key.
				object temp = this.ViewState["AfterXmlHttpResponseProcessed"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
            }
            // Assigning null stores null, and the getter then reports String.Empty, so null and
            // empty both mean "no handler". The key string must stay the same here and in the
            // getter.
            set { this.ViewState["AfterXmlHttpResponseProcessed"] = value; }
        }

		/// <summary>
        /// Javascript method to handle the BeforeXmlHttpRequest event in the ClientSideEvents drop-down editor.
        /// </summary>
        [LocalizedDescription("LD_ClientSideEvents_P_BeforeXmlHttpRequest")]
        [Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
        [ClientSideEventArguments("gridName,type")]
        [NotifyParentProperty(true)]
        [SwitchToDesignView(true)]
        [DefaultValue("")]
        public string BeforeXmlHttpRequest
        {
            get 
			{
				// The getter and setter share this key; they must be changed together, or a value
				// written by one is never seen by the other.
				object temp = this.ViewState["BeforeXmlHttpRequest"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
            }
            set { this.ViewState["BeforeXmlHttpRequest"] = value; }
        }

		/// <summary>
		/// Fires after the row has been updated.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the row has been updated. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId)</p>
		/// <p class="body">For more information see the AfterRowUpdate event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterRowUpdateHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterRowUpdateHandler
		{
			get 
			{
				// The key omits the "Handler" suffix of the property name. Values already saved in
				// page state are found only under this exact key, so renaming it loses them on the
				// next round trip.
				object temp = this.ViewState["AfterRowUpdate"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			// Writes under the same shortened key the getter reads.
			set { this.ViewState["AfterRowUpdate"] = value; }
		}

		/// <summary>
		/// Fires before row is updated.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the row is about to be updated. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId)</p>
		/// <p class="body">For more information see the BeforeRowUpdate event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowUpdateHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeRowUpdateHandler
		{
			get 
			{
				// Key without the "Handler" suffix; it must match the setter below exactly.
				object temp = this.ViewState["BeforeRowUpdate"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeRowUpdate"] = value; }
		}

		/// <summary>
        /// Javascript method to handle the XmlHTTPResponse event in the ClientSideEvents drop-down editor.
        /// </summary>
		[LocalizedDescription("LD_ClientSideEvents_P_XmlHTTPResponse")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId, gridResponse")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string XmlHTTPResponseHandler
		{
			get 
			{
				// Key is "XmlHTTPResponse" with this exact casing; lookups by key are
				// case-sensitive, so a spelling that differs only in case reads nothing.
				object temp = this.ViewState["XmlHTTPResponse"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["XmlHTTPResponse"] = value; }
		}

		/// <summary>
		/// Fires after the cell has been updated.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the cell has been updated. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId)</p>
		/// <p class="body">For more information see the AfterCellUpdate event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterCellUpdateHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterCellUpdateHandler
		{
			get 
			{
				// Keys in the rest of this class drop the "Handler" suffix; each getter must use
				// the same literal as its setter.
				object temp = this.ViewState["AfterCellUpdate"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterCellUpdate"] = value; }
		}

		/// <summary>
		/// Fires after column moved.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when a column has been moved. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, columnId)</p>
		/// <p class="body">For more information see the AfterMoveColumn event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterColumnMove")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, columnId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterColumnMoveHandler
		{
			get 
			{
				object temp = this.ViewState["AfterColumnMove"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterColumnMove"] = value; }
		}

		/// <summary>
		/// Fires after column size has been changed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the size of a column has been changed. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, columnId, width)</p>
		/// <p class="body">For more information see the AfterColumnSizeChange event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterColumnSizeChangeHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, columnId, width")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterColumnSizeChangeHandler
		{
			get 
			{
				object temp = this.ViewState["AfterColumnSizeChange"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterColumnSizeChange"] = value; }
		}

		/// <summary>
		/// Fires after edit mode has been entered.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called after edit mode has been entered on a cell. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId)</p>
		/// <p class="body">For more information see the AfterEnterEditMode event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterEnterEditModeHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterEnterEditModeHandler
		{
			get 
			{
				object temp = this.ViewState["AfterEnterEditMode"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterEnterEditMode"] = value; }
		}

		/// <summary>
		/// Fires after exiting edit mode.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called after edit mode has been exited on a cell. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId)</p>
		/// <p class="body">For more information see the AfterExitEditMode event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterExitEditModeHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterExitEditModeHandler
		{
			get 
			{
				object temp = this.ViewState["AfterExitEditMode"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterExitEditMode"] = value; }
		}

		/// <summary>
		/// Fires after a new row has been activated.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called after a new row is activated. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId)</p>
		/// <p class="body">For more information see the AfterRowActivate event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterRowActivateHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterRowActivateHandler
		{
			get 
			{
				object temp = this.ViewState["AfterRowActivate"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterRowActivate"] = value; }
		}
		/// <summary>
		/// Fires after row is collapsed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called after a row has been collapsed. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId)</p>
		/// <p class="body">For more information see the AfterRowCollapsed event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterRowCollapsedHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterRowCollapsedHandler
		{
			get 
			{
				object temp = this.ViewState["AfterRowCollapsed"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterRowCollapsed"] = value; }
		}

		/// <summary>
		/// Fires after row has been deleted.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called after a row has been deleted. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId)</p>
		/// <p class="body">For more information see the AfterRowDeleted event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterRowDeletedHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterRowDeletedHandler
		{
			get 
			{
				object temp = this.ViewState["AfterRowDeleted"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterRowDeleted"] = value; }
		}

		/// <summary>
		/// Fires after the row template is closing.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called after the row template is closed. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId, bSaveChanges)</p>
		/// <p class="body">For more information see the AfterRowTemplateClose event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterRowTemplateClose")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId, bSaveChanges")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterRowTemplateCloseHandler
		{
			get 
			{
				object temp = this.ViewState["AfterRowTemplateClose"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterRowTemplateClose"] = value; }
		}

		/// <summary>
		/// Fires after the row template has been opened.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called after the row template has been opened. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId)</p>
		/// <p class="body">For more information see the AfterRowTemplateOpen event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterRowTemplateOpen")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterRowTemplateOpenHandler
		{
			get 
			{
				object temp = this.ViewState["AfterRowTemplateOpen"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterRowTemplateOpen"] = value; }
		}

		/// <summary>
		/// Fires after row has been expanded.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called after a row has been expanded. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId)</p>
		/// <p class="body">For more information see the AfterRowExpanded event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterRowExpandedHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterRowExpandedHandler
		{
			get 
			{
				object temp = this.ViewState["AfterRowExpanded"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterRowExpanded"] = value; }
		}
		/// <summary>
		/// Fires after rows are inserted.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the row has been inserted. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId, index)</p>
		/// <p class="body">For more information see the AfterRowInsert event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterRowInsertHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId, index")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterRowInsertHandler
		{
			get 
			{
				object temp = this.ViewState["AfterRowInsert"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterRowInsert"] = value; }
		}

		/// <summary>
		/// Fires after the row's size has been changed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called after the row's size has been changed. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId, height)</p>
		/// <p class="body">For more information see the AfterRowSizeChange event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterRowSizeChangeHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId, height")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterRowSizeChangeHandler
		{
			get 
			{
				object temp = this.ViewState["AfterRowSizeChange"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterRowSizeChange"] = value; }
		}

		/// <summary>
		/// Fires after the selection in the grid has been changed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called after the selection in the grid has been changed. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, id)</p>
		/// <p class="body">For more information see the AfterSelectChange event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterSelectChangeHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, id")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterSelectChangeHandler
		{
			get 
			{
				object temp = this.ViewState["AfterSelectChange"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterSelectChange"] = value; }
		}

		/// <summary>
		/// Fires after the column has been sorted.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called after the column has been sorted. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, columnId)</p>
		/// <p class="body">For more information see the AfterSortColumn event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_AfterSortColumnHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, columnId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string AfterSortColumnHandler
		{
			get 
			{
				object temp = this.ViewState["AfterSortColumn"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["AfterSortColumn"] = value; }
		}

		/// <summary>
		/// Fires before cell is changed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the cell is about to be changed. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId)</p>
		/// <p class="body">For more information see the BeforeCellChange event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeCellChangeHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeCellChangeHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeCellChange"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeCellChange"] = value; }
		}

		/// <summary>
		/// Fires before cell is updated.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the cell is about to be updated. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId, value)</p>
		/// <p class="body">For more information see the BeforeCellUpdate event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeCellUpdateHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId, value")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeCellUpdateHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeCellUpdate"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeCellUpdate"] = value; }
		}

		/// <summary>
		/// Fires before column moved.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called before a column is moved. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, columnId)</p>
		/// <p class="body">For more information see the BeforeMoveColumn event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeColumnMove")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, columnId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeColumnMoveHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeColumnMove"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeColumnMove"] = value; }
		}

		/// <summary>
		/// Fires before column size has changed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called before the width of a column has changed. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, columnId, width)</p>
		/// <p class="body">For more information see the BeforeColumnSizeChange event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeColumnSizeChangeHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, columnId, width")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeColumnSizeChangeHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeColumnSizeChange"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeColumnSizeChange"] = value; }
		}

		/// <summary>
		/// Fires before edit mode has been entered.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called before edit mode has been entered on a cell. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId)</p>
		/// <p class="body">For more information see the BeforeEnterEditMode event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeEnterEditModeHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeEnterEditModeHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeEnterEditMode"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeEnterEditMode"] = value; }
		}

		/// <summary>
		/// Fires when exiting edit mode.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when edit mode is being exited on a cell. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId, newValue)</p>
		/// <p class="body">For more information see the BeforeExitEditMode event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeExitEditModeHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId, newValue")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeExitEditModeHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeExitEditMode"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeExitEditMode"] = value; }
		}

		/// <summary>
		/// Fires before a new row has been activated.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called before a new row is activated. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId)</p>
		/// <p class="body">For more information see the BeforeRowActivate event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowActivateHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeRowActivateHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeRowActivate"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeRowActivate"] = value; }
		}
		/// <summary>
		/// Fires before a row is collapsed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when a row is collapsed. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId)</p>
		/// <p class="body">For more information see the BeforeRowCollapsed event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowCollapsedHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeRowCollapsedHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeRowCollapsed"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeRowCollapsed"] = value; }
		}
		/// <summary>
		/// Fires before row is deleted.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called before a row gets deleted. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId)</p>
		/// <p class="body">For more information see the BeforeRowDeleted event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowDeletedHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeRowDeletedHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeRowDeleted"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeRowDeleted"] = value; }
		}

		/// <summary>
		/// Fires before the row template is closing.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called before the row template is closed. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId, bSaveChanges)</p>
		/// <p class="body">For more information see the BeforeRowTemplateClose event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowTemplateClose")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId, bSaveChanges")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeRowTemplateCloseHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeRowTemplateClose"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeRowTemplateClose"] = value; }
		}

		/// <summary>
		/// Fires before the row template is opening.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called before the row template is open. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId, templateId)</p>
		/// <p class="body">For more information see the BeforeRowTemplateOpen event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowTemplateOpen")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId, templateId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeRowTemplateOpenHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeRowTemplateOpen"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeRowTemplateOpen"] = value; }
		}
		/// <summary>
		/// Fires before a row is expanded.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when a row is about to be expanded. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId)</p>
		/// <p class="body">For more information see the BeforeRowExpanded event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowExpandedHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeRowExpandedHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeRowExpanded"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeRowExpanded"] = value; }
		}
		/// <summary>
		/// Fires before rows are inserted.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when rows are about to be inserted. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, parentRowId, rowId, index)</p>
		/// <p class="body">For more information see the BeforeRowInsert event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowInsertHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, parentRowId, rowId, index")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeRowInsertHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeRowInsert"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeRowInsert"] = value; }
		}

		/// <summary>
		/// Fires before row size has changed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called before the height of a row has changed. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId)</p>
		/// <p class="body">For more information see the BeforeRowSizeChange event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeRowSizeChangeHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeRowSizeChangeHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeRowSizeChange"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeRowSizeChange"] = value; }
		}

		/// <summary>
		/// Fires before the selection in the grid is changed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called before the selection in the grid is changed. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, id)</p>
		/// <p class="body">For more information see the BeforeSelectChange event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeSelectChangeHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, id")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeSelectChangeHandler
		{
			get 
			{
				object temp = this.ViewState["BeforeSelectChange"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["BeforeSelectChange"] = value; }
		}

		/// <summary>
		/// Fires before the column gets sorted.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called before the column gets sorted. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, columnId)</p>
		/// <p class="body">For more information see the BeforeSortColumn event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_BeforeSortColumnHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, columnId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string BeforeSortColumnHandler
		{
			get 
			{
				// This key differs from the property name by more than the "Handler" suffix.
				// Whatever the literal is, the getter and setter must stay identical, and any
				// value already saved in page state exists only under this spelling.
				object temp = this.ViewState["eforeSortColumn"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			// Same literal as the getter; change both or neither.
			set { this.ViewState["eforeSortColumn"] = value; }
		}

		/// <summary>
		/// Fires when the edit button in the grid is clicked.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the edit button in the grid is clicked. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId)</p>
		/// <p class="body">For more information see the ClickCellButton event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_ClickCellButtonHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string ClickCellButtonHandler
		{
			get 
			{
				object temp = this.ViewState["ClickCellButton"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["ClickCellButton"] = value; }
		}

		/// <summary>
		/// Fires when a cell is clicked in the editabled row.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when a cell is clicked in the editabled row. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId)</p>
		/// <p class="body">For more information see the CellChange event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_CellChangeHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string CellChangeHandler
		{
			get 
			{
				object temp = this.ViewState["CellChange"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["CellChange"] = value; }
		}

		/// <summary>
		/// Fires when a mouse button is clicked over a cell.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when a mouse button is clicked over a cell. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId, button)</p>
		/// <p class="body">For more information see the CellClick event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_CellClickHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId, button")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string CellClickHandler
		{
			get 
			{
				object temp = this.ViewState["CellClick"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["CellClick"] = value; }
		}

		/// <summary>
		/// Fires when a column is being dragged to a new position.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when a column is being dragged to a new position. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, columnId, insertBeforeColumnId)</p>
		/// <p class="body">For more information see the ColumnDrag event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_ColumnDragHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, columnId, insertBeforeColumnId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string ColumnDragHandler
		{
			get 
			{
				object temp = this.ViewState["ColumnDrag"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			// Writes under "ColumnDrag", the key the getter reads.
			set { this.ViewState["ColumnDrag"] = value; }  
		}

		/// <summary>
		/// Fires when the column header is clicked.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the column header is clicked. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, columnId, button)</p>
		/// <p class="body">For more information see the ColumnHeaderClick event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_ColumnHeaderClickHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, columnId, button")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string ColumnHeaderClickHandler
		{
			get 
			{
				object temp = this.ViewState["ColumnHeaderClick"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["ColumnHeaderClick"] = value; }
		}

		/// <summary>
		/// Fires when a cell is double-clicked.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when double-click occurs over a cell. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId)</p>
		/// <p class="body">For more information see the DblClick event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_DblClickHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string DblClickHandler
		{
			get 
			{
				object temp = this.ViewState["DblClick"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["DblClick"] = value; }
		}

		/// <summary>
		/// Fires when key down occurs over a cell with the edit operation in progress.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when key down occurs over a cell with the edit operation in progress. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId, key)</p>
		/// <p class="body">For more information see the EditKeyDown event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_EditKeyDownHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId, key")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string EditKeyDownHandler
		{
			get 
			{
				object temp = this.ViewState["EditKeyDown"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["EditKeyDown"] = value; }
		}
		
		/// <summary>
		/// Fires when key up occurs over a cell with the edit operation in progress.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when key up occurs over a cell with the edit operation in progress. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId, key)</p>
		/// <p class="body">For more information see the EditKeyUp event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_EditKeyUpHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId, key")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string EditKeyUpHandler
		{
			get 
			{
				object temp = this.ViewState["EditKeyUp"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["EditKeyUp"] = value; }
		}
		
		/// <summary>
		/// Fires when the mouse button is clicked over the grid's corner image.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the mouse button is clicked over the grid's corner image. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName)</p>
		/// <p class="body">For more information see the GridCornerImageClick event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_GridCornerImageClickHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string GridCornerImageClickHandler
		{
			get 
			{
				object temp = this.ViewState["GridCornerImageClick"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["GridCornerImageClick"] = value; }
		}

		/// <summary>
		/// Fires when the grid is being initialized.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the grid is being initialized. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName)</p>
		/// <p class="body">For more information see the InitializeLayout event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_InitializeLayoutHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string InitializeLayoutHandler
		{
			get 
			{
				object temp = this.ViewState["InitializeLayout"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["InitializeLayout"] = value; }
		}

		/// <summary>
		/// Fires when a row is being initialized.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when a row is being initialized. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId)</p>
		/// <p class="body">For more information see the InitializeRow event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_InitializeRowHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string InitializeRowHandler
		{
			get 
			{
				object temp = this.ViewState["InitializeRow"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["InitializeRow"] = value; }
		}

		/// <summary>
		/// Fires when key down occurs over a cell.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when key down occurs over a cell. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId, key)</p>
		/// <p class="body">For more information see the KeyDown event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_KeyDownHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId, key")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string KeyDownHandler
		{
			get 
			{
				object temp = this.ViewState["KeyDown"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["KeyDown"] = value; }
		}

		/// <summary>
		/// Fires when key up occurs over a cell.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when key up occurs over a cell. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, cellId, key)</p>
		/// <p class="body">For more information see the KeyUp event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_KeyUpHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, cellId, key")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string KeyUpHandler
		{
			get 
			{
				object temp = this.ViewState["KeyUp"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["KeyUp"] = value; }
		}

		/// <summary>
		/// Fires when mouse button goes down over an object.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the mouse button is down over an object. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, id, button)</p>
		/// <p class="body">For more information see the MouseDown event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_MouseDownHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, id, button")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string MouseDownHandler
		{
			get 
			{
				object temp = this.ViewState["MouseDown"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["MouseDown"] = value; }
		}

		/// <summary>
		/// Event handler for the MouseOver property.
		/// </summary>
		[LocalizedDescription("LD_ClientSideEvents_P_MouseOverHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, id, objectType")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string MouseOverHandler
		{
			get 
			{
				object temp = this.ViewState["MouseOver"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["MouseOver"] = value; }
		}

		/// <summary>
		/// Fires when the mouse has been moved out of the object.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the mouse has been moved out of the object. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, id, objectType)</p>
		/// <p class="body">For more information see the MouseOut event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_MouseOutHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, id, objectType")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string MouseOutHandler
		{
			get 
			{
				object temp = this.ViewState["MouseOut"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["MouseOut"] = value; }
		}

		/// <summary>
		/// Fires when mouse button goes up over an object.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the mouse button is up over an object. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, id, button)</p>
		/// <p class="body">For more information see the MouseUp event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_MouseUpHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, id, button")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string MouseUpHandler
		{
			get 
			{
				object temp = this.ViewState["MouseUp"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["MouseUp"] = value; }
		}

		/// <summary>
		/// Fires when a row selector is clicked.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when a row selector is clicked. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, rowId, button)</p>
		/// <p class="body">For more information see the RowSelectorClick event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_RowSelectorClickHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, rowId, button")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string RowSelectorClickHandler
		{
			get 
			{
				object temp = this.ViewState["RowSelectorClick"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["RowSelectorClick"] = value; }
		}

		/// <summary>
		/// Fires when the cells need to be updated with templated cells.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the cells need to be updated with templated cells. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, controlId, cellId)</p>
		/// <p class="body">For more information see the TemplateUpdateCells event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_TemplateUpdateCellsHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, controlId, cellId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string TemplateUpdateCellsHandler
		{
			get 
			{
				object temp = this.ViewState["TemplateUpdateCells"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["TemplateUpdateCells"] = value; }
		}

		/// <summary>
		/// Fires when the cell needs to be updated with values from the templated controls.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when the cell needs to be updated with values from the templated controls. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, controlId, cellId, value)</p>
		/// <p class="body">For more information see the TemplateUpdateControls event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_TemplateUpdateControlsHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, controlId, cellId, value")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string TemplateUpdateControlsHandler
		{
			get 
			{
				object temp = this.ViewState["TemplateUpdateControls"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["TemplateUpdateControls"] = value; }
		}
		/// <summary>
		/// Fires when the selection in value list has been changed.
		/// </summary>
		[LocalizedDescription("LD_ClientSideEvents_P_ValueListSelChangeHandler")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, selectId, cellId")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string ValueListSelChangeHandler
		{
			get 
			{
				object temp = this.ViewState["ValueListSelChange"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["ValueListSelChange"] = value; }
		}

		/// <summary>
		/// Fires when a virtual scrolling has been initiated.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set to the name of a client-side script function to be called when a virtual scrolling has been initiated. Method must have the signature: </p>
		/// <p class="code">Function &lt;functionName&gt;(gridName, topRowNo)</p>
		/// <p class="body">For more information see the XmlVirtualScroll event of the <see cref="ClientSideEvents"/> class.</p>
		/// </remarks>
		[LocalizedDescription("LD_ClientSideEvents_P_XmlVirtualScroll")]
		[Editor(ClientSideEventEditor, typeof(System.Drawing.Design.UITypeEditor))]
		[ClientSideEventArguments("gridName, topRowNo")]
		[NotifyParentProperty(true)]
		[SwitchToDesignView(true)]
		[DefaultValue("")]
		public string XmlVirtualScrollHandler
		{
			get 
			{
				object temp = this.ViewState["XmlVirtualScroll"];
				if (temp != null)
					return (string)temp;
				return String.Empty;
			}
			set { this.ViewState["XmlVirtualScroll"] = value; }
		}
		#endregion Properties

		#region Public Methods
		
		/// <summary>
		/// This method copies a ClientSideEvents object.
		/// Just assigning one instance to another in C# will cause both items to point to the
		/// same object, such that when the second object is changed, the other changes also.
		/// This method resolves that problem.
		/// </summary>
		/// <param name="passin">ClientSideEvents</param>
		/// <returns>ClientSideEvents</returns>
		public ClientSideEvents CopyFrom( ClientSideEvents passin )
		{
			// Copying from itself would only rewrite each value with itself, so the call returns
			// at once. A null argument is not checked, and the first property read below fails
			// with a NullReferenceException.
			if (passin == this) return this;
			
			// Each line copies one string value through the public properties, so the values land
			// in this instance's own ViewState. The two objects share no storage afterwards, and a
			// later change to either does not show in the other. Because the source getter turns a
			// missing value into String.Empty, an event that was unset on the source becomes an
			// explicit empty entry here.
			this.AfterCellUpdateHandler				   = passin.AfterCellUpdateHandler; 
			this.AfterColumnMoveHandler                = passin.AfterColumnMoveHandler; 
			this.AfterColumnSizeChangeHandler          = passin.AfterColumnSizeChangeHandler; 
			this.AfterEnterEditModeHandler             = passin.AfterEnterEditModeHandler; 
			this.AfterExitEditModeHandler              = passin.AfterExitEditModeHandler; 
			this.AfterRowActivateHandler               = passin.AfterRowActivateHandler; 
			this.AfterRowCollapsedHandler              = passin.AfterRowCollapsedHandler; 
			this.AfterRowDeletedHandler                = passin.AfterRowDeletedHandler; 
			this.AfterRowTemplateCloseHandler          = passin.AfterRowTemplateCloseHandler; 
			this.AfterRowTemplateOpenHandler           = passin.AfterRowTemplateOpenHandler; 
			this.AfterRowExpandedHandler               = passin.AfterRowExpandedHandler;
			this.AfterRowInsertHandler                 = passin.AfterRowInsertHandler; 
			this.AfterRowSizeChangeHandler             = passin.AfterRowSizeChangeHandler; 
			this.AfterSelectChangeHandler              = passin.AfterSelectChangeHandler; 
			this.BeforeCellChangeHandler               = passin.BeforeCellChangeHandler; 
			this.BeforeCellUpdateHandler               = passin.BeforeCellUpdateHandler; 
			this.BeforeColumnMoveHandler               = passin.BeforeColumnMoveHandler; 
			this.BeforeColumnSizeChangeHandler         = passin.BeforeColumnSizeChangeHandler; 
			this.BeforeEnterEditModeHandler            = passin.BeforeEnterEditModeHandler; 
			this.BeforeExitEditModeHandler             = passin.BeforeExitEditModeHandler; 
			this.BeforeRowActivateHandler              = passin.BeforeRowActivateHandler; 
			this.BeforeRowCollapsedHandler             = passin.BeforeRowCollapsedHandler; 
			this.BeforeRowDeletedHandler               = passin.BeforeRowDeletedHandler; 
			this.BeforeRowTemplateCloseHandler         = passin.BeforeRowTemplateCloseHandler; 
			this.BeforeRowTemplateOpenHandler          = passin.BeforeRowTemplateOpenHandler; 
			this.BeforeRowExpandedHandler              = passin.BeforeRowExpandedHandler;
			this.BeforeRowInsertHandler                = passin.BeforeRowInsertHandler; 
			this.BeforeRowSizeChangeHandler            = passin.BeforeRowSizeChangeHandler; 
			this.BeforeSelectChangeHandler             = passin.BeforeSelectChangeHandler; 
			// The order of these assignments has no effect, because each one touches its own key
			// and none reads another.
			this.DblClickHandler                       = passin.DblClickHandler; 
			this.EditKeyDownHandler                    = passin.EditKeyDownHandler; 
			this.EditKeyUpHandler                      = passin.EditKeyUpHandler; 
			this.GridCornerImageClickHandler           = passin.GridCornerImageClickHandler;
			this.CellChangeHandler                     = passin.CellChangeHandler;
			this.CellClickHandler                      = passin.CellClickHandler;
			this.ClickCellButtonHandler                = passin.ClickCellButtonHandler;
			this.ColumnDragHandler                     = passin.ColumnDragHandler;
			this.ColumnHeaderClickHandler              = passin.ColumnHeaderClickHandler;
			this.InitializeLayoutHandler               = passin.InitializeLayoutHandler;
			this.InitializeRowHandler                  = passin.InitializeRowHandler;
			this.KeyDownHandler                        = passin.KeyDownHandler;
			this.KeyUpHandler                          = passin.KeyUpHandler;
			this.MouseDownHandler                      = passin.MouseDownHandler;
			this.MouseOverHandler                      = passin.MouseOverHandler;
			this.MouseOutHandler                       = passin.MouseOutHandler;
			this.MouseUpHandler                        = passin.MouseUpHandler;
			this.RowSelectorClickHandler               = passin.RowSelectorClickHandler;
			this.TemplateUpdateCellsHandler            = passin.TemplateUpdateCellsHandler; 
			this.TemplateUpdateControlsHandler         = passin.TemplateUpdateControlsHandler; 
			this.ValueListSelChangeHandler             = passin.ValueListSelChangeHandler; 
			this.XmlHTTPResponseHandler	               = passin.XmlHTTPResponseHandler;
			this.AfterRowUpdateHandler = passin.AfterRowUpdateHandler;
			this.BeforeRowUpdateHandler = passin.BeforeRowUpdateHandler;
			this.AfterSortColumnHandler = passin.AfterSortColumnHandler;
			this.BeforeSortColumnHandler = passin.BeforeSortColumnHandler;
			this.AfterXmlHttpResponseProcessed = passin.AfterXmlHttpResponseProcessed;
			this.BeforeXmlHttpRequest = passin.BeforeXmlHttpRequest;
			this.XmlVirtualScrollHandler = passin.XmlVirtualScrollHandler;
			// Returns this instance rather than a new one, so the call can be chained and the
			// caller keeps the same reference it copied into.
			return this;
		}

		#endregion Public Methods
	}
}
