/*
 * Holds the settings for an editor's spin buttons: image URLs, tooltips, repeat timing, step size,
 * keyboard and read-only behaviour, and width. SpinButtons keeps every value in a StateBag that is
 * created on first use, under short string keys, and each getter falls back to a default when no
 * value of the expected type is stored. Through IStateManager the owner can track, save and reload
 * these values across requests, and HasData reports whether anything differs from the defaults. SR
 * loads a single shared ResourceManager and maps resource names to text. The two attribute classes
 * use SR to turn their constructor keys into localized category and description text.
 */
namespace Infragistics.WebUI.WebDataInput
{
	using System.Text;
	using System.Drawing.Design;
    using System;

	using System.Web;
	using System.Web.UI;
	using System.Web.SessionState;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using System.ComponentModel;


	/// <summary>
	/// Stores nothing in fields except the owner, the state bag and the tracking flag, so every
	/// property read and write goes through ViewState.
	/// </summary>
	public class SpinButtons : IStateManager
	{
		#region (constants ids)

		/// <summary>
		/// Each property is stored under one of these keys, so they must stay distinct. Saved state
		/// is read back by the same keys, so changing one makes previously saved values unreadable.
		/// </summary>
		private const string LowerButtonImageUrlID		= "A";
		private const string LowerButtonHoverImageUrlID	= "B";
		private const string LowerButtonPressedImageUrlID = "C";
		private const string LowerButtonDisabledImageUrlID = "D";
		private const string UpperButtonImageUrlID		= "E";
		private const string UpperButtonHoverImageUrlID	= "F";
		private const string UpperButtonPressedImageUrlID = "G";
		private const string UpperButtonDisabledImageUrlID = "H";
		private const string DefaultTriangleImagesID	= "K";
		private const string DisplayID					= "L";
		private const string WidthID					= "M";
		private const string DeltaID					= "N";
		private const string SpinOnArrowKeysID			= "O";
		private const string DelayID					= "P";
		private const string SpeedUpRateID				= "R";
		private const string SpinOnReadOnlyID			= "S";
		private const string LowerButtonTooltipID		= "T";
		private const string UpperButtonTooltipID		= "U";
		private const string SpinOnlyOneFieldID			= "W";
		private const string EnsureFocusID				= "X";
		/// <summary>
		/// Used as the getter default, the DefaultValue attribute argument and the HasData
		/// comparison, which keeps all three in step.
		/// </summary>
		private const int	 DefDelay					= 200;

		#endregion (constants ids)

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private WebTextEdit Owner { get{ return this.owner; } }
		#region LowerButtonImageUrl

		[
		Editor( typeof( Infragistics.WebUI.Design.FilePathUIEditor ), typeof(UITypeEditor) ),
		DefaultValue(""),
		LocalizedDescriptionAttribute("LD_SpinButtons_LowerButtonImageUrl"),
		NotifyParentProperty(true),
		]
		public string LowerButtonImageUrl
		{
			get 
			{
				// Returns "" for a missing entry, a null, an empty string or a value of another
				// type, so callers never receive null. The other URL and tooltip getters follow
				// the same pattern.
				object o = this.ViewState[ LowerButtonImageUrlID ];
				if ( o is string && ((string)o).Length > 0 )
					return (string)o;
				else
					return "";			
			}
			set
			{
				// Stores the value as given, including null or "". The getter maps both of those
				// back to "".
				this.ViewState[ LowerButtonImageUrlID ] = value;
			}
		}

		#endregion LowerButtonImageUrl
		#region LowerButtonHoverImageUrl
		[
		Editor( typeof( Infragistics.WebUI.Design.FilePathUIEditor ), typeof(UITypeEditor) ),
		DefaultValue(""),
		LocalizedDescriptionAttribute("LD_SpinButtons_LowerButtonHoverImageUrl"),
		NotifyParentProperty(true),
		]
		public string LowerButtonHoverImageUrl
		{
			get 
			{
				object o = this.ViewState[ LowerButtonHoverImageUrlID ];
				if ( o is string && ((string)o).Length > 0 )
					return (string)o;
				else
					return "";			
			}
			set
			{
				this.ViewState[ LowerButtonHoverImageUrlID ] = value;
			}
		}
		#endregion LowerButtonHoverImageUrl
		#region LowerButtonPressedImageUrl

		[
		Editor( typeof( Infragistics.WebUI.Design.FilePathUIEditor ), typeof(UITypeEditor) ),
		DefaultValue(""),
		LocalizedDescriptionAttribute("LD_SpinButtons_LowerButtonPressedImageUrl"),
		NotifyParentProperty(true),
		]
		public string LowerButtonPressedImageUrl
		{
			get 
			{
				object o = this.ViewState[ LowerButtonPressedImageUrlID ];
				if ( o is string && ((string)o).Length > 0 )
					return (string)o;
				else
					return "";			
			}
			set
			{
				this.ViewState[ LowerButtonPressedImageUrlID ] = value;
			}
		}
		#endregion LowerButtonPressedImageUrl

		#region LowerButtonDisabledImageUrl
		[
		Editor( typeof( Infragistics.WebUI.Design.FilePathUIEditor ), typeof(UITypeEditor) ),
		DefaultValue(""),
		LocalizedDescriptionAttribute("LD_SpinButtons_LowerButtonDisabledImageUrl"),
		NotifyParentProperty(true),
		]
		public string LowerButtonDisabledImageUrl
		{
			get 
			{
				object o = this.ViewState[ LowerButtonDisabledImageUrlID ];
				if ( o is string && ((string)o).Length > 0 )
					return (string)o;
				else
					return "";			
			}
			set
			{
				this.ViewState[ LowerButtonDisabledImageUrlID ] = value;
			}
		}

		#endregion LowerButtonDisabledImageUrl

		#region UpperButtonImageUrl

		[
		Editor( typeof( Infragistics.WebUI.Design.FilePathUIEditor ), typeof(UITypeEditor) ),
		DefaultValue(""),
		LocalizedDescriptionAttribute("LD_SpinButtons_UpperButtonImageUrl"),
		NotifyParentProperty(true),
		]
		public string UpperButtonImageUrl
		{
			get 
			{
				object o = this.ViewState[ UpperButtonImageUrlID ];
				if ( o is string && ((string)o).Length > 0 )
					return (string)o;
				else
					return "";			
			}
			set
			{
				this.ViewState[ UpperButtonImageUrlID ] = value;
			}
		}

		#endregion UpperButtonImageUrl
		#region UpperButtonHoverImageUrl
		[
		Editor( typeof( Infragistics.WebUI.Design.FilePathUIEditor ), typeof(UITypeEditor) ),
		DefaultValue(""),
		LocalizedDescriptionAttribute("LD_SpinButtons_UpperButtonHoverImageUrl"),
		NotifyParentProperty(true),
		]
		public string UpperButtonHoverImageUrl
		{
			get 
			{
				object o = this.ViewState[ UpperButtonHoverImageUrlID ];
				if ( o is string && ((string)o).Length > 0 )
					return (string)o;
				else
					return "";			
			}
			set
			{
				this.ViewState[ UpperButtonHoverImageUrlID ] = value;
			}
		}
		#endregion UpperButtonHoverImageUrl
		#region UpperButtonPressedImageUrl

		[
		Editor( typeof( Infragistics.WebUI.Design.FilePathUIEditor ), typeof(UITypeEditor) ),
		DefaultValue(""),
		LocalizedDescriptionAttribute("LD_SpinButtons_UpperButtonPressedImageUrl"),
		NotifyParentProperty(true),
		]
		public string UpperButtonPressedImageUrl
		{
			get 
			{
				object o = this.ViewState[ UpperButtonPressedImageUrlID ];
				if ( o is string && ((string)o).Length > 0 )
					return (string)o;
				else
					return "";			
			}
			set
			{
				this.ViewState[ UpperButtonPressedImageUrlID ] = value;
			}
		}
		#endregion UpperButtonPressedImageUrl

		#region UpperButtonDisabledImageUrl
		[
		Editor( typeof( Infragistics.WebUI.Design.FilePathUIEditor ), typeof(UITypeEditor) ),
		DefaultValue(""),
		LocalizedDescriptionAttribute("LD_SpinButtons_UpperButtonDisabledImageUrl"),
		NotifyParentProperty(true),
		]
		public string UpperButtonDisabledImageUrl
		{
			get 
			{
				object o = this.ViewState[ UpperButtonDisabledImageUrlID ];
				if ( o is string && ((string)o).Length > 0 )
					return (string)o;
				else
					return "";			
			}
			set
			{
				this.ViewState[ UpperButtonDisabledImageUrlID ] = value;
			}
		}

		#endregion UpperButtonDisabledImageUrl

		#region LowerButtonTooltip
		[
		DefaultValue(""),
		LocalizedDescriptionAttribute("LD_SpinButtons_LowerButtonTooltip"),
		NotifyParentProperty(true),
		]
		public string LowerButtonTooltip
		{
			get 
			{
				object o = ViewState[ LowerButtonTooltipID ];
				if ( o is string && ((string)o).Length > 0 )
					return (string)o;
				else
					return "";			
			}
			set
			{
                ViewState[ LowerButtonTooltipID ] = value;
			}
		}
		#endregion LowerButtonTooltip

		#region UpperButtonTooltip
		[
		DefaultValue(""),
		LocalizedDescriptionAttribute("LD_SpinButtons_UpperButtonTooltip"),
		NotifyParentProperty(true),
		]
		public string UpperButtonTooltip
		{
			get 
			{
				object o = ViewState[ UpperButtonTooltipID ];
				if ( o is string && ((string)o).Length > 0 )
					return (string)o;
				else
					return "";			
			}
			set
			{
                ViewState[ UpperButtonTooltipID ] = value;
			}
		}
		#endregion UpperButtonTooltip

		#region DefaultTriangleImages
		[
		DefaultValue(DefaultTriangleImages.Normal),
		LocalizedDescriptionAttribute("LD_SpinButtons_DefaultTriangleImages"),
		NotifyParentProperty(true),
		]
		public DefaultTriangleImages DefaultTriangleImages
		{
			get 
			{
				object o = ViewState[ DefaultTriangleImagesID ];
				// Only a boxed DefaultTriangleImages counts; any other stored type falls back to
				// Normal.
				if ( o is DefaultTriangleImages )
					return (DefaultTriangleImages)o;
				else
					return DefaultTriangleImages.Normal;			
			}
			set
			{
                ViewState[ DefaultTriangleImagesID ] = value;
			}
		}
		#endregion DefaultTriangleImages
		#region Display
		[
		DefaultValue( ButtonDisplay.None ),
		LocalizedDescriptionAttribute("LD_SpinButtons_Display"),
		NotifyParentProperty(true),
		]
		public ButtonDisplay Display
		{
			get 
			{
				// A missing entry or a value of another type gives None, which HasData treats as
				// the default.
				object o = ViewState[ DisplayID ];
				if ( o is ButtonDisplay )
					return (ButtonDisplay)o;
				else
					return ButtonDisplay.None;			
			}
			set
			{
                ViewState[ DisplayID ] = value;
			}
		}

		#endregion Display
		#region Delay

		[
		DefaultValue(DefDelay),
		LocalizedDescriptionAttribute("LD_SpinButtons_Delay"),
		NotifyParentProperty(true),
		]
		public int Delay
		{
			get 
			{
				object o = ViewState[ DelayID ];
				// The setter does no range check, so any int, including zero or a negative number,
				// is stored and returned as is.
				if ( o is int )
					return (int)o;
				else
					return DefDelay;			
			}
			set
			{
                ViewState[ DelayID ] = value;
			}
		}

		#endregion Delay
		#region Delta

		[
		DefaultValue(1D),
		LocalizedDescriptionAttribute("LD_SpinButtons_Delta"),
		NotifyParentProperty(true),
		]
		public double Delta
		{
			get 
			{
				object o = ViewState[ DeltaID ];
				// Only a boxed double is accepted, so an int stored directly into the bag under
				// this key would read back as 1.
				if ( o is double )
					return (double)o;
				else
					return 1D;			
			}
			set
			{
                ViewState[ DeltaID ] = value;
			}
		}

		#endregion Delta
		#region SpeedUpRate

		[
		DefaultValue(3),
		LocalizedDescriptionAttribute("LD_SpinButtons_SpeedUpRate"),
		NotifyParentProperty(true),
		]
		public int SpeedUpRate
		{
			get 
			{
				object o = ViewState[ SpeedUpRateID ];
				// The fallback of 3 must match the DefaultValue attribute and the comparison in
				// HasData.
				if ( o is int )
					return (int)o;
				else
					return 3;			
			}
			set
			{
				// Clamps the value to the range -3 to 6 before storing it: setting 10 stores 6,
				// and setting -5 stores -3.
				if (value < -3) value = -3;
				if (value > 6) value = 6;
				ViewState[ SpeedUpRateID ] = value;
			}
		}

		#endregion SpeedUpRate
		#region SpinOnArrowKeys
		[
		DefaultValue(true),
		LocalizedDescriptionAttribute("LD_SpinButtons_SpinOnArrowKeys"),
		NotifyParentProperty(true),
		]
		public bool SpinOnArrowKeys
		{
			get 
			{
				object o = ViewState[ SpinOnArrowKeysID ];
				// The default is true, so HasData counts only a false value as a change.
				if ( o is bool )
					return (bool)o;
				else
					return true;			
			}
			set
			{
                ViewState[ SpinOnArrowKeysID ] = value;
			}
		}

		#endregion SpinOnArrowKeys
		#region SpinOnReadOnly
		[
		DefaultValue(false),
		LocalizedDescriptionAttribute("LD_SpinButtons_SpinOnReadOnly"),
		NotifyParentProperty(true),
		]
		public bool SpinOnReadOnly
		{
			get 
			{
				object o = ViewState[ SpinOnReadOnlyID ];
				if ( o is bool )
					return (bool)o;
				else
					return false;			
			}
			set
			{
                ViewState[ SpinOnReadOnlyID ] = value;
			}
		}

		#endregion SpinOnReadOnly
		#region SpinOnlyOneField

		[
		DefaultValue(false),
		LocalizedDescriptionAttribute("LD_SpinButtons_SpinOnlyOneField"),
		NotifyParentProperty(true),
		]
		public bool SpinOnlyOneField
		{
			get 
			{
				object o = ViewState[ SpinOnlyOneFieldID ];
				if ( o is bool )
					return (bool)o;
				else
					return false;			
			}
			set
			{
                ViewState[ SpinOnlyOneFieldID ] = value;
			}
		}

		#endregion SpinOnlyOneField
		#region EnsureFocus

		[
		DefaultValue(false),
		LocalizedDescriptionAttribute("LD_SpinButtons_EnsureFocus"),
		NotifyParentProperty(true),
		]
		public bool EnsureFocus
		{
			get 
			{
				object o = ViewState[ EnsureFocusID ];
				if ( o is bool )
					return (bool)o;
				else
					return false;			
			}
			set
			{
                ViewState[ EnsureFocusID ] = value;
			}
		}

		#endregion EnsureFocus

		#region Width
		[
		DefaultValue(typeof(Unit), ""),
		LocalizedDescriptionAttribute("LD_SpinButtons_Width"),
		NotifyParentProperty(true),
		]
		public Unit Width
		{
			get 
			{
				// Unit.Empty is the default, and HasData tests it with IsEmpty rather than by
				// comparing values.
				object o = ViewState[ WidthID ];
				if ( o is Unit )
					return (Unit)o;
				else
					return Unit.Empty;			
			}
			set
			{
                ViewState[ WidthID ] = value;
			}
		}

		#endregion Width
		#region ViewState

		[Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal System.Web.UI.StateBag ViewState
		{
			get
			{
				// Creates the bag on first access, with ignoreCase set to false, so the keys are
				// case-sensitive.
				if ( this.viewState == null )
				{
				    this.viewState = new StateBag(false);
					// If tracking began before the bag existed, tracking is started on the new bag
					// here, so that values set afterwards are marked dirty and included by
					// SaveViewState.
					if ( isTrackingViewState )
						((IStateManager)viewState).TrackViewState();
				}
				return this.viewState;
			}
		}

		#endregion ViewState

		#endregion Properties

		#region Ctor

		/// <summary>
		/// When trackViewState is true, tracking starts at construction, so every later property
		/// set is recorded for saving.
		/// </summary>
		internal SpinButtons( WebTextEdit owner, bool trackViewState )
		{
			this.owner = owner;
			if ( trackViewState )
				((IStateManager)this).TrackViewState();
		}
		#endregion Ctor

		#region Methods
		
		#region ToString
		public override string ToString()
		{
			// Shows only the Display value, for example "None", and none of the other settings.
			return this.Display.ToString();
		}

		#endregion ToString

		#region HasData

		internal bool HasData()
		{
			// Returns true when any property's getter gives something other than its default.
			// Because the getters are compared and not the bag's contents, a stored value equal to
			// its default still counts as no data: setting Delay to 200 leaves HasData false.
			// Delta is compared exactly with 1.
			if ( this.LowerButtonImageUrl.Length > 0 ||
				 this.LowerButtonHoverImageUrl.Length > 0 ||
				 this.LowerButtonPressedImageUrl.Length > 0 ||
				 this.LowerButtonDisabledImageUrl.Length > 0 ||

				 this.UpperButtonImageUrl.Length > 0 ||
				 this.UpperButtonHoverImageUrl.Length > 0 ||
				 this.UpperButtonPressedImageUrl.Length > 0 ||
				 this.UpperButtonDisabledImageUrl.Length > 0 ||

				 this.UpperButtonTooltip.Length > 0 || 
				 this.LowerButtonTooltip.Length > 0 || 
				 this.Delay != DefDelay ||
				 this.Delta != 1 ||
				 this.SpeedUpRate != 3 ||
				 !this.SpinOnArrowKeys ||
				 this.SpinOnReadOnly ||
				 this.SpinOnlyOneField ||
				 this.EnsureFocus ||
				 !this.Width.IsEmpty ||
				 this.DefaultTriangleImages != DefaultTriangleImages.Normal ||
				 this.Display != Infragistics.WebUI.WebDataInput.ButtonDisplay.None )
				return true;
			else
				return false;
		}
		#endregion HasData

		#region Reset

		public void Reset()
		{
			// Clears every stored value, so all getters return their defaults again. The bag
			// object itself and the tracking flag are kept.
			if ( this.viewState == null )
				return;
			this.viewState.Clear();
		}
		#endregion Reset

		#endregion Methods

		#region private members

		private WebTextEdit owner = null;
		private System.Web.UI.StateBag viewState = null;

		#endregion private members

		#region IStateManager stuff
		/// <summary>
		/// Set by TrackViewState and read by the ViewState getter when the bag is created later.
		/// </summary>
		private bool isTrackingViewState = false;
		bool System.Web.UI.IStateManager.IsTrackingViewState{ get {	return isTrackingViewState;	}}

		void System.Web.UI.IStateManager.LoadViewState(object savedState)
		{
			// A null saved state is ignored, so the bag is not created when there is nothing to
			// load. Otherwise the ViewState getter creates the bag if needed before loading into
			// it.
			if (savedState != null)
				((IStateManager)ViewState).LoadViewState(savedState);
		}

		object System.Web.UI.IStateManager.SaveViewState()
		{
			// Returns null when no property was ever read or written, because the bag was never
			// created.
			if ( this.viewState != null )
				return ((IStateManager)viewState).SaveViewState();
			else
				return null;
		}

		void System.Web.UI.IStateManager.TrackViewState()
		{
			// The flag is set even when no bag exists yet, so a bag created later still begins
			// tracking.
			isTrackingViewState = true;
			if ( viewState != null )
				((IStateManager)viewState).TrackViewState();
		}
		#endregion IStateManager stuff
	}

    /// <summary>
    /// Keeps one lazily created instance that holds the ResourceManager used for every lookup.
    /// </summary>
    internal sealed class SR
    {
        #region Main Code

        private static SR loader;

        private System.Resources.ResourceManager resources;

        private SR()
        {
            // Looks up resources named "Strings" under this namespace, in the assembly that
            // defines SR.
            this.resources = new System.Resources.ResourceManager("Infragistics.WebUI.WebDataInput.Strings", base.GetType().Assembly);

        }

        private static SR GetLoader()
        {
            // Double-checked locking: the outer test avoids taking the lock once the instance
            // exists, and the inner test stops two threads that both passed the outer test from
            // each creating an instance.
            if (SR.loader == null)
            {
                lock (typeof(SR))
                {
                    if (SR.loader == null)
                    {
                        SR.loader = new SR();
                    }
                }
            }
            return SR.loader;
        }

        public static string GetString(string name)
        {
            // The shorter overloads all pass a null culture and forward to the four-argument
            // overload, which does the lookup.
            return SR.GetString((System.Globalization.CultureInfo)null, name);
        }

        public static string GetString(string name, params object[] args)
        {
            return SR.GetString((System.Globalization.CultureInfo)null, name, args);
        }

        public static string GetString(System.Globalization.CultureInfo culture, string name)
        {
            return SR.GetString(culture, name, (object[])null);
        }

        public static string GetString(System.Globalization.CultureInfo culture, string name, params object[] args)
        {

            SR sys = SR.GetLoader();
            if (sys == null)
            {
                return null;
            }

            // With a null culture, ResourceManager uses the current UI culture, and it returns
            // null for a name it cannot find.
            string res = sys.resources.GetString(name, culture);

            // Formatting happens only when arguments are given, so a resource containing braces is
            // returned unchanged when no arguments are passed.
            if (args != null && args.Length > 0)
            {
                return string.Format(res, args);
            }
            return res;
        }

        #endregion Main Code

    }

    [AttributeUsageAttribute((AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.ReturnValue), AllowMultiple = false, Inherited = true)]
    internal sealed class LocalizedCategoryAttribute : CategoryAttribute
    {

        public LocalizedCategoryAttribute(string category)
            : base(category)
        {
        }

        /// <summary>
        /// The base CategoryAttribute calls this with the constructor argument, so that argument
        /// serves as a resource name in SR's resources.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            return SR.GetString(value);
        }
    }

    [AttributeUsageAttribute((AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.ReturnValue), AllowMultiple = false, Inherited = true)]
    internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Ensures the resource lookup runs only once; later reads return the stored result.
        /// </summary>
        private bool loaded = false;

        public LocalizedDescriptionAttribute(string description)
            : base(description)
        {
        }

        public override string Description
        {
            get
            {
                if (!loaded)
                {
                    loaded = true;
                    // Replaces the stored key with the looked-up text. If the name is not found,
                    // the stored description becomes null.
                    DescriptionValue = SR.GetString(base.Description);
                }
                return base.Description;
            }
        }
    }
}
