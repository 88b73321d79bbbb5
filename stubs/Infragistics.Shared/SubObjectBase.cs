// Stand-in for the vendor's sub-object base and its change notification, written from the callers in src/. Not the vendor's code.
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	public class PropChangeInfo
	{
		private readonly object propId;

		public PropChangeInfo(object source, object propId, PropChangeInfo trigger)
		{
			this.propId = propId;
		}

		public object PropId
		{
			get { return this.propId; }
		}

	}

	public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);

	[Serializable]
	public abstract class SubObjectBase : DisposableObject
	{
		[NonSerialized]
		private SubObjectPropChangeEventHandler subObjectPropChanged;

		[NonSerialized]
		private object tag;

		public event SubObjectPropChangeEventHandler SubObjectPropChanged
		{
			add { this.subObjectPropChanged += value; }
			remove { this.subObjectPropChanged -= value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		protected virtual void NotifyPropChange(Enum propId)
		{
			this.NotifyPropChange(propId, null);
		}

		protected virtual void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			SubObjectPropChangeEventHandler handler = this.subObjectPropChanged;

			if (handler != null)
				handler(new PropChangeInfo(this, propId, trigger));
		}

		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
		}

		public virtual bool ShouldSerialize()
		{
			return this.tag != null;
		}

		public virtual void Reset()
		{
			this.tag = null;
		}

		protected override void OnDispose()
		{
			this.subObjectPropChanged = null;
			base.OnDispose();
		}
	}

	[Serializable]
	public abstract class KeyedSubObjectBase : SubObjectBase
	{
		private string key;

		protected KeyedSubObjectBase()
		{
		}

		protected KeyedSubObjectBase(string key)
		{
			this.key = key;
		}

		public virtual string Key
		{
			get { return this.key; }
			set { this.key = value; }
		}

		public override bool ShouldSerialize()
		{
			return !string.IsNullOrEmpty(this.key) || base.ShouldSerialize();
		}
	}
}
