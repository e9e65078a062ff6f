using System.Resources;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// The grid's strings, read from its Strings resources.
	/// </summary>
	internal sealed class SR
	{
		private static readonly ResourceManager resources = new ResourceManager( "Infragistics.WebUI.UltraWebGrid.Strings", typeof( SR ).Assembly );

		public static string GetString( string name )
		{
			return resources.GetString( name ) ?? string.Empty;
		}
	}

	/// <summary>
	/// A property's category, read from the grid's strings.
	/// </summary>
	[System.AttributeUsage( System.AttributeTargets.All )]
	internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
	{
		public LocalizedCategoryAttribute( string category ) : base( category )
		{
		}

		protected override string GetLocalizedString( string value )
		{
			return SR.GetString( value );
		}
	}

	/// <summary>
	/// A property's description, read from the grid's strings.
	/// </summary>
	[System.AttributeUsage( System.AttributeTargets.All )]
	internal sealed class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
	{
		public LocalizedDescriptionAttribute( string description ) : base( description )
		{
		}

		public override string Description
		{
			get { return SR.GetString( DescriptionValue ); }
		}
	}
}
