using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.SupportDialogs.RibbonCustomizationProvider
{
	/// <summary>
	/// The dialog that renames a tab, group or tool of the ribbon layout and chooses its images and sizes.
	/// The node classes read the choices after OK.
	/// </summary>
	internal class ModifyDialog : Form
	{
		#region Member Variables

		private readonly RibbonItemTreeNodeBase node;

		private TableLayoutPanel tableLayoutPanel;
		private Label lblCaption;
		private TextBox txtCaption;
		private Label lblSmallImage;
		private ListView lvSmallImages;
		private Label lblLargeImage;
		private ListView lvLargeImages;
		private Label lblSize;
		private ComboBox cboSize;
		private Label lblMinimumSize;
		private ComboBox cboMinimumSize;
		private CheckBox chkCanCollapse;
		private FlowLayoutPanel flpButtons;
		private Button btnOK;
		private Button btnCancel;

		#endregion // Member Variables

		#region Constructor

		internal ModifyDialog(RibbonItemTreeNodeBase node)
		{
			this.node = node;

			this.InitializeComponent();
			this.InitializeValues();
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets or sets the caption typed in the dialog.
		/// </summary>
		internal string Caption
		{
			get { return this.txtCaption.Text; }
			set { this.txtCaption.Text = value; }
		}

		/// <summary>
		/// Gets whether the group can collapse (Default when left undecided).
		/// </summary>
		internal DefaultableBoolean CanCollapse
		{
			get
			{
				switch (this.chkCanCollapse.CheckState)
				{
					case CheckState.Checked:
						return DefaultableBoolean.True;
					case CheckState.Unchecked:
						return DefaultableBoolean.False;
					default:
						return DefaultableBoolean.Default;
				}
			}
		}

		/// <summary>
		/// Gets the smallest size the tool takes on the ribbon.
		/// </summary>
		internal RibbonToolSize MinimumSizeOnRibbon
		{
			get { return (RibbonToolSize)this.cboMinimumSize.SelectedItem; }
		}

		/// <summary>
		/// Gets the preferred size of the tool (or of the tools of the group) on the ribbon.
		/// </summary>
		internal RibbonToolSize RibbonItemSize
		{
			get { return (RibbonToolSize)this.cboSize.SelectedItem; }
		}

		/// <summary>
		/// Gets the chosen large image when it has no key in the large image list, otherwise null.
		/// </summary>
		internal Image SelectedLargeImage
		{
			get { return ModifyDialog.GetSelectedImage(this.lvLargeImages); }
		}

		/// <summary>
		/// Gets the key of the chosen large image in the large image list (empty when it has none).
		/// </summary>
		internal string SelectedLargeImageKey
		{
			get { return ModifyDialog.GetSelectedImageKey(this.lvLargeImages); }
		}

		/// <summary>
		/// Gets the chosen small image when it has no key in the small image list, otherwise null.
		/// </summary>
		internal Image SelectedSmallImage
		{
			get { return ModifyDialog.GetSelectedImage(this.lvSmallImages); }
		}

		/// <summary>
		/// Gets the key of the chosen small image in the small image list (empty when it has none).
		/// </summary>
		internal string SelectedSmallImageKey
		{
			get { return ModifyDialog.GetSelectedImageKey(this.lvSmallImages); }
		}

		#endregion // Properties

		#region Methods

		#region InitializeValues

		// Shows the current caption, images and sizes of the node's item and hides what does not apply to it.
		private void InitializeValues()
		{
			UltraToolbarsManager manager = this.node.CustomizationControl.ToolbarsManager;
			ImageList smallImages = manager != null ? manager.ImageListSmall : null;
			ImageList largeImages = manager != null ? manager.ImageListLarge : null;

			this.txtCaption.Text = this.node.Text;

			object smallImage = null;
			object largeImage = null;
			RibbonToolSize size = RibbonToolSize.Default;
			RibbonToolSize minimumSize = RibbonToolSize.Default;
			bool isTool = false;
			bool isGroup = false;

			switch (this.node.RibbonItemNodeType)
			{
				case RibbonItemTreeNodeType.RibbonTabNode:
					smallImage = ((RibbonTabNode)this.node).Tab.RibbonCustomizedImage;
					break;

				case RibbonItemTreeNodeType.RibbonGroupNode:
					{
						RibbonGroup group = ((RibbonGroupNode)this.node).Group;
						isGroup = true;
						smallImage = group.RibbonCustomizedCaptionImage;
						largeImage = group.RibbonCustomizedCollapsedImage;
						size = group.PreferredToolSize;

						DefaultableBoolean canCollapse = group.Settings.CanCollapse;
						this.chkCanCollapse.CheckState = canCollapse == DefaultableBoolean.True ? CheckState.Checked
							: canCollapse == DefaultableBoolean.False ? CheckState.Unchecked : CheckState.Indeterminate;
						break;
					}

				case RibbonItemTreeNodeType.ToolNode:
					{
						ToolBase tool = ((ToolNode)this.node).Tool;
						isTool = true;
						smallImage = tool.RibbonCustomizedSmallImage;
						largeImage = tool.RibbonCustomizedLargeImage;
						size = tool.RibbonCustomizedPreferredSize;
						minimumSize = tool.RibbonCustomizedMinimumSize;
						break;
					}
			}

			ModifyDialog.FillImages(this.lvSmallImages, smallImages, smallImage);
			ModifyDialog.FillImages(this.lvLargeImages, largeImages, largeImage);

			foreach (RibbonToolSize value in Enum.GetValues(typeof(RibbonToolSize)))
			{
				this.cboSize.Items.Add(value);
				this.cboMinimumSize.Items.Add(value);
			}

			this.cboSize.SelectedItem = size;
			this.cboMinimumSize.SelectedItem = minimumSize;

			this.lblLargeImage.Visible = this.lvLargeImages.Visible = isTool || isGroup;
			this.lblSize.Visible = this.cboSize.Visible = isTool || isGroup;
			this.lblMinimumSize.Visible = this.cboMinimumSize.Visible = isTool;
			this.chkCanCollapse.Visible = isGroup;
		}

		#endregion // InitializeValues

		#region Image lists

		// Lists "(none)" and the images of the image list, and selects the current image (a key, an index or an image).
		private static void FillImages(ListView listView, ImageList imageList, object current)
		{
			listView.SmallImageList = imageList;
			listView.Items.Add(new ListViewItem(SR.GetString("ModifyDialog_Image_None")));

			int selectedIndex = 0;

			if (imageList != null)
			{
				for (int i = 0; i < imageList.Images.Count; i++)
				{
					string key = imageList.Images.Keys[i];
					ListViewItem item = new ListViewItem(string.IsNullOrEmpty(key) ? i.ToString() : key, i);
					item.Tag = i;
					listView.Items.Add(item);

					if ((current is string && (string)current == key && !string.IsNullOrEmpty(key)) ||
						(current is int && (int)current == i))
						selectedIndex = i + 1;
				}
			}

			listView.Items[selectedIndex].Selected = true;
		}

		// The chosen image when it is not known by a key, otherwise null.
		private static Image GetSelectedImage(ListView listView)
		{
			if (listView.SelectedItems.Count == 0 || listView.SelectedItems[0].Tag == null || listView.SmallImageList == null)
				return null;

			int index = (int)listView.SelectedItems[0].Tag;

			if (!string.IsNullOrEmpty(listView.SmallImageList.Images.Keys[index]))
				return null;

			return listView.SmallImageList.Images[index];
		}

		// The key of the chosen image, or an empty string.
		private static string GetSelectedImageKey(ListView listView)
		{
			if (listView.SelectedItems.Count == 0 || listView.SelectedItems[0].Tag == null || listView.SmallImageList == null)
				return string.Empty;

			return listView.SmallImageList.Images.Keys[(int)listView.SelectedItems[0].Tag] ?? string.Empty;
		}

		#endregion // Image lists

		#endregion // Methods

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.tableLayoutPanel = new TableLayoutPanel();
			this.lblCaption = ModifyDialog.CreateLabel("ModifyDialog_Label_DisplayName");
			this.txtCaption = new TextBox();
			this.lblSmallImage = ModifyDialog.CreateLabel("ModifyDialog_Label_Symbol");
			this.lvSmallImages = new ListView();
			this.lblLargeImage = ModifyDialog.CreateLabel("ModifyDialog_Label_LargeImage");
			this.lvLargeImages = new ListView();
			this.lblSize = ModifyDialog.CreateLabel("ModifyDialog_Label_Size");
			this.cboSize = new ComboBox();
			this.lblMinimumSize = ModifyDialog.CreateLabel("ModifyDialog_Label_MinimumSize");
			this.cboMinimumSize = new ComboBox();
			this.chkCanCollapse = new CheckBox();
			this.flpButtons = new FlowLayoutPanel();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.tableLayoutPanel.SuspendLayout();
			this.flpButtons.SuspendLayout();
			this.SuspendLayout();
			//
			// tableLayoutPanel
			//
			this.tableLayoutPanel.ColumnCount = 2;
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.Controls.Add(this.lblCaption, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.txtCaption, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.lblSmallImage, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.lvSmallImages, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.lblLargeImage, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.lvLargeImages, 1, 2);
			this.tableLayoutPanel.Controls.Add(this.lblSize, 0, 3);
			this.tableLayoutPanel.Controls.Add(this.cboSize, 1, 3);
			this.tableLayoutPanel.Controls.Add(this.lblMinimumSize, 0, 4);
			this.tableLayoutPanel.Controls.Add(this.cboMinimumSize, 1, 4);
			this.tableLayoutPanel.Controls.Add(this.chkCanCollapse, 1, 5);
			this.tableLayoutPanel.Dock = DockStyle.Fill;
			this.tableLayoutPanel.Padding = new Padding(8);
			this.tableLayoutPanel.RowCount = 6;
			this.tableLayoutPanel.TabIndex = 0;
			//
			// txtCaption
			//
			this.txtCaption.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.txtCaption.TabIndex = 1;
			//
			// lvSmallImages, lvLargeImages
			//
			this.lvSmallImages.Dock = DockStyle.Fill;
			this.lvSmallImages.HideSelection = false;
			this.lvSmallImages.MultiSelect = false;
			this.lvSmallImages.Size = new Size(250, 90);
			this.lvSmallImages.TabIndex = 2;
			this.lvSmallImages.View = View.List;
			this.lvLargeImages.Dock = DockStyle.Fill;
			this.lvLargeImages.HideSelection = false;
			this.lvLargeImages.MultiSelect = false;
			this.lvLargeImages.Size = new Size(250, 90);
			this.lvLargeImages.TabIndex = 3;
			this.lvLargeImages.View = View.List;
			//
			// cboSize, cboMinimumSize
			//
			this.cboSize.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboSize.TabIndex = 4;
			this.cboMinimumSize.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboMinimumSize.TabIndex = 5;
			//
			// chkCanCollapse
			//
			this.chkCanCollapse.AutoSize = true;
			this.chkCanCollapse.TabIndex = 6;
			this.chkCanCollapse.Text = SR.GetString("ModifyDialog_CheckBox_CanCollapse");
			this.chkCanCollapse.ThreeState = true;
			//
			// flpButtons
			//
			this.flpButtons.AutoSize = true;
			this.flpButtons.Controls.Add(this.btnCancel);
			this.flpButtons.Controls.Add(this.btnOK);
			this.flpButtons.Dock = DockStyle.Bottom;
			this.flpButtons.FlowDirection = FlowDirection.RightToLeft;
			this.flpButtons.Padding = new Padding(8);
			//
			// btnOK, btnCancel
			//
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.TabIndex = 7;
			this.btnOK.Text = SR.GetString("Dialog_Button_OK");
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = SR.GetString("Dialog_Button_Cancel");
			//
			// ModifyDialog
			//
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(380, 360);
			this.Controls.Add(this.tableLayoutPanel);
			this.Controls.Add(this.flpButtons);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ModifyDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = SR.GetString("ModifyDialog_Text");
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.flpButtons.ResumeLayout(false);
			this.flpButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private static Label CreateLabel(string resourceName)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Text = SR.GetString(resourceName);
			return label;
		}

		#endregion // InitializeComponent
	}
}
