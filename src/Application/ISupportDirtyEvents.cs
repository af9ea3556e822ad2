/*
 * Dirty tracking: a component that holds unsaved changes says so through IsDirty and raises
 * DirtyChanged with DirtyEventArgs.Dirty or DirtyEventArgs.NotDirty.
 */
using System;

namespace BRASATEC.Application
{
	public delegate void DirtyEventHandler(object sender, DirtyEventArgs e);

	/// <summary>
	/// Tells whether the sender now holds unsaved changes.
	/// </summary>
	public class DirtyEventArgs : EventArgs
	{
		#region Static instances
		public static readonly DirtyEventArgs Dirty = new DirtyEventArgs(true);
		public static readonly DirtyEventArgs NotDirty = new DirtyEventArgs(false);
		#endregion

		#region Constructor
		private DirtyEventArgs(bool bIsDirty)
		{
			IsDirty = bIsDirty;
		}
		#endregion

		#region Properties
		public bool IsDirty { get; private set; }
		#endregion
	}

	/// <summary>
	/// A component whose unsaved changes the host tracks.
	/// </summary>
	public interface ISupportDirtyEvents
	{
		event DirtyEventHandler DirtyChanged;
		bool IsDirty { get; }
		void SetDirty();
		void ClearDirty();
	}
}
