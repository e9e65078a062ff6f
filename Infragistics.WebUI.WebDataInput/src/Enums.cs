using System;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Where a button is drawn beside the text field.
	/// </summary>
	public enum ButtonDisplay
	{
		None,
		OnLeft,
		OnRight,
	}

	/// <summary>
	/// The shape drawn on a button that has no image: a triangle of 1 to 7 steps, or an arrow.
	/// </summary>
	public enum DefaultTriangleImages
	{
		None,
		Smallest,
		Smaller,
		Small,
		Normal,
		Large,
		Larger,
		Largest,
		Arrow,
		ArrowSmall,
		ArrowSmallest,
	}

	/// <summary>
	/// What the text field selects when it gets the focus.
	/// </summary>
	public enum SelectionOnFocus
	{
		NotSet,
		SelectAll,
		CaretToBeginning,
		CaretToEnd,
	}

	/// <summary>
	/// A set of button styles that the editor can take.
	/// </summary>
	public enum StylePreset
	{
		NoChange,
		WindowsXPBlue,
	}

	/// <summary>
	/// The arguments of ValueChange. Cancel keeps the value held before the post.
	/// </summary>
	public class ValueChangeEventArgs : EventArgs
	{
		private object newValue, oldValue;
		private bool cancel;

		public ValueChangeEventArgs( object newValue, object oldValue )
		{
			this.newValue = newValue;
			this.oldValue = oldValue;
		}

		public object NewValue { get { return this.newValue; } }

		public object OldValue { get { return this.oldValue; } }

		public bool Cancel
		{
			get { return this.cancel; }
			set { this.cancel = value; }
		}
	}

	public delegate void ValueChangeHandler( object sender, ValueChangeEventArgs e );

	public delegate void CustomButtonPressHandler( object sender, EventArgs e );

	public delegate void EnterKeyPressHandler( object sender, EventArgs e );
}
