// Stand-in for the calculation component's interfaces that the grid names. That component is not
// part of this code and can't be had; a page that has none of its managers leaves the grid alone.
namespace Infragistics.WebUI.CalcEngine
{
	/// <summary>
	/// A control whose values a calculation manager can use.
	/// </summary>
	public interface IUltraCalcParticipant
	{
	}

	/// <summary>
	/// A calculation manager on the page, which participants register with.
	/// </summary>
	public interface IUltraCalcManager
	{
		void AddParticipant( IUltraCalcParticipant participant );
	}
}
