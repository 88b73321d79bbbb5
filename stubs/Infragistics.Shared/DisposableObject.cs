// Stand-in for the vendor's disposable base object, written from the callers in src/. Not the vendor's code.
using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// An object that can be disposed once; derived classes release their resources in <see cref="OnDispose"/>.
	/// </summary>
	[Serializable]
	public abstract class DisposableObject : IDisposable
	{
		#region Private Members

		[NonSerialized]
		private bool disposed;

		#endregion // Private Members

		#region Properties

		/// <summary>
		/// Whether the object has been disposed.
		/// </summary>
		public bool Disposed
		{
			get { return this.disposed; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Disposes the object: calls <see cref="OnDispose"/> the first time only.
		/// </summary>
		public void Dispose()
		{
			if (this.disposed)
				return;

			this.disposed = true;
			this.OnDispose();
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Called once when the object is disposed.
		/// </summary>
		protected virtual void OnDispose()
		{
		}

		#endregion // Methods
	}
}
