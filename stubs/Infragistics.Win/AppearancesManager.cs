// Stand-in for the vendor's appearance store, written from the callers in src/. Not the vendor's code.
using System;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Holds one appearance per property id; an empty slot gets an appearance when it is first asked for.
	/// </summary>
	public class AppearancesManager : DisposableObject
	{
		#region Private Members

		private readonly Enum[] appearancePropertyIds;
		private readonly AppearanceBase[] appearances;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates a store with one slot per id; slot i belongs to ids[i].
		/// </summary>
		public AppearancesManager(Enum[] appearancePropertyIds)
		{
			if (appearancePropertyIds == null)
				throw new ArgumentNullException("appearancePropertyIds");

			this.appearancePropertyIds = appearancePropertyIds;
			this.appearances = new AppearanceBase[appearancePropertyIds.Length];
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The number of slots.</summary>
		public int Count
		{
			get { return this.appearances.Length; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The property id of a slot.
		/// </summary>
		public Enum GetPropertyId(int index)
		{
			return this.appearancePropertyIds[index];
		}

		/// <summary>
		/// The appearance of a slot; an empty slot gets a new appearance first.
		/// </summary>
		public AppearanceBase GetAppearance(int index)
		{
			if (this.appearances[index] == null)
				this.appearances[index] = new Appearance();

			return this.appearances[index];
		}

		/// <summary>
		/// Puts the appearance in a slot (null empties it).
		/// </summary>
		public void SetAppearance(int index, AppearanceBase appearance)
		{
			this.appearances[index] = appearance;
		}

		/// <summary>
		/// Whether a slot holds an appearance.
		/// </summary>
		public bool HasAppearance(int index)
		{
			return this.appearances[index] != null;
		}

		/// <summary>
		/// Empties a slot.
		/// </summary>
		public void ResetAppearance(int index)
		{
			this.appearances[index] = null;
		}

		/// <summary>
		/// Empties every slot.
		/// </summary>
		protected override void OnDispose()
		{
			for (int i = 0; i < this.appearances.Length; i++)
				this.appearances[i] = null;

			base.OnDispose();
		}

		#endregion // Methods
	}
}
