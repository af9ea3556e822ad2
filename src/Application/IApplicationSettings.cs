/*
 * The settings that the host application hands in. The library declares them and does not
 * implement them: the host gives the culture that the CSV layouts are read with.
 */
using System.Globalization;

namespace BRASATEC.Application
{
	/// <summary>
	/// Settings supplied by the host application.
	/// </summary>
	public interface IApplicationSettings
	{
		/// <summary>
		/// The culture whose list and decimal separators the CSV files use.
		/// </summary>
		CultureInfo CurrentCulture { get; }
	}

	/// <summary>
	/// A component that needs the host's settings before it can read its files.
	/// </summary>
	public interface IRequireApplicationSettings
	{
		IApplicationSettings ApplicationSettings { get; set; }
	}
}
