/*
 * Converts a CHO file into one CSV row per concept: respondent number, task, concept, each
 * attribute's level and the response, joined by the locale's list separator. Column headers come
 * from the first respondent's first task. A dual-response none option is rejected before the file
 * is opened. On cancel the partial CSV is deleted. Errors return false with the message in
 * strResults.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;
using BRASATEC.Application;
using BRASATEC.Data.Legacy;
namespace BRASATEC.Data.CBC
{
	public static class ChoToCSVConverter
	{
		public static bool Convert(string strCsv, string strCho, CultureInfo locale, IProgressMeter progress, ref string strResults)
		{
			bool bSuccess = true;
			LegacyChoFile cho = null;
			try
			{
				// Checked with a quick read before the CHO file is opened or the CSV is created.
				if (LegacyChoFile.GetQuickNoneOption(strCho) == ChoiceTaskNoneOption.DualResponse)
				{
					throw new Exception("Using a dual response none option is not compatible with single CSV file layouts.  Conversion cannot continue.");
				}
				cho = LegacyChoFile.OpenFile(strCho);
				using (StreamWriter csv = new StreamWriter(strCsv, false, Encoding.ASCII))
				{
					bool bHeaderWritten = false;
					if (progress != null)
					{
						progress.EnableCancel(true);
						progress.EnableVisualProgress(false);
						progress.Begin();
					}
					CBCRespondent resp = null;
					while(cho.ReadNextRespondent(out resp))
					{
						if (progress != null)
						{
							if (progress.CheckForCancel())
							{
								// The writer is closed first so the file is no longer held open
								// when it is deleted; after the break, bSuccess is still true.
								csv.Close();
								File.Delete(strCsv);
								break;
							}
						}
						if (!bHeaderWritten)
						{
							//write csv file header
							bHeaderWritten = true;
							// The list separator follows the given culture, e.g. "," for en-US and
							// ";" for many European cultures.
							csv.Write("RespondentNumber{0}Task{0}Concept", locale.TextInfo.ListSeparator);
							int nAtts = 0;
							// The attribute column count comes from the first task only; a
							// respondent with no tasks yields a header with no attribute columns.
							if (resp.NumTasks > 0) nAtts = resp.Tasks[0].NumAttributes;
							for(int i=0; i<nAtts; i++)
							{
								csv.Write("{0}Attribute{1}", locale.TextInfo.ListSeparator, i+1);
							}
							csv.WriteLine("{0}Response", locale.TextInfo.ListSeparator);
						}
						for (int nTask = 0; nTask < resp.NumTasks; nTask++)
						{
							for (int nConcept = 0; nConcept < resp.Tasks[nTask].NumConcepts; nConcept++)
							{
								csv.Write(resp.RespondentID);
								csv.Write("{0}{1}{0}{2}", locale.TextInfo.ListSeparator, nTask + 1, nConcept + 1);
								for (int nAtt = 0; nAtt < resp.Tasks[nTask].NumAttributes; nAtt++)
								{
									csv.Write("{0}{1}", locale.TextInfo.ListSeparator, resp.Tasks[nTask].Concepts[nConcept, nAtt]);
								}
								csv.WriteLine("{0}{1}", locale.TextInfo.ListSeparator, resp.Tasks[nTask].Responses[nConcept]);
							}
						}	
					}
				}
			}
			catch (Exception ex)
			{
				strResults = ex.Message;
				bSuccess = false;
			}
			finally
			{
				// IsOpen guards against closing a file that failed to open or was already closed.
				if (cho != null && cho.IsOpen) cho.Close();
				if (progress != null) progress.End();
			}
			return bSuccess;
		}
	}
}
