// Stand-in for the vendor's message box manager, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Infragistics.Win.UltraMessageBox
{
	/// <summary>What a message box shows: text (plain or formatted), caption, buttons and icon.</summary>
	public class UltraMessageBoxInfo : IDisposable
	{
		/// <summary>The plain text of the message.</summary>
		public string Text { get; set; }

		/// <summary>The message as formatted text (simple markup such as &lt;br/&gt; and &lt;b&gt;); used when set.</summary>
		public string TextFormatted { get; set; }

		/// <summary>The caption of the box.</summary>
		public string Caption { get; set; }

		/// <summary>The buttons of the box.</summary>
		public MessageBoxButtons Buttons { get; set; }

		/// <summary>The icon of the box.</summary>
		public MessageBoxIcon Icon { get; set; }

		/// <summary>The text shown: the formatted text with its markup turned into plain text, or the text.</summary>
		public string DisplayText
		{
			get
			{
				if (string.IsNullOrEmpty(this.TextFormatted))
					return this.Text ?? string.Empty;

				string plain = Regex.Replace(this.TextFormatted, @"<br\s*/?>|</p>", Environment.NewLine, RegexOptions.IgnoreCase);
				plain = Regex.Replace(plain, "<[^>]+>", string.Empty);
				return plain.Replace("&nbsp;", " ").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&amp;", "&");
			}
		}

		/// <summary>Releases the info (nothing to release here).</summary>
		public void Dispose()
		{
		}
	}

	/// <summary>Shows modal message boxes for a containing control.</summary>
	public class UltraMessageBoxManager : Component
	{
		/// <summary>Creates a manager and adds it to the container.</summary>
		public UltraMessageBoxManager(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		/// <summary>The control whose form owns the message boxes.</summary>
		public Control ContainingControl { get; set; }

		/// <summary>The creation filter (kept; the box is a plain form).</summary>
		public IUIElementCreationFilter CreationFilter { get; set; }

		/// <summary>The cursor filter (kept; the box is a plain form).</summary>
		public IUIElementCursorFilter CursorFilter { get; set; }

		/// <summary>The draw filter (kept; the box is a plain form).</summary>
		public IUIElementDrawFilter DrawFilter { get; set; }

		/// <summary>Shows the message box modally and returns the button the user chose.</summary>
		public DialogResult ShowMessageBox(UltraMessageBoxInfo info)
		{
			if (info == null)
				throw new ArgumentNullException("info");

			using (MessageBoxForm form = new MessageBoxForm(info))
			{
				Form owner = this.ContainingControl != null && !this.ContainingControl.IsDisposed ? this.ContainingControl.FindForm() : null;
				return owner != null && owner.Visible ? form.ShowDialog(owner) : form.ShowDialog();
			}
		}
	}

	/// <summary>
	/// The plain modal form of a message box. Its buttons are named after their DialogResult
	/// ("buttonYes", "buttonNo", ...), and its text label is "labelText".
	/// </summary>
	public class MessageBoxForm : Form
	{
		public UltraMessageBoxInfo Info { get; private set; }

		/// <summary>Builds the form for the info.</summary>
		public MessageBoxForm(UltraMessageBoxInfo info)
		{
			this.Info = info;
			this.Name = "UltraMessageBoxForm";
			this.Text = info.Caption ?? string.Empty;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = this.MaximizeBox = this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;

			int left = 12;
			Icon icon = info.Icon == MessageBoxIcon.Error ? SystemIcons.Error : info.Icon == MessageBoxIcon.Warning ? SystemIcons.Warning
				: info.Icon == MessageBoxIcon.Information ? SystemIcons.Information : info.Icon == MessageBoxIcon.Question ? SystemIcons.Question : null;

			if (icon != null)
			{
				PictureBox picture = new PictureBox();
				picture.Image = icon.ToBitmap();
				picture.SizeMode = PictureBoxSizeMode.AutoSize;
				picture.Location = new Point(12, 12);
				this.Controls.Add(picture);
				left = 56;
			}

			Label label = new Label();
			label.Name = "labelText";
			label.AutoSize = true;
			label.MaximumSize = new Size(420, 0);
			label.Text = info.DisplayText;
			label.Location = new Point(left, 16);
			this.Controls.Add(label);

			Size textSize = label.GetPreferredSize(new Size(420, 0));
			int buttonTop = Math.Max(16 + textSize.Height, icon != null ? 44 : 0) + 16;

			DialogResult[] results = info.Buttons == MessageBoxButtons.OKCancel ? new DialogResult[] { DialogResult.OK, DialogResult.Cancel }
				: info.Buttons == MessageBoxButtons.YesNo ? new DialogResult[] { DialogResult.Yes, DialogResult.No }
				: info.Buttons == MessageBoxButtons.YesNoCancel ? new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }
				: info.Buttons == MessageBoxButtons.RetryCancel ? new DialogResult[] { DialogResult.Retry, DialogResult.Cancel }
				: info.Buttons == MessageBoxButtons.AbortRetryIgnore ? new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }
				: new DialogResult[] { DialogResult.OK };

			int buttonsWidth = results.Length * 86 - 6;
			int width = Math.Max(Math.Max(left + textSize.Width + 12, buttonsWidth + 24), 200);

			for (int i = 0; i < results.Length; i++)
			{
				Button button = new Button();
				button.Name = "button" + results[i];
				button.Text = results[i].ToString();
				button.DialogResult = results[i];
				button.Size = new Size(80, 25);
				button.Location = new Point(width - 12 - buttonsWidth + i * 86, buttonTop);
				this.Controls.Add(button);

				if (i == 0)
					this.AcceptButton = button;

				if (i == results.Length - 1)
					this.CancelButton = button;
			}

			this.ClientSize = new Size(width, buttonTop + 37);
		}
	}
}
