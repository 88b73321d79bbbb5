using System;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.SupportDialogs.FilterUIProvider
{
	#region FilterTool

	/// <summary>
	/// An item of the filter menu. The provider turns each tool into a tool of its popup menu.
	/// </summary>
	public abstract class FilterTool : IDisposable
	{
		#region Private Members

		private string id;
		private string displayText;
		private bool enabled = true;
		private bool isChecked;
		private bool isFirstInGroup;
		private AppearanceBase appearance;
		private AppearanceBase hotTrackAppearance;
		private AppearanceBase checkedAppearance;
		private bool disposed;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates a tool with the given id (the key of the menu item) and the text shown for it.
		/// </summary>
		protected FilterTool(string id, string displayText)
		{
			this.id = id;
			this.displayText = displayText;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Returns the id of the tool, used as the key of its menu item.
		/// </summary>
		public string Id
		{
			get { return this.id; }
		}

		/// <summary>
		/// Returns or sets the text shown for the tool.
		/// </summary>
		public string DisplayText
		{
			get { return this.displayText; }
			set { this.displayText = value; }
		}

		/// <summary>
		/// Returns or sets whether the tool can be used.
		/// </summary>
		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		/// <summary>
		/// Returns or sets whether the tool is shown checked (it stands for the current filter).
		/// </summary>
		public bool Checked
		{
			get { return this.isChecked; }
			set { this.isChecked = value; }
		}

		/// <summary>
		/// Returns or sets whether a separator is drawn before the tool.
		/// </summary>
		public bool IsFirstInGroup
		{
			get { return this.isFirstInGroup; }
			set { this.isFirstInGroup = value; }
		}

		/// <summary>
		/// Returns the appearance of the tool.
		/// </summary>
		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearance == null)
					this.appearance = new Infragistics.Win.Appearance();

				return this.appearance;
			}
		}

		/// <summary>
		/// Returns whether an <see cref="Appearance"/> has been created.
		/// </summary>
		public bool HasAppearance
		{
			get { return this.appearance != null; }
		}

		/// <summary>
		/// Returns the appearance of the tool while the mouse is over it.
		/// </summary>
		public AppearanceBase HotTrackAppearance
		{
			get
			{
				if (this.hotTrackAppearance == null)
					this.hotTrackAppearance = new Infragistics.Win.Appearance();

				return this.hotTrackAppearance;
			}
		}

		/// <summary>
		/// Returns whether a <see cref="HotTrackAppearance"/> has been created.
		/// </summary>
		public bool HasHotTrackAppearance
		{
			get { return this.hotTrackAppearance != null; }
		}

		/// <summary>
		/// Returns the appearance of the tool while it is checked.
		/// </summary>
		public AppearanceBase CheckedAppearance
		{
			get
			{
				if (this.checkedAppearance == null)
					this.checkedAppearance = new Infragistics.Win.Appearance();

				return this.checkedAppearance;
			}
		}

		/// <summary>
		/// Returns whether a <see cref="CheckedAppearance"/> has been created.
		/// </summary>
		public bool HasCheckedAppearance
		{
			get { return this.checkedAppearance != null; }
		}

		#endregion // Properties

		#region Dispose

		/// <summary>
		/// Releases the tool's appearances.
		/// </summary>
		public void Dispose()
		{
			if (this.disposed)
				return;

			this.disposed = true;
			this.OnDispose();
			this.appearance = null;
			this.hotTrackAppearance = null;
			this.checkedAppearance = null;
		}

		/// <summary>
		/// Invoked when the tool is disposed.
		/// </summary>
		protected virtual void OnDispose()
		{
		}

		#endregion // Dispose

		/// <summary>
		/// Returns the display text of the tool.
		/// </summary>
		public override string ToString()
		{
			return this.displayText ?? this.id ?? string.Empty;
		}
	}

	#endregion // FilterTool

	#region FilterMenuTool

	/// <summary>
	/// A submenu of the filter menu holding other tools.
	/// </summary>
	public class FilterMenuTool : FilterTool
	{
		private List<FilterTool> tools = new List<FilterTool>();

		/// <summary>
		/// Creates a submenu with the given id and text.
		/// </summary>
		public FilterMenuTool(string id, string displayText)
			: base(id, displayText)
		{
		}

		/// <summary>
		/// Returns the tools of the submenu, in order.
		/// </summary>
		public IList<FilterTool> Tools
		{
			get { return this.tools; }
		}

		/// <summary>
		/// Disposes the tools of the submenu.
		/// </summary>
		protected override void OnDispose()
		{
			foreach (FilterTool tool in this.tools)
				tool.Dispose();

			this.tools.Clear();
		}
	}

	#endregion // FilterMenuTool

	#region FilterButtonTool

	/// <summary>
	/// A button of the filter menu. Clicking it raises <see cref="UltraGridFilterUIProvider.ButtonToolClick"/>.
	/// </summary>
	public class FilterButtonTool : FilterTool
	{
		/// <summary>
		/// Creates a button with the given id and text.
		/// </summary>
		public FilterButtonTool(string id, string displayText)
			: base(id, displayText)
		{
		}
	}

	#endregion // FilterButtonTool

	#region FilterOperandTool

	/// <summary>
	/// A button that filters the column by a special operand (Today, This Month, Quarter 1, ...).
	/// </summary>
	public class FilterOperandTool : FilterButtonTool
	{
		private SpecialFilterOperand operand;

		/// <summary>
		/// Creates a button with the given id and text that filters by the given operand.
		/// </summary>
		public FilterOperandTool(string id, string displayText, SpecialFilterOperand operand)
			: base(id, displayText)
		{
			this.operand = operand;
		}

		/// <summary>
		/// Returns the operand the column is compared to ('equals').
		/// </summary>
		public SpecialFilterOperand Operand
		{
			get { return this.operand; }
		}
	}

	#endregion // FilterOperandTool

	#region FilterCustomButtonTool

	/// <summary>
	/// A button that clears the filter or opens the custom filter dialog with an operator.
	/// </summary>
	public class FilterCustomButtonTool : FilterButtonTool
	{
		private CustomFilterButtonType buttonType;

		/// <summary>
		/// Creates a button with the given id and text and the given action.
		/// </summary>
		public FilterCustomButtonTool(string id, string displayText, CustomFilterButtonType buttonType)
			: base(id, displayText)
		{
			this.buttonType = buttonType;
		}

		/// <summary>
		/// Returns the action of the button.
		/// </summary>
		public CustomFilterButtonType ButtonType
		{
			get { return this.buttonType; }
		}
	}

	#endregion // FilterCustomButtonTool

	#region FilterTreeTool

	/// <summary>
	/// The tree of check boxes listing the values of the column.
	/// </summary>
	public class FilterTreeTool : FilterTool
	{
		private DateHierarchyLevel dateHierarchyLevel = DateHierarchyLevel.Default;

		/// <summary>
		/// Creates the tree tool.
		/// </summary>
		public FilterTreeTool()
			: base("FilterTree", string.Empty)
		{
		}

		/// <summary>
		/// Returns or sets the deepest level of the date hierarchy shown for DateTime columns;
		/// Default takes it from the provider's tree settings.
		/// </summary>
		public DateHierarchyLevel DateHierarchyLevel
		{
			get { return this.dateHierarchyLevel; }
			set { this.dateHierarchyLevel = value; }
		}
	}

	#endregion // FilterTreeTool
}
