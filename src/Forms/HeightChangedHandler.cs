namespace BRASATEC.Forms
{
	/// <summary>
	/// Raised when a control changes its height; iNumPixels is the change (negative when it
	/// shrinks), not the new height.
	/// </summary>
	public delegate void HeightChangedHandler(object sender, int iNumPixels);
}
