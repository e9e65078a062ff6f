using System;
using System.Linq;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.WebControls;
using Infragistics.WebUI.Design;
using Infragistics.WebUI.Util.Serialization;
using Infragistics.WebUI.Misc;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>
	/// ASP.NET MenuControl
	/// </summary>
    [ToolboxData("<{0}:UltraWebMenu runat=server></{0}:UltraWebMenu>"),
    DesignerAttribute("Infragistics.WebUI.UltraWebMenu.Design.UltraMenuDesigner,Infragistics.WebUI.UltraWebMenu.v6.1.Design, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb"), 
    DefaultProperty("Items"), 
    DefaultEvent("MenuItemClicked"), 
    Infragistics.WebUI.Design.IntellisenseTargetNamespaceAttribute("http://schemas.infragistics.com/ASPNET/WebControls/WebMenu"),
    Infragistics.WebUI.Shared.UltraLicense("UltraWebNavigator"),
    ParseChildren(true),
    System.ComponentModel.LicenseProvider(typeof(Infragistics.WebUI.Shared.UltraLicenseProvider))]
    public class UltraWebMenu : WebControl, System.Web.UI.IPostBackEventHandler, IPostBackDataHandler, Infragistics.WebUI.Shared.IUltraLicensedComponent, Infragistics.WebUI.Design.IGetClientSideEvents, Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization
	{
		private XmlDocument filterDoc = null;
		System.Xml.XmlDocument
			Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization.FilterDocument
		{
			get
			{
				// The mask document is built once per control instance and cached. If loading
				// fails, filterDoc stays null and the next call tries again.
				if (filterDoc != null)
				{
					return filterDoc;
				}

				XmlDocument _filterDoc = null;
				Stream _filterXml = null;
				System.Xml.XmlTextReader _filterXmlReader = null;
				try
				{
					// The preset mask is read from a resource embedded in this assembly. A missing
					// resource returns null before anything is cached.
					_filterXml = typeof(UltraWebMenu).Assembly.GetManifestResourceStream("Infragistics.WebUI.UltraWebNavigator.UltraWebMenuPresetMask.xml");

					if (_filterXml == null)
						return null;

					_filterXmlReader = new System.Xml.XmlTextReader(_filterXml);

					if (_filterXmlReader != null)
					{
						_filterDoc = new XmlDocument();
						_filterDoc.Load(_filterXmlReader);
					}
					// Caches the document only when the reader was created and the load did not
					// throw.
					filterDoc = _filterDoc;
				}
				catch
				{}
				finally
				{
					// The reader and the stream are both closed, so neither stays open whether the
					// load succeeded or failed.
					if (_filterXmlReader != null)
						_filterXmlReader.Close();
					_filterXmlReader = null;
					if (_filterXml != null)
						_filterXml.Close();
					_filterXml = null;
				}
				return filterDoc;
			}
		}
		
		public void SavePreset(
			string filePath,
			string name,
			string desc,
			PresetType presetType)
		{
			Infragistics.WebUI.Util.Serialization.Serializer.SavePreset(
				this,
				filePath,
				name,
				desc,
				presetType);
		}

		public void SavePreset(
			System.IO.TextWriter xtw,
			string name,
			string desc,
			PresetType presetType)
		{
			Infragistics.WebUI.Util.Serialization.Serializer.SavePreset(
				this,
				xtw,
				name,
				desc,
				presetType);
		}

		public void SavePreset(
			System.IO.Stream stream,
			string name,
			string desc,
			PresetType presetType)
		{
			Infragistics.WebUI.Util.Serialization.Serializer.SavePreset(
				this,
				stream,
				name,
				desc,
				presetType);
		}

		public void LoadPreset(string filePath, bool reset)
		{
			Infragistics.WebUI.Util.Serialization.Serializer.LoadPreset(this, filePath, reset);
		}

		public void LoadPreset(System.IO.Stream xtw, bool reset)
		{
			Infragistics.WebUI.Util.Serialization.Serializer.LoadPreset(this, xtw, reset);
		}

		public void LoadPreset(System.IO.TextReader xtw, bool reset)
		{
			Infragistics.WebUI.Util.Serialization.Serializer.LoadPreset(this, xtw, reset);
		}


		private Infragistics.WebUI.Shared.UltraLicense license = null;
		internal RenderProps rp = null;
		private Infragistics.WebUI.Shared.Cursors cursor = Infragistics.WebUI.Shared.Cursors.Default;
		private FileFlags fileFlags = FileFlags.StylesAndItems;
		private string _value = "";
		private string dataMember = null;
		private object dataSource = null;
		private NavRendererBase renderer = null;
		private string fileUrl;
		private string xslFile;
		private DataBinding dataBinding;

		#region WebMenu Implementation

		/// <summary>
		/// Constructor
		/// </summary>
		public UltraWebMenu()
		{
			rp = new RenderProps();
			rp.ImageDirectory = "/ig_common/images";
			// The expand image starts as the shared default sub-menu triangle image.
			rp.ExpandImage = SubMenuImageDefault;

			try 
			{
				// Validate may return an object that is not UltraLicense, leaving license null. A
				// NullReferenceException during validation is ignored, and the control is built
				// without a license.
				license = System.ComponentModel.LicenseManager.Validate(typeof(UltraWebMenu), this) as Infragistics.WebUI.Shared.UltraLicense;
			}
			catch (System.NullReferenceException)
			{

			}


			rp.Items = new Items();
			rp.styles = new Styles();
			rp.Levels = new Levels();
			rp.projectProps = new ProjectProps();
			// A new menu renders as a horizontal bar until WebMenuTarget is set.
			rp.ProjectProps.ComponentTarget = ComponentTarget.HorizontalMenu; 
			dataBinding  = new DataBinding(this);
			// Scripts and styles are registered at prerender time, because registering them later
			// in Render would not reach the page.
			PreRender += new EventHandler(PreRenderMenu);
			Init += new EventHandler(Control_Init);			
		}
		#endregion WebMenu Implementation

		#region IGetClientSideEvents Implementation

		string Infragistics.WebUI.Design.IGetClientSideEvents.GetClientSideControlName()
		{
			return this.ID;
		}

		object Infragistics.WebUI.Design.IGetClientSideEvents.GetClientSideEvents()
		{
			return MenuClientSideEvents;
		}
		#endregion IGetClientSideEvents Implementation
		private void Control_Init(object sender, EventArgs e)
		{
			// Links the item tree to this control at init so items can reach their owner before
			// postback events arrive.
			Items.setControl(this);
		}
		/// <summary>
		/// call to create a new ControlStyle instance, which is the appropriate style, used for rendering of this control
		/// </summary>
		/// <returns></returns>
		protected override System.Web.UI.WebControls.Style CreateControlStyle()
		{
			return rp.Style;
		}
		/// <summary>
		/// overriden, dispose of license when we are done
		/// </summary>
		public override void Dispose()
		{
			if (license != null)
			{
				license.Dispose();
				license = null;
			}

			base.Dispose();
		}
		#region IUltraLicensedComponent Members

		Infragistics.WebUI.Shared.UltraLicense Infragistics.WebUI.Shared.IUltraLicensedComponent.License
		{
			get
			{
				return license;
			}
		}

		#endregion	
		///////////////////////////////////////////////////////////////////////////
		/// ////////////////        PROPERTIES       /////////////////////////////
		///////////////////////////////////////////////////////////////////////////

		#region WebMenu Properties

		#region NON-BROWSABLE
		[PersistenceMode(PersistenceMode.InnerProperty), DefaultValue(""), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraWebMenu_P_Styles")]
		public Styles Styles
		{
			get
			{
				return rp.styles;
			}
		}

		[Browsable(false), Editor(typeof(ClassUIEditor), typeof(UITypeEditor)), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(""), LocalizedCategory("LC_CSS Classes"), NotifyParentProperty(true)]
		public string DefaultIslandClass
		{
			get
			{
				return rp.DefaultIslandClass;
			}
			set
			{
				rp.DefaultIslandClass = value;
			}
		}

		[Browsable(false), Editor(typeof(ClassUIEditor), typeof(UITypeEditor)), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(""), LocalizedCategory("LC_CSS Classes")]
		public string SeparatorClass
		{
			get
			{
				return rp.SeparatorClass;
			}
			set
			{
				rp.SeparatorClass = value;
			}
		}

		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor)), DefaultValue(""), LocalizedCategory("LC_Images"), LocalizedDescription("LD_DefaultImage")]
		public string DefaultImage
		{
			get
			{
				return rp.DefaultImage;
			}
			set
			{
				rp.DefaultImage = value;
			}
		}

		[Editor(typeof(ClassUIEditor), typeof(UITypeEditor)), DefaultValue(""), LocalizedCategory("LC_CSS Classes")]
		public string CssClass
		{
			get
			{
				return rp.CssClass;
			}
			set
			{
				rp.CssClass = value;
			}
		}

		[DefaultValue("/ig_common/images/"), LocalizedCategory("LC_Images"), LocalizedDescription("LD_ImageDirectory")]
		public string ImageDirectory
		{
			get
			{
				return rp.ImageDirectory;
			}
			set
			{
				rp.ImageDirectory = value;
			}
		}

		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor)), DefaultValue(""), LocalizedCategory("LC_Images"), LocalizedDescription("LD_BackImageUrl")]
		public string BackImageUrl
		{
			get
			{
				return rp.Style.BackgroundImage;
			}
			set
			{
				rp.Style.BackgroundImage = value;
			}
		}

		[Browsable(false), Editor(typeof(ClassUIEditor), typeof(UITypeEditor)), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
		public string DefaultItemClass
		{
			get
			{
				return rp.DefaultItemClass;
			}
			set
			{
				rp.DefaultItemClass = value;
			}
		}

		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor)), DefaultValue(""), LocalizedCategory("LC_Images"), LocalizedDescription("LD_ScrollImageBottomDisabled")]
		public string ScrollImageBottomDisabled
		{
			get
			{
				return rp.ScrollImageBottomDisabled;
			}
			set
			{
				rp.ScrollImageBottomDisabled = value;
			}
		}

		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor)), DefaultValue(""), LocalizedCategory("LC_Images"), LocalizedDescription("LD_ScrollImageTopDisabled")]
		public string ScrollImageTopDisabled
		{
			get
			{
				return rp.ScrollImageTopDisabled;
			}
			set
			{
				rp.ScrollImageTopDisabled = value;
			}
		}

		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor)), DefaultValue(""), LocalizedCategory("LC_Images"), LocalizedDescription("LD_ScrollImageBottom")]
		public string ScrollImageBottom
		{
			get
			{
				return rp.ScrollImageBottom;
			}
			set
			{
				rp.ScrollImageBottom = value;
			}
		}

		[DefaultValue(""), LocalizedCategory("LC_Images"), LocalizedDescription("LD_ScrollImageTop"), Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor))]
		public string ScrollImageTop
		{
			get
			{
				return rp.ScrollImageTop;
			}
			set
			{
				rp.ScrollImageTop = value;
			}
		}
		[LocalizedCategory("LC_Images"), LocalizedDescription("LD_SubMenuImage"), Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(UITypeEditor))]
		public string SubMenuImage
		{
			get
			{
				return rp.SubMenuImage;
			}
			set
			{
				rp.SubMenuImage = value;
			}
		}

		[Browsable(false), Editor(typeof(ClassUIEditor), typeof(UITypeEditor)), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(""), LocalizedCategory("LC_CSS Classes")]
		public string HoverClass
		{
			get
			{
				return rp.HoverClass;
			}
			set
			{
				rp.HoverClass = value;
			}
		}

		[
		LocalizedCategory("LC_Design"),
		Editor("Infragistics.WebUI.Shared.AboutDialogEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",typeof(System.Drawing.Design.UITypeEditor)),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignOnly(true), 
		ParenthesizePropertyName(true), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizedDescription("LD_UltraWebMenu_P_Aboutgetreturn")
		]
		public object About
		{
			get
			{
				return null;
			}
		}
		#endregion NON-BROWSABLE
		#region Misc Properties

        [DefaultValue(WebMenuStyle.WebStandard), LocalizedDescription("LD_WebMenuStyle"), LocalizedCategory("LC_Behavior")]
        public WebMenuStyle WebMenuStyle
        {
            get
            {
                return rp.MenuProps.WebMenuStyle;
            }
            set
            {
                rp.MenuProps.WebMenuStyle = value;
            }
        }


		[LocalizedDescription("LD_Section508Compliant"), LocalizedCategory("LC_Behavior"), DefaultValue(false)]
		public bool Section508Compliant
		{
			get 
			{
				return rp.Section508Compliant;
			}
			set
			{
				rp.Section508Compliant = value;
			}
		}


		/// <summary>
		/// determines the maximum amount of levels down we will traverse into the hierarchial structure (used when using objects as a datasource)
		/// </summary>
		[LocalizedDescription("LD_MaxDataBindDepth"), LocalizedCategory("LC_Behavior"), DefaultValue(-1)]
		public int MaxDataBindDepth
		{
			get
			{
				return rp.MaxDataBindDepth;
			}
			set
			{
				rp.MaxDataBindDepth = value;
			}
		}


		/// <summary>
		/// url for the window to open when they click on a menu item which has no url of its own
		/// </summary>
		[Editor(typeof(UrlEditor), typeof(UITypeEditor)), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_TargetUrl")]
		public string TargetUrl
		{
			get
			{
				return rp.TargetUrl;
			}
			set
			{
				rp.TargetUrl = value;
			}
		}


		/// <summary>
		/// target frame, similar to HTML TARGET attribute, used when the item has no url of its own, and TargetUrl is not set
		/// </summary>
		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_TargetFrame")]
		public string TargetFrame
		{
			get
			{
				return rp.TargetFrame;			
			}
			set
			{
				rp.TargetFrame = value;
			}
		}

		/// <summary>
		/// Indicates whether to merge SubLevelStyles (from levels collection) with hardcoded styles (optional, some will wish to have direct control over all styles)
		/// </summary>
		[LocalizedCategory("LC_Styles"), DefaultValue(true), LocalizedDescription("LD_MergeStyles")]
		public bool MergeStyles
		{
			get
			{
				return rp.MergeStyles;
			}
			set
			{
				rp.MergeStyles = value;
			}
		}


		/// <summary>
		/// Editor for Menu root image URL
		/// </summary>
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor),typeof(System.Drawing.Design.UITypeEditor)),
LocalizedCategory("LC_Images"), LocalizedDescription("LD_TopLevelItemImageUrl")]
		public string TopLevelItemImageUrl
		{
			get
			{
				return rp.RootNodeImageUrl;
			}
			set
			{
				rp.RootNodeImageUrl = value;
			}
		}

		/// <summary>
		/// Editor for Menu leaf image URL
		/// </summary>
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor),typeof(System.Drawing.Design.UITypeEditor)),
LocalizedCategory("LC_Images"), LocalizedDescription("LD_LeafItemImageUrl")]
		public string LeafItemImageUrl
		{
			get
			{
				return rp.LeafNodeImageUrl;
			}
			set
			{
				rp.LeafNodeImageUrl = value;
			}
		}


		/// <summary>
		/// Editor for Menu root image URL
		/// </summary>
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor)),
        LocalizedCategory("LC_Images"), LocalizedDescription("LD_ParentItemImageUrl")]
		public string ParentItemImageUrl
		{
			get
			{
				return rp.ParentNodeImageUrl;
			}
			set
			{
				rp.ParentNodeImageUrl = value;
			}
		}
		#endregion Misc Properties
		#region Styles

		/// <summary>
		/// Style for top level parent items
		/// </summary>
		[
		LocalizedCategory("LC_Styles"), LocalizedDescription("LD_TopLevelParentItemStyle"), TypeConverter(typeof(ExpandableObjectConverter)),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)
		]
		public Infragistics.WebUI.Shared.Style TopLevelParentItemStyle
		{
			get
			{
				return rp.MenuProps.TopLevelParentItemStyle;
			}
		}


		/// <summary>
		/// Style for top level leaf item (has no children)
		/// </summary>
		[
LocalizedCategory("LC_Styles"), LocalizedDescription("LD_TopLevelLeafItemStyle"), TypeConverter(typeof(ExpandableObjectConverter)),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)
		]
		public Infragistics.WebUI.Shared.Style TopLevelLeafItemStyle
		{
			get
			{
				return rp.MenuProps.TopLevelLeafItemStyle;
			}
		}

		/// <summary>
		/// Style for non-top level parent items
		/// </summary>
		[
LocalizedCategory("LC_Styles"), LocalizedDescription("LD_ParentItemStyle"), TypeConverter(typeof(ExpandableObjectConverter)),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)
		]
		public Infragistics.WebUI.Shared.Style ParentItemStyle
		{
			get
			{
				return rp.MenuProps.ParentItemStyle;
			}
		}

		/// <summary>
		/// Style applied to leaf items (that is, items with no children)
		/// </summary>
		[
		LocalizedCategory("LC_Styles"), LocalizedDescription("LD_LeafItemStyle"), TypeConverter(typeof(ExpandableObjectConverter)),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)	 
		]
		public Infragistics.WebUI.Shared.Style LeafItemStyle
		{
			get
			{
				return rp.MenuProps.LeafItemStyle;
			}
		}

		/// <summary>
		/// Style applied to the top level selected item's background (if no identation is being used with the menu (spacerwidth is 0))
		/// </summary>
		[
		LocalizedCategory("LC_Styles"), LocalizedDescription("LD_TopSelectedStyle"), TypeConverter(typeof(ExpandableObjectConverter)),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)
		]
		public Infragistics.WebUI.Shared.Style TopSelectedStyle
		{
			get
			{
				return rp.MenuProps.TopSelectedStyle;
			}
		}

		/// <summary>
		/// Style applied to separators
		/// </summary>
		[
		LocalizedCategory("LC_Styles"), LocalizedDescription("LD_SeparatorStyle"), TypeConverter(typeof(ExpandableObjectConverter)),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)
		]
		public Infragistics.WebUI.Shared.Style SeparatorStyle
		{
			get
			{
				return rp.MenuProps.SeparatorStyle;
			}
		}

		/// <summary>
		/// Style applied to disabled items (when an item is disabled, it is unclickable, and does not have a hover style, and seems faded-out)
		/// </summary>
		[
		LocalizedCategory("LC_Styles"), LocalizedDescription("LD_DisabledStyle"), TypeConverter(typeof(ExpandableObjectConverter)),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)
		]
		public Infragistics.WebUI.Shared.Style DisabledStyle
		{
			get
			{
				return rp.MenuProps.DisabledStyle;
			}
		}

		/// <summary>
		/// Style applied to the container around all dropdown levels.  This style is not rendered if none of its properties are set using the Color Scheme Designer.
		/// </summary>
		[
		LocalizedCategory("LC_Styles"), LocalizedDescription("LD_IslandStyle"), TypeConverter(typeof(ExpandableObjectConverter)),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)
		]
		public Infragistics.WebUI.Shared.Style IslandStyle
		{
			get
			{
				return rp.MenuProps.IslandStyle;
			}
		}

		/// <summary>
		/// Default style for all menu items
		/// </summary>
		[
		LocalizedCategory("LC_Styles"), LocalizedDescription("LD_ItemStyle"), TypeConverter(typeof(ExpandableObjectConverter)),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)
		]
		public Infragistics.WebUI.Shared.Style ItemStyle
		{
			get
			{
				return rp.MenuProps.ItemStyle;
			}
		}

		/// <summary>
		/// Hover style (mouseover style) when mouse is over a non-disabled menu option
		/// </summary>
		[
		LocalizedCategory("LC_Styles"), LocalizedDescription("LD_HoverItemStyle"), TypeConverter(typeof(ExpandableObjectConverter)),
		Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)
		]
		public Infragistics.WebUI.Shared.Style HoverItemStyle
		{
			get
			{
				return rp.MenuProps.HoverItemStyle;
			}
		}
		#endregion Styles

		#region Serialization Methods (Set *StylePresets only)

		/// <summary>
		/// Serialization: returns true if hoverstyle should be serialized
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHoverItemStyle()
		{
			return !HoverItemStyle.IsEmpty();
		}

		/// <summary>
		/// Serialization: returns true if itemstyle should be serialized
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeItemStyle()
		{
			return !ItemStyle.IsEmpty();
		}

		/// <summary>
		/// Serialization: returns true if islandstyle should be serialized
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeIslandStyle()
		{
			return !IslandStyle.IsEmpty();
		}

		/// <summary>
		/// Serialization: returns true if disabledstyle should be serialized
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeDisabledStyle()
		{
			return !DisabledStyle.IsEmpty();
		}

		/// <summary>
		/// Serialization: returns true if separatorstyle should be serialized
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSeparatorStyle()
		{
			return !SeparatorStyle.IsEmpty();
		}

		/// <summary>
		/// Serialization: returns true if topselectedstyle should be serialized
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeTopSelectedStyle()
		{
			return !TopSelectedStyle.IsEmpty();
		}

		/// <summary>
		/// Serialization: returns true if items should be serialized
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeItems()
		{
			// Items and Levels are persisted only when they hold at least one entry.
			return Items.Count > 0;
		}

		/// <summary>
		/// Serialization: returns true if levels should be serialized
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLevels()
		{
			return Levels.Count > 0;
		}

		/// <summary>
		/// Serialization: returns true if top level parent style should be serialized
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeTopLevelParentItemStyle()
		{
			return !TopLevelParentItemStyle.IsEmpty();
		}

		/// <summary>
		/// Serialization: returns true if top level leaf style should be serialized
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeTopLevelLeafItemStyle()
		{
			return !TopLevelLeafItemStyle.IsEmpty();
		}

		/// <summary>
		/// Serialization: returns true if parent item style should be serialized
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeParentItemStyle()
		{
			return !ParentItemStyle.IsEmpty();
		}

		/// <summary>
		/// Serialization: returns true if leaf item style should be serialized
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLeafItemStyle()
		{
			return !LeafItemStyle.IsEmpty();
		}
		#endregion


		///////////////////////////////////////////////////////////////////////////
		/// ////////////////        JSERVERSIDE PROPERTIES       /////////////////////////////
		///////////////////////////////////////////////////////////////////////////


		#region JServerSide Properties
		/// <summary>
		/// Tells the control whether to hide all dropdowns by default (for branch nodes only, i.e. not leaf nodes)
		/// </summary>
		[LocalizedCategory("LC_Behavior"), DefaultValue(true), LocalizedDescription("LD_HideDropDowns")]
		public bool HideDropDowns
		{
			get
			{
				return rp.MenuProps.hideDropDowns;
			}
			set
			{
				rp.MenuProps.hideDropDowns = value;
			}
		}


		/// <summary>
		/// Tells the control whether to render all dropdowns on the left rather than on the right
		/// </summary>
		[LocalizedCategory("LC_Behavior"), DefaultValue(false), LocalizedDescription("LD_LeftHandDisplay")]
		public bool LeftHandDisplay
		{
			get
			{
				return rp.MenuProps.leftHandDisplay;
			}
			set
			{
				rp.MenuProps.leftHandDisplay = value;
			}
		}


		/// <summary>
		/// Indicates whether borders are always collapsed (use border-collapse: collapse); applies to dropdown boxes which are tables 
		/// </summary>
		[DefaultValue(false), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_BorderCollapse")]
		public bool BorderCollapse
		{
			get
			{
				return rp.MenuProps.borderCollapse;
			}
			set
			{
				rp.MenuProps.borderCollapse = value;
			}
		}

		/// <summary>
		/// tells the control where to find the spacer image (used in the XP, MSDN menu types)which forces spacing rows to be a certain pixel height 
		/// </summary>
		[DefaultValue("ig_menuXPSpacer1.gif"), LocalizedCategory("LC_Images")]
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor),typeof(UITypeEditor)),
		LocalizedDescription("LD_XPSpacerImage")]
		public string XPSpacerImage
		{
			get
			{
				return rp.MenuProps.XpSpacerImage ;
			}
			set
			{
				rp.MenuProps.XpSpacerImage = value;
			}
		}

		/// <summary>
		/// Width for the leftmost column used in XP, MSDN, and OriginalMac rendering styles
		/// </summary>
		[LocalizedDescription("LD_XPSpacerWidth"), LocalizedCategory("LC_Images"), DefaultValue(typeof(Unit), "25px")]
		public Unit XPSpacerWidth
		{
			get
			{
				return rp.MenuProps.XpSpacerWidth;
			}
			set
			{
				rp.MenuProps.XpSpacerWidth = value;
			}
		}

		/// <summary>
		/// Tells the control where to perform compact or expanded rendering; compact rendering uses a lot less javascript, and basically requires no client-side code at all
		/// </summary>
		[LocalizedCategory("LC_Behavior"), DefaultValue(true), LocalizedDescription("LD_CompactRendering")]
		public bool CompactRendering
		{
			get
			{
				return rp.CompactRendering;
			}
			set
			{
				rp.CompactRendering = value;
			}
		}

		/// <summary>
		/// Property which holds a composite collection of transition effects
		/// </summary>
		[
LocalizedCategory("LC_Behavior"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty), NotifyParentProperty(true), TypeConverter(typeof(ExpandableObjectConverter)), LocalizedDescription("LD_ExpandEffects")]
		public ExpandEffects ExpandEffects
		{
			get
			{
				return rp.ExpandEffects;
			}
			set
			{
				rp.ExpandEffects = value;
			}
		}

		

		/// <summary>
		/// Indicates whether to show a checkbox before each item
		/// </summary>
		[LocalizedCategory("LC_Behavior"), DefaultValue(false), LocalizedDescription("LD_CheckBoxes")]
		public bool CheckBoxes
		{
			get
			{
				return rp.CheckBoxes;
			}
			set
			{
				rp.CheckBoxes = value;
			}
		}

		/// <summary>
		/// Text alignment in the top-level bar for the UltraWebMenu
		/// </summary>
		[LocalizedCategory("LC_Appearance"), DefaultValue(TextAlignment.Left), LocalizedDescription("LD_TopAligment")]
		public TextAlignment TopAligment
		{
			get
			{
				return rp.TopAlignment;
			}
			set
			{
				rp.TopAlignment = value;
			}
		}

		/// <summary>
		/// Image to be used inside a checkbox if it is checked
		/// </summary>
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor),typeof(UITypeEditor)),
		LocalizedCategory("LC_Images"), DefaultValue(""), LocalizedDescription("LD_CheckedImage")]
		public string CheckedImage
		{
			get
			{
				return rp.CheckedImage;
			}
			set
			{
				rp.CheckedImage = value;
			}
		}

		/// <summary>
		/// Padding on top edge of an item
		/// </summary>
		[DefaultValue(2), LocalizedDescription("LD_UltraWebMenu_P_ItemPaddingTop"), LocalizedCategory("LC_Appearance")]
		public int ItemPaddingTop
		{
			get
			{
				return rp.ItemPaddingTop;
			}
			set
			{
				rp.ItemPaddingTop = value;
			}
		}

		/// <summary>
		/// Spacing between items (top-level only)
		/// </summary>
		[DefaultValue(1), LocalizedDescription("LD_UltraWebMenu_P_ItemSpacingTop"), LocalizedCategory("LC_Appearance")]
		public int ItemSpacingTop
		{
			get
			{
				return rp.ItemSpacingTop;
			}
			set
			{
				rp.ItemSpacingTop = value;
			}
		}

		/// <summary>
		/// Padding between items within submenus
		/// </summary>
		[LocalizedCategory("LC_Appearance"), DefaultValue(2), LocalizedDescription("LD_UltraWebMenu_P_ItemPaddingSubMenus")]
		public int ItemPaddingSubMenus
		{
			get
			{
				return rp.ItemPaddingSubMenus;
			}
			set
			{
				rp.ItemPaddingSubMenus = value;
			}
		}

		/// <summary>
		/// Spacing between items inside submenus
		/// </summary>
		[DefaultValue(0), LocalizedDescription("LD_UltraWebMenu_P_ItemSpacingSubMenus"), LocalizedCategory("LC_Appearance")]
		public int ItemSpacingSubMenus
		{
			get
			{
				return rp.ItemSpacingSubMenus;
			}
			set
			{
				rp.ItemSpacingSubMenus = value;
			}
		}

		/// <summary>
		/// Image to be used inside a checkbox if it is unchecked
		/// </summary>
		[DefaultValue(""), LocalizedCategory("LC_Images"), Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor),typeof(UITypeEditor))]
		public string UncheckedImage
		{
			get
			{
				return rp.UncheckedImage;
			}
			set
			{
				rp.UncheckedImage = value;
			}
		}

		/// <summary>
		/// identify css class which applies to disabled item (when an item is disabled, it is unclickable, and does not have a hover style, and seems faded-out)
		/// </summary>
		[LocalizedDescription("LD_UltraWebMenu_P_DisabledClass"), LocalizedCategory("LC_CSS Classes"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Editor(typeof(ClassUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string DisabledClass
		{
			get
			{
				return rp.DisabledClass ;
			}
			set
			{
				rp.DisabledClass = value;
			}
		}

		/// <summary>
		/// identifies css class which applies to top-level, selected items; not used if a background-color is specified in the Style instead
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), LocalizedCategory("LC_CSS Classes"), LocalizedDescription("LD_UltraWebMenu_P_TopSelectedClass"), Editor(typeof(ClassUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string TopSelectedClass
		{
			get
			{
				return rp.MenuProps.topSelectedClass ;
			}
			set
			{
				rp.MenuProps.topSelectedClass = value;
			}
		}

		/// <summary>
		/// Contains the MenuClientSideEvents (properties used and set on the client)
		/// </summary>
		[LocalizedDescription("LD_UltraWebMenu_P_MenuClientSideEvents"), LocalizedCategory("LC_Behavior"), TypeConverter(typeof(ExpandableObjectConverter)), NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)]
		public MenuClientSideEvents MenuClientSideEvents
		{
			get
			{
				return rp.MenuClientSideEvents;
			}
			set
			{
				rp.MenuClientSideEvents = value;
			}
		}

		/// <summary>
		/// Determines the type of menu rendered by the UltraWebMenu
		/// </summary>
		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraWebMenu_P_WebMenuTarget"), DefaultValue(typeof(WebMenuTarget), "HorizontalMenu")]
		public WebMenuTarget WebMenuTarget
		{
			get
			{
				// Any ComponentTarget other than the three menu kinds reads back as a horizontal
				// menu.
				if (rp.ProjectProps.ComponentTarget == ComponentTarget.HorizontalMenu)
				{
					return WebMenuTarget.HorizontalMenu;
				}
				else if (rp.ProjectProps.ComponentTarget == ComponentTarget.VerticalMenu)
				{
					return WebMenuTarget.VerticalMenu;
				}
				else if (rp.ProjectProps.ComponentTarget == ComponentTarget.PopupMenu)
				{
					return WebMenuTarget.PopupMenu;
				}
				return WebMenuTarget.HorizontalMenu;  
			}
			set
			{
				// Values outside the three menu targets leave the current target unchanged.
				if (value == Infragistics.WebUI.UltraWebNavigator.WebMenuTarget.HorizontalMenu)
				{
					rp.ProjectProps.ComponentTarget = ComponentTarget.HorizontalMenu;  
				}
				if (value == Infragistics.WebUI.UltraWebNavigator.WebMenuTarget.VerticalMenu)
				{
					rp.ProjectProps.ComponentTarget = ComponentTarget.VerticalMenu;    
				}
				if (value == Infragistics.WebUI.UltraWebNavigator.WebMenuTarget.PopupMenu)
				{
					rp.ProjectProps.ComponentTarget = ComponentTarget.PopupMenu;       
				}
			}
		}

		/// <summary>
		/// The collection of Menu items
		/// </summary>
		[LocalizedCategory("LC_Data"), LocalizedDescription("LD_UltraWebMenu_P_Items"), Browsable(false), PersistenceMode(PersistenceMode.InnerProperty)]
		public Items Items
		{
			get
			{
				return rp.Items;
			}
		}

		/// <summary>
		/// Contains all levels down from the first (topmost)
		/// </summary>
		[Browsable(false), PersistenceMode(PersistenceMode.InnerProperty)]
		public Levels Levels
		{
			get
			{
				return (rp.Levels);
			}
		}	


		/// <summary>
		/// Tells the control what cursor to use when the mouse is over a node
		/// </summary>
		[LocalizedCategory("LC_Appearance"), DefaultValue("Default"), LocalizedDescription("LD_UltraWebTree_P_Cursor")]
		public Infragistics.WebUI.Shared.Cursors Cursor
		{
			get
			{
				return cursor;
			}
			set
			{
				cursor = value;
			}
		}

		/// <summary>
		/// Indicates whether to use actual anchor tags for navigate URLs, rather than DIV tags and JavaScript calls
		/// </summary>
		[LocalizedCategory("LC_Behavior"), DefaultValue(false), LocalizedDescription("LD_UltraWebMenu_P_RenderAnchors")]
		public bool RenderAnchors
		{
			get
			{
				return rp.RenderAnchors;
			}
			set
			{
				rp.RenderAnchors = value;
			}
		}

		/// <summary>
		/// Padding for the control (used to build styler attribute String)
		/// </summary>
		[LocalizedDescription("LD_UltraWebMenu_P_Padding"), DefaultValue(null), LocalizedCategory("LC_Appearance")]
		public Infragistics.WebUI.Shared.Padding Padding
		{
			get
			{
				return rp.Style.Padding;
			}
		}

		/// <summary>
		/// Margin for the control (used to build styler attribute String)
		/// </summary>
		[DefaultValue(null), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraWebMenu_P_Margin")]
		public Infragistics.WebUI.Shared.Margin Margin
		{
			get
			{
				return rp.Style.Margin;
			}
		}
		#endregion Non-WebMenu Properties 
		#region WebMenu FilePath Properties

		/// <summary>
		/// Xml file which used to generate the menu
		/// </summary>
		[LocalizedCategory("LC_Data"), Editor(typeof(UrlEditor),typeof(UITypeEditor)), Browsable(true), LocalizedDescription("LD_UltraWebMenu_M_FileUrl")]
		public string FileUrl
		{
			get
			{
				return fileUrl;			
			}
			set
			{
				fileUrl = value;
				// Null is kept as null. Other values are trimmed, so DataBind's length check sees
				// "" for a blank path.
				if (fileUrl != null)
				{
					fileUrl = fileUrl.Trim();
				}
			}
		}

		/// <summary>
		/// Tells whether to read only the styles, only the items, or both styles and items from the xmldata file
		/// </summary>
		[LocalizedCategory("LC_Data"), DefaultValue(FileFlags.StylesAndItems), LocalizedDescription("LD_UltraWebMenu_P_FileFlags")]
		public FileFlags FileFlags
		{
			get
			{
				return fileFlags;
			}
			set
			{
				fileFlags = value;
			}
		}

		/// <summary>
		/// Xsl file which transforms the xml file into one which the menu can be built from, allowing xml flexibility
		/// </summary>
		[DefaultValue(""), LocalizedDescription("LD_UltraWebMenu_P_XSLFile"), Editor(typeof(UrlEditor),typeof(UITypeEditor)), LocalizedCategory("LC_File URLs")]
		public string XSLFile
		{
			get
			{
				return xslFile;
			}
			set
			{
				xslFile = value;
			}
		}


		/// <summary>
		/// name of the JavaScript file to be associated with this control (if not using the default JavaScript file, set this overriding value here)
		/// </summary>
		[DefaultValue("/ig_common/20061/scripts/ig_webmenu.js"), LocalizedCategory("LC_JavaScript_Files"), LocalizedDescription("LD_UltraWebMenu_P_JavaScriptFilename")]
		public string JavaScriptFilename
		{
			get
			{
				return rp.MenuProps.JavaScriptFileName;

			}
			set
			{
				// This script path is redirected to the default script; any other value is stored
				// as given.
				if (value == "/ig_scripts2/ig_webmenu2.js")
				{
					rp.MenuProps.JavaScriptFileName = JavaScriptFileNameDefault;
				}
				else
				{
					rp.MenuProps.JavaScriptFileName = value;
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never), Obsolete("Deprecated in NetAdvantage 2004 Volume 3: Use the LoadPreset method instead to access the XML preset.")]
		public void SetStylePresets(WebMenuStylePresets preset, bool resetStyles)
		{
			// Resetting first clears earlier styles, so the preset applies on a clean base.
			// Otherwise the preset is laid over existing styles.
			if (resetStyles == true)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.ResetMenuStyles(rp);
			}
			// The preset methods work on rp, which needs the back-reference to this control before
			// they run.
			rp.webMenu = this;
			if (preset == WebMenuStylePresets.WebStandard)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.DoWebStandardMenu(rp);
			}
			if (preset == Infragistics.WebUI.UltraWebNavigator.WebMenuStylePresets.JetBlack)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.DoJetBlackMenu(rp);
			}
			if (preset == WebMenuStylePresets.Office2003Silver)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.DoOffice2003Silver(rp);
			}
			if (preset == WebMenuStylePresets.Office2003Blue)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.DoOffice2003Blue(rp);
			}
			if (preset == WebMenuStylePresets.Office2003Olive)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.DoOffice2003Olive(rp);
			}
			if (preset == WebMenuStylePresets.Win2000)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.DoWinClientMenu(rp);
			}
			if (preset == WebMenuStylePresets.WinXPSilver)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.DoXPClientMenuSilver(rp);
			}
			if (preset == WebMenuStylePresets.WinXPBlue)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.DoXPClientMenuBlue(rp);
			}
			if (preset == WebMenuStylePresets.WinXPOlive)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.DoXPClientMenuOlive(rp);
			}
			if (preset == WebMenuStylePresets.MSDN)
			{
				Infragistics.WebUI.UltraWebNavigator.Design.PresetMethods.DoMSDNMenu(rp);
			}
		}

		/// <summary>
		/// name of the URL to the common JavaScript include (if not using the default JavaScript file, set this overriding value here)
		/// </summary>
		[Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor)), LocalizedCategory("LC_JavaScript_Files"), LocalizedDescription("LD_UltraWebMenu_P_JavaScriptFileNameCommon2"), DefaultValue("/ig_common/20061/scripts/ig_shared.js")]
		public string JavaScriptFileNameCommon
		{
			get
			{
				return rp.JavaScriptFileNameCommon;
			}
			set
			{
				rp.JavaScriptFileNameCommon = value;
			}
		}

		/// <summary>
		/// Determines which kind of browser the menu renders for (automatic detection, up-level or down-level)
		/// </summary>
		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraWebMenu_P_BrowserTarget"), DefaultValue(typeof(BrowserTarget), "Auto")]
		public BrowserTarget BrowserTarget
		{
			get
			{
				return rp.ProjectProps.BrowserTarget;
			}
			set
			{
				rp.ProjectProps.BrowserTarget = value;
			}
		}

		/// <summary>
		/// Determines if auto postback events will be fired from the UltraWebMenu when one of its items is checked or clicked
		/// </summary>
		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraWebMenu_P_AutoPostBack"), DefaultValue(false)]
		public bool AutoPostBack
		{
			get
			{
				return rp.AutoPostBack;
			}
			set
			{
				rp.AutoPostBack = value;
			}
		}
		#endregion WebMenu FilePath Properties
		#endregion

		#region For design use only
		/// <summary>
		/// Tells the designer that the style has changed
		/// </summary>
		public void InitializeDefaultStyles()
		{
			rp.InitializeDefaultMenuStyles();
		}
	
		private void ClearAll()
		{
			rp.Items.Clear();
		}

		public void Reset()
		{
			rp.Style.Reset();
			// Reset clears the base style, items, styles and levels. Other settings in rp are
			// kept.
			this.Items.Clear();
			this.Styles.Clear();
			this.Levels.Clear();
		}


		#endregion For design use only

		#region WebMenu members

		///////////////////////////////////////////////////////////////////////////
		/// ////////////////        EVENTS       /////////////////////////////
	///////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Event delegate for Menu item click event
		/// </summary>
		public event MenuItemClickedEventHandler MenuItemClicked;

		/// <summary>
		/// Event delegate for Menu item checked event
		/// </summary>
		public event MenuItemCheckedEventHandler MenuItemChecked;

		/// <summary>
		/// Occurs when an item within the menu is bound to a node in the Menu's data source.
		/// </summary>
		public event MenuItemBoundEventHandler MenuItemBound;

		internal void OnMenuItemClick(Item item)
		{
			if (MenuItemClicked != null)
			{
				MenuItemClicked(this, new WebMenuItemEventArgs(item));
			}
		}

		/// <summary>
 		/// Raises MenuItemChecked event
		/// </summary>
		/// <param name="item"></param>
		public virtual void OnMenuItemChecked(Item item, bool oldChecked)
		{
			if (MenuItemChecked != null)
			{
				MenuItemChecked(this, new WebMenuItemCheckedEventArgs(item, oldChecked));
			}
		}

		internal void OnMenuItemBound(Item item)
		{
			if (MenuItemBound != null)
			{
				MenuItemBound(this, new WebMenuItemEventArgs(item));
			}
		}

		/// <summary>
		/// Returns item associated with address
		/// </summary>
		/// <param name="address"></param>
		/// <returns></returns>
		protected Item NodeFromAddress(string address)
		{
			// An address like "M_3_2" is split on '_'. The first segment is skipped and the rest
			// are one-based positions: "M_3_2" means the second child of the third top-level item.
			string[] address_array = address.Split(new char[]{'_'});
			int addressLength = address_array.Length;
			Items items = this.Items;
			Item item = null;
			for( int i=1; i< addressLength; i++ )
			{
				// Converts a one-based position to a zero-based index. "0" gives -1 and returns
				// null.
				int number = Convert.ToInt16( address_array[i] ) - 1;
				// A position past the end gives null.
				if( number < 0 || number >= items.Count)
				{
					return null;
				}
				item = items[number];
				if( item == null )
				{
					return null;
				}
				// Descends one level. The loop returns the item matched by the last segment, or
				// null when the address has only a prefix.
				items = item.Items;
			}
			return item;
		}

		/// <summary>
		/// Returns item associated with address
		/// </summary>
		/// <param name="address"></param>
		/// <returns></returns>
		public Item GetItemFromId(string address)
		{
			string[] address_array = address.Split(new char[]{'_'});
			int addressLength = address_array.Length;
			Items items = this.Items;
			Item item = null;
			for( int i=1; i< addressLength; i++ )
			{
				// Same one-based to zero-based step as NodeFromAddress. This public method walks
				// addresses the same way.
				int number = Convert.ToInt16( address_array[i] ) - 1;
				if( number < 0 || number >= items.Count)
				{
					return null;
				}
				item = items[number];
				if( item == null )
				{
					return null;
				}
				items = item.Items;
			}
			return item;
		}

		/// <summary>
		/// Handles raising events and setting checked status, if at all, of nodes 
		/// </summary>
		/// <param name="eventArgument"></param>
		public void RaisePostBackEvent(string eventArgument)
		{
				if( eventArgument == null)
				{
					return;
				}
				
				// The argument must be exactly "address:action". Anything with no ':' or with more
				// than one ':' is ignored.
				string[] pieces = eventArgument.Split(new char[]{':'} ); 
				if( pieces == null )
				{
					return;
				}
				if( pieces.Length != 2 )
				{
					return;
				}
				Item item = NodeFromAddress(pieces[0]);
				// "MenuClick" raises the click event. "Check" and "Uncheck" set Checked first and
				// then raise MenuItemChecked with the value it had before, so handlers can compare
				// old and new.
				if( item != null  &&  pieces[1] == "MenuClick" )
				{ 			
					OnMenuItemClick( item );
				}
				else if( item != null  &&  pieces[1] == "Check" )
				{ 
					bool oldValue = item.Checked;
					item.Checked = true;
					OnMenuItemChecked( item, oldValue );	
				}
				// This is a separate if, not part of the else-if chain, but the action texts are
				// distinct, so at most one branch runs.
				if( item != null  &&  pieces[1] == "Uncheck" )
				{ 
					bool oldValue = item.Checked;
					item.Checked = false;
					OnMenuItemChecked( item, oldValue );	
				}
		}
		
		/// <summary>
		/// Loads checked nodes after postback
		/// </summary>
		/// <param name="postDataKey"></param>
		/// <param name="values"></param>
		/// <returns></returns>
		public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection values)
		{
			// The control reads its own UniqueID entry, not postDataKey. Returning true only for a
			// non-empty value makes RaisePostDataChangedEvent run only when there is data to
			// parse.
			_value  = values[ this.UniqueID ];
			if( _value != null && _value.Length > 0 )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets node checked status/attributes after postback
		/// </summary>
		public virtual void RaisePostDataChangedEvent()
		{
			int last=0;
			// The posted value is a run of records, each closed by the three-character marker
			// "<%;"; a trailing fragment with no marker after it is never read. Each record is
			// "address:type..." and only type "Chck" carries a value after "=".
			int next = _value.IndexOf("<%;", 0 );
			Item item = null;
			while( next >= 0)
			{
				string thisNodeValue = _value.Substring( last, next-last );
				// Reads the four characters right after the first ':'. If a record has fewer than
				// four characters there, Substring throws.
				string addressType = thisNodeValue.Substring( thisNodeValue.IndexOf(":") + 1, 4 );
				string strChecked = null;
				bool bIsChecked = false;
				if( addressType == "Chck" )
				{	
					strChecked = thisNodeValue.Substring(  thisNodeValue.IndexOf("=")+1 );
					// Only the exact text "1" marks an item as checked; any other value after '='
					// unchecks it.
					if( strChecked == "1"  )
					{
						bIsChecked = true;
					}
					else
					{
						bIsChecked = false; // it should be anyway, but make sure...
					}
				}
				// The part before the first ':' is the item address, e.g. "M_2_1" for the first
				// child of the second top-level item.
				string itemString = thisNodeValue.Substring( 0, thisNodeValue.IndexOf(":"));
                string[] address_array = itemString.Split(new char[] { '_' });
				int addressLength = address_array.Length;
				Items items = this.Items; 

				// Segment 0 is the menu prefix and is skipped. Segments 1..n are one-based
				// positions, so each one is reduced by one before indexing.
				for( int i=1; i< addressLength; i++ )
				{
					string curItem = address_array[i];
					// Convert.ToInt16 throws on text that is not a number or that lies outside
					// -32768..32767.
					int itemIndex = Convert.ToInt16(curItem);
					item = items[itemIndex-1];
					if( item != null )
					{
						items = item.Items;
					}
				}
				// item carries over from earlier records and is not reset per record. A record
				// whose address has no numeric segments therefore acts on the item found by the
				// previous record.
				if( item != null && addressType == "Chck"  )
				{
					item.Checked = bIsChecked;
				}
				// Skips past the three-character "<%;" marker so the next search starts at the
				// following record.
				last = next+3;
				next = _value.IndexOf( "<%;", last);
			}
		}

		/// <summary>
		/// Binds Menu to a DataSource from a DataSet object
		/// </summary>
		public override void DataBind()
		{
			base.DataBind();
			// The XML file is loaded before any data source is bound. A DataSet source then clears
			// those items, while an IEnumerable source is bound onto them.
			if(this.fileUrl != null && fileUrl.Length > 0)
			{
				// In the designer the file is not read at all.
				if(Page.Site != null && Page.Site.DesignMode == true)
					return;

				if(this.xslFile != null && xslFile.Length > 0)
				{
					TransformXmlFileIn(fileUrl, xslFile);
				}
				else
				{
					// BrowserTarget is saved and put back because reading the XML can overwrite
					// project properties, including the target.
					BrowserTarget target = BrowserTarget;
					if( fileFlags == FileFlags.ItemsOnly )
					{
						ReadXmlFile( fileUrl, true, false );
					}
					if( fileFlags == FileFlags.StylesOnly )
					{
						ReadXmlFile( fileUrl, false, true );
					}
					if( fileFlags == FileFlags.StylesAndItems )	
					{
						ReadXmlFile( fileUrl, true, true );
					}
					BrowserTarget = target;
					// Items loaded from the file are linked back to this control.
					this.Items.setControl( this );
				}
			}

			// if our data source is set, try to do the data binding
			//
			if (dataSource != null)
			{
				if (dataSource is DataSet)
				{
					// A DataSet needs DataMember to pick its table; an empty or unset member
					// throws.
					if (dataMember == null || dataMember.Length == 0)
						throw new DataException (SR.GetString("LE_V2_Exception_3"));

					DataSet dataSet = (DataSet)dataSource;
					DataView view = dataSet.Tables[dataMember].DefaultView;
					// Existing items are cleared only for a DataSet source.
					rp.Items.Clear();
					dataBinding.DataBind( view,dataMember, rp.Items);
				}
				else if (dataSource is DataTable)
				{
					dataBinding.DataBind(((DataTable)dataSource).DefaultView, dataMember, rp.Items);
				}
				else if (dataSource is IEnumerable)
				{
					IEnumerable ie = (IEnumerable)dataSource;
					dataBinding.DataBind( ie,dataMember, rp.Items);
				}
			}
		}

		/// <summary>
		/// Data member name (if using a dataset)
		/// </summary>
		[LocalizedCategory("LC_Data"), DefaultValue(null), LocalizedDescription("LD_UltraWebMenu_P_DataMember"), Browsable(false), Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Windows.Forms.Design.DLL", typeof(UITypeEditor))]
		public string DataMember
		{
			get
			{
				return dataMember;
			}
			set
			{
				// Null is stored as an empty string, so DataBind treats an unset DataMember and an
				// empty one alike.
				dataMember = (value == null) ? "" : value;
			}
		}

		/// <summary>
		/// datasource object attached to Menu
		/// </summary>
		[LocalizedDescription("LD_UltraWebMenu_P_DataSource"), Browsable(false), DefaultValue(null), LocalizedCategory("LC_Data")]
		public object DataSource
		{
			get
			{
				return dataSource;
			}
			set
			{
				dataSource = value;
			}
		}

		/// <summary>
		/// Reads an Xml file, calling ReadXmlDoc(...)
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="bReadData"></param>
		/// <param name="bReadStyles"></param>
		/// <returns></returns>
		public int ReadXmlFile( string filename, bool bReadData, bool bReadStyles)
		{
			string path = ""; 
			// The current directory is switched to the application root so a relative file name
			// resolves against the app, then restored below. The current directory is
			// process-wide, so the switch is made under a lock that each such switch takes.
			string appPath = Page.Request.ServerVariables["APPL_PHYSICAL_PATH"];
			lock ( XmlRead.CurrentDirectoryLock )
			{
				string curPath =  Directory.GetCurrentDirectory();
				Directory.SetCurrentDirectory(appPath);
				path += filename;
				int itemCount = -1;
				System.Xml.XmlTextReader xmlReader = null;
				try 
				{
					xmlReader = new System.Xml.XmlTextReader ( path );
					// Setting the resolver to null stops the reader from fetching external DTDs or
					// entities referenced by the file.
					xmlReader.XmlResolver = null;
					itemCount = ReadXmlText( xmlReader, bReadData, bReadStyles );
				}
				catch( System.Exception e)
				{
					// In design mode, load errors are swallowed, since the file may only exist at
					// runtime. At runtime they are rethrown.
					if( this.Page.Site != null && this.Page.Site.DesignMode)
					{
					
						// ignore any exception thrown in design-mode (common practice to reference an xml file that will be generated dyanmically on postback
						//
					}
					else
					{
						// runtime, throw exception
						//
						throw e;
					}
				}
				finally
				{
					if ( xmlReader != null )
						xmlReader.Close();
					// Restores the directory only when a current path was obtained.
					if( curPath.Length >0 )
						Directory.SetCurrentDirectory(curPath);
				}
				return itemCount;
			}
		}


		/// <summary>
		/// Reads a xml textReader into an XmlDocument, calling ReadXmlDoc(...)
		/// </summary>
		/// <param name="xmlReader"></param>
		/// <param name="bReadData"></param>
		/// <param name="bReadStyles"></param>
		/// <returns></returns>
		public int ReadXmlText( System.Xml.XmlTextReader xmlReader, bool bReadData, bool bReadStyles )
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load( xmlReader );

			return ReadXmlDoc( xmlDoc, bReadData, bReadStyles );

		}

		/// <summary>
		/// Reads an XmlDocument and uses ReadXmlDoc(...)
		/// </summary>
		/// <param name="xmlDoc"></param>
		/// <param name="bReadData"></param>
		/// <param name="bReadStyles"></param>
		/// <returns></returns>
		public int ReadXmlDoc(XmlDocument xmlDoc, bool bReadData, bool bReadStyles)
		{
			XmlRead xml = new XmlRead();
			return xml.ReadXmlDoc(bReadData, bReadStyles, xmlDoc, this.rp.projectProps, this.rp);
		}

		/// <summary>
		/// Transforms an XmlFile into a usable XmlDocument, and uses it to populate the menu items
		/// </summary>
		/// <param name="dataUrl"></param>
		/// <param name="xslFile"></param>
		public void TransformXmlFileIn( string dataUrl, string xslFile)
		{
			// Items are cleared before the transform fills them, so a transform replaces rather
			// than appends.
			this.Items.Clear();
			string appPath = Page.Request.ServerVariables["APPL_PHYSICAL_PATH"];
			lock ( XmlRead.CurrentDirectoryLock )
			{
				string curPath =  Directory.GetCurrentDirectory();
				Directory.SetCurrentDirectory(appPath);
				try
				{
					XmlRead xml = new XmlRead();
					xml.TransformXmlDocIn( xslFile, dataUrl, this.rp.projectProps, this.rp);
				}
				finally
				{
					// As in ReadXmlFile, the directory is restored even when the transform throws.
					Directory.SetCurrentDirectory(curPath);
				}
			}
		}

		/// <summary>
		/// Attempts to find the first matching item in the menu whose text starts with (or equals, if IsCaseSensitive is true) the string specified by the text parameter.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="caseSensitive"></param>
		/// <returns></returns>
		public Item Find(string text, bool caseSensitive)
		{
			// Enumerates the whole item tree through ItemEnumerator. A match means full string
			// equality under the current culture, ignoring case unless caseSensitive is true, not
			// a prefix match.
			foreach(Item item in this)
			 if ( compare(text, item.Text, caseSensitive ) ) return item;
			return null;
		}

		/// <summary>
		/// Attempts to find the first matching item in the menu whose DataTag property (item.Tag) matches by calling Object.Equals() method
		/// </summary>
		/// <param name="dataTag"></param>
		/// <returns></returns>
		public Item Find(object dataTag) 
		{
			// dataTag must not be null, because Equals is called on it.
			foreach(Item item in this)
				if (dataTag.Equals(item.Tag)) return item; 
			return null;
		}
		
		/// <summary>
		/// Attempts to find the first matching item in the menu starting just after StartAfterItem whose text starts with (or equals, if IsCaseSensitive is true) the 
		/// string specified by the text parameter. Returns null reference if no match is found using the Find method above.
		/// </summary>
		/// <param name="startAfterItem"></param>
		/// <param name="text"></param>
		/// <param name="caseSensitive"></param>
		/// <returns></returns>
		public Item FindNext(Item startAfterItem, string text, bool caseSensitive)
		{
			// ItemEnumerator starts after startAfterItem, so that item itself is never returned.
			IEnumerator ie = new ItemEnumerator( this, startAfterItem);
			while( ie.MoveNext() )
			{
				Item item = (Item)ie.Current;
				if (item != null && compare(text, item.Text, caseSensitive) )
					return item;
			}
			return null;
		}

		private bool compare(string a, string b, bool bCase)
		{
			// Compare returns 0 only for strings that are equal under the current culture. Two
			// nulls compare equal.
			return ( string.Compare(a, b, !bCase, System.Globalization.CultureInfo.CurrentCulture ) ==0 );
		}

		/// <summary>
		/// Attempts to find the first matching item in the menu starting just after StartAfterItem whose DataTag property (item.Tag) matches by calling Object.Equals() method
		/// </summary>
		/// <param name="StartAfterItem"></param>
		/// <param name="dataTag"></param>
		/// <returns></returns>
		public Item FindNext(Item startAfterItem, object dataTag) 
		{
			IEnumerator ie = new ItemEnumerator( this, startAfterItem );
			while( ie.MoveNext() )
			{
				Item item = (Item)ie.Current ;
				// As in Find, a null dataTag throws on the first item checked.
				if (item != null && dataTag.Equals( item.Tag )) 
					return item; 
			}
			return null;
		}

		/// <summary>
		/// Returns all Items as IEnumerator
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{	
			return new ItemEnumerator( this );
		}
		#endregion WebMenu members

		#region private general rendering methods

		private NavRendererBase getRenderer()
		{
			// In design mode the DHTML renderer is always used, so no request browser data is read.
			if (this.Site != null && this.Site.DesignMode)
			{
				renderer = new Infragistics.WebUI.UltraWebNavigator.RenderDhtmlMenu(rp);
			}
			else if( this.BrowserTarget == BrowserTarget.DownLevel)
			{
				// A forced down-level target also sets rp.Browser before the down-level renderer
				// is built.
				rp.Browser = "Nav4";
				renderer = new Infragistics.WebUI.UltraWebNavigator.RenderDownLevelMenu(rp);
			}
			else if( BrowserTarget == BrowserTarget.UpLevel)
			{
				renderer = new Infragistics.WebUI.UltraWebNavigator.RenderDhtmlMenu(rp);
			}
			else
			{
				string browsername = Page.Request.Browser.Browser;

				string v = Page.Request.Browser.Version; 
				// Only the major version is used. "6.0" gives 6, and an unparsable version stays
				// 0, which selects down-level output.
				string[] version_array = v.Split(new char[]{'.'});
				int iversion = 0;
				try
				{
				if( version_array.Length > 0 )
				{
					iversion = Convert.ToInt32( version_array[0] );
				}
				}
				catch( System.Exception )
				{
				}
				// IE above 4 and Netscape above 4 get DHTML output. Every other browser or version
				// gets down-level output.
				if( browsername == "IE" )
				{
					if(iversion > 4)
					{
						renderer = new Infragistics.WebUI.UltraWebNavigator.RenderDhtmlMenu(rp);
					}
					else
					{
						renderer = new Infragistics.WebUI.UltraWebNavigator.RenderDownLevelMenu(rp);
					}
				}
				else if(browsername == "Netscape" && iversion > 4)
				{
					renderer = new Infragistics.WebUI.UltraWebNavigator.RenderDhtmlMenu(rp);
				}
				else
				{
					renderer = new Infragistics.WebUI.UltraWebNavigator.RenderDownLevelMenu(rp);
				}
			}
			return renderer;
		}

		/// <summary>
		/// render is called on prerender phase of page, write the output in the ResponseStream 
		/// This is done because the server does not always have the appropriate space available to 
		/// write once streaming is turned on
		/// </summary>
		public void PreRenderMenu(object sender, EventArgs e)
		{
			// CleanName runs after UniqueID is copied so rp.Name, used in the script keys below,
			// is derived from the current id.
			rp.UniqueID = this.UniqueID;
			rp.CleanName();
			rp.webMenu = this;
			rp.owner = this;
			// The renderer is chosen once here and reused by Render, except in design mode, where
			// Render picks it again.
			if (renderer == null)
			{    
				renderer = getRenderer();
			}
			// With AutoPostBack on, the client is told to post back for both clicks and checks.
			// Otherwise it posts back only for events that have a server handler attached at
			// prerender time, so handlers added later never fire.
			if( AutoPostBack)
			{
				rp.FireMenuItemClickedEvent = true;
				rp.FireMenuItemCheckedEvent = true;
			}
			else
			{
				if( MenuItemClicked != null)
				{
					rp.FireMenuItemClickedEvent = true;
				}
				else
				{
					rp.FireMenuItemClickedEvent = false;
				}
				if( MenuItemChecked != null)
				{
					rp.FireMenuItemCheckedEvent = true;
				}
				else
				{
					rp.FireMenuItemCheckedEvent = false;
				}
			}

			string arraypath = this.Page.Request.ServerVariables["APPL_PHYSICAL_PATH"];
			// A host may give the path without its closing separator.
			rp.MenuProps.javaArraysFileName = Path.Combine(arraypath, "HM_Arrays.js");
			
			// Registering the control for RaisePostBackEvent is needed even without a form field,
			// because the page must route the event argument here. GetPostBackEventReference makes
			// the page emit its postback script.
			this.Page.RegisterRequiresRaiseEvent(this);
			this.Page.GetPostBackEventReference(this);

			Infragistics.WebUI.Shared.Util.ClientScript.RegisterCommonScriptResource(Page, rp.JavaScriptFileNameCommon);
			
			Infragistics.WebUI.Shared.Util.ClientScript.ResolveAndRegisterClientScriptInclude(
				UltraWebMenu.JavaScriptFileNameDefault, 
				String.Empty, 
				JavaScriptFilename, 
				"ig_webmenu.js",
				this,
				"IGWebMenuScript");

			string generalScript = renderer.RenderGeneralJavaScript(); 
            // The script block key depends on whether the down-level loader script is referenced.
            // Both variants can then coexist, and a repeat within one variant is registered only
            // once.
            int i = generalScript.IndexOf("HM_Loader.js");
            if (i != -1)
            {
                Page.RegisterClientScriptBlock("IGServerMenuDownLevel", generalScript);
            }
            else
            {
                Page.RegisterClientScriptBlock("IGServerMenuJS", generalScript);
            }
            string styleClasses = renderer.RenderStyleClasses();
            // The style and specific script keys include rp.Name, so several menus on one page
            // each register their own blocks.
            Page.RegisterClientScriptBlock("IGSMenu_" + rp.Name, styleClasses);
            string specificScript = renderer.RenderSpecificJavaScript();
            Page.RegisterClientScriptBlock(rp.Name + "JavaScript", specificScript);
		}
		#endregion private general rendering methods

		#region overriden methods

		/// <summary>
		/// Overriden to render control (we use the renderer object, which supports both client-side and downlevel rendering)
		/// </summary>
		/// <param name="output"></param>
		protected override void Render(HtmlTextWriter output)
		{
			// Client, design mode, id and placement are refreshed on every render from the
			// control's current state and its CSS attributes.
			rp.Client = new Infragistics.Shared.ClientMachine(this);

			if (Site != null && this.Site.DesignMode)
				rp.DesignMode = true;
			
			rp.UniqueID = this.UniqueID;
			rp.CleanName();
			rp.webMenu = this;
			rp.owner = this;
			if (renderer == null || rp.DesignMode)
			{    
				renderer = getRenderer();
			}
			rp.Style.Cursor = Cursor;
			rp.Enabled = this.Enabled;
			rp.Visible = this.Visible;
			rp.enableViewState = this.EnableViewState;

			// LEFT, TOP and POSITION set inline on the control are passed to the renderer as
			// positioning values.
			rp.Left = this.Attributes.CssStyle["LEFT"];
			rp.Top = this.Attributes.CssStyle["TOP"];
			rp.Position = this.Attributes.CssStyle["POSITION"];

			renderer.Render( output);
		}

		/// <summary>
		/// Overriden (used for loading the viewstate that we saved manually)
		/// </summary>
		/// <param name="savedState"></param>
		protected override void LoadViewState(object savedState) 
		{
			object pState = null;
			object[] myState = null;
			if (savedState != null) 
			{
				myState = (object[])savedState;
				// The saved state must be the two-element array written by SaveViewState: base
				// state first, then rp state.
				if (myState.Length != 2)
				{
					throw new ArgumentException("Invalid ViewState");
				}
				pState = myState[0];
			}
			// gets the state of the base class
			base.LoadViewState(pState);

			// gets the state of the control properties
			if (myState != null && myState[1] != null)
			{
				((IStateManager)rp).LoadViewState(myState[1]);
			}
			// Binding and item back-references are re-linked after rp state is restored. Items
			// rebuilt from view state would otherwise lack parent and control links.
			this.dataBinding.rp = this.rp;

			rp.Items.setReferences(null);
			rp.Items.setControl(this);
		}

		/// <summary>
		/// Overriden (enables us to save manually the viewstate-based properties)
		/// </summary>
		protected override void TrackViewState()
		{
			// rp tracks changes only after the base control starts tracking, so rp changes made
			// during init are not saved.
			base.TrackViewState();
			((IStateManager)rp).TrackViewState();
		}

		/// <summary>
		/// Overriden (used to save the viewstate of the UltraWebMenu's properties)
		/// </summary>
		/// <returns></returns>
		protected override object SaveViewState()
		{
			object baseState  = base.SaveViewState();
			object propState = ((IStateManager)rp).SaveViewState();

			// Returns null when neither part has state, so nothing is written to view state.
			// LoadViewState then receives null and skips the rp part.
			if (baseState != null || propState != null) 
			{
				object[] myState = new object[2];
				myState[0] = baseState;
				myState[1] = propState;
				return myState;
			}
			return null;
		}
		#endregion overridden methods
		internal static string SubMenuImageDefault = "ig_menuTri.gif";
		internal static string JavaScriptFileNameDefault = "/ig_common/20061/scripts/ig_webmenu.js";

	}
}
