using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>The settings that the tree's nodes and the menu's items share.</summary>
	public abstract class NavItemBase : KeyedObjectBase
	{
		private Infragistics.WebUI.Shared.Style style;

		protected NavItemBase()
		{
		}

		protected NavItemBase(string text, object tag)
		{
			Text = text;
			Tag = tag;
		}

		public string Text { get; set; }
		public object Tag { get; set; }
		public object DataKey { get; set; }
		public string DataPath { get; set; }
		public string TargetUrl { get; set; }
		public string TargetFrame { get; set; }
		public string ImageUrl { get; set; }
		public string CssClass { get; set; }
		public bool Checked { get; set; }
		[DefaultValue(true)]
		public bool Enabled { get; set; } = true;

		/// <summary>The own style, over the control's styles; it tracks its view state from the start, so that SaveShared keeps all of it.</summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public Infragistics.WebUI.Shared.Style Style
		{
			get { return style ?? (style = new Infragistics.WebUI.Shared.Style(true)); }
		}

		/// <summary>The count of shared settings at the start of the view state that SaveShared writes.</summary>
		protected const int Shared = 12;

		/// <summary>The shared settings, the style's view state (null when it was never made), then the given ones, as view state.</summary>
		protected object[] SaveShared(params object[] own)
		{
			object[] state = { Text, Tag, DataKey, DataPath, TargetUrl, TargetFrame, ImageUrl, CssClass, Checked, Enabled, Key,
				style == null ? null : ((IStateManager)style).SaveViewState() };
			Array.Resize(ref state, Shared + own.Length);
			own.CopyTo(state, Shared);
			return state;
		}

		/// <summary>Takes the shared settings from the view state that SaveShared wrote.</summary>
		protected void LoadShared(object[] s)
		{
			Text = (string)s[0];
			Tag = s[1];
			DataKey = s[2];
			DataPath = (string)s[3];
			TargetUrl = (string)s[4];
			TargetFrame = (string)s[5];
			ImageUrl = (string)s[6];
			CssClass = (string)s[7];
			Checked = (bool)s[8];
			Enabled = (bool)s[9];
			Key = (string)s[10];
			if (s[11] != null)
			{
				((IStateManager)Style).LoadViewState(s[11]);
			}
		}
	}

	/// <summary>Walks nodes or items depth first, parents before their children, from just after startAfter when it is given.</summary>
	public abstract class NavEnumerator : IEnumerator
	{
		private ArrayList list = new ArrayList();
		private int position = -1;

		protected NavEnumerator(IEnumerable level, Func<object, IEnumerable> children, object startAfter)
		{
			Fill(level, children);
			if (startAfter != null)
			{
				position = list.IndexOf(startAfter);
			}
		}

		private void Fill(IEnumerable level, Func<object, IEnumerable> children)
		{
			foreach (object item in level)
			{
				list.Add(item);
				IEnumerable below = children(item);
				if (below != null)
				{
					Fill(below, children);
				}
			}
		}

		public object Current
		{
			get { return list[position]; }
		}

		public bool MoveNext()
		{
			return ++position < list.Count;
		}

		public void Reset()
		{
			position = -1;
		}
	}
}
