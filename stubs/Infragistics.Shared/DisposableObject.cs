// Stand-in for the vendor's disposable base object, written from the callers in src/. Not the vendor's code.
using System;

namespace Infragistics.Shared
{
	[Serializable]
	public abstract class DisposableObject : IDisposable
	{
		[NonSerialized]
		private bool disposed;

		public bool Disposed
		{
			get { return this.disposed; }
		}

		public void Dispose()
		{
			if (this.disposed)
				return;

			this.disposed = true;
			this.OnDispose();
			GC.SuppressFinalize(this);
		}

		protected virtual void OnDispose()
		{
		}
	}
}
