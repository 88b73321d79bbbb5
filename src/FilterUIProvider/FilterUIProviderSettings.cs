using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.SupportDialogs.FilterUIProvider
{
	#region FilterUIProviderSettingsBase

	/// <summary>
	/// The base of the settings objects of the <see cref="UltraGridFilterUIProvider"/>: it tells the provider of each change.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class FilterUIProviderSettingsBase : IDisposable
	{
		/// <summary>
		/// Raised when a property of the settings has changed.
		/// </summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		/// <summary>
		/// Raises <see cref="SubObjectPropChanged"/> for the given property.
		/// </summary>
		protected void NotifyPropChange(PropertyIds propertyId)
		{
			if (this.SubObjectPropChanged != null)
				this.SubObjectPropChanged(new PropChangeInfo(this, propertyId, null));
		}

		/// <summary>
		/// Returns an appearance created on first use; its creation is told to the provider, which hands it on.
		/// </summary>
		protected AppearanceBase GetAppearance(ref AppearanceBase appearance, PropertyIds propertyId)
		{
			if (appearance == null)
			{
				appearance = new Infragistics.Win.Appearance();
				this.NotifyPropChange(propertyId);
			}

			return appearance;
		}

		/// <summary>
		/// Sets an appearance and tells the provider (a reset to null is not told: reading the property would create a new one).
		/// </summary>
		protected void SetAppearance(ref AppearanceBase appearance, AppearanceBase value, PropertyIds propertyId)
		{
			if (appearance == value)
				return;

			appearance = value;
			if (value != null)
				this.NotifyPropChange(propertyId);
		}

		/// <summary>
		/// Returns whether any property differs from its default.
		/// </summary>
		public abstract bool ShouldSerialize();

		/// <summary>
		/// Resets every property to its default.
		/// </summary>
		public abstract void Reset();

		/// <summary>
		/// Releases the appearances of the settings.
		/// </summary>
		public virtual void Dispose()
		{
			this.SubObjectPropChanged = null;
			this.Reset();
		}

		/// <summary>
		/// Returns an empty string, so that the property grid shows no text for the object.
		/// </summary>
		public override string ToString()
		{
			return string.Empty;
		}
	}

	#endregion // FilterUIProviderSettingsBase

	#region FilterUIProviderMenuSettings

	/// <summary>
	/// The settings that control the look of the filter menu.
	/// </summary>
	public class FilterUIProviderMenuSettings : FilterUIProviderSettingsBase
	{
		private AppearanceBase appearance;
		private AppearanceBase checkedAppearance;
		private AppearanceBase hotTrackAppearance;
		private AppearanceBase iconAreaAppearance;
		private AppearanceBase toolAppearance;
		private ImageList imageList;
		private Size imageSize = DefaultImageSize;
		private bool rightAlignedMenus;

		private static readonly Size DefaultImageSize = new Size(16, 16);

		/// <summary>
		/// Returns or sets the appearance of the menu.
		/// </summary>
		public AppearanceBase Appearance
		{
			get { return this.GetAppearance(ref this.appearance, PropertyIds.MenuAppearance); }
			set { this.SetAppearance(ref this.appearance, value, PropertyIds.MenuAppearance); }
		}

		/// <summary>
		/// Returns or sets the appearance of the checked items (those that stand for the current filter).
		/// </summary>
		public AppearanceBase CheckedAppearance
		{
			get { return this.GetAppearance(ref this.checkedAppearance, PropertyIds.CheckedAppearance); }
			set { this.SetAppearance(ref this.checkedAppearance, value, PropertyIds.CheckedAppearance); }
		}

		/// <summary>
		/// Returns or sets the appearance of the item under the mouse.
		/// </summary>
		public AppearanceBase HotTrackAppearance
		{
			get { return this.GetAppearance(ref this.hotTrackAppearance, PropertyIds.HotTrackAppearance); }
			set { this.SetAppearance(ref this.hotTrackAppearance, value, PropertyIds.HotTrackAppearance); }
		}

		/// <summary>
		/// Returns or sets the appearance of the icon area at the left of the menu.
		/// </summary>
		public AppearanceBase IconAreaAppearance
		{
			get { return this.GetAppearance(ref this.iconAreaAppearance, PropertyIds.IconAreaAppearance); }
			set { this.SetAppearance(ref this.iconAreaAppearance, value, PropertyIds.IconAreaAppearance); }
		}

		/// <summary>
		/// Returns or sets the appearance of the items of the menu.
		/// </summary>
		public AppearanceBase ToolAppearance
		{
			get { return this.GetAppearance(ref this.toolAppearance, PropertyIds.ToolAppearance); }
			set { this.SetAppearance(ref this.toolAppearance, value, PropertyIds.ToolAppearance); }
		}

		/// <summary>
		/// Returns or sets the images the items of the menu can use.
		/// </summary>
		[DefaultValue(null)]
		public ImageList ImageList
		{
			get { return this.imageList; }
			set
			{
				if (this.imageList == value)
					return;

				this.imageList = value;
				this.NotifyPropChange(PropertyIds.ImageList);
			}
		}

		/// <summary>
		/// Returns or sets the size of the images of the menu items.
		/// </summary>
		public Size ImageSize
		{
			get { return this.imageSize; }
			set
			{
				if (this.imageSize == value)
					return;

				this.imageSize = value;
				this.NotifyPropChange(PropertyIds.ImageSize);
			}
		}

		/// <summary>
		/// Returns or sets whether the items of the menu are right aligned (for right-to-left languages).
		/// </summary>
		[DefaultValue(false)]
		public bool RightAlignedMenus
		{
			get { return this.rightAlignedMenus; }
			set
			{
				if (this.rightAlignedMenus == value)
					return;

				this.rightAlignedMenus = value;
				this.NotifyPropChange(PropertyIds.RightAlignedMenus);
			}
		}

		internal bool ShouldSerializeAppearance() { return this.appearance != null; }
		internal bool ShouldSerializeCheckedAppearance() { return this.checkedAppearance != null; }
		internal bool ShouldSerializeHotTrackAppearance() { return this.hotTrackAppearance != null; }
		internal bool ShouldSerializeIconAreaAppearance() { return this.iconAreaAppearance != null; }
		internal bool ShouldSerializeToolAppearance() { return this.toolAppearance != null; }
		internal bool ShouldSerializeImageList() { return this.imageList != null; }
		internal bool ShouldSerializeImageSize() { return this.imageSize != DefaultImageSize; }
		internal bool ShouldSerializeRightAlignedMenus() { return this.rightAlignedMenus; }

		/// <summary>
		/// Returns whether any property differs from its default.
		/// </summary>
		public override bool ShouldSerialize()
		{
			return this.ShouldSerializeAppearance() || this.ShouldSerializeCheckedAppearance() ||
				this.ShouldSerializeHotTrackAppearance() || this.ShouldSerializeIconAreaAppearance() ||
				this.ShouldSerializeToolAppearance() || this.ShouldSerializeImageList() ||
				this.ShouldSerializeImageSize() || this.ShouldSerializeRightAlignedMenus();
		}

		/// <summary>
		/// Resets every property to its default.
		/// </summary>
		public override void Reset()
		{
			this.Appearance = null;
			this.CheckedAppearance = null;
			this.HotTrackAppearance = null;
			this.IconAreaAppearance = null;
			this.ToolAppearance = null;
			this.ImageList = null;
			this.ImageSize = DefaultImageSize;
			this.RightAlignedMenus = false;
		}
	}

	#endregion // FilterUIProviderMenuSettings

	#region FilterUIProviderTreeSettings

	/// <summary>
	/// The settings of the tree of values in the filter menu. Each property is handed to the tree of the same name.
	/// </summary>
	public class FilterUIProviderTreeSettings : FilterUIProviderSettingsBase
	{
		private const int DefaultIndent = -1;
		private const int DefaultExpansionIndicatorPadding = -1;

		private AppearanceBase appearance;
		private DefaultableBoolean drawsFocusRect = DefaultableBoolean.Default;
		private Color expansionIndicatorColor = Color.Empty;
		private Image expansionIndicatorImageCollapsed;
		private Image expansionIndicatorImageCollapsedHotTracked;
		private Image expansionIndicatorImageExpanded;
		private Image expansionIndicatorImageExpandedHotTracked;
		private int expansionIndicatorPadding = DefaultExpansionIndicatorPadding;
		private Size expansionIndicatorSize = Size.Empty;
		private DefaultableBoolean hideExpansionIndicators = DefaultableBoolean.Default;
		private bool hideSelection = true;
		private int indent = DefaultIndent;
		private Color nodeConnectorColor = Color.Empty;
		private bool showLines = true;
		private bool showRootLines = true;
		private DateHierarchyLevel dateHierarchyLevel = DateHierarchyLevel.Default;

		/// <summary>Returns or sets the appearance of the tree.</summary>
		public AppearanceBase Appearance
		{
			get { return this.GetAppearance(ref this.appearance, PropertyIds.TreeAppearance); }
			set { this.SetAppearance(ref this.appearance, value, PropertyIds.TreeAppearance); }
		}

		/// <summary>Returns whether <see cref="Appearance"/> has been created.</summary>
		public bool HasAppearance
		{
			get { return this.appearance != null; }
		}

		/// <summary>Returns or sets whether the tree draws a focus rectangle around the active node.</summary>
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean DrawsFocusRect
		{
			get { return this.drawsFocusRect; }
			set { this.Set(ref this.drawsFocusRect, value, PropertyIds.DrawsFocusRect); }
		}

		/// <summary>Returns or sets the colour of the expansion indicators.</summary>
		public Color ExpansionIndicatorColor
		{
			get { return this.expansionIndicatorColor; }
			set { this.Set(ref this.expansionIndicatorColor, value, PropertyIds.ExpansionIndicatorColor); }
		}

		/// <summary>Returns or sets the image of a collapsed node's expansion indicator.</summary>
		[DefaultValue(null)]
		public Image ExpansionIndicatorImageCollapsed
		{
			get { return this.expansionIndicatorImageCollapsed; }
			set { this.Set(ref this.expansionIndicatorImageCollapsed, value, PropertyIds.ExpansionIndicatorImageCollapsed); }
		}

		/// <summary>Returns or sets the image of a collapsed node's expansion indicator under the mouse.</summary>
		[DefaultValue(null)]
		public Image ExpansionIndicatorImageCollapsedHotTracked
		{
			get { return this.expansionIndicatorImageCollapsedHotTracked; }
			set { this.Set(ref this.expansionIndicatorImageCollapsedHotTracked, value, PropertyIds.ExpansionIndicatorImageCollapsedHotTracked); }
		}

		/// <summary>Returns or sets the image of an expanded node's expansion indicator.</summary>
		[DefaultValue(null)]
		public Image ExpansionIndicatorImageExpanded
		{
			get { return this.expansionIndicatorImageExpanded; }
			set { this.Set(ref this.expansionIndicatorImageExpanded, value, PropertyIds.ExpansionIndicatorImageExpanded); }
		}

		/// <summary>Returns or sets the image of an expanded node's expansion indicator under the mouse.</summary>
		[DefaultValue(null)]
		public Image ExpansionIndicatorImageExpandedHotTracked
		{
			get { return this.expansionIndicatorImageExpandedHotTracked; }
			set { this.Set(ref this.expansionIndicatorImageExpandedHotTracked, value, PropertyIds.ExpansionIndicatorImageExpandedHotTracked); }
		}

		/// <summary>Returns or sets the space around the expansion indicators (-1: the tree's default).</summary>
		[DefaultValue(DefaultExpansionIndicatorPadding)]
		public int ExpansionIndicatorPadding
		{
			get { return this.expansionIndicatorPadding; }
			set { this.Set(ref this.expansionIndicatorPadding, value, PropertyIds.ExpansionIndicatorPadding); }
		}

		/// <summary>Returns or sets the size of the expansion indicators (empty: the default size).</summary>
		public Size ExpansionIndicatorSize
		{
			get { return this.expansionIndicatorSize; }
			set { this.Set(ref this.expansionIndicatorSize, value, PropertyIds.ExpansionIndicatorSize); }
		}

		/// <summary>Returns or sets whether the expansion indicators are hidden.</summary>
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean HideExpansionIndicators
		{
			get { return this.hideExpansionIndicators; }
			set { this.Set(ref this.hideExpansionIndicators, value, PropertyIds.HideExpansionIndicators); }
		}

		/// <summary>Returns or sets whether the selection is hidden while the tree has no focus.</summary>
		[DefaultValue(true)]
		public bool HideSelection
		{
			get { return this.hideSelection; }
			set { this.Set(ref this.hideSelection, value, PropertyIds.HideSelection); }
		}

		/// <summary>Returns or sets how far child nodes are indented (-1: the tree's default).</summary>
		[DefaultValue(DefaultIndent)]
		public int Indent
		{
			get { return this.indent; }
			set { this.Set(ref this.indent, value, PropertyIds.Indent); }
		}

		/// <summary>Returns or sets the colour of the lines between the nodes.</summary>
		public Color NodeConnectorColor
		{
			get { return this.nodeConnectorColor; }
			set { this.Set(ref this.nodeConnectorColor, value, PropertyIds.NodeConnectorColor); }
		}

		/// <summary>Returns or sets whether lines are drawn between the nodes.</summary>
		[DefaultValue(true)]
		public bool ShowLines
		{
			get { return this.showLines; }
			set { this.Set(ref this.showLines, value, PropertyIds.ShowLines); }
		}

		/// <summary>Returns or sets whether lines are drawn between the root nodes.</summary>
		[DefaultValue(true)]
		public bool ShowRootLines
		{
			get { return this.showRootLines; }
			set { this.Set(ref this.showRootLines, value, PropertyIds.ShowRootLines); }
		}

		/// <summary>
		/// Returns or sets the deepest level of the date hierarchy shown for DateTime columns; Default means Day.
		/// A <see cref="FilterTreeTool"/> can set its own.
		/// </summary>
		[DefaultValue(DateHierarchyLevel.Default)]
		public DateHierarchyLevel DateHierarchyLevel
		{
			get { return this.dateHierarchyLevel; }
			set { this.Set(ref this.dateHierarchyLevel, value, PropertyIds.DateHierarchyLevel); }
		}

		internal bool ShouldSerializeAppearance() { return this.appearance != null; }
		internal bool ShouldSerializeDateHierarchyLevel() { return this.dateHierarchyLevel != DateHierarchyLevel.Default; }

		private void Set<T>(ref T field, T value, PropertyIds propertyId)
		{
			if (object.Equals(field, value))
				return;

			field = value;
			this.NotifyPropChange(propertyId);
		}

		/// <summary>
		/// Returns whether any property differs from its default.
		/// </summary>
		public override bool ShouldSerialize()
		{
			return this.ShouldSerializeAppearance() || this.ShouldSerializeDateHierarchyLevel() ||
				this.drawsFocusRect != DefaultableBoolean.Default || this.expansionIndicatorColor != Color.Empty ||
				this.expansionIndicatorImageCollapsed != null || this.expansionIndicatorImageCollapsedHotTracked != null ||
				this.expansionIndicatorImageExpanded != null || this.expansionIndicatorImageExpandedHotTracked != null ||
				this.expansionIndicatorPadding != DefaultExpansionIndicatorPadding || this.expansionIndicatorSize != Size.Empty ||
				this.hideExpansionIndicators != DefaultableBoolean.Default || !this.hideSelection || this.indent != DefaultIndent ||
				this.nodeConnectorColor != Color.Empty || !this.showLines || !this.showRootLines;
		}

		/// <summary>
		/// Resets every property to its default.
		/// </summary>
		public override void Reset()
		{
			this.Appearance = null;
			this.DrawsFocusRect = DefaultableBoolean.Default;
			this.ExpansionIndicatorColor = Color.Empty;
			this.ExpansionIndicatorImageCollapsed = null;
			this.ExpansionIndicatorImageCollapsedHotTracked = null;
			this.ExpansionIndicatorImageExpanded = null;
			this.ExpansionIndicatorImageExpandedHotTracked = null;
			this.ExpansionIndicatorPadding = DefaultExpansionIndicatorPadding;
			this.ExpansionIndicatorSize = Size.Empty;
			this.HideExpansionIndicators = DefaultableBoolean.Default;
			this.HideSelection = true;
			this.Indent = DefaultIndent;
			this.NodeConnectorColor = Color.Empty;
			this.ShowLines = true;
			this.ShowRootLines = true;
			this.DateHierarchyLevel = DateHierarchyLevel.Default;
		}
	}

	#endregion // FilterUIProviderTreeSettings

	#region FilterUIProviderButtonSettings

	/// <summary>
	/// The settings of the 'OK' and 'Cancel' buttons at the bottom of the filter menu.
	/// </summary>
	public class FilterUIProviderButtonSettings : FilterUIProviderSettingsBase
	{
		private bool showOkCancel = true;
		private AppearanceBase okAppearance;
		private AppearanceBase okHotTrackAppearance;
		private AppearanceBase okPressedAppearance;
		private AppearanceBase cancelAppearance;
		private AppearanceBase cancelHotTrackAppearance;
		private AppearanceBase cancelPressedAppearance;

		/// <summary>
		/// Returns or sets whether the 'OK' and 'Cancel' buttons are shown. Without them, closing the menu applies the ticked values.
		/// </summary>
		[DefaultValue(true)]
		public bool ShowOkCancel
		{
			get { return this.showOkCancel; }
			set
			{
				if (this.showOkCancel == value)
					return;

				this.showOkCancel = value;
				this.NotifyPropChange(PropertyIds.ShowOkCancel);
			}
		}

		/// <summary>Returns or sets the appearance of the 'OK' button.</summary>
		public AppearanceBase OkAppearance
		{
			get { return this.GetAppearance(ref this.okAppearance, PropertyIds.ButtonAppearance); }
			set { this.SetAppearance(ref this.okAppearance, value, PropertyIds.ButtonAppearance); }
		}

		/// <summary>Returns or sets the appearance of the 'OK' button under the mouse.</summary>
		public AppearanceBase OkHotTrackAppearance
		{
			get { return this.GetAppearance(ref this.okHotTrackAppearance, PropertyIds.ButtonAppearance); }
			set { this.SetAppearance(ref this.okHotTrackAppearance, value, PropertyIds.ButtonAppearance); }
		}

		/// <summary>Returns or sets the appearance of the pressed 'OK' button.</summary>
		public AppearanceBase OkPressedAppearance
		{
			get { return this.GetAppearance(ref this.okPressedAppearance, PropertyIds.ButtonAppearance); }
			set { this.SetAppearance(ref this.okPressedAppearance, value, PropertyIds.ButtonAppearance); }
		}

		/// <summary>Returns or sets the appearance of the 'Cancel' button.</summary>
		public AppearanceBase CancelAppearance
		{
			get { return this.GetAppearance(ref this.cancelAppearance, PropertyIds.ButtonAppearance); }
			set { this.SetAppearance(ref this.cancelAppearance, value, PropertyIds.ButtonAppearance); }
		}

		/// <summary>Returns or sets the appearance of the 'Cancel' button under the mouse.</summary>
		public AppearanceBase CancelHotTrackAppearance
		{
			get { return this.GetAppearance(ref this.cancelHotTrackAppearance, PropertyIds.ButtonAppearance); }
			set { this.SetAppearance(ref this.cancelHotTrackAppearance, value, PropertyIds.ButtonAppearance); }
		}

		/// <summary>Returns or sets the appearance of the pressed 'Cancel' button.</summary>
		public AppearanceBase CancelPressedAppearance
		{
			get { return this.GetAppearance(ref this.cancelPressedAppearance, PropertyIds.ButtonAppearance); }
			set { this.SetAppearance(ref this.cancelPressedAppearance, value, PropertyIds.ButtonAppearance); }
		}

		/// <summary>Returns whether <see cref="OkAppearance"/> has been created.</summary>
		public bool HasOkAppearance { get { return this.okAppearance != null; } }

		/// <summary>Returns whether <see cref="OkHotTrackAppearance"/> has been created.</summary>
		public bool HasOkHotTrackAppearance { get { return this.okHotTrackAppearance != null; } }

		/// <summary>Returns whether <see cref="OkPressedAppearance"/> has been created.</summary>
		public bool HasOkPressedAppearance { get { return this.okPressedAppearance != null; } }

		/// <summary>Returns whether <see cref="CancelAppearance"/> has been created.</summary>
		public bool HasCancelAppearance { get { return this.cancelAppearance != null; } }

		/// <summary>Returns whether <see cref="CancelHotTrackAppearance"/> has been created.</summary>
		public bool HasCancelHotTrackAppearance { get { return this.cancelHotTrackAppearance != null; } }

		/// <summary>Returns whether <see cref="CancelPressedAppearance"/> has been created.</summary>
		public bool HasCancelPressedAppearance { get { return this.cancelPressedAppearance != null; } }

		/// <summary>
		/// Returns whether any property differs from its default.
		/// </summary>
		public override bool ShouldSerialize()
		{
			return !this.showOkCancel || this.HasOkAppearance || this.HasOkHotTrackAppearance || this.HasOkPressedAppearance ||
				this.HasCancelAppearance || this.HasCancelHotTrackAppearance || this.HasCancelPressedAppearance;
		}

		/// <summary>
		/// Resets every property to its default.
		/// </summary>
		public override void Reset()
		{
			this.ShowOkCancel = true;
			this.OkAppearance = null;
			this.OkHotTrackAppearance = null;
			this.OkPressedAppearance = null;
			this.CancelAppearance = null;
			this.CancelHotTrackAppearance = null;
			this.CancelPressedAppearance = null;
		}
	}

	#endregion // FilterUIProviderButtonSettings
}
