// Stand-in for the vendor's popup control container, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraPopupControlContainer : Component, IPopupItem
	{
		private Control popupControl;
		private Form form;

		public event EventHandler Opened;

		[DefaultValue(null)]
		public Control PopupControl
		{
			get { return this.popupControl; }
			set
			{
				this.Close();
				this.popupControl = value;
			}
		}

		public Size PreferredDropDownSize { get; set; }

		[Browsable(false)]
		public bool IsDisplayed
		{
			get { return this.form != null && this.form.Visible; }
		}

		public void Open(Control owner, Rectangle exclusionRect)
		{
			if (this.popupControl == null || this.IsDisplayed)
				return;

			this.form = new Form();
			this.form.FormBorderStyle = FormBorderStyle.None;
			this.form.StartPosition = FormStartPosition.Manual;
			this.form.ShowInTaskbar = false;
			this.form.KeyPreview = true;
			this.form.Padding = new Padding(1);
			this.form.BackColor = SystemColors.ControlDark;
			this.form.ClientSize = this.PreferredDropDownSize.IsEmpty ? this.popupControl.Size : this.PreferredDropDownSize;
			this.popupControl.Dock = DockStyle.Fill;
			this.popupControl.Visible = true;
			this.form.Controls.Add(this.popupControl);

			Rectangle screen = Screen.FromRectangle(exclusionRect).WorkingArea;
			Point location = new Point(exclusionRect.Left, exclusionRect.Bottom);
			if (location.Y + this.form.Height > screen.Bottom)
				location.Y = exclusionRect.Top - this.form.Height;

			location.X = Math.Max(screen.Left, Math.Min(location.X, screen.Right - this.form.Width));
			this.form.Location = new Point(location.X, Math.Max(screen.Top, location.Y));

			Form ownerForm = owner != null ? owner.FindForm() : null;
			if (ownerForm != null)
				this.form.Owner = ownerForm;

			this.form.Deactivate += delegate { this.Close(); };
			this.form.KeyDown += delegate (object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Escape) this.Close(); };
			this.form.Show();
			this.popupControl.Focus();

			if (this.Opened != null)
				this.Opened(this, EventArgs.Empty);
		}

		public void Close()
		{
			Form closing = this.form;
			if (closing == null)
				return;

			this.form = null;

			if (this.popupControl != null && this.popupControl.Parent == closing)
				closing.Controls.Remove(this.popupControl);

			closing.Close();
			closing.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this.Close();

			base.Dispose(disposing);
		}
	}
}
