// Stand-in for the vendor's message box manager, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Infragistics.Win.UltraMessageBox
{
	public class UltraMessageBoxInfo : IDisposable
	{
		public string Text { get; set; }

		public string TextFormatted { get; set; }

		public string Caption { get; set; }

		public MessageBoxButtons Buttons { get; set; }

		public MessageBoxIcon Icon { get; set; }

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

		public void Dispose()
		{
		}
	}

	public class UltraMessageBoxManager : Component
	{
		public UltraMessageBoxManager(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		public Control ContainingControl { get; set; }

		public IUIElementCreationFilter CreationFilter { get; set; }

		public IUIElementCursorFilter CursorFilter { get; set; }

		public IUIElementDrawFilter DrawFilter { get; set; }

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

	public class MessageBoxForm : Form
	{
		public UltraMessageBoxInfo Info { get; private set; }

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
