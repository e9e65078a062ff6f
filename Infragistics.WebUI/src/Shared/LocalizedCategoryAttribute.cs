/*
 * Category attribute whose constructor argument is a resource key rather than display text.
 * CategoryAttribute calls GetLocalizedString the first time Category is read and shows the
 * returned text. A key such as LC_Appearance on the panel's properties is therefore replaced by
 * its localized name. If the lookup returns null, the key itself is shown.
 */
using System;
using System.ComponentModel;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Specifies the name of the category in which to group the property or event when displayed in a control designed to categorize Properties and Events, such as the Properties window.
	/// This class is a version of CategoryAttribute which supports localization.
	/// </summary>
	/// <remarks>
	/// <para class="body">The setting of this attribute cannot be overridden in a derived class.</para>
	/// </remarks>
	[AttributeUsage(
		AttributeTargets.All,
		AllowMultiple=false, Inherited=true)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		/// <summary>
		/// Constructor taking the category name as acceptable value
		/// </summary>
		/// <param name="category">The name of the category.</param>
		public LocalizedCategoryAttribute(string category) : base(category)
		{
		}
		
		/// <summary>
		/// Overriden method to return the localized value of the string category value.
		/// </summary>
		/// <param name="value">String to localize.</param>
		/// <returns>The localized version of string.</returns>
		protected override string GetLocalizedString(string value)
		{
			// The base class caches this result, so the lookup runs once per attribute instance.
			return SR.GetString(value);
		}
	}
}
