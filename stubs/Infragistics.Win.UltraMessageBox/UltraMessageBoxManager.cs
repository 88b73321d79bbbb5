// Stand-in for the vendor's message box manager, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Infragistics.Win.UltraMessageBox
{
	#region UltraMessageBoxInfo

	/// <summary>What a message box shows: text (plain or formatted), caption, buttons and icon.</summary>
	public class UltraMessageBoxInfo : IDisposable
	{
		#region Members

		private string text;
		private string textFormatted;
		private string caption;
		private MessageBoxButtons buttons = MessageBoxButtons.OK;
		private MessageBoxIcon icon = MessageBoxIcon.None;

		#endregion // Members

		#region Constructor

		/// <summary>Creates an empty message box info (one OK button, no icon).</summary>
		public UltraMessageBoxInfo()
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The plain text of the message.</summary>
		public string Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		/// <summary>The message as formatted text (simple markup such as &lt;br/&gt; and &lt;b&gt;); used when set.</summary>
		public string TextFormatted
		{
			get { return this.textFormatted; }
			set { this.textFormatted = value; }
		}

		/// <summary>The caption of the box.</summary>
		public string Caption
		{
			get { return this.caption; }
			set { this.caption = value; }
		}

		/// <summary>The buttons of the box.</summary>
		public MessageBoxButtons Buttons
		{
			get { return this.buttons; }
			set { this.buttons = value; }
		}

		/// <summary>The icon of the box.</summary>
		public MessageBoxIcon Icon
		{
			get { return this.icon; }
			set { this.icon = value; }
		}

		/// <summary>The text shown: the formatted text with its markup turned into plain text, or the text.</summary>
		public string DisplayText
		{
			get
			{
				if (string.IsNullOrEmpty(this.textFormatted))
					return this.text ?? string.Empty;

				string plain = Regex.Replace(this.textFormatted, @"<br\s*/?>|</p>", Environment.NewLine, RegexOptions.IgnoreCase);
				plain = Regex.Replace(plain, "<[^>]+>", string.Empty);
				return plain.Replace("&nbsp;", " ").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&amp;", "&");
			}
		}

		#endregion // Properties

		#region Dispose

		/// <summary>Releases the info (nothing to release here).</summary>
		public void Dispose()
		{
		}

		#endregion // Dispose
	}

	#endregion // UltraMessageBoxInfo

	#region UltraMessageBoxManager

	/// <summary>Shows modal message boxes for a containing control.</summary>
	public class UltraMessageBoxManager : Component
	{
		#region Members

		private Control containingControl;
		private IUIElementCreationFilter creationFilter;
		private IUIElementCursorFilter cursorFilter;
		private IUIElementDrawFilter drawFilter;

		#endregion // Members

		#region Constructors

		/// <summary>Creates a manager.</summary>
		public UltraMessageBoxManager()
		{
		}

		/// <summary>Creates a manager and adds it to the container.</summary>
		public UltraMessageBoxManager(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		#endregion // Constructors

		#region Properties

		/// <summary>The control whose form owns the message boxes.</summary>
		public Control ContainingControl
		{
			get { return this.containingControl; }
			set { this.containingControl = value; }
		}

		/// <summary>The creation filter (kept; the box is a plain form).</summary>
		public IUIElementCreationFilter CreationFilter
		{
			get { return this.creationFilter; }
			set { this.creationFilter = value; }
		}

		/// <summary>The cursor filter (kept; the box is a plain form).</summary>
		public IUIElementCursorFilter CursorFilter
		{
			get { return this.cursorFilter; }
			set { this.cursorFilter = value; }
		}

		/// <summary>The draw filter (kept; the box is a plain form).</summary>
		public IUIElementDrawFilter DrawFilter
		{
			get { return this.drawFilter; }
			set { this.drawFilter = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>Shows the message box modally and returns the button the user chose.</summary>
		public DialogResult ShowMessageBox(UltraMessageBoxInfo info)
		{
			if (info == null)
				throw new ArgumentNullException("info");

			using (MessageBoxForm form = new MessageBoxForm(info))
			{
				IWin32Window owner = null;
				if (this.containingControl != null && !this.containingControl.IsDisposed)
					owner = this.containingControl.FindForm();

				return owner != null && ((Form)owner).Visible ? form.ShowDialog(owner) : form.ShowDialog();
			}
		}

		#endregion // Methods
	}

	#endregion // UltraMessageBoxManager

	#region MessageBoxForm

	/// <summary>
	/// The plain modal form of a message box. Its buttons are named after their DialogResult
	/// ("buttonYes", "buttonNo", ...), and its text label is "labelText".
	/// </summary>
	public class MessageBoxForm : Form
	{
		private readonly UltraMessageBoxInfo info;

		/// <summary>Builds the form for the info.</summary>
		public MessageBoxForm(UltraMessageBoxInfo info)
		{
			this.info = info;
			this.InitializeComponent();
		}

		/// <summary>The info the form shows.</summary>
		public UltraMessageBoxInfo Info
		{
			get { return this.info; }
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.Name = "UltraMessageBoxForm";
			this.Text = this.info.Caption ?? string.Empty;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.AutoScaleMode = AutoScaleMode.Font;

			int left = 12;
			Icon icon = GetIcon(this.info.Icon);
			if (icon != null)
			{
				PictureBox picture = new PictureBox();
				picture.Name = "pictureIcon";
				picture.Image = icon.ToBitmap();
				picture.SizeMode = PictureBoxSizeMode.AutoSize;
				picture.Location = new Point(12, 12);
				this.Controls.Add(picture);
				left = 12 + 32 + 12;
			}

			Label label = new Label();
			label.Name = "labelText";
			label.AutoSize = true;
			label.MaximumSize = new Size(420, 0);
			label.Text = this.info.DisplayText;
			label.Location = new Point(left, 16);
			this.Controls.Add(label);

			Size textSize = label.GetPreferredSize(new Size(420, 0));
			int buttonTop = Math.Max(16 + textSize.Height, icon != null ? 44 : 0) + 16;

			DialogResult[] results = GetResults(this.info.Buttons);
			int buttonWidth = 80;
			int buttonsWidth = results.Length * (buttonWidth + 6) - 6;
			int width = Math.Max(left + textSize.Width + 12, buttonsWidth + 24);
			width = Math.Max(width, 200);

			int x = width - 12 - buttonsWidth;
			for (int i = 0; i < results.Length; i++)
			{
				Button button = new Button();
				button.Name = "button" + results[i];
				button.Text = results[i].ToString();
				button.DialogResult = results[i];
				button.Size = new Size(buttonWidth, 25);
				button.Location = new Point(x, buttonTop);
				button.TabIndex = i;
				this.Controls.Add(button);
				x += buttonWidth + 6;

				if (i == 0)
					this.AcceptButton = button;

				if (results[i] == DialogResult.Cancel || (results[i] == DialogResult.No && Array.IndexOf(results, DialogResult.Cancel) < 0) || results.Length == 1)
					this.CancelButton = button;
			}

			this.ClientSize = new Size(width, buttonTop + 25 + 12);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>Gives the default button the focus.</summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			Button accept = this.AcceptButton as Button;
			if (accept != null)
				accept.Focus();
		}

		private static DialogResult[] GetResults(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel:
					return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
				case MessageBoxButtons.AbortRetryIgnore:
					return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
				case MessageBoxButtons.YesNoCancel:
					return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				case MessageBoxButtons.YesNo:
					return new DialogResult[] { DialogResult.Yes, DialogResult.No };
				case MessageBoxButtons.RetryCancel:
					return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
				default:
					return new DialogResult[] { DialogResult.OK };
			}
		}

		private static Icon GetIcon(MessageBoxIcon icon)
		{
			switch (icon)
			{
				case MessageBoxIcon.Error:
					return SystemIcons.Error;
				case MessageBoxIcon.Warning:
					return SystemIcons.Warning;
				case MessageBoxIcon.Information:
					return SystemIcons.Information;
				case MessageBoxIcon.Question:
					return SystemIcons.Question;
				default:
					return null;
			}
		}
	}

	#endregion // MessageBoxForm
}
