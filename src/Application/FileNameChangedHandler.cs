/*
 * Raised by the file browsers and the views when the chosen file name changes.
 */
namespace BRASATEC.Application
{
	public delegate void FileNameChangedHandler(string strFileName);
}
