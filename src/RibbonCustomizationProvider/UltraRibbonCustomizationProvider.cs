using System;
using System.Text;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Security;
using Infragistics.Win.AppStyling;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Forms;

using Infragistics.Win.AppStyling.Runtime;


using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.SupportDialogs.RibbonCustomizationProvider;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	/// <summary>
	/// Non-visual component that shows the ribbon and QAT customization dialog and carries its
	/// options. Only non-default option values are serialized.
	/// </summary>
	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]	
	[ToolboxItem(true)]
	[Designer("Infragistics.Win.SupportDialogs.Design.UltraRibbonCustomizationProviderDesigner, Fensarix.Win.v19.2.Design, Version=19.2.20192.134, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	[LocalizedDescription("LD_UltraRibbonCustomizationProvider")]
	[Infragistics.Shared.UltraLicense("UltraRibbonCustomizationProvider")]
	[ToolboxBitmap(typeof(SupportDialogsAssemblyStyleInfo), "ToolboxBitmaps.CLR2.UltraRibbonCustomizationProvider.png")]	
	[Serializable()]
	public class UltraRibbonCustomizationProvider : UltraComponentControlManagerBase, IUltraLicensedComponent, IRibbonCustomizationProvider, ISerializable
	{
		#region RibbonCustomizationComponentRole class (Inherits ComponentRole)

		/// <summary>
		/// Styling role shared by the provider and customization controls, so both resolve styles
		/// under the same role name.
		/// </summary>
		internal class RibbonCustomizationComponentRole : Infragistics.Win.AppStyling.ComponentRole
		{
			#region Constants

			internal const string RIBBONCUSTOMIZATION_ROLE_NAME = "UltraRibbonCustomizationProvider";

			#endregion Constants

			#region Member Variables

			/// <summary>
			/// Taken from DrawUtility when the role is created and returned by SynchronizingObject.
			/// </summary>
			private ISynchronizeInvoke synchronizingObject = DrawUtility.SynchronizingObject;

			#endregion Member Variables

			#region Constructors

			internal RibbonCustomizationComponentRole( UltraRibbonCustomizationProvider provider )
				: base( provider, RIBBONCUSTOMIZATION_ROLE_NAME )
			{
				// Same cache size as the control constructor below.
				this.PropertiesCacheCount = 7;
			}

			internal RibbonCustomizationComponentRole( CustomizationControlBase component )
				: base( component, RIBBONCUSTOMIZATION_ROLE_NAME )
			{
				this.PropertiesCacheCount = 7;
			}

			#endregion Constructors

			#region Methods

			protected override string[] GetRoleNames( )
			{
				return StyleUtils.GetSortedRoleNamesForCaching();
			}

			protected override void OnStyleChanged( )
			{
				// Cached values are cleared first, so the refreshed images use the new style.
				// Images are refreshed only when the component is a customization control.
				base.ClearCachedPropertyValues( );

				if ( this.CustomizationControl != null )
					this.CustomizationControl.RefreshControlImages( );
			}

			#endregion Methods

			#region Properties

			protected override ISynchronizeInvoke SynchronizingObject
			{
				get { return this.synchronizingObject;  }
			}

			internal CustomizationControlBase CustomizationControl
			{
				get
				{
					// At most one of these two properties is non-null, depending on which
					// constructor built the role.
					return this.Component as CustomizationControlBase;
				}
			}

			internal UltraRibbonCustomizationProvider RibbonCustomizationProvider
			{
				get
				{
					return this.Component as UltraRibbonCustomizationProvider;
				}
			}

			#endregion Properties

		}

		#endregion // RibbonCustomizationComponentRole class

		#region Member Variables

		private UltraLicense license;

		private StockItemModificationOption stockItemModificationOptions;

		/// <summary>
		/// These defaults must agree with the ShouldSerialize and Reset methods; change them
		/// together.
		/// </summary>
		private bool allowRibbonCustomization = true;
		private bool allowQATCustomization = true;
		private System.Data.SerializationFormat defaultSerializationFormat = System.Data.SerializationFormat.Binary;
		private bool showApplicationMenuCommands = true;

		#endregion Member Variables

		#region Events

		/// <summary>
		/// Occurs immediately before the customization dialog is displayed and allows access to the underlying 
		/// dialog instance that will be used.
		/// </summary>
		[LocalizedDescription("LD_UltraRibbonCustomizationProvider_E_BeforeCustomizationDialogDisplayed")]
		public event BeforeCustomizationDialogDisplayedEventHandler BeforeCustomizationDialogDisplayed;

		/// <summary>
		/// Occurs after the customization dialog has closed.
		/// </summary>
		[LocalizedDescription("LD_UltraRibbonCustomizationProvider_E_AfterCustomizationDialogClosed")]
		public event AfterCustomizationDialogClosedEventHandler AfterCustomizationDialogClosed;

		#endregion Events

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="UltraRibbonCustomizationProvider"/> instance.
		/// </summary>
		public UltraRibbonCustomizationProvider( )
		{
			try
			{
				// Holds the license, or null when Validate returns something other than an
				// UltraLicense. A FileNotFoundException also leaves it null and construction
				// continues.
				this.license = LicenseManager.Validate( typeof( UltraRibbonCustomizationProvider ), this ) as UltraLicense;
			}
			catch ( System.IO.FileNotFoundException )
			{
			}
		}

		/// <summary>
		/// Initializes a new <see cref="UltraRibbonCustomizationProvider"/> instance.
		/// </summary>
		public UltraRibbonCustomizationProvider( System.ComponentModel.IContainer container ) : this()
		{
			// A null container is accepted, and the component is then not added to any container.
			if ( container != null )
			{
				container.Add( this );
			}
		}

		/// <summary>
		/// Initializes a new <see cref="UltraRibbonCustomizationProvider"/> instance from serialized data.
		/// </summary>
		protected UltraRibbonCustomizationProvider( SerializationInfo info, StreamingContext context )
		{
			// Field initializers still run here, so a missing entry keeps its default. Unknown
			// entry names are ignored.
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "AllowRibbonCustomization":
						// The current field value is passed as the fallback.
						this.allowRibbonCustomization = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( bool ), this.allowRibbonCustomization );
						break;

					case "AllowQATCustomization":
						this.allowQATCustomization = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( bool ), this.allowQATCustomization );
						break;

					case "DefaultSerializationFormat":
						this.defaultSerializationFormat = (System.Data.SerializationFormat)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( System.Data.SerializationFormat ), this.defaultSerializationFormat );
						break;

					case "ShowApplicationMenuCommands":
						this.showApplicationMenuCommands = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( bool ), this.showApplicationMenuCommands );
						break;

					case "StockItemModificationOptions":
						this.stockItemModificationOptions = (StockItemModificationOption)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( StockItemModificationOption ), this.stockItemModificationOptions );
						break;
				}
			}
		}

		#endregion //Constructor

		#region Base Class Overrides

		/// <summary>
		/// Creates an instance of the child ComponentRole class for this component.
		/// </summary>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole( )
		{
			// The base class calls this to create the styling role.
			return new RibbonCustomizationComponentRole( this );
		}

		/// <summary>
		/// Called when the <see cref="Control.Enabled"/> property of the form has changed.
		/// </summary>
		protected override void ChangeControlsEnabledState( )
		{
		}

		/// <summary>
		/// Called when the <see cref="Control.Visible"/> property of the form has changed.
		/// </summary>
		protected override void ChangeControlsVisibleState( )
		{
		}

		/// <summary>
		/// Gets or sets the the mouse cursor that should be displayed when the manager has its <see cref="UltraToolbarsManager.UseAppStyling"/>
		/// property set to true.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new System.Windows.Forms.Cursor Cursor
		{
			get
			{
				return base.Cursor;
			}
			set
			{
				// These members are hidden from the designer and editor. Reading returns the base
				// value; assigning always throws. TextRenderingMode, UseFlatMode and UseOsThemes
				// below work the same way.
				throw new NotSupportedException( SR.GetString( "LE_PropertyNotSupported" ) );
			}
		}

		/// <summary>
		/// Invokes dirty child elements on the associated control.
		/// </summary>
		protected override void DirtyChildElements( )
		{
		}

		/// <summary>
		/// Invokes invalidate controls on the associated control.
		/// </summary>
		protected override void InvalidateControls( )
		{
		}

		/// <summary>
		/// Gets or sets a value that indicates how text should be rendered when the UseAppStyling property is true.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public new TextRenderingMode TextRenderingMode
		{
			get
			{
				return base.TextRenderingMode;
			}
			set
			{
				throw new NotSupportedException(SR.GetString("LE_PropertyNotSupported"));
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether help avoid native XP look if it is ennabled in current style.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new DefaultableBoolean UseFlatMode
		{
			get
			{
				return base.UseFlatMode;
			}
			set
			{
				throw new NotSupportedException(SR.GetString("LE_PropertyNotSupported"));
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether the owner control should be drawn using Windows themes.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public new DefaultableBoolean UseOsThemes
		{
			get
			{
				return base.UseOsThemes;
			}
			set
			{
				throw new NotSupportedException( SR.GetString( "LE_PropertyNotSupported" ) );
			}
		}

		#endregion Base Class Overrides

		#region Properies

		#region AllowQATCustomization

		/// <summary>
		/// Returns or sets whether the QAT can be customized through the dialog.
		/// </summary>
		[LocalizedDescription("LD_UltraRibbonCustomizationProvider_P_AllowQATCustomization")]
		[LocalizedCategory("LC_Behavior")]
		public bool AllowQATCustomization
		{
			get
			{
				return this.allowQATCustomization;
			}
			set
			{
				// An equal value returns early, so NotifyPropChange fires only on a real change.
				// The other setters follow the same pattern.
				if ( this.allowQATCustomization == value )
					return;

				this.allowQATCustomization = value;
				this.NotifyPropChange( PropertyIds.AllowQATCustomization );
			}
		}

		/// <summary>
		/// Returns true if the AllowQATCustomization property should be serialized.
		/// </summary>
		protected bool ShouldSerializeAllowQATCustomization( )
		{
			// True is the default, so only false is written.
			return !this.allowQATCustomization;
		}

		/// <summary>
		/// Resets the <see cref="AllowQATCustomization"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowQATCustomization( )
		{
			this.AllowQATCustomization = true;
		}

		#endregion AllowQATCustomization

		#region AllowRibbonCustomization

		/// <summary>
		/// Returns or sets whether the ribbon can be customized through the dialog.
		/// </summary>
		[LocalizedDescription("LD_UltraRibbonCustomizationProvider_P_AllowRibbonCustomization")]
		[LocalizedCategory("LC_Behavior")]
		public bool AllowRibbonCustomization
		{
			get
			{
				return this.allowRibbonCustomization;
			}
			set
			{
				if ( this.allowRibbonCustomization == value )
					return;

				this.allowRibbonCustomization = value;
				this.NotifyPropChange( PropertyIds.AllowRibbonCustomization );
			}
		}

		/// <summary>
		/// Returns true if the AllowRibbonCustomization property should be serialized.
		/// </summary>
		protected bool ShouldSerializeAllowRibbonCustomization( )
		{
			return !this.allowRibbonCustomization;
		}

		/// <summary>
		/// Resets the <see cref="AllowRibbonCustomization"/> to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAllowRibbonCustomization( )
		{
			this.AllowRibbonCustomization = true;
		}

		#endregion AllowRibbonCustomization

		#region DefaultSerializationFormat

		/// <summary>
		/// Returns or sets the initial serialization format that will displayed in the serialization format dropdown in the customization dialog.
		/// </summary>
		[LocalizedDescription("LD_UltraRibbonCustomizationProvider_P_DefaultSerializationFormat")]
		[LocalizedCategory("LC_Behavior")]
		public System.Data.SerializationFormat DefaultSerializationFormat
		{
			get
			{
				return this.defaultSerializationFormat;
			}
			set
			{
				if ( this.defaultSerializationFormat == value )
					return;

				// An undefined value, such as (SerializationFormat)99, throws
				// InvalidEnumArgumentException.
				if ( !Enum.IsDefined( typeof( System.Data.SerializationFormat ), value ) )
					throw new InvalidEnumArgumentException( "DefaultSerializationFormat", (int)value, typeof( System.Data.SerializationFormat ) );

				this.defaultSerializationFormat = value;
				this.NotifyPropChange( PropertyIds.DefaultSerializationFormat );
			}
		}

		/// <summary>
		/// Returns true if the DefaultSerializationFormat property should be serialized.
		/// </summary>
		protected bool ShouldSerializeDefaultSerializationFormat( )
		{
			// Binary is the default, so only Xml is written.
			return this.defaultSerializationFormat != System.Data.SerializationFormat.Binary;
		}

		/// <summary>
		/// Resets the <see cref="DefaultSerializationFormat"/> to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDefaultSerializationFormat( )
		{
			this.DefaultSerializationFormat = System.Data.SerializationFormat.Binary;
		}

		#endregion DefaultSerializationFormat

		#region ShowApplicationMenuCommands

		/// <summary>
		/// Returns or sets whether the Application Menu section should be displayed in the dialog.
		/// </summary>
		[LocalizedDescription("LD_UltraRibbonCustomizationProvider_P_ShowApplicationMenuCommands")]
		[LocalizedCategory("LC_Behavior")]
		public bool ShowApplicationMenuCommands
		{
			get
			{
				return this.showApplicationMenuCommands;
			}
			set
			{
				if ( this.showApplicationMenuCommands == value )
					return;

				this.showApplicationMenuCommands = value;
				this.NotifyPropChange( PropertyIds.ShowApplicationMenuCommands );
			}
		}

		/// <summary>
		/// Returns true if the ShowApplicationMenuCommands property should be serialized.
		/// </summary>
		protected bool ShouldSerializeShowApplicationMenuCommands( )
		{
			return this.showApplicationMenuCommands == false;
		}

		/// <summary>
		/// Resets the <see cref="ShowApplicationMenuCommands"/> to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetShowApplicationMenuCommands( )
		{
			this.ShowApplicationMenuCommands = true;
		}

		#endregion ShowApplicationMenuCommands

		#region StockItemModificationOptions

		/// <summary>
		/// Returns or sets the modification options available for built-in <see cref="RibbonGroup"/>s and <see cref="ToolBase"/>.
		/// </summary>
		[LocalizedDescription( "LD_UltraRibbonCustomizationProvider_P_StockItemModificationOptions" )]
		[LocalizedCategory( "LC_Behavior" )]
		[Editor( typeof( FlagsEnumUITypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public StockItemModificationOption StockItemModificationOptions
		{
			get
			{
				return this.stockItemModificationOptions;
			}
			set
			{
				if ( this.stockItemModificationOptions == value )
					return;

				// Flags value with no range check, unlike DefaultSerializationFormat.
				this.stockItemModificationOptions = value;
				this.NotifyPropChange( PropertyIds.StockItemModificationOptions );
			}
		}

		/// <summary>
		/// Returns true if the StockItemModificationOptions property should be serialized.
		/// </summary>
		protected bool ShouldSerializeStockItemModificationOptions( )
		{
			// None is the default, so any set flag causes the value to be written.
			return this.stockItemModificationOptions != StockItemModificationOption.None;
		}

		/// <summary>
		/// Resets the <see cref="StockItemModificationOptions"/> to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetStockItemModificationOptions( )
		{
			this.StockItemModificationOptions = StockItemModificationOption.None;
		}

		#endregion StockItemModificationOptions

		#region _Properties

		#region //About

		/// <summary>About property for the license</summary>
		/// <remarks>
		/// <para class="body">Invokes the <see cref="AboutDialog"/>, which displays banner information, including the version number, about the infragistics control.</para>
		/// <seealso cref="AboutDialog"/>
		/// <seealso cref="AboutDialogEditor"/>
		/// </remarks>
		[DesignOnly(true)]
		[LocalizedDescription("UltraRibbonCustomizationProvider_P_About")]
		[LocalizedCategory("LC_Design")]
		[ParenthesizePropertyName(true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Editor(typeof(AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public object About
		{
			// Always null. The property exists only to host the About editor in the designer.
			get { return null;	}
		}
		#endregion //About 

		#endregion //_Properties

		#endregion Properies

		#region Methods

		#region GetObjectData

		/// <summary>
		/// Empty hook called last by ISerializable.GetObjectData, so entries added by derived
		/// classes follow the base entries.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		#endregion GetObjectData

		#region OnAfterCustomizationDialogClosed

		/// <summary>
		/// Raises the <see cref="AfterCustomizationDialogClosed"/> event.
		/// </summary>
		/// <param name="e">Event args</param>
		protected virtual void OnAfterCustomizationDialogClosed( AfterCustomizationDialogClosedEventArgs e )
		{
			// The handler is copied to a local first, so an unsubscribe between the null check and
			// the call cannot cause a null invocation.
			AfterCustomizationDialogClosedEventHandler handler = this.AfterCustomizationDialogClosed;

			if ( null != handler )
				handler( this, e );
		}

		#endregion OnAfterCustomizationDialogClosed

		#region OnBeforeCustomizationDialogDisplayed

		/// <summary>
		/// Raises the <see cref="BeforeCustomizationDialogDisplayed"/> event.
		/// </summary>
		/// <param name="e">Event args</param>
		protected virtual void OnBeforeCustomizationDialogDisplayed( BeforeCustomizationDialogDisplayedEventArgs e )
		{
			BeforeCustomizationDialogDisplayedEventHandler handler = this.BeforeCustomizationDialogDisplayed;

			if ( null != handler )
				handler( this, e );
		}

		#endregion OnBeforeCustomizationDialogDisplayed

		#endregion Methods

		#region IUltraLicensed Interface

		Infragistics.Shared.UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		#endregion IUltraLicensed Interface

		#region IRibbonCustomizationProvider Interface

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		bool IRibbonCustomizationProvider.AllowQATCustomizationResolved
		{
			get
			{
                // Also requires the component to be Enabled and Visible. Turning either off
                // disables QAT customization even when the Allow flag is true.
                return this.allowQATCustomization
                    && this.Enabled
                    && this.Visible;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		bool IRibbonCustomizationProvider.AllowRibbonCustomizationResolved
		{
			get
			{
                // Same Enabled and Visible rule as the QAT value above.
                return this.allowRibbonCustomization
                    && this.Enabled
				    && this.Visible;
			}
		}
		
		DialogResult IRibbonCustomizationProvider.ShowCustomizationDialog( UltraToolbarsManager manager, RibbonCustomizationType customizationType )
		{
			DialogResult result = DialogResult.None;

			using ( RibbonCustomizationDialog dlg = new RibbonCustomizationDialog( manager, this, this.defaultSerializationFormat ) )
			{
				// Any other customization type leaves the dialog's default tab selected. The
				// "Ribbon" and "QAT" keys must match the dialog's tab keys.
				switch ( customizationType )
				{
					case RibbonCustomizationType.Ribbon:
						dlg.TabControl.SelectedTab = dlg.TabControl.Tabs[ "Ribbon" ];
						break;

					case RibbonCustomizationType.QAT:
						dlg.TabControl.SelectedTab = dlg.TabControl.Tabs[ "QAT" ];
						break;
				}

				// Options and styling are set before the Before event, so handlers see them on the
				// dialog and can change them.
				dlg.StockItemModificationOptions = this.stockItemModificationOptions;
				dlg.ShowApplicationMenuCommands = this.ShowApplicationMenuCommands;

                dlg.SetAppStyling( this.StyleLibraryName, this.StyleSetName, this.UseAppStyling );
				dlg.SpecifyUserUIFilter( this.CreationFilter, this.DrawFilter, this.CursorFilter );

				BeforeCustomizationDialogDisplayedEventArgs beforeDisplayedArgs = new BeforeCustomizationDialogDisplayedEventArgs( customizationType, dlg );
				this.OnBeforeCustomizationDialogDisplayed( beforeDisplayedArgs );

				// Cancel returns without showing the dialog, and AfterCustomizationDialogClosed is
				// not raised. The using block still disposes the dialog.
				if ( beforeDisplayedArgs.Cancel )
					return DialogResult.Cancel;

				result = dlg.ShowDialog();

				AfterCustomizationDialogClosedEventArgs afterClosedArgs = new AfterCustomizationDialogClosedEventArgs(result);
				this.OnAfterCustomizationDialogClosed( afterClosedArgs );

				// Handlers may replace the result returned to the caller.
				result = afterClosedArgs.DialogResult;
			}

			return result;
		}

		#endregion IRibbonCustomizationProvider Interface

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
        {
			// Only non-default values are written, under the same names the deserialization
			// constructor reads. Renaming one side silently drops that value.
			if ( this.ShouldSerializeAllowQATCustomization( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AllowQATCustomization", this.allowQATCustomization );

			if ( this.ShouldSerializeAllowRibbonCustomization( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AllowRibbonCustomization", this.allowRibbonCustomization );

			if ( this.ShouldSerializeDefaultSerializationFormat( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "DefaultSerializationFormat", this.defaultSerializationFormat );

			if ( this.ShouldSerializeShowApplicationMenuCommands( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ShowApplicationMenuCommands", this.showApplicationMenuCommands );

			if ( this.ShouldSerializeStockItemModificationOptions( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "StockItemModificationOptions", this.stockItemModificationOptions );

			// The derived hook runs after the base entries are written.
			this.GetObjectData( info, context );
        }
	}
}
