// Stand-in for the vendor's sub-object base and its change notification, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// Describes a property change: the object that changed, the id of the property and the change that caused it.
	/// </summary>
	public class PropChangeInfo
	{
		#region Private Members

		private readonly object source;
		private readonly object propId;
		private readonly PropChangeInfo trigger;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates a change description.
		/// </summary>
		public PropChangeInfo(object source, object propId, PropChangeInfo trigger)
		{
			this.source = source;
			this.propId = propId;
			this.trigger = trigger;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The object whose property changed.
		/// </summary>
		public object Source
		{
			get { return this.source; }
		}

		/// <summary>
		/// The id of the property that changed (an enum value).
		/// </summary>
		public object PropId
		{
			get { return this.propId; }
		}

		/// <summary>
		/// The change of a sub-object that caused this change, or null.
		/// </summary>
		public PropChangeInfo Trigger
		{
			get { return this.trigger; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns the first change in the chain (this one or a trigger) with the given property id, or null.
		/// </summary>
		public PropChangeInfo FindPropId(object propId)
		{
			for (PropChangeInfo info = this; info != null; info = info.trigger)
			{
				if (object.Equals(info.propId, propId))
					return info;
			}

			return null;
		}

		/// <summary>
		/// Returns the first change in the chain (this one or a trigger) whose source is the given object, or null.
		/// </summary>
		public PropChangeInfo FindTrigger(object source)
		{
			for (PropChangeInfo info = this; info != null; info = info.trigger)
			{
				if (info.source == source)
					return info;
			}

			return null;
		}

		#endregion // Methods
	}

	/// <summary>
	/// Handles the change of a sub-object's property.
	/// </summary>
	public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);

	/// <summary>
	/// An object owned by a component that tells its owner when one of its properties changes.
	/// </summary>
	[Serializable]
	public abstract class SubObjectBase : DisposableObject
	{
		#region Private Members

		[NonSerialized]
		private SubObjectPropChangeEventHandler subObjectPropChanged;

		[NonSerialized]
		private object tag;

		#endregion // Private Members

		#region Events

		/// <summary>
		/// Raised when a property of this object (or of one of its own sub-objects) changes.
		/// </summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged
		{
			add { this.subObjectPropChanged += value; }
			remove { this.subObjectPropChanged -= value; }
		}

		#endregion // Events

		#region Properties

		/// <summary>
		/// Whether anything listens to <see cref="SubObjectPropChanged"/>.
		/// </summary>
		protected bool HasListeners
		{
			get { return this.subObjectPropChanged != null; }
		}

		/// <summary>
		/// Any object the application wants to keep with this one.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Tells the listeners that the property with the given id changed.
		/// </summary>
		protected virtual void NotifyPropChange(Enum propId)
		{
			this.NotifyPropChange(propId, null);
		}

		/// <summary>
		/// Tells the listeners that the property with the given id changed because of the given change of a sub-object.
		/// </summary>
		protected virtual void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			SubObjectPropChangeEventHandler handler = this.subObjectPropChanged;

			if (handler != null)
				handler(new PropChangeInfo(this, propId, trigger));
		}

		/// <summary>
		/// Called when a sub-object this object listens to has changed; derived classes forward it.
		/// </summary>
		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
		}

		/// <summary>
		/// Whether any property differs from its default and needs to be serialized.
		/// </summary>
		public virtual bool ShouldSerialize()
		{
			return this.tag != null;
		}

		/// <summary>
		/// Sets every property back to its default.
		/// </summary>
		public virtual void Reset()
		{
			this.tag = null;
		}

		/// <summary>
		/// Releases the listeners.
		/// </summary>
		protected override void OnDispose()
		{
			this.subObjectPropChanged = null;
			base.OnDispose();
		}

		#endregion // Methods
	}

	/// <summary>
	/// A sub-object with a key.
	/// </summary>
	[Serializable]
	public abstract class KeyedSubObjectBase : SubObjectBase
	{
		private string key;

		/// <summary>
		/// Creates an object without a key.
		/// </summary>
		protected KeyedSubObjectBase()
		{
		}

		/// <summary>
		/// Creates an object with the given key.
		/// </summary>
		protected KeyedSubObjectBase(string key)
		{
			this.key = key;
		}

		/// <summary>
		/// The key of the object.
		/// </summary>
		public virtual string Key
		{
			get { return this.key; }
			set { this.key = value; }
		}

		/// <summary>
		/// Whether the key or another property needs to be serialized.
		/// </summary>
		public override bool ShouldSerialize()
		{
			return !string.IsNullOrEmpty(this.key) || base.ShouldSerialize();
		}
	}
}
