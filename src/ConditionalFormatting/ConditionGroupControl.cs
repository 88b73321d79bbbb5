using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// The main group of the dialog: the buttons that add, remove and move conditions, the "apply all matching
	/// conditions" option, and a content panel that holds the grid of conditions.
	/// </summary>
	internal class ConditionGroupControl : UserControl
	{
		#region Private Variables

		private FlowLayoutPanel headerPanel;
		private UltraButton addConditionButton;
		private UltraButton addConditionGroupButton;
		private UltraButton removeButton;
		private UltraButton moveUpButton;
		private UltraButton moveDownButton;
		private CheckBox applyAllMatchingConditionsCheckBox;
		private Panel contentPanel;

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Creates the control.
		/// </summary>
		internal ConditionGroupControl()
		{
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.headerPanel = new FlowLayoutPanel();
			this.addConditionButton = new UltraButton();
			this.addConditionGroupButton = new UltraButton();
			this.removeButton = new UltraButton();
			this.moveUpButton = new UltraButton();
			this.moveDownButton = new UltraButton();
			this.applyAllMatchingConditionsCheckBox = new CheckBox();
			this.contentPanel = new Panel();
			this.headerPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// addConditionButton
			//
			this.addConditionButton.Name = "addConditionButton";
			this.addConditionButton.Size = new Size( 110, 24 );
			this.addConditionButton.Text = SR.GetString( "ConditionalFormatting_AddCondition" );
			//
			// addConditionGroupButton
			//
			this.addConditionGroupButton.Name = "addConditionGroupButton";
			this.addConditionGroupButton.Size = new Size( 96, 24 );
			this.addConditionGroupButton.Text = SR.GetString( "ConditionalFormatting_AddConditionGroup" );
			//
			// removeButton
			//
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new Size( 80, 24 );
			this.removeButton.Text = SR.GetString( "ConditionalFormatting_Remove" );
			//
			// moveUpButton
			//
			this.moveUpButton.Name = "moveUpButton";
			this.moveUpButton.Size = new Size( 80, 24 );
			this.moveUpButton.Text = SR.GetString( "ConditionalFormatting_MoveUp" );
			//
			// moveDownButton
			//
			this.moveDownButton.Name = "moveDownButton";
			this.moveDownButton.Size = new Size( 90, 24 );
			this.moveDownButton.Text = SR.GetString( "ConditionalFormatting_MoveDown" );
			//
			// applyAllMatchingConditionsCheckBox
			//
			this.applyAllMatchingConditionsCheckBox.AutoSize = true;
			this.applyAllMatchingConditionsCheckBox.Margin = new Padding( 12, 6, 3, 3 );
			this.applyAllMatchingConditionsCheckBox.Name = "applyAllMatchingConditionsCheckBox";
			this.applyAllMatchingConditionsCheckBox.Text = SR.GetString( "ConditionalFormatting_ApplyAllMatchingConditions" );
			//
			// headerPanel
			//
			this.headerPanel.Controls.Add( this.addConditionButton );
			this.headerPanel.Controls.Add( this.addConditionGroupButton );
			this.headerPanel.Controls.Add( this.removeButton );
			this.headerPanel.Controls.Add( this.moveUpButton );
			this.headerPanel.Controls.Add( this.moveDownButton );
			this.headerPanel.Controls.Add( this.applyAllMatchingConditionsCheckBox );
			this.headerPanel.Dock = DockStyle.Top;
			this.headerPanel.Height = 32;
			this.headerPanel.Name = "headerPanel";
			this.headerPanel.WrapContents = false;
			//
			// contentPanel
			//
			this.contentPanel.Dock = DockStyle.Fill;
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Padding = new Padding( 1 );
			this.contentPanel.Paint += new PaintEventHandler( this.OnContentPanelPaint );
			//
			// ConditionGroupControl
			//
			this.Controls.Add( this.contentPanel );
			this.Controls.Add( this.headerPanel );
			this.Name = "ConditionGroupControl";
			this.Size = new Size( 640, 300 );
			this.headerPanel.ResumeLayout( false );
			this.headerPanel.PerformLayout();
			this.ResumeLayout( false );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Whether every matching condition applies its appearance, rather than only the first one.
		/// </summary>
		internal bool ApplyAllMatchingConditions
		{
			get { return this.applyAllMatchingConditionsCheckBox.Checked; }
			set { this.applyAllMatchingConditionsCheckBox.Checked = value; }
		}

		/// <summary>The check box of <see cref="ApplyAllMatchingConditions"/>.</summary>
		internal CheckBox ApplyAllMatchingConditionsCheckBox
		{
			get { return this.applyAllMatchingConditionsCheckBox; }
		}

		/// <summary>The button that adds a condition.</summary>
		internal UltraButton AddConditionButton
		{
			get { return this.addConditionButton; }
		}

		/// <summary>The button that adds a condition group.</summary>
		internal UltraButton AddConditionGroupButton
		{
			get { return this.addConditionGroupButton; }
		}

		/// <summary>The button that removes the selected condition.</summary>
		internal UltraButton RemoveButton
		{
			get { return this.removeButton; }
		}

		/// <summary>The button that moves the selected condition up.</summary>
		internal UltraButton MoveUpButton
		{
			get { return this.moveUpButton; }
		}

		/// <summary>The button that moves the selected condition down.</summary>
		internal UltraButton MoveDownButton
		{
			get { return this.moveDownButton; }
		}

		/// <summary>The panel that holds the grid of conditions.</summary>
		internal Panel ContentPanel
		{
			get { return this.contentPanel; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Gives the buttons their glyphs, drawn in each button's fore color.
		/// </summary>
		internal void InitializeImages( ConditionManager manager )
		{
			this.addConditionButton.Appearance.Image = manager.GetImage( ColorizedImage.AddCondition, this.addConditionButton );
			this.addConditionGroupButton.Appearance.Image = manager.GetImage( ColorizedImage.AddConditionGroup, this.addConditionGroupButton );
			this.removeButton.Appearance.Image = manager.GetImage( ColorizedImage.RemoveCondition, this.removeButton );
			this.moveUpButton.Appearance.Image = manager.GetImage( ColorizedImage.MoveUp, this.moveUpButton );
			this.moveDownButton.Appearance.Image = manager.GetImage( ColorizedImage.MoveDown, this.moveDownButton );
		}

		private void OnContentPanelPaint( object sender, PaintEventArgs e )
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BorderColor;
			ConditionManager.ConditionGroupControlContentPanelAppearance.MergeData( ref appData, ref flags );

			Color borderColor = appData.BorderColor.IsEmpty ? SystemColors.ControlDark : appData.BorderColor;
			using ( Pen pen = new Pen( borderColor ) )
				e.Graphics.DrawRectangle( pen, 0, 0, this.contentPanel.Width - 1, this.contentPanel.Height - 1 );
		}

		#endregion // Methods
	}
}
