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
		#region Members

		private Control popupControl;
		private PopupContainerForm form;
		private Size preferredDropDownSize = Size.Empty;

		#endregion // Members

		#region Constructors

		/// <summary>Creates the container.</summary>
		public UltraPopupControlContainer()
		{
		}

		/// <summary>Creates the container and adds it to the component container.</summary>
		public UltraPopupControlContainer(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		#endregion // Constructors

		#region Events

		/// <summary>Raised before the popup opens; can be cancelled.</summary>
		public event CancelEventHandler Opening;

		/// <summary>Raised after the popup opened.</summary>
		public event EventHandler Opened;

		/// <summary>Raised after the popup closed.</summary>
		public event EventHandler Closed;

		#endregion // Events

		#region Properties

		/// <summary>The control shown in the popup.</summary>
		[DefaultValue(null)]
		public Control PopupControl
		{
			get { return this.popupControl; }
			set
			{
				if (this.popupControl == value)
					return;

				if (this.IsDisplayed)
					this.Close();

				this.popupControl = value;
			}
		}

		/// <summary>The size of the popup (empty: the control's size).</summary>
		public Size PreferredDropDownSize
		{
			get { return this.preferredDropDownSize; }
			set { this.preferredDropDownSize = value; }
		}

		/// <summary>Whether the popup is showing.</summary>
		[Browsable(false)]
		public bool IsDisplayed
		{
			get { return this.form != null && this.form.Visible; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>Shows the popup below the exclusion rectangle (screen coordinates), left-aligned.</summary>
		public void Open(Control owner, Rectangle exclusionRect)
		{
			this.Show(owner, new Point(exclusionRect.Left, exclusionRect.Bottom), exclusionRect);
		}

		/// <summary>Shows the popup at the screen location.</summary>
		public void Show(Control owner, Point location)
		{
			this.Show(owner, location, Rectangle.Empty);
		}

		/// <summary>Shows the popup at the mouse position.</summary>
		public void Show()
		{
			this.Show(null, Control.MousePosition);
		}

		/// <summary>Closes the popup.</summary>
		public void Close()
		{
			PopupContainerForm closing = this.form;
			if (closing == null)
				return;

			this.form = null;

			if (this.popupControl != null && this.popupControl.Parent == closing)
				closing.Controls.Remove(this.popupControl);

			closing.Deactivate -= this.OnFormDeactivate;
			closing.Close();
			closing.Dispose();

			EventHandler handler = this.Closed;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		private void Show(Control owner, Point location, Rectangle exclusionRect)
		{
			if (this.popupControl == null || this.IsDisplayed)
				return;

			CancelEventArgs e = new CancelEventArgs();
			CancelEventHandler opening = this.Opening;
			if (opening != null)
				opening(this, e);

			if (e.Cancel)
				return;

			Size size = this.preferredDropDownSize.IsEmpty ? this.popupControl.Size : this.preferredDropDownSize;

			this.form = new PopupContainerForm(this);
			this.form.ClientSize = size;
			this.popupControl.Dock = DockStyle.Fill;
			this.popupControl.Visible = true;
			this.form.Controls.Add(this.popupControl);

			Rectangle screen = Screen.FromPoint(location).WorkingArea;
			Size outer = this.form.Size;
			if (location.Y + outer.Height > screen.Bottom && !exclusionRect.IsEmpty)
				location.Y = exclusionRect.Top - outer.Height;

			location.X = Math.Max(screen.Left, Math.Min(location.X, screen.Right - outer.Width));
			location.Y = Math.Max(screen.Top, location.Y);
			this.form.Location = location;

			Form ownerForm = owner != null ? owner.FindForm() : null;
			if (ownerForm != null && ownerForm != this.form)
				this.form.Owner = ownerForm;

			this.form.Deactivate += this.OnFormDeactivate;
			this.form.Show();
			this.popupControl.Focus();

			EventHandler opened = this.Opened;
			if (opened != null)
				opened(this, EventArgs.Empty);
		}

		private void OnFormDeactivate(object sender, EventArgs e)
		{
			if (sender == this.form)
				this.Close();
		}

		/// <summary>Closes the popup.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this.Close();

			base.Dispose(disposing);
		}

		#endregion // Methods

		#region PopupContainerForm

		private sealed class PopupContainerForm : Form
		{
			private readonly UltraPopupControlContainer container;

			public PopupContainerForm(UltraPopupControlContainer container)
			{
				this.container = container;
				this.FormBorderStyle = FormBorderStyle.None;
				this.StartPosition = FormStartPosition.Manual;
				this.ShowInTaskbar = false;
				this.KeyPreview = true;
				this.Padding = new Padding(1);
				this.BackColor = SystemColors.ControlDark;
			}

			protected override void OnKeyDown(KeyEventArgs e)
			{
				base.OnKeyDown(e);

				if (e.KeyCode == Keys.Escape)
				{
					e.Handled = true;
					this.container.Close();
				}
			}
		}

		#endregion // PopupContainerForm
	}
}
