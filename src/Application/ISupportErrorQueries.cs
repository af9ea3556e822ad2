/*
 * Error queries: a component lists what stops it from being used (errors) and what the user
 * should know (warnings), each as a formatted message.
 */
using System.Collections.Generic;

namespace BRASATEC.Application
{
	/// <summary>
	/// A component that can report the problems in its settings.
	/// </summary>
	public interface ISupportErrorQueries
	{
		IEnumerable<QueryErrorInfo> QueryErrors();
	}

	/// <summary>
	/// One problem found by QueryErrors: its kind and its message.
	/// </summary>
	public class QueryErrorInfo
	{
		public enum ErrorTypes
		{
			Error,
			Warning,
		}

		#region Constructor
		private QueryErrorInfo(ErrorTypes enumType, string strMessage)
		{
			ErrorType = enumType;
			Message = strMessage;
		}
		#endregion

		#region Properties
		public ErrorTypes ErrorType { get; private set; }
		public string Message { get; private set; }
		#endregion

		#region Static methods
		/// <summary>
		/// An error whose message is the format filled with the arguments.
		/// </summary>
		public static QueryErrorInfo Create(string strFormat, params object[] aoArgs)
		{
			return Create(ErrorTypes.Error, strFormat, aoArgs);
		}

		public static QueryErrorInfo Create(ErrorTypes enumType, string strFormat, params object[] aoArgs)
		{
			return new QueryErrorInfo(enumType, string.Format(strFormat, aoArgs));
		}
		#endregion
	}
}
