/*
 * Description attribute whose constructor argument is a resource key. The first read of
 * Description replaces the stored key with the text SR returns for it.
 */
using System;
using System.ComponentModel;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Specifies a description for a property or event.
	/// This class is a version of DescriptionAttribute which will support localization of the description.
	/// </summary>
	/// This class cannot be overridden.
	/// <remarks>
	/// <para class="body">This attribute specifies a textual description for a class, property, or event, as it will be displayed by a user interface dialog box. </para>
	/// </remarks>
	[AttributeUsage(
		AttributeTargets.All,
		AllowMultiple=false, Inherited=true)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		
		/// <summary>
		/// Set on the first read so the lookup happens only once per instance. After that,
		/// DescriptionValue holds the localized text, not the key.
		/// </summary>
		private bool loaded = false;

		/// <summary>
		/// Constructor taking the description as acceptable value
		/// </summary>
		/// <param name="description">The description of property or event.</param>
		public LocalizedDescriptionAttribute(string description) : base(description)
		{
		}

		/// <summary>
		/// Overriden method to return the localized value of the description.
		/// </summary>
		public override string Description
		{
			get
			{
				if (false == this.loaded)
				{
					this.loaded = true;
					// Writing DescriptionValue changes what base.Description returns, so the line
					// below yields the localized text.
					this.DescriptionValue = SR.GetString(base.Description);
				}
				return base.Description;
			}
		}
	}
}
