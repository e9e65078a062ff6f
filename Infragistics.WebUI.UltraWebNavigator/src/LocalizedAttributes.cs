using System;
using System.ComponentModel;

namespace Infragistics.WebUI.UltraWebNavigator {
	/// <summary>
	/// Category shown in the property grid, whose text is looked up through SR using the category
	/// name as the resource key.
	/// </summary>
	[ AttributeUsage( AttributeTargets.All, AllowMultiple=false, Inherited=true) ]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute 
	{
		public LocalizedCategoryAttribute(string category) : base(category) 
		{
		}

		/// <summary>
		/// The base attribute calls this to translate the name. An unknown key comes back
		/// unchanged.
		/// </summary>
		protected override string GetLocalizedString(string value) 
		{
			return SR.GetString(value);
		}
	}

	/// <summary>
	/// Description whose text is looked up through SR the first time it is read, using the
	/// constructor argument as the resource key.
	/// </summary>
	[ AttributeUsage( AttributeTargets.All, AllowMultiple=false, Inherited=true) ]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute 
	{
		private bool loaded = false;

		public LocalizedDescriptionAttribute(string description) : base(description) 
		{
		}

		public override string Description
		{ 
			get 
			{
				// Translates only once. Later reads return the stored result, so the lookup does
				// not run again on every property-grid refresh.
				if (!this.loaded) 
				{
					// The flag is set before the lookup, so if the lookup throws, it is not
					// retried on the next read.
					this.loaded = true;
					this.DescriptionValue = SR.GetString(base.Description);
				}
				return base.Description; 
			}
		}
	}

}
