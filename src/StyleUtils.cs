using System;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.SupportDialogs
{
	/// <summary>
	/// App-styling helpers shared by the components of the library: role names, custom properties and the
	/// cache of their resolved values in the component role.
	/// </summary>
	internal static class StyleUtils
	{
		#region Nested enums

		/// <summary>
		/// Custom properties a style can set; the value is the cache index in the component role.
		/// </summary>
		internal enum CustomProperty
		{
			AddButtonImage = 0,
			MoveDownButtonImage = 1,
			MoveUpButtonImage = 2,
			HeaderImage = 3,
			ViewStyle = 4,
			ShowOkCancel = 5
		}

		/// <summary>
		/// The roles of the library's elements.
		/// </summary>
		internal enum Role
		{
			FilterProviderActionButtonArea,
			RibbonCustomizerTreeNode,
			RibbonCustomizerContextTreeNode,
			RibbonCustomizerTabTreeNode,
			RibbonCustomizerGroupTreeNode,
			RibbonCustomizerToolTreeNode,
			RibbonCustomizerNewGroupTreeNode,
			RibbonCustomizerTreeNodeHideButton,
			RibbonCustomizerTreeNodeNewGroupButton,
			RibbonCustomizerTreeNodeRemoveButton,
			RibbonCustomizerTreeNodeModifyButton,
			RibbonCustomizerTreeNodeShowButton
		}

		#endregion // Nested enums

		#region Roles

		/// <summary>
		/// The role names of the library, sorted, for the component roles to cache.
		/// </summary>
		internal static string[] GetSortedRoleNamesForCaching()
		{
			string[] names = Enum.GetNames(typeof(Role));
			Array.Sort(names, StringComparer.Ordinal);
			return names;
		}

		/// <summary>
		/// The UI role of the owner's component role for the role.
		/// </summary>
		internal static UIRole GetRole(ISupportAppStyling owner, Role role)
		{
			ComponentRole componentRole = owner != null ? owner.ComponentRole : null;
			return componentRole != null ? componentRole.GetRole(role.ToString()) : null;
		}

		/// <summary>
		/// The UI role of the component role for the role, with the resolution order.
		/// </summary>
		internal static UIRole GetRole(ComponentRole componentRole, Role role, out ResolutionOrderInfo resolutionOrderInfo)
		{
			resolutionOrderInfo = ComponentRole.GetResolutionOrderInfo(componentRole);
			return componentRole != null ? componentRole.GetRole(role.ToString()) : null;
		}

		/// <summary>
		/// The resolution order of the owner's component role.
		/// </summary>
		internal static ResolutionOrderInfo GetResolutionOrder(ISupportAppStyling owner)
		{
			return ComponentRole.GetResolutionOrderInfo(owner != null ? owner.ComponentRole : null);
		}

		#endregion // Roles

		#region Property cache

		/// <summary>
		/// Forgets the resolved values cached in the owner's component role.
		/// </summary>
		internal static void DirtyCachedPropertyVals(ISupportAppStyling owner)
		{
			ComponentRole componentRole = owner != null ? owner.ComponentRole : null;

			if (componentRole != null)
				componentRole.ClearCachedPropertyValues();
		}

		/// <summary>
		/// The cached resolved value of the property in the owner's component role, if there is one.
		/// </summary>
		internal static bool GetCachedPropertyVal(ISupportAppStyling owner, CustomProperty property, out object value)
		{
			return StyleUtils.GetCachedPropertyVal(owner != null ? owner.ComponentRole : null, property, out value);
		}

		/// <summary>
		/// The cached resolved value of the property in the component role, if there is one.
		/// </summary>
		internal static bool GetCachedPropertyVal(ComponentRole componentRole, CustomProperty property, out object value)
		{
			if (componentRole == null)
			{
				value = null;
				return false;
			}

			return componentRole.GetCachedProperty((int)property, out value);
		}

		/// <summary>
		/// Resolves the property from the style's value and the owner's value, caches and returns it.
		/// </summary>
		internal static object CachePropertyValue(ISupportAppStyling owner, CustomProperty property, object value, object defaultValue, object defaultResolvedValue)
		{
			ComponentRole componentRole = owner != null ? owner.ComponentRole : null;
			object styleValue = componentRole != null ? componentRole.GetProperty(property.ToString()) : null;

			return StyleUtils.CachePropertyValue(componentRole, property, styleValue, value, defaultValue, defaultResolvedValue);
		}

		/// <summary>
		/// Resolves the property from the style's value and the control's value (the default resolved value when
		/// neither is set), caches and returns it.
		/// </summary>
		internal static object CachePropertyValue(ComponentRole componentRole, CustomProperty property, object styleValue, object controlValue, object defaultValue, object defaultResolvedValue)
		{
			ResolutionOrder order = componentRole != null ? componentRole.ResolutionOrder : ResolutionOrder.Default;
			object resolved = StyleUtilities.CalculateResolvedValue(order, styleValue, controlValue, defaultValue, defaultResolvedValue);

			if (componentRole != null)
				componentRole.SetCachedProperty((int)property, resolved);

			return resolved;
		}

		#endregion // Property cache
	}
}
