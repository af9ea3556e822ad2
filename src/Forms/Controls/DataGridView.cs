namespace BRASATEC.Forms.Controls
{
	/// <summary>
	/// The grid the dialogs use; it adds nothing of its own to the WinForms grid.
	/// </summary>
	public class DataGridView : System.Windows.Forms.DataGridView
	{
	}
}
