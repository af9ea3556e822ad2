/*
 * Checks the CBCData settings and returns each problem found as a QueryErrorInfo entry, in three
 * independent passes: the data file, the response file when the type is DualCSV, and the task
 * list. A file passes when it is named, exists on disk and its extension appears among the
 * patterns of the filter string GetFileFilter returns. Task problems are errors when no task
 * exists or none is included; otherwise each included Fixed task adds a warning. Only a malformed
 * filter string throws; every other finding is collected and returned together.
 */
using System;
using System.Collections.Generic;
using BRASATEC.Application;

namespace BRASATEC.Data.CBC
{
	public partial class CBCData : ISupportErrorQueries
	{
		public IEnumerable<QueryErrorInfo> QueryErrors()
		{
			List<QueryErrorInfo> errors = new List<QueryErrorInfo>();

			// Datafile
			if (this.DataFile == string.Empty)
			{
				errors.Add(QueryErrorInfo.Create("Error: No data file has been specified."));
			}
			else if (!System.IO.File.Exists(this.DataFile))
			{
				errors.Add(QueryErrorInfo.Create("Error: The data file does not exist."));
			}
			else
			{
				// Turns the file's extension into a pattern such as '*.cho' for data.cho, so it
				// can be compared with the filter entries.
				string strDataFilter = string.Format("*{0}", System.IO.Path.GetExtension(this.DataFile));
				string strDataFilterList = this.GetFileFilter(this.GetFileType());
				string[] astrDataFilterList = strDataFilterList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
				// The filter alternates descriptions and patterns separated by '|', so an odd
				// number of parts cannot be paired.
				if (1 == (astrDataFilterList.Length % 2))
				{
					throw new System.Exception("The file filter could not be parsed correctly.");
				}
				List<string> lstDataExtensions = new List<string>();
				// Starting at 1 and stepping by 2 takes only the pattern halves; 'Choice Data
				// (*.cho;*.chs)|*.cho;*.chs' splits into two parts, and part 1 yields '*.cho' and
				// '*.chs'.
				for (int i = 1; i < astrDataFilterList.Length; i += 2)
				{
					lstDataExtensions.AddRange(astrDataFilterList[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
				}
				bool bDataFound = false;
				foreach (string item in lstDataExtensions)
				{
					// Case-insensitive, so a file ending in .CHO gives '*.CHO', which still
					// matches '*.cho'.
					if (0 == string.Compare(item.Trim(), strDataFilter, true))
					{
						bDataFound = true;
						break;
					}
				}
				if (!bDataFound)
				{
					// requires one of the following extensions...
					errors.Add(QueryErrorInfo.Create(
						"Error: The data file requires one of the following extensions: {0}",
						string.Join("; ", lstDataExtensions.ToArray())));
				}
			}

			// Respondent File
			if (CBCDataFileTypes.DualCSV == this.GetFileType())
			{
				if (this.RespondentFile == string.Empty)
				{
					errors.Add(QueryErrorInfo.Create("Error: No response file has been specified."));
				}
				else if (!System.IO.File.Exists(this.RespondentFile))
				{
					errors.Add(QueryErrorInfo.Create("Error: The response file does not exist."));
				}
				else
				{
					string strRespondentFilter = string.Format("*{0}", System.IO.Path.GetExtension(this.RespondentFile));
					// Response files are checked against the CSV filter, the same one DualCSV
					// design files use.
					string strRespondentFilterList = this.GetFileFilter(CBCDataFileTypes.DualCSV);
					string[] astrRespondentFilterList = strRespondentFilterList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
					if (1 == (astrRespondentFilterList.Length % 2))
					{
						throw new System.Exception("The file filter could not be parsed correctly.");
					}
					List<string> lstRespondentExtensions = new List<string>();
					for (int i = 1; i < astrRespondentFilterList.Length; i += 2)
					{
						lstRespondentExtensions.AddRange(astrRespondentFilterList[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
					}
					bool bRespondentFound = false;
					foreach (string item in lstRespondentExtensions)
					{
						if (0 == string.Compare(item.Trim(), strRespondentFilter, true))
						{
							bRespondentFound = true;
							break;
						}
					}
					if (!bRespondentFound)
					{
						// requires one of the following extensions...
						errors.Add(QueryErrorInfo.Create(
							"Error: The response file requires one of the following extensions: {0}",
							string.Join("; ", lstRespondentExtensions.ToArray())));
					}
				}
			}


			// Task information
			if (this.TaskInfoList.Length <= 0)
			{
				errors.Add(QueryErrorInfo.Create("Error: There are no defined tasks."));
			}
			else if (this.GetIncludedTaskCount() <= 0)
			{
				errors.Add(QueryErrorInfo.Create("Error: All tasks have been excluded from analysis."));
			}
			else
			{
				// Fixed tasks have been included...
				foreach (ChoiceTaskListItem item in this.TaskInfoList)
				{
					// Only included Fixed tasks produce a warning; excluded Fixed tasks are not
					// reported.
					if (item.IncludeTask && item.TaskType == ChoiceTaskType.Fixed)
					{
						errors.Add(QueryErrorInfo.Create(QueryErrorInfo.ErrorTypes.Warning,
							"Warning: A fixed choice task '{0}' is included in the estimation.",
							item.TaskLabel));
					}
				}
			}
			// An empty list means no problem was found.
			return errors;
		}
	}
}
