using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BRASATEC.Application;

namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// This class shows one possible approach to implementing ISupportDirtyEvents.
	/// Applications that are highly-specialized may find another solution works better in some cases.
	/// </summary>
	public partial class CBCData : ISupportDirtyEvents
	{
		#region Member Variables
		private bool bIsDirty = false;
		private DirtyEventHandler dirtyChangedHandler;
		#endregion

		#region ISupportDirtyEvents Members

		/// <summary>
		/// Add and remove are synchronized so handler changes are atomic. Raising the event is not
		/// locked.
		/// </summary>
		public event DirtyEventHandler DirtyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { dirtyChangedHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { dirtyChangedHandler -= value; }
		}

		/// <summary>
		/// Gets a value indicating whether this data structure currently has unsaved changes.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public bool IsDirty
		{
			get { return bIsDirty; }
		}

		/// <summary>
		/// The event fires on every call, even when the data was already dirty.
		/// </summary>
		public void SetDirty()
		{
			this.bIsDirty = true;
			if (null != dirtyChangedHandler)
			{
				dirtyChangedHandler(this, ((bIsDirty == true) ?
					DirtyEventArgs.Dirty : DirtyEventArgs.NotDirty));
			}
		}

		/// <summary>
		/// Clears the dirty flag. Applications using this component in conjunction with another component
		/// that implements ISupportDirtyEvents would take care not to call ClearDirty on this component
		/// unless all component in the aggregate were saved.
		/// </summary>
		public void ClearDirty()
		{
			this.bIsDirty = false;
			if (null != dirtyChangedHandler)
			{
				dirtyChangedHandler(this, ((bIsDirty == true) ?
				   DirtyEventArgs.Dirty : DirtyEventArgs.NotDirty));
			}
		}
		#endregion
	}
}
