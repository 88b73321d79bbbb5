// Stand-in for the vendor's application styling roles, written from the callers in src/. Not the vendor's code.
// No style library sets anything here, so roles resolve nothing and the controls' own settings apply.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling
{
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

	public enum ResolutionOrder
	{
		Default = 0,
		ControlThenStyle,
		StyleThenControl,
		StyleOnly,
		ControlOnly
	}

	public struct ResolutionOrderInfo
	{
		public bool UseStyleBefore;

		public bool UseStyleAfter;

		public bool UseControlInfo;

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

	public interface ISupportAppStyling
	{
		ComponentRole ComponentRole { get; }
	}

	public class UIRole
	{
		private readonly string name;

		public UIRole(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return this.name; }
		}

		public virtual UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Default; }
		}

		public virtual UIElementButtonStyle ButtonStyle
		{
			get { return UIElementButtonStyle.Default; }
		}

		public virtual void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state)
		{
		}

		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
		}

		public override string ToString()
		{
			return this.name;
		}
	}

	public class ComponentRole
	{
		private readonly object component;
		private readonly string roleName;
		private readonly Hashtable uiRoles = new Hashtable();
		private object[] propertyCache = new object[0];
		private bool[] propertyCached = new bool[0];
		private string styleLibraryName;
		private string styleSetName;
		private bool useAppStyling = true;
		private string[] roleNames;

		public ComponentRole(object component, string roleName)
		{
			this.component = component;
			this.roleName = roleName;
		}

		public object Component
		{
			get { return this.component; }
		}

		public int PropertiesCacheCount
		{
			get { return this.propertyCache.Length; }
			set
			{
				this.propertyCache = new object[Math.Max(0, value)];
				this.propertyCached = new bool[Math.Max(0, value)];
			}
		}

		public virtual ResolutionOrder ResolutionOrder
		{
			get { return ResolutionOrder.Default; }
		}

		public virtual DefaultableBoolean UseOsThemes
		{
			get { return DefaultableBoolean.Default; }
		}

		public virtual DefaultableBoolean UseFlatMode
		{
			get { return DefaultableBoolean.Default; }
		}

		public string StyleLibraryName
		{
			get { return this.styleLibraryName; }
			set { this.styleLibraryName = value; this.OnStyleChanged(); }
		}

		public string StyleSetName
		{
			get { return this.styleSetName; }
			set { this.styleSetName = value; this.OnStyleChanged(); }
		}

		public bool UseAppStyling
		{
			get { return this.useAppStyling; }
			set { this.useAppStyling = value; this.OnStyleChanged(); }
		}

		protected virtual ISynchronizeInvoke SynchronizingObject
		{
			get { return null; }
		}

		protected virtual string[] GetRoleNames()
		{
			return new string[0];
		}

		protected virtual void OnStyleChanged()
		{
			this.ClearCachedPropertyValues();
		}

		public void ClearCachedPropertyValues()
		{
			for (int i = 0; i < this.propertyCached.Length; i++)
			{
				this.propertyCached[i] = false;
				this.propertyCache[i] = null;
			}
		}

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

		public virtual object GetProperty(string propertyName)
		{
			return null;
		}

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

		public static ResolutionOrderInfo GetResolutionOrderInfo(ComponentRole role)
		{
			return new ResolutionOrderInfo(role != null ? role.ResolutionOrder : ResolutionOrder.Default);
		}
	}

	public static class StyleUtilities
	{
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
