// Stand-in for the vendor's popup control container, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Shows a control as a popup (a borderless window) until the user clicks elsewhere, presses Esc
	/// or the code calls Close.
	/// </summary>
	public class UltraPopupControlContainer : Component, IPopupItem
	{
		private Control popupControl;
		private Form form;

		/// <summary>Raised after the popup opened.</summary>
		public event EventHandler Opened;

		/// <summary>The control shown in the popup.</summary>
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

		/// <summary>The size of the popup (empty: the control's size).</summary>
		public Size PreferredDropDownSize { get; set; }

		/// <summary>Whether the popup is showing.</summary>
		[Browsable(false)]
		public bool IsDisplayed
		{
			get { return this.form != null && this.form.Visible; }
		}

		/// <summary>Shows the popup below the exclusion rectangle (screen coordinates), left-aligned.</summary>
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

		/// <summary>Closes the popup (the control stays alive).</summary>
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

		/// <summary>Closes the popup.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this.Close();

			base.Dispose(disposing);
		}
	}
}
