/*
 * Holds a grid pager's settings and turns them into the HTML for its paging bar. Scalar settings
 * sit in view state under keys named after their properties, and each getter falls back to a fixed
 * default when its key is missing. The two styles and the custom labels are stored in their own
 * slots by SaveViewState, LoadViewState and TrackViewState. Rendering builds the body for the
 * current StyleMode and then puts it and the other tokens into Pattern. RenderPager and
 * RenderPagerDnLvl wrap that result in markup, and the link helpers build each page link from
 * CurrentPageIndex and PageCount.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Security.Permissions;
using Infragistics.WebUI.Shared;
using System.Drawing.Design;

namespace Infragistics.WebUI.UltraWebGrid
{
    /// <summary>
    /// Pages are numbered from 1. The renderers read the owning layout through lo, so lo must be
    /// assigned before PagerStyleMerged or any Render method is used.
    /// </summary>
    public class Pager : WebComponentBase
    {
        #region Patterns

        /// <summary>
        /// Tokens that the renderers replace inside Pattern. "[page:" opens a link token of the
        /// form [page:target] or [page:target:label], which runs to the next "]".
        /// </summary>
        private const String defaultPattern =  "[default]";
        private const String currentIndexPattern =  "[currentpageindex]";
        private const String pageCountPattern =  "[pagecount]";
        private const String pageSizePattern =  "[pagesize]";
        private const String prevPattern =  "[prev]";
        private const String nextPattern =  "[next]";
        private const String pagePattern =  "[page:";
        #endregion //Patterns

        /// <summary>
        /// Built-in link texts. PrevText and NextText return them when view state has no value, and
        /// CopyFromSerializable treats them as defaults that need not be copied.
        /// </summary>
        internal const String prevText =  "Prev";
		internal const String nextText =  "Next";

        private bool _isTrackingViewState;
        private StateBag _viewState;
        /// <summary>
        /// Created on the first read of Style. Code that must not create it as a side effect tests
        /// this field or HasStyle instead.
        /// </summary>
        internal GridItemStyle pagerStyle = null;
        internal GridItemStyle pagerComboStyle = null;
        /// <summary>
        /// Cached result of PagerStyleMerged. It is built once and kept until the setter replaces
        /// it, so later edits to Style do not show up in it.
        /// </summary>
        private GridItemStyle pagerStyleMerged = null;
        /// <summary>
        /// Not kept under a view-state key. SaveViewState stores it in its own slot, and only when
        /// every item is a string.
        /// </summary>
        private IEnumerable customLabels = null;
        /// <summary>
        /// The owning layout. It supplies the name used in client script, the frame style, the
        /// ReadOnly mode and the grid whose page makes postback links.
        /// </summary>
        internal UltraGridLayout lo = null;


        public Pager()
        {
            // The localized link texts are written to view state only when they differ from the
            // built-in defaults. When they match, the getters' fallback already gives the same
            // text and nothing is stored.
            String strNextText = SR.GetString("IV_Pager_P_Next");
            if (strNextText != Pager.nextText) this.NextText = strNextText;
            String strPrevText = SR.GetString("IV_Pager_P_Prev");
            if (strPrevText != Pager.prevText) this.PrevText = strPrevText;
            
        }

        /// <summary>
        ///  Gets the	Style object that is applied to this control.
        /// </summary>
        [
        NotifyParentProperty(true),
        LocalizedDescription("LD_Pager_P_Style"),
        PersistenceMode(PersistenceMode.InnerProperty),
        Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))		
		]
        public GridItemStyle Style
        {
            // Passing IsTrackingViewState means a style created lazily after tracking has begun
            // starts tracking too. TrackViewState only reaches styles that already exist.
            get
            {
                if (this.pagerStyle == null)
                {
                    this.pagerStyle = new GridItemStyle(this.IsTrackingViewState);
                }
                return this.pagerStyle;
            }
            set { this.pagerStyle = value; }
        }
        /// <summary>
        /// Gets the	GridItemStyle object that is applied to the pager combo box in the GridControl.
        /// </summary>
        [
        LocalizedDescription("LD_Pager_P_ComboStyle"),
        Editor("Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v6.1, Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)),
        PersistenceMode(PersistenceMode.InnerProperty),
        NotifyParentProperty(true)
		]
        public GridItemStyle ComboStyle
        {
            // Created lazily the same way as Style. Reading this property always allocates the
            // combo style, so callers that only need to know whether one exists test
            // pagerComboStyle.
            get
            {
                if (pagerComboStyle == null)
                {
                    pagerComboStyle = new GridItemStyle(this.IsTrackingViewState);
                }
                return this.pagerComboStyle;
            }
            set { this.pagerComboStyle = value; }
        }
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
        internal GridItemStyle PagerStyleMerged
        {
            // The style used for link colors and the pager row height. It is Style's settings, if
            // any, plus a chosen set of properties from the layout's frame style when the layout
            // merges styles.
            get
            {
                if (this.pagerStyleMerged == null)
                {
                    this.pagerStyleMerged = new GridItemStyle();
                    if (this.HasStyle) this.pagerStyleMerged.CopyFrom(this.Style);
                    // Only the listed properties are taken from the frame style. Whether a value
                    // already set on the pager wins is left to GridItemStyle.MergeWith.
                    if (this.lo.MergeStyles) this.pagerStyleMerged.MergeWith(this.lo.FrameStyle, "background;font;color;cursor;text-align;vertical-align;white-space;text-overflow");
                }
                return this.pagerStyleMerged;
            }
            set { this.pagerStyleMerged = value; }
        }


        [
        NotifyParentProperty(true),
        LocalizedDescription("LD_Pager_P_PageSize"),
        DefaultValue(8)
		]
        public int PageSize
        {
            get
            {
                // Rows per page, 8 by default. PageOfRow divides by it, so a stored value of zero
                // would make that division fail.
                object o = this.ViewState[ "PageSize"];
                if (o != null) return (int)o;
                return 8;
            }
            set { this.ViewState["PageSize"] = value; }
        }



        [
        Browsable( false ),
        DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden )
		]		
        public bool HasStyle {
            get {
                // False both when no style was ever created and when one exists but holds no
                // settings. Save, track, backup and copy steps skip the style in either case.
                return this.pagerStyle != null && !this.pagerStyle.IsEmpty();
            }
        }

        
        [
        NotifyParentProperty(true),
        LocalizedDescription("LD_Pager_P_CurrentPageIndex"),
        DefaultValue(1),
        Browsable( false ),
        DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden )
		]
        public int CurrentPageIndex
        {
            get
            {
                // The page currently shown, counted from 1. The renderers show it as plain text
                // and link every other page.
                object o = this.ViewState[ "CurrentPageIndex"];
                if (o != null) return (int)o;
                return 1;
            }
            set { this.ViewState["CurrentPageIndex"] = value; }
        }

        [
        LocalizedDescription("LD_Pager_P_PageCount"),
        DefaultValue(1),
        NotifyParentProperty(true),
        Browsable( false ),
        DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden )
		]
        public int PageCount
        {
            get
            {
                // Defaults to 1. RenderNext and RenderLink treat 0 as having no next page.
                object o = this.ViewState[ "PageCount"];
                if (o != null) return (int)o;
                return 1;
            }
            set { this.ViewState["PageCount"] = value; }
        }
        [
        NotifyParentProperty(true),
        LocalizedDescription("LD_Pager_P_AllowCustomPaging"),
        DefaultValue(false)
		]
        public bool AllowCustomPaging
        {
            get
            {
                object o = this.ViewState[ "AllowCustomPaging"];
                // A missing key reads as false. The other boolean settings below work the same
                // way.
                return (o != null && (bool)o);
            }
            set { this.ViewState["AllowCustomPaging"] = value; }
        }


        [
        NotifyParentProperty(true ),
        DefaultValue(false ),
        LocalizedDescription("LD_Pager_P_AllowPaging")
		]
        public bool AllowPaging
        {
            get 
            {
                object o = this.ViewState[ "AllowPaging"];
                return (o != null && (bool)o);
            }
            set { this.ViewState["AllowPaging"] = value; }
        }


        [
        DefaultValue ( PagerStyleMode.Numeric ),
        LocalizedDescription("LD_Pager_P_StyleMode"),
        NotifyParentProperty(true)
		]
        public PagerStyleMode StyleMode
        {
            get
            {
                object o = this.ViewState[ "StyleMode"];
                if (o != null) return (PagerStyleMode)o;
                return Infragistics.WebUI.UltraWebGrid.PagerStyleMode.Numeric;
            }
            set { this.ViewState["StyleMode"] = value; }
        }


        [
        NotifyParentProperty(true),
        DefaultValue ( PagerAppearance.Bottom ),
        LocalizedDescription("LD_Pager_P_PagerAppearance")
		]
        public PagerAppearance PagerAppearance
        {
            get
            {
                object o = this.ViewState[ "PagerAppearance"];
                if (o != null) return (PagerAppearance)o;
                return Infragistics.WebUI.UltraWebGrid.PagerAppearance.Bottom;
            }
            set { this.ViewState["PagerAppearance"] = value; }
        }

        
        [
        LocalizedDescription("LD_Pager_P_Alignment"),
        NotifyParentProperty(true ),
        DefaultValue(PagerAlignment.Right)
		]
        public PagerAlignment Alignment
        {
            get
            {
                object o = this.ViewState[ "Alignment"];
                if (o != null) return (PagerAlignment)o;
                return Infragistics.WebUI.UltraWebGrid.PagerAlignment.Right;
            }
            set { this.ViewState["Alignment"] = value; }
        }

        [
        LocalizedDescription("LD_Pager_P_PrevText"),
        NotifyParentProperty(true),
        DefaultValue("Prev"),
        Localizable( true )
		]
        public String PrevText
        {
            get
            {
                object o = this.ViewState[ "PrevText"];
                if (o != null) return (String)o;
                else return Pager.prevText;
            }
            set { this.ViewState["PrevText"] = value; }
        }
        
        [
        Localizable( true ),
        NotifyParentProperty(true),
        DefaultValue("Next"),
        LocalizedDescription("LD_Pager_P_NextText"),        
		]
        public String NextText
        {
            get
            {
                object o = this.ViewState[ "NextText"];
                if (o != null) return (String)o;
                else return Pager.nextText;
            }
            set { this.ViewState["NextText"] = value; }
        }

        [
        LocalizedDescription("LD_Pager_P_CustomLabels"),
        NotifyParentProperty(true ),
        Browsable( false ),
        DefaultValue(null),
        DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden )
		]
        public IEnumerable CustomLabels
        {
            // A plain field, not view-state data, so it survives postbacks only through the list
            // that SaveViewState writes.
            get { return this.customLabels; }
            set { this.customLabels = value; }
        }

        [
        NotifyParentProperty(true),
        LocalizedDescription("LD_Pager_P_ChangeLinksColor"),
        DefaultValue(false )
		]
        public bool ChangeLinksColor
        {
            get
            {
                object o = this.ViewState["ChangeLinksColor"];
                return (o != null && (bool)o);
            }
            set { this.ViewState["ChangeLinksColor"] = value; }
        }
        [
        NotifyParentProperty(true),
        DefaultValue(2),
        LocalizedDescription("LD_Pager_P_QuickPages")
		]
        public int QuickPages
        {
            get
            {
                object o = this.ViewState["QuickPages"];
                if (o != null) return (int)o;
                else return 2;
            }
            set 
            { 
                // Values of zero or less are ignored and the previous value stays. Every value
                // actually stored is therefore at least 1.
                if (value > 0) this.ViewState["QuickPages"] = value; 
            }
            
        }
        [
        LocalizedDescription("LD_Pager_P_Pattern1"),
        NotifyParentProperty(true ),
        DefaultValue("[default]")
		]
        public String Pattern
        {
            get
            {
                // With the default "[default]", the whole output is the markup for the current
                // StyleMode. Any other text is kept literally, with the known tokens replaced.
                object o = this.ViewState[ "Pattern"];
                if (o != null) return (String)o;
                return defaultPattern;
            }
            set { this.ViewState["Pattern"] = value; }
        }

        public override string ToString()
        {
            // Returns an empty string instead of the type name.
            return "";
        }

        /// <summary>
        /// Finds the page that holds a row by first climbing to its top-level ancestor, because
        /// only top-level rows are paged.
        /// </summary>
        internal int PageOfRow(UltraGridRow row, bool internalManagement)
        {
            int index = row.Index;
            while (row.ParentRow != null)
            {
                row = row.ParentRow;
                index = row.Index;
            }
            // When the grid pages its own rows, the index counts from the first row of all rows.
            // Example: PageSize 8 and top-level index 19 give 19 / 8 + 1 = 3.
            if (internalManagement && !this.AllowCustomPaging)
            {
                return index / this.PageSize + 1;
            }
            // Otherwise the rows loaded are taken to start at the current page. Example:
            // CurrentPageIndex 4, index 19 and PageSize 8 give 4 + 2 = 6.
            return this.CurrentPageIndex + index / this.PageSize;
        }


        public override void Reset()
        {
            // Drops the local view-state bag, both styles and the labels. The lazy getters rebuild
            // the styles when they are next read.
            base.Reset();        
            this._viewState = null;  
            this.pagerStyle = null;
            this.pagerComboStyle = null;
            this.customLabels = null;
        }


        public Pager CopyFrom(Pager passin)
        {
            // Copying onto itself would reset its own styles before reading them, so the method
            // returns at once.
            if (passin == this) return this;
            this.AllowPaging = passin.AllowPaging;
            this.AllowCustomPaging = passin.AllowCustomPaging;
            this.CurrentPageIndex = passin.CurrentPageIndex;
            this.NextText = passin.NextText;
            this.PageCount = passin.PageCount;
            this.Alignment = passin.Alignment;
            this.PagerAppearance = passin.PagerAppearance;
            // The target's own style is cleared first, so settings that the source lacks do not
            // linger. The combo style is handled the same way just below.
            if (this.HasStyle) this.Style.Reset();
            if (passin.HasStyle) this.Style.CopyFrom(passin.Style);            
            if (this.pagerComboStyle != null) this.ComboStyle.Reset();
            if (passin.pagerComboStyle != null) this.ComboStyle.CopyFrom(passin.ComboStyle);
            this.StyleMode = passin.StyleMode;
            this.PageSize = passin.PageSize;
            this.PrevText = passin.PrevText;
			// This assigns the same enumerable object, so both pagers then share one label
			// collection.
			this.CustomLabels = passin.CustomLabels;
            this.ChangeLinksColor = passin.ChangeLinksColor;
            this.QuickPages = passin.QuickPages;
            this.Pattern = passin.Pattern;
            return this;
        }


        public Pager Clone()
        {
            // The new pager's constructor first stores the localized texts, and CopyFrom then
            // overwrites every setting with this pager's values.
            Pager pag = new Pager();
            pag.CopyFrom(this);
            return pag;
        }


        public Pager CopyFromSerializable(Pager passin)
        {
            // Copies only settings that differ from their defaults, so the target keeps its own
            // values wherever the source holds a default. Example: if the source PageSize is 8 and
            // the target's is 20, the target keeps 20.
            if (passin == this) return this;
            // Boolean settings are copied only when true, so a source holding false never clears a
            // true on the target.
            if (passin.AllowPaging) this.AllowPaging = passin.AllowPaging;
            if (passin.AllowCustomPaging) this.AllowCustomPaging = passin.AllowCustomPaging;
            if (passin.CurrentPageIndex != 1) this.CurrentPageIndex = passin.CurrentPageIndex;
            if (passin.NextText != Pager.nextText) this.NextText = passin.NextText;
            if (passin.PageCount != 1) this.PageCount = passin.PageCount;
            if (passin.Alignment != PagerAlignment.Right) this.Alignment = passin.Alignment;
            if (passin.PagerAppearance != PagerAppearance.Bottom) this.PagerAppearance = passin.PagerAppearance;
            // Unlike CopyFrom, the target's style is not reset first, so the source style is
            // copied over it. The combo style and the custom labels are not copied here.
            if (passin.HasStyle) this.Style.CopyFrom(passin.Style);
            if (passin.StyleMode != PagerStyleMode.Numeric) this.StyleMode = passin.StyleMode;
            if (passin.PageSize != 8) this.PageSize = passin.PageSize;
            if (passin.PrevText != Pager.prevText) this.PrevText = passin.PrevText;
            if (passin.ChangeLinksColor) this.ChangeLinksColor = passin.ChangeLinksColor;
            if (passin.QuickPages != 2) this.QuickPages = passin.QuickPages;
            if (passin.Pattern != defaultPattern) this.Pattern = passin.Pattern;
            return this;
        }




        // Pager Rendering //


        /// <summary>
        /// RenderPagerLabels: Renders labels for pages.
        /// </summary>
        internal String RenderPagerLabels(RenderDHTMLGrid render)
        {
            // An empty or null Pattern produces a single non-breaking space. Otherwise the
            // StyleMode body is built into sb and then put into the pattern.
            if (this.Pattern != null && this.Pattern.Length > 0)
            {
                StringBuilder sb = new StringBuilder();

                int i;
                // Numeric mode writes every page from 1 to PageCount. The current page is plain
                // text and the other pages are links.
                if (this.StyleMode == PagerStyleMode.Numeric)
                {
                    for (i = 1; i <= this.PageCount; i++)
                    {
                        if (this.CurrentPageIndex != i)
                        {
                            sb.Append("<a href=\"");
                            // When the layout is not read-only, the link calls the grid's client
                            // script. Otherwise it posts back with the argument "Page:n".
                            if (this.lo.ReadOnly == ReadOnly.False)
                            {
                                sb.Append("javascript:igtbl_pageGrid('" + this.lo.Name + "'," + i.ToString() + ")");
                            }
                            else
                            {
                                sb.Append(this.lo.Grid.Page.GetPostBackClientHyperlink(this.lo.Grid,
                                    render.concat("Page:",i.ToString())));
                            }
                            sb.Append("\"");
                            // Links can be tinted with the merged pager style's fore color,
                            // written as a hex value through render.tohex. The same step appears
                            // in each mode below.
                            if (ChangeLinksColor)
                                sb.Append(render.concat(" style='color:#",render.tohex(this.lo.Pager.PagerStyleMerged.ForeColor.ToArgb()),"'"));
                            sb.Append(">");
                            sb.Append(i.ToString());
                            sb.Append("</a> ");
                        }
                        else
                        {
                            sb.Append(i.ToString());
                            sb.Append(" ");
                        }
                    }
                }
                else if (this.StyleMode == PagerStyleMode.CustomLabels && this.CustomLabels != null)
                {
                    // Labels are read in order, one for each page. If StyleMode is CustomLabels
                    // but no labels are set, no branch matches, the body stays empty and [default]
                    // becomes empty text.
                    IEnumerator e = this.CustomLabels.GetEnumerator();
                    // The loop stops at whichever runs out first. Example: PageCount 5 with 3
                    // labels renders only pages 1 to 3.
                    for (i = 1; i <= this.PageCount && e.MoveNext(); i++)
                    {
                        if (this.CurrentPageIndex != i)
                        {
                            sb.Append("<a href=\"");
                            sb.Append("javascript:igtbl_pageGrid('" + this.lo.Name + "'," + i.ToString() + ")");
                            sb.Append("\"");
                            if (ChangeLinksColor)
                                sb.Append(render.concat(" style='color:#",render.tohex(this.lo.Pager.PagerStyleMerged.ForeColor.ToArgb()),"'"));
                            sb.Append(">");
                            sb.Append(e.Current.ToString());
                            sb.Append("</a> ");
                        }
                        else
                        {
                            sb.Append(e.Current.ToString());
                            sb.Append(" ");
                        }
                    }
                }
                else if (this.StyleMode == PagerStyleMode.PrevNext)
                {
					//PageNumber of Count
                    sb.Append(this.CurrentPageIndex.ToString());    
                    // Writes the current page, a localized connector and the page count, then a
                    // spacer, then the Prev and Next links from RenderPrev and RenderNext.
                    sb.Append(render.concat(" ",SR.GetString("PagerOf")," "));
                    sb.Append(this.PageCount.ToString());    
					// A space, eight non-breaking spaces and a space, which keep the counter apart
					// from the links.
					sb.Append(" "+GridRendererBase.nbsp+GridRendererBase.nbsp+GridRendererBase.nbsp+GridRendererBase.nbsp+GridRendererBase.nbsp+GridRendererBase.nbsp+GridRendererBase.nbsp+GridRendererBase.nbsp+" ");
					sb.Append(RenderPrev());
					sb.Append(" ");
					sb.Append(RenderNext());
					sb.Append(" ");
                }
                else if (this.StyleMode == PagerStyleMode.QuickPages)
                {
                    // Shows up to QuickPages links on each side of the current page. Example:
                    // current 5, QuickPages 2 and PageCount 6 give 3 4 5 6; page 7 is dropped by
                    // the PageCount check. Pages below 1 are skipped here.
                    for (i = this.CurrentPageIndex - this.QuickPages; i < this.CurrentPageIndex; i++)
                    {
                        if (i > 0)
                        {
                            sb.Append("<a href=\"");
							sb.Append("javascript:igtbl_pageGrid('" + this.lo.Name + "'," + i.ToString() + ")");
							sb.Append("\"");
                            if (ChangeLinksColor)
                                sb.Append(render.concat(" style='color:#",render.tohex(this.lo.Pager.PagerStyleMerged.ForeColor.ToArgb()),"'"));
							sb.Append(">");
                            sb.Append(i.ToString());
                            sb.Append("</a> ");
                        }
                    }
                    sb.Append(this.CurrentPageIndex.ToString());
                    sb.Append(" ");
                    // The upper range stops at PageCount, so the last page shows no links after
                    // it.
                    for (i = this.CurrentPageIndex + 1; i <= this.CurrentPageIndex + this.QuickPages; i++)
                    {
                        if (i <= this.PageCount)
                        {
                            sb.Append("<a href=\"");
							sb.Append("javascript:igtbl_pageGrid('" + this.lo.Name + "'," + i.ToString() + ")");
							sb.Append("\"");
                            if (ChangeLinksColor)
                                sb.Append(render.concat(" style='color:#",render.tohex(this.lo.Pager.PagerStyleMerged.ForeColor.ToArgb()),"'"));
							sb.Append(">");
                            sb.Append(i.ToString());
                            sb.Append("</a> ");
                        }
                    }
                }
                else if (this.StyleMode == PagerStyleMode.ComboBox)
                {
                    // Options are written in page order starting at 1, so the selected option's
                    // zero-based index plus one is the page number that the script receives.
                    String postback = "javascript:igtbl_pageGrid('"+this.lo.Name+"',(this.selectedIndex+1).toString())";
                    sb.Append(render.concat("<select onchange=\"",postback,"\""));
                    if (this.pagerComboStyle != null)
                        sb.Append(render.concat(" style=\"",render.writeStyles(this.ComboStyle,""),"\""));
                    sb.Append(">");
                    for (i = 0; i < this.PageCount; i++)
                    {
                        sb.Append("<option");
                        // Marks the current page's option so the list opens on it.
                        if ((i + 1) == this.CurrentPageIndex) sb.Append(" selected");
                        sb.Append(">");
                        sb.Append((i + 1).ToString());
                    }
                    sb.Append("</select>");
                }
                // Replacements work on a copy of Pattern, while the checks search the unchanged
                // original. The [default] body goes in first, so tokens that appear inside label
                // text are also replaced by the later steps.
                StringBuilder sb2 = new StringBuilder(this.Pattern);
                String pattern = this.Pattern;
                if (pattern.IndexOf(defaultPattern) >= 0)
                {
                    sb2 = sb2.Replace(defaultPattern, sb.ToString());
                }
                if (pattern.IndexOf(currentIndexPattern) >= 0)
                {
                    sb2 = sb2.Replace(currentIndexPattern, this.CurrentPageIndex.ToString());
                }
                if (pattern.IndexOf(pageCountPattern) >= 0)
                {
                    sb2 = sb2.Replace(pageCountPattern, this.PageCount.ToString());
                }
				if (pattern.IndexOf(pageSizePattern) >= 0)
				{
					sb2 = sb2.Replace(pageSizePattern, this.PageSize.ToString());
				}
				if (pattern.IndexOf(prevPattern) >= 0)
				{
                    sb2 = sb2.Replace(prevPattern, this.RenderPrev());
				}
                if (pattern.IndexOf(nextPattern) >= 0)
                {
                    sb2 = sb2.Replace(nextPattern, this.RenderNext());
                }

                // j walks the occurrences of "[page:" in the original pattern. Each pass handles
                // the first one still left in sb2, so every token is visited even though sb2 keeps
                // changing.
                int j = pattern.IndexOf(pagePattern);
                while (j >= 0)
                {
                    String s = sb2.ToString();
                    int k = s.IndexOf(pagePattern);
                    // m is the first "]" after the token's start. If there is none, m is -1, the
                    // test below fails and the token stays as written.
                    int m = k < 0 ? k : s.IndexOf("]",k);

                    if (m > k)
                    {
                        // The text between the brackets is split on colons. Example:
                        // "[page:next:Go]" gives {"page","next","Go"}, which becomes
                        // RenderLink("next","Go"). "[page:3]" gives {"page","3"}, which uses "3"
                        // as both target and label.
                        String[] pageInfo = sb2.ToString(k+1, m-k-1).Split(':');
                        if (pageInfo.Length > 1)
                        {
                            // StringBuilder.Replace changes every copy of this exact token text,
                            // so repeated identical tokens are handled in one pass. Later passes
                            // then move on to the next different token.
                            sb2.Replace(sb2.ToString(k, m-k+1), this.RenderLink(pageInfo[1],
                                pageInfo[pageInfo.Length == 2 ? 1 : 2]));
                        }
                    }
                    // Advancing from j+1 finds the next token start in the original pattern and
                    // ends the loop once none are left.
                    j = pattern.IndexOf(pagePattern, j+1);
                }
                return sb2.ToString();
            }	
			// The pager cell still receives content when Pattern is empty.
			return GridRendererBase.nbsp;
        }

		/// <summary>
		/// Writes the pager as one table row whose cell holds RenderPagerLabels' output. renderTop
		/// says whether the row sits above the grid body.
		/// </summary>
		internal void RenderPager(RenderDHTMLGrid render, UltraGridLayout lo, Boolean renderTop) {
			render.wl("");
			render.siw("<tr");
            // If the frame has no height, a pager height is written only when one is set. If the
            // frame has a height, the pager row gets its own height, or 1% when none is set.
            if (lo.FrameStyle.Height == Unit.Empty) 
            { 
                if (lo.Pager.Style.Height != Unit.Empty)
                { 
                    render.w(" style='");
                    render.writeStyle(lo.Pager.PagerStyleMerged, "height");
                    render.w("'");
                }
            } 
            else 
            {
                render.w(" style='"); 
                if (lo.Pager.Style.Height != Unit.Empty) render.writeStyle(lo.Pager.PagerStyleMerged, "height"); 
                else render.w("height:1%");
                render.w("'");
            }
			// The cell id is the grid's UniqueID plus "_pager", and align takes the Alignment
			// enum's name.
			render.wf("><td id=\"{0}\" align=", lo.Grid.UniqueID + "_pager");
			render.w(Alignment.ToString());
            // Reading Style here creates the pager style when it does not exist yet. It stays
            // empty, so HasStyle remains false.
            if ( this.Style.CssClass.Length > 0) render.w(render.concat(" class=\"",this.Style.CssClass,GridRendererBase.QUOTE));
            string pagerstyles = render.writeStyles(this.Style,"");
			// When the pager styles set no top border width, the border on the side facing the
			// grid is zeroed: the bottom border for a top pager, the top border otherwise.
			render.w(render.concat(" style=\"",
                pagerstyles,
                pagerstyles.ToLower().IndexOf("border-top-width")==-1 ? (renderTop ? "border-bottom-width:0px;" : "border-top-width:0px;" ) : "",
                "\""
                ));
			// Clicks anywhere in the cell go to the client-side igtbl_onPagerClick handler along
			// with the layout name.
			render.w(render.concat(" onclick=\"igtbl_onPagerClick('",lo.Name,"',event)\""));
            render.w(">");
            // The labels are built only after the opening tag is written, so the pattern output
            // ends up inside the cell.
            render.w(this.RenderPagerLabels(render));
            
			render.siw("");
			render.swl("</td></tr>");
		}
        
        /// <summary>
        /// RenderPagerDnLvl: This method is similiar to RenderPager. But this method also handles rendering of paging for
        /// pagers that are associated with dynamic levels. These paging need to be rendered along with the grids.
        /// </summary>
        internal void RenderPagerDnLvl(RenderDnLvlHTML render, UltraGridLayout lo)
        {
            // Wraps the pager in its own full-width table. The summary attribute is added only in
            // accessible mode.
            render.wl("");
            render.iw(
                render.concat("<table width='100%' border='0' cellpadding='0' cellspacing='0'"
                ,(lo.Section508Compliant?" summary=''":"")
                ,"><tr><td align=")
            );
            render.w(this.Alignment.ToString());
            render.w(render.concat(" style=\"",render.writeStyles(Style,""),"\">"));
			// A font wrapper is opened only when the style sets a font or a fore color other than
			// Transparent. The closing check near the end uses the same condition, so the tags
			// stay paired.
			if (!this.Style.IsFontEmpty() || this.Style.ForeColor != Color.Empty && this.Style.ForeColor != Color.Transparent)
			{
                render.w("<font style='");
				if (!this.Style.IsFontEmpty()) 
				{
					render.w(render.WriteFont(this.Style.Font, ""));
				}
				// Inside the wrapper the color is written whenever it is set, including
				// Transparent when the wrapper was opened because of a font.
				if (this.Style.ForeColor != Color.Empty) 
				{
                    render.w(render.concat("color:",render.writeColor(this.Style.ForeColor),";"));
				}
				render.w("'>");
			}

            if (this.Pattern != null && this.Pattern.Length > 0)
            {
                StringBuilder sb = new StringBuilder();
                int i;
                if (this.StyleMode == PagerStyleMode.Numeric)
                {
                    for (i = 1; i <= this.PageCount; i++)
                    {
                        if (this.CurrentPageIndex != i)
                        {
                            sb.Append("<a href=\"");
                            // Every link here posts back with "Page:n", which the code that
                            // handles the grid's postback reads as the page to show.
                            sb.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid,
                                render.concat("Page:",i.ToString())));
                            sb.Append("\"");
                            if (ChangeLinksColor)
                                sb.Append(render.concat(" style='color:#",render.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb()),"'"));
                            sb.Append(">");
                            sb.Append(i.ToString());
                            sb.Append("</a> ");
                        }
                        else
                        {
                            sb.Append(i.ToString());
                            sb.Append(" ");
                        }
                    }
                }
                else if (this.StyleMode == PagerStyleMode.CustomLabels && this.CustomLabels != null)
                {
                    IEnumerator e = this.CustomLabels.GetEnumerator();
                    for (i = 1; i <= this.PageCount && e.MoveNext(); i++)
                    {
                        if (this.CurrentPageIndex != i)
                        {
                            sb.Append("<a href=\"");
                            sb.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid,
                                render.concat("Page:",i.ToString())));
                            sb.Append("\"");
                            if (ChangeLinksColor)
                                sb.Append(render.concat(" style='color:#",render.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb()),"'"));
                            sb.Append(">");
                            sb.Append(e.Current.ToString());
                            sb.Append("</a> ");
                        }
                        else
                        {
                            sb.Append(e.Current.ToString());
                            sb.Append(" ");
                        }
                    }
                }
                else if (this.StyleMode == PagerStyleMode.PrevNext)
                {
					//PageNumber of Count
					sb.Append(this.CurrentPageIndex.ToString());
                    sb.Append(render.concat(" ",SR.GetString("PagerOf")," "));
                    sb.Append(this.PageCount.ToString());    
					sb.Append(" "+GridRendererBase.nbsp+GridRendererBase.nbsp+GridRendererBase.nbsp+GridRendererBase.nbsp+GridRendererBase.nbsp+GridRendererBase.nbsp+GridRendererBase.nbsp+GridRendererBase.nbsp+" ");
					sb.Append(RenderPrev());
					sb.Append(" ");
					sb.Append(RenderNext());
					sb.Append(" ");
                }
                else if (this.StyleMode == PagerStyleMode.QuickPages)
                {
                    for (i = this.CurrentPageIndex - this.QuickPages; i < this.CurrentPageIndex; i++)
                    {
                        if (i > 0)
                        {
                            sb.Append("<a href=\"");
                            sb.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid,
                                render.concat("Page:",i.ToString())));
                            sb.Append("\"");
                            if (ChangeLinksColor)
                                sb.Append(render.concat(" style='color:#",render.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb()),"'"));
                            sb.Append(">");
                            sb.Append(i.ToString());
                            sb.Append("</a> ");
        
                        }
                    }
                    sb.Append(this.CurrentPageIndex.ToString());
                    sb.Append(" ");

                    for (i = this.CurrentPageIndex + 1; i <= this.CurrentPageIndex + this.QuickPages; i++)
                    {
                        if (i <= this.PageCount)
                        {
                            sb.Append("<a href=\"");
                            sb.Append(lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid,
                                render.concat("Page:",i.ToString())));
                            sb.Append("\"");
                            if (ChangeLinksColor)
                                sb.Append(render.concat(" style='color:#",render.tohex(lo.Pager.PagerStyleMerged.ForeColor.ToArgb()),"'"));
                            sb.Append(">");
                            sb.Append(i.ToString());
                            sb.Append("</a> ");
                        }
                    }
                }
                else if (this.StyleMode == PagerStyleMode.ComboBox)
                {
                    // Gets a postback call with an empty argument and swaps the empty '' in it for
                    // script that builds "Page:" plus the selected page number.
                    String postback = lo.Grid.Page.GetPostBackClientHyperlink(lo.Grid, "");
                    postback = postback.Replace("''","'Page:'+(this.selectedIndex+1).toString()");
                    sb.Append(render.concat("<select onchange=\"",postback,"\""));
                    sb.Append(render.concat(" style=\"",render.writeStyles(this.pagerComboStyle,""),"\""));
                    sb.Append(">");
                    for (i = 0; i < this.PageCount; i++)
                    {
                        sb.Append("<option");
                        if ((i + 1) == this.CurrentPageIndex) sb.Append(" selected");
                        sb.Append(">");
                        sb.Append((i + 1).ToString());
                    }
                    sb.Append("</select>");
                }
                // Token replacement matches RenderPagerLabels, including the handling of [page:]
                // tokens. The result is written straight to the renderer instead of being
                // returned.
                StringBuilder sb2 = new StringBuilder(this.Pattern);
                String pattern = this.Pattern;
                if (pattern.IndexOf(defaultPattern) >= 0)
                {
                    sb2 = sb2.Replace(defaultPattern, sb.ToString());
                }
                if (pattern.IndexOf(currentIndexPattern) >= 0)
                {
                    sb2 = sb2.Replace(currentIndexPattern, this.CurrentPageIndex.ToString());
                }
                if (pattern.IndexOf(pageCountPattern) >= 0)
                {
                    sb2 = sb2.Replace(pageCountPattern, this.PageCount.ToString());
                }
				if (pattern.IndexOf(pageSizePattern) >= 0)
				{
					sb2 = sb2.Replace(pageSizePattern, this.PageSize.ToString());
				}
				if (pattern.IndexOf(prevPattern) >= 0)
				{
                    sb2 = sb2.Replace(prevPattern, this.RenderPrev());
				}
                if (pattern.IndexOf(nextPattern) >= 0)
                {
                    sb2 = sb2.Replace(nextPattern, this.RenderNext());
                }

                int j = pattern.IndexOf(pagePattern);
                while (j >= 0)
                {
                    String s = sb2.ToString();
                    int k = s.IndexOf(pagePattern);
                    int m = k < 0 ? k : s.IndexOf("]",k);

                    if (m > k)
                    {
                        String[] pageInfo = sb2.ToString(k+1, m-k-1).Split(':');
                        if (pageInfo.Length > 1)
                        {
                            sb2.Replace(sb2.ToString(k, m-k+1), this.RenderLink(pageInfo[1],
                                pageInfo[pageInfo.Length == 2 ? 1 : 2]));
                        }
                    }
                    j = pattern.IndexOf(pagePattern, j+1);
                }
                // The text with all tokens replaced goes into the cell, inside the font wrapper
                // when one was opened.
                render.w(sb2.ToString());
            }
            else
            {
                render.w(GridRendererBase.nbsp);
            }
			// Closes the font tag under the same condition that opened it.
			if (!this.Style.IsFontEmpty() || this.Style.ForeColor != Color.Empty && this.Style.ForeColor != Color.Transparent)
			{
				render.w("</font>");
			}
            render.iw("</td></tr></table>");
            render.wl("");
        }

        /// <summary>The href to the page: the grid's script up-level, a postback down-level.</summary>
        private String PageHref(int page)
        {
            // Picks the link form from the grid's active renderer: a postback with "Page:n" for
            // the down-level renderer, otherwise a call to the client paging script.
            if (this.lo.Grid.renderer is RenderDnLvlHTML)
                return this.lo.Grid.Page.GetPostBackClientHyperlink(this.lo.Grid, "Page:" + page);
            return "javascript:igtbl_pageGrid('" + this.lo.Name + "'," + page + ")";
        }

        /// <summary>
        /// RenderNext: Renders the link to the next page.
        /// </summary>
        internal String RenderNext()
        {
            int nextPageIndex;
			StringBuilder sb = new StringBuilder(), sb2 = new StringBuilder();
            
			// There is no next page when the current page is the last one or PageCount is 0. The
			// index then stays unchanged and only plain text is written.
			if (this.CurrentPageIndex == this.PageCount || this.PageCount == 0)
				nextPageIndex = this.CurrentPageIndex;
			else
				nextPageIndex = this.CurrentPageIndex + 1;

            // Example: page 3 of 5 links to 4, while page 5 of 5 shows NextText without a link.
            if (this.CurrentPageIndex != nextPageIndex)
            {
                sb.Append("<a href=\"");
                sb.Append(PageHref(nextPageIndex));
                sb.Append("\"");
                if (ChangeLinksColor)
					sb2.Append(" style='color:#" + GridRendererBase.tohex(this.lo.Pager.PagerStyleMerged.ForeColor.ToArgb(), null) + "'");
                sb.Append(sb2.ToString());
                sb.Append(">");
                sb.Append(this.NextText);
                sb.Append("</a>");
            }
            else
            {
                sb.Append(this.NextText);
            }
            return sb.ToString();
        }

        /// <summary>
        /// RenderPrev: Renders the link to the previous page.
        /// </summary>
        internal String RenderPrev()
        {
            int prevPageIndex;
			StringBuilder sb = new StringBuilder(), sb2 = new StringBuilder();
            
			// On page 1 the index stays at 1, so PrevText is written as plain text. From page 2
			// upward it links to the page before.
			if (this.CurrentPageIndex == 1)
				prevPageIndex = this.CurrentPageIndex;
			else
				prevPageIndex = this.CurrentPageIndex - 1;
            
			if (this.CurrentPageIndex != prevPageIndex)
            {
                sb.Append("<a href=\"");
                sb.Append(PageHref(prevPageIndex));
                sb.Append("\"");
                if (ChangeLinksColor)
					sb2.Append(" style='color:#" + GridRendererBase.tohex(this.lo.Pager.PagerStyleMerged.ForeColor.ToArgb(), null) + "'");
                sb.Append(sb2.ToString());
                sb.Append(">");
                sb.Append(this.PrevText);
                sb.Append("</a>");
            }
            else
            {
                sb.Append(this.PrevText);
            }
            return sb.ToString();
        }

        /// <summary>
        /// RenderLink: Renders links based on local parameter values.
        /// </summary>
        /// <param name="page">The page label in the pattern</param>
        /// <param name="linkName">Label to be rendered</param>
        internal String RenderLink(String page, String linkName)
        {
            // Works out the target page from a keyword or a number. It stays -1 when the text is
            // not a valid integer, in which case nothing is written, not even the label.
            int pageIndex = -1;
			StringBuilder sb = new StringBuilder(), sb2 = new StringBuilder();

            // Example: "last" with PageCount 0 gives 0, which fails the positive check below, so
            // the result is an empty string.
            switch ( page )
			{
				case "first":
					pageIndex = 1;
					break;
				case "prev":
					if (this.CurrentPageIndex == 1)
						pageIndex = this.CurrentPageIndex;
					else
						pageIndex = this.CurrentPageIndex - 1;
					break;
				case "next":
                    if (this.CurrentPageIndex == this.PageCount || this.PageCount == 0)
						pageIndex = this.CurrentPageIndex;
					else
						pageIndex = this.CurrentPageIndex + 1;
					break;
				case "last":
					pageIndex = this.PageCount;
					break;
				default:
					// Parse failures keep -1. A number that parses to zero or less is also dropped
					// by the check below.
					try
					{
						pageIndex = int.Parse(page);
					}
                    catch ( ArgumentNullException ) {} //didn't assign -1;
                    catch ( FormatException ) { } //didn't assign -1;
                    catch ( OverflowException ) { } //didn't assign -1;
					break;
			}
            // Numbers above PageCount are not checked, so such a link targets a page that may not
            // exist. A target equal to the current page is written as its plain label.
            if (pageIndex > 0)
            {
                if (this.CurrentPageIndex != pageIndex)
                {
                    sb.Append("<a href=\"");
                    sb.Append(PageHref(pageIndex));
                    sb.Append("\"");
                    if (ChangeLinksColor)
                        sb2.Append(" style='color:#" + GridRendererBase.tohex(this.lo.Pager.PagerStyleMerged.ForeColor.ToArgb(), null) + "'");
                    sb.Append(sb2.ToString());
                    sb.Append(">");
                    sb.Append(linkName);
                    sb.Append("</a>");
                }
                else
                {
                    sb.Append(linkName);
                }
            }
            return sb.ToString();
        }

        //state
        /// <summary>
        /// Saves the client state for the server control.
        /// </summary>
        [
        DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden ),
        Browsable( false )
		]
        public override object SaveViewState() {
            // Returns four slots: base, style, custom labels and combo style. When all four are
            // null, the result is null, so an untouched pager adds nothing to the page's view
            // state.
            object baseState = null;
            object stylesState = null;
            object customLabelsState = null;
            object comboState = null;
            baseState = base.SaveViewState();
            if (this.pagerComboStyle != null) comboState = ((IStateManager)this.ComboStyle).SaveViewState();
            if (this.HasStyle) stylesState = ((IStateManager)this.Style).SaveViewState();            
            // Labels are saved only if every item is a string. The first item that is not a string
            // clears the list, and the count check below then turns it into null.
            if (this.CustomLabels != null)
            {
                customLabelsState = new ArrayList();
                IEnumerator e = this.CustomLabels.GetEnumerator();
                while (e.MoveNext())
                {
                    if (e.Current is String)
                    {
                        ((ArrayList)customLabelsState).Add(e.Current);
                    }
                    else
                    {
                        ((ArrayList)customLabelsState).Clear();
                        break;
                    }
                }
                // ViewState should be null if there are no labels to store
                if (customLabelsState != null && ((ArrayList)customLabelsState).Count == 0) customLabelsState = null;
            }
            // A fixed-length array keeps the slot positions that LoadViewState depends on.
            if (baseState != null || stylesState != null || customLabelsState != null || comboState != null)
            {
                object[] viewState = new object[] { 
                    baseState,
                    stylesState,
                    customLabelsState,
                    comboState
                    };
                return viewState;
                
            }
            return null;
        }

		/// <summary>
		/// Restores the client state for the server control.
		/// </summary>
		/// <param name="savedState">
		/// State to be restored.
		/// </param>
        [
        Browsable( false ),
        DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden )
		]
        public override void LoadViewState(object savedState) {
            // A null state leaves every setting as it is.
            object[] viewState = null;
            
            if (savedState == null) return;
            viewState = (object[])savedState;

            // The state must have the four slots written by SaveViewState; any other length throws
            // ArgumentException.
            if (viewState.Length != 4) throw new ArgumentException("Invalid ViewState");

            // restore base ViewState
            if (viewState[0] != null)
            {
                base.LoadViewState(viewState[0]);
            }

            // restore styles ViewState
            if (viewState[1] != null)
            {
                ((IStateManager)this.Style).LoadViewState(viewState[1]);
            }
            if (viewState[2] != null)
            {
                // Restored labels replace the current ones as an ArrayList of the saved strings.
                this.customLabels = (ArrayList)viewState[2];
            }
            // Reading ComboStyle creates the combo style when needed, so saved combo settings
            // always have an object to load into.
            if (viewState[3] != null) ((IStateManager)this.ComboStyle).LoadViewState(viewState[3]);
                              
        }

        /// <summary>
        /// Causes the server control to track changes to its view state.
        /// </summary>
        [
        Browsable( false ),
        DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden )
		]
        public override void TrackViewState()
        {
            // Child styles are told to track only if they already exist. A style created later
            // gets tracking through its getter's IsTrackingViewState argument.
            base.TrackViewState();
			if (HasStyle)
			{
				((IStateManager)this.Style).TrackViewState();
			}
			if (this.pagerComboStyle != null) ((IStateManager)this.pagerComboStyle).TrackViewState();
            // Custom labels join view-state tracking only when the collection itself implements
            // IStateManager.
            if (this.CustomLabels != null && this.CustomLabels is IStateManager)
            {
                ((IStateManager)this.CustomLabels).TrackViewState();
            }

        }

        //undo/redo
        [
        Browsable( false ),
        DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden )
		]
        public override void CreateBackup()
        {
            // A backup is made for the base state and for each style that exists, and an empty
            // main style is skipped. Commit and Rollback below visit the same objects in the same
            // order.
            base.CreateBackup();
            if (this.pagerComboStyle != null) this.pagerComboStyle.CreateBackup();
            if (this.HasStyle)
            {
                this.Style.CreateBackup();
            }
        }

        [
        Browsable( false ),
        DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden )
		]
        public override void Commit()
        {
            // Keeps the backed-up changes on the base state and on each existing style, in the
            // same order as CreateBackup.
            base.Commit();
            if (this.pagerComboStyle != null) this.pagerComboStyle.Commit();
            if ( this.HasStyle )
            {
                this.Style.Commit();
            }
        }
        
        [
        Browsable( false ),
        DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden )
		]
        public override void Rollback()
        {
            // Returns the base state and each existing style to its backup, so an edit that is
            // cancelled leaves the pager as it was.
            base.Rollback();
            if (this.pagerComboStyle != null) this.pagerComboStyle.Rollback();
            if ( this.HasStyle )
            {
                this.Style.Rollback();
            }
        }
    }
}
