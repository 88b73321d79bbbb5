// Stand-in for the vendor's application styling roles, written from the callers in src/. Not the vendor's code.
// No style library sets anything here, so roles resolve nothing and the controls' own settings apply.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The states a role can style separately.
	/// </summary>
	public enum RoleState
	{
		Normal = 0,
		Active,
		Checked,
		Disabled,
		Focused,
		HotTrack,
		HotTracked = HotTrack,
		HotTrackSelected,
		HotTrackedPressed,
		Pressed,
		Selected,
		Expanded,
		ReadOnly
	}

	/// <summary>
	/// The order in which the style and the control's own settings are used.
	/// </summary>
	public enum ResolutionOrder
	{
		Default = 0,
		ControlThenStyle,
		StyleThenControl,
		StyleOnly,
		ControlOnly
	}

	/// <summary>
	/// Where the style comes in the resolution of a value.
	/// </summary>
	public struct ResolutionOrderInfo
	{
		/// <summary>Whether the style is used before the control's settings.</summary>
		public bool UseStyleBefore;

		/// <summary>Whether the style is used after the control's settings.</summary>
		public bool UseStyleAfter;

		/// <summary>Whether the control's settings are used.</summary>
		public bool UseControlInfo;

		/// <summary>
		/// The information for a resolution order.
		/// </summary>
		public ResolutionOrderInfo(ResolutionOrder order)
		{
			switch (order)
			{
				case ResolutionOrder.StyleThenControl:
					this.UseStyleBefore = true;
					this.UseStyleAfter = false;
					this.UseControlInfo = true;
					break;
				case ResolutionOrder.StyleOnly:
					this.UseStyleBefore = true;
					this.UseStyleAfter = false;
					this.UseControlInfo = false;
					break;
				case ResolutionOrder.ControlOnly:
					this.UseStyleBefore = false;
					this.UseStyleAfter = false;
					this.UseControlInfo = true;
					break;
				default:
					this.UseStyleBefore = false;
					this.UseStyleAfter = true;
					this.UseControlInfo = true;
					break;
			}
		}
	}

	/// <summary>
	/// An object whose look can come from an application style.
	/// </summary>
	public interface ISupportAppStyling
	{
		/// <summary>The role of the component.</summary>
		ComponentRole ComponentRole { get; }
	}

	/// <summary>
	/// The style of one kind of element (a role) in a style set. Without a loaded style it sets nothing.
	/// </summary>
	public class UIRole
	{
		#region Private Members

		private readonly string name;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates the role with the given name.
		/// </summary>
		public UIRole(string name)
		{
			this.name = name;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The role name.</summary>
		public string Name
		{
			get { return this.name; }
		}

		/// <summary>The border style the style gives the role (Default: none given).</summary>
		public virtual UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Default; }
		}

		/// <summary>The button style the style gives the role (Default: none given).</summary>
		public virtual UIElementButtonStyle ButtonStyle
		{
			get { return UIElementButtonStyle.Default; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Merges the role's appearance for the given state into the data.
		/// </summary>
		public virtual void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state)
		{
		}

		/// <summary>
		/// Merges the role's normal appearance into the data.
		/// </summary>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
		}

		/// <summary>
		/// The role name.
		/// </summary>
		public override string ToString()
		{
			return this.name;
		}

		#endregion // Methods
	}

	/// <summary>
	/// The styling of a component: its roles, custom properties and a cache of resolved values.
	/// </summary>
	public class ComponentRole
	{
		#region Private Members

		private readonly object component;
		private readonly string roleName;
		private readonly Hashtable uiRoles = new Hashtable();
		private object[] propertyCache = new object[0];
		private bool[] propertyCached = new bool[0];
		private string styleLibraryName;
		private string styleSetName;
		private bool useAppStyling = true;
		private string[] roleNames;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates the role of the given component (a component, a control or any other object).
		/// </summary>
		public ComponentRole(object component, string roleName)
		{
			this.component = component;
			this.roleName = roleName;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The component the role belongs to.</summary>
		public object Component
		{
			get { return this.component; }
		}

		/// <summary>The role name of the component.</summary>
		public string RoleName
		{
			get { return this.roleName; }
		}

		/// <summary>The number of resolved values the role caches.</summary>
		public int PropertiesCacheCount
		{
			get { return this.propertyCache.Length; }
			set
			{
				this.propertyCache = new object[Math.Max(0, value)];
				this.propertyCached = new bool[Math.Max(0, value)];
			}
		}

		/// <summary>The order in which the style and the control's settings apply.</summary>
		public virtual ResolutionOrder ResolutionOrder
		{
			get { return ResolutionOrder.Default; }
		}

		/// <summary>Whether the style asks for OS themes.</summary>
		public virtual DefaultableBoolean UseOsThemes
		{
			get { return DefaultableBoolean.Default; }
		}

		/// <summary>Whether the style asks for flat mode.</summary>
		public virtual DefaultableBoolean UseFlatMode
		{
			get { return DefaultableBoolean.Default; }
		}

		/// <summary>The style library the component uses (null: the application's).</summary>
		public string StyleLibraryName
		{
			get { return this.styleLibraryName; }
			set { this.styleLibraryName = value; this.OnStyleChanged(); }
		}

		/// <summary>The style set the component uses (null: the default set).</summary>
		public string StyleSetName
		{
			get { return this.styleSetName; }
			set { this.styleSetName = value; this.OnStyleChanged(); }
		}

		/// <summary>Whether the component uses application styling.</summary>
		public bool UseAppStyling
		{
			get { return this.useAppStyling; }
			set { this.useAppStyling = value; this.OnStyleChanged(); }
		}

		/// <summary>The object used to marshal style change notifications to the UI thread.</summary>
		protected virtual ISynchronizeInvoke SynchronizingObject
		{
			get { return null; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The names of the roles the component uses.
		/// </summary>
		protected virtual string[] GetRoleNames()
		{
			return new string[0];
		}

		/// <summary>
		/// Called when the style of the component changed.
		/// </summary>
		protected virtual void OnStyleChanged()
		{
			this.ClearCachedPropertyValues();
		}

		/// <summary>
		/// Tells the role that the style changed (for instance after a style library was loaded).
		/// </summary>
		public void NotifyStyleChanged()
		{
			this.OnStyleChanged();
		}

		/// <summary>
		/// Forgets every cached resolved value.
		/// </summary>
		public void ClearCachedPropertyValues()
		{
			for (int i = 0; i < this.propertyCached.Length; i++)
			{
				this.propertyCached[i] = false;
				this.propertyCache[i] = null;
			}
		}

		/// <summary>
		/// The cached resolved value at the given index, if there is one.
		/// </summary>
		public bool GetCachedProperty(int index, out object value)
		{
			if (index >= 0 && index < this.propertyCached.Length && this.propertyCached[index])
			{
				value = this.propertyCache[index];
				return true;
			}

			value = null;
			return false;
		}

		/// <summary>
		/// Caches a resolved value at the given index (the cache grows if needed).
		/// </summary>
		public void SetCachedProperty(int index, object value)
		{
			if (index < 0)
				return;

			if (index >= this.propertyCache.Length)
			{
				object[] cache = new object[index + 1];
				bool[] cached = new bool[index + 1];
				Array.Copy(this.propertyCache, cache, this.propertyCache.Length);
				Array.Copy(this.propertyCached, cached, this.propertyCached.Length);
				this.propertyCache = cache;
				this.propertyCached = cached;
			}

			this.propertyCache[index] = value;
			this.propertyCached[index] = true;
		}

		/// <summary>
		/// The value of a custom property the style sets for the component, or null.
		/// </summary>
		public virtual object GetProperty(string propertyName)
		{
			return null;
		}

		/// <summary>
		/// The role with the given name (always an object; it sets nothing while no style applies).
		/// </summary>
		public UIRole GetRole(string roleName)
		{
			if (roleName == null)
				roleName = string.Empty;

			UIRole role = this.uiRoles[roleName] as UIRole;

			if (role == null)
			{
				role = new UIRole(roleName);
				this.uiRoles[roleName] = role;
			}

			return role;
		}

		/// <summary>
		/// The names of the roles the component uses.
		/// </summary>
		public string[] RoleNames
		{
			get
			{
				if (this.roleNames == null)
					this.roleNames = this.GetRoleNames() ?? new string[0];

				return this.roleNames;
			}
		}

		/// <summary>
		/// How the style and the control's settings of the role's component are ordered.
		/// </summary>
		public static ResolutionOrderInfo GetResolutionOrderInfo(ComponentRole role)
		{
			return new ResolutionOrderInfo(role != null ? role.ResolutionOrder : ResolutionOrder.Default);
		}

		#endregion // Methods
	}

	/// <summary>
	/// Helpers for resolving styled values.
	/// </summary>
	public static class StyleUtilities
	{
		/// <summary>
		/// Resolves a value from the style's value and the control's value in the given order; when neither is set
		/// (equal to the default value), the default resolved value.
		/// </summary>
		public static object CalculateResolvedValue(ResolutionOrder order, object styleValue, object controlValue, object defaultValue, object defaultResolvedValue)
		{
			bool styleSet = styleValue != null && !object.Equals(styleValue, defaultValue);
			bool controlSet = controlValue != null && !object.Equals(controlValue, defaultValue);

			switch (order)
			{
				case ResolutionOrder.StyleOnly:
					return styleSet ? styleValue : defaultResolvedValue;
				case ResolutionOrder.ControlOnly:
					return controlSet ? controlValue : defaultResolvedValue;
				case ResolutionOrder.StyleThenControl:
					if (styleSet) return styleValue;
					if (controlSet) return controlValue;
					return defaultResolvedValue;
				default:
					if (controlSet) return controlValue;
					if (styleSet) return styleValue;
					return defaultResolvedValue;
			}
		}

		/// <summary>
		/// Gives the child controls (recursively if asked) that support app styling the given style settings.
		/// </summary>
		public static void SynchronizeComponentRoleSettingsOnChildren(Control control, bool useAppStyling, string styleSetName, bool recursive, string styleLibraryName)
		{
			if (control == null)
				return;

			foreach (Control child in control.Controls)
			{
				ISupportAppStyling styled = child as ISupportAppStyling;

				if (styled != null && styled.ComponentRole != null)
				{
					styled.ComponentRole.StyleLibraryName = styleLibraryName;
					styled.ComponentRole.StyleSetName = styleSetName;
					styled.ComponentRole.UseAppStyling = useAppStyling;
				}

				if (recursive)
					StyleUtilities.SynchronizeComponentRoleSettingsOnChildren(child, useAppStyling, styleSetName, true, styleLibraryName);
			}
		}
	}
}
