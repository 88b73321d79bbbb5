using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	/// <summary>
	/// The dialog the <see cref="UltraRibbonCustomizationProvider"/> shows to customize the ribbon and the quick
	/// access toolbar of a toolbars manager. Both pages edit one working copy of the manager; OK puts the copy's
	/// layout back on the manager, Cancel leaves the manager as it was.
	/// </summary>
	[ToolboxItem(false)]
	public class RibbonCustomizationDialog : Form
	{
		#region Member Variables

		private readonly UltraToolbarsManager toolbarsManager;
		private UltraToolbarsManager workingToolbarsManager;

		private UltraTabControl tabControl;
		private RibbonCustomizationControl ribbonCustomizationControl;
		private QATCustomizationControl qatCustomizationControl;
		private FlowLayoutPanel flpButtons;
		private Button btnOK;
		private Button btnCancel;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new dialog that customizes the given manager.
		/// </summary>
		/// <param name="manager">The toolbars manager whose ribbon and quick access toolbar are customized.</param>
		/// <param name="provider">The provider that shows the dialog; the pages take its app styling.</param>
		/// <param name="defaultSerializationFormat">The format first offered by Export and Import.</param>
		public RibbonCustomizationDialog(UltraToolbarsManager manager, UltraRibbonCustomizationProvider provider, SerializationFormat defaultSerializationFormat)
		{
			if (manager == null)
				throw new ArgumentNullException("manager");

			this.toolbarsManager = manager;

			this.InitializeComponent();

			foreach (CustomizationControlBase control in this.CustomizationControls)
			{
				// the provider comes first, so that the pages take its component role
				control.RibbonCustomizationProvider = provider;
				control.DefaultSerializationFormat = defaultSerializationFormat;
			}

			this.workingToolbarsManager = this.ribbonCustomizationControl.CreateToolbarsManagerCopy(manager, false);

			foreach (CustomizationControlBase control in this.CustomizationControls)
				control.ToolbarsManager = this.workingToolbarsManager;

			this.tabControl.SelectedTabChanged += new SelectedTabChangedEventHandler(this.tabControl_SelectedTabChanged);
		}

		#endregion // Constructor

		#region Properties

		#region ShowApplicationMenuCommands

		/// <summary>
		/// Gets or sets whether the commands of the application menu can be chosen.
		/// </summary>
		public bool ShowApplicationMenuCommands
		{
			get { return this.ribbonCustomizationControl.ShowApplicationMenuCommands; }
			set
			{
				foreach (CustomizationControlBase control in this.CustomizationControls)
					control.ShowApplicationMenuCommands = value;
			}
		}

		#endregion // ShowApplicationMenuCommands

		#region StockItemModificationOptions

		/// <summary>
		/// Gets or sets which changes the user may make to the stock tabs, groups and tools.
		/// </summary>
		public StockItemModificationOption StockItemModificationOptions
		{
			get { return this.ribbonCustomizationControl.StockItemModificationOptions; }
			set
			{
				foreach (CustomizationControlBase control in this.CustomizationControls)
					control.StockItemModificationOptions = value;
			}
		}

		#endregion // StockItemModificationOptions

		#region TabControl

		/// <summary>
		/// Gets the tab control of the dialog, with the tabs keyed "Ribbon" and "QAT".
		/// </summary>
		public UltraTabControl TabControl
		{
			get { return this.tabControl; }
		}

		#endregion // TabControl

		#region Internal

		internal CustomizationControlBase[] CustomizationControls
		{
			get { return new CustomizationControlBase[] { this.ribbonCustomizationControl, this.qatCustomizationControl }; }
		}

		internal QATCustomizationControl QATCustomizationControl
		{
			get { return this.qatCustomizationControl; }
		}

		internal RibbonCustomizationControl RibbonCustomizationControl
		{
			get { return this.ribbonCustomizationControl; }
		}

		/// <summary>
		/// The copy of the manager that the pages edit.
		/// </summary>
		internal UltraToolbarsManager WorkingToolbarsManager
		{
			get { return this.workingToolbarsManager; }
		}

		#endregion // Internal

		#endregion // Properties

		#region Methods

		#region SetAppStyling

		/// <summary>
		/// Gives the pages of the dialog the app styling settings of the provider.
		/// </summary>
		public void SetAppStyling(string styleLibraryName, string styleSetName, bool useAppStyling)
		{
			foreach (CustomizationControlBase control in this.CustomizationControls)
				control.SynchronizeAppStyling(styleLibraryName, styleSetName, useAppStyling);
		}

		#endregion // SetAppStyling

		#region SpecifyUserUIFilter

		/// <summary>
		/// Gives the pages of the dialog the creation, draw and cursor filters of the provider.
		/// </summary>
		public void SpecifyUserUIFilter(IUIElementCreationFilter creationFilter, IUIElementDrawFilter drawFilter, IUIElementCursorFilter cursorFilter)
		{
			foreach (CustomizationControlBase control in this.CustomizationControls)
			{
				control.SpecifyCreationFilter(creationFilter);
				control.SpecifyDrawFilter(drawFilter);
				control.SpecifyCursorFilter(cursorFilter);
			}
		}

		#endregion // SpecifyUserUIFilter

		#region ApplyChanges

		/// <summary>
		/// Puts the layout of the working copy on the customized manager.
		/// </summary>
		internal void ApplyChanges()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				this.workingToolbarsManager.SaveAsBinary(stream, true);
				stream.Seek(0, SeekOrigin.Begin);
				this.toolbarsManager.LoadFromBinary(stream);
			}
		}

		#endregion // ApplyChanges

		#region tabControl_SelectedTabChanged

		// The page that comes up shows what the other page changed.
		private void tabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
		{
			if (e.Tab == null)
				return;

			if (e.Tab.Key == "Ribbon")
				this.ribbonCustomizationControl.RefreshLayoutView();
			else if (e.Tab.Key == "QAT")
				this.qatCustomizationControl.RefreshLayoutView();
		}

		#endregion // tabControl_SelectedTabChanged

		#endregion // Methods

		#region Base Class Overrides

		#region Dispose

		/// <summary>
		/// Releases the pages and the working copy of the manager.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing && this.workingToolbarsManager != null)
			{
				UltraToolbarsManager childManager = this.workingToolbarsManager.ActiveMdiChildManager;

				if (childManager != null)
				{
					this.workingToolbarsManager.InternalSetActiveMdiChildManager(null, false);
					childManager.Dispose();
				}

				this.workingToolbarsManager.Dispose();
				this.workingToolbarsManager = null;
			}
		}

		#endregion // Dispose

		#region OnFormClosing

		/// <summary>
		/// Puts the changes on the customized manager when the dialog is closed with OK.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);

			if (!e.Cancel && this.DialogResult == DialogResult.OK)
				this.ApplyChanges();
		}

		#endregion // OnFormClosing

		#endregion // Base Class Overrides

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.tabControl = new UltraTabControl();
			this.ribbonCustomizationControl = new RibbonCustomizationControl();
			this.qatCustomizationControl = new QATCustomizationControl();
			this.flpButtons = new FlowLayoutPanel();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.flpButtons.SuspendLayout();
			this.SuspendLayout();
			//
			// ribbonCustomizationControl, qatCustomizationControl
			//
			this.ribbonCustomizationControl.Dock = DockStyle.Fill;
			this.qatCustomizationControl.Dock = DockStyle.Fill;
			//
			// tabControl
			//
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.Name = "tabControl";
			this.tabControl.TabIndex = 0;
			this.tabControl.Tabs.Add("Ribbon", SR.GetString("RibbonCustomizationDialog_Tab_Ribbon")).TabPage.Controls.Add(this.ribbonCustomizationControl);
			this.tabControl.Tabs.Add("QAT", SR.GetString("RibbonCustomizationDialog_Tab_QAT")).TabPage.Controls.Add(this.qatCustomizationControl);
			//
			// flpButtons
			//
			this.flpButtons.AutoSize = true;
			this.flpButtons.Controls.Add(this.btnCancel);
			this.flpButtons.Controls.Add(this.btnOK);
			this.flpButtons.Dock = DockStyle.Bottom;
			this.flpButtons.FlowDirection = FlowDirection.RightToLeft;
			this.flpButtons.Padding = new Padding(8);
			this.flpButtons.TabIndex = 1;
			//
			// btnOK, btnCancel
			//
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = SR.GetString("Dialog_Button_OK");
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = SR.GetString("Dialog_Button_Cancel");
			//
			// RibbonCustomizationDialog
			//
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(780, 720);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.flpButtons);
			this.MinimizeBox = false;
			this.Name = "RibbonCustomizationDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = SR.GetString("RibbonCustomizationDialog_Text");
			this.flpButtons.ResumeLayout(false);
			this.flpButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion // InitializeComponent
	}
}
