// Stand-in for the vendor's appearance store, written from the callers in src/. Not the vendor's code.
using System;
using Infragistics.Shared;

namespace Infragistics.Win
{
	public class AppearancesManager : DisposableObject
	{
		private readonly Enum[] appearancePropertyIds;
		private readonly AppearanceBase[] appearances;

		public AppearancesManager(Enum[] appearancePropertyIds)
		{
			if (appearancePropertyIds == null)
				throw new ArgumentNullException("appearancePropertyIds");

			this.appearancePropertyIds = appearancePropertyIds;
			this.appearances = new AppearanceBase[appearancePropertyIds.Length];
		}

		public AppearanceBase GetAppearance(int index)
		{
			if (this.appearances[index] == null)
				this.appearances[index] = new Appearance();

			return this.appearances[index];
		}

		public void SetAppearance(int index, AppearanceBase appearance)
		{
			this.appearances[index] = appearance;
		}

		public bool HasAppearance(int index)
		{
			return this.appearances[index] != null;
		}

		public void ResetAppearance(int index)
		{
			this.appearances[index] = null;
		}

		protected override void OnDispose()
		{
			for (int i = 0; i < this.appearances.Length; i++)
				this.appearances[i] = null;

			base.OnDispose();
		}
	}
}
