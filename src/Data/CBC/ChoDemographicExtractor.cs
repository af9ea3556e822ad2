/*
 * Writes the demographic values of each respondent in a legacy choice file to an ASCII text file,
 * one line per respondent, after a header of RespondentNumber followed by Variable1, Variable2 and
 * so on. Fields are separated by the culture's list separator. Failures are caught and reported
 * through strResults with a false return.
 */
using System;
using System.Text;
using System.IO;
using System.Globalization;
using BRASATEC.Application;

namespace BRASATEC.Data.CBC
{
	public static class ChoDemographicExtractor
	{
		public static bool Extract(string strCho, string strDemoFile, System.Globalization.CultureInfo culture,
			IProgressMeter progress, ref string strResults)
		{
			bool bSuccess = true;
			LegacyChoFile choFile = null;
			try
			{
				choFile = LegacyChoFile.OpenFile(strCho);
				using (StreamWriter writer = new StreamWriter(strDemoFile, false, System.Text.Encoding.ASCII))
				{
					// Set after the header, whose columns come from the first respondent's
					// demographic count; later respondents do not change them.
					bool bFirst = false;

					if (progress != null)
					{
						progress.EnableCancel(true);
						progress.EnableVisualProgress(false);
						progress.Begin();
					}

					CBCRespondent resp = null;
					while (choFile.ReadNextRespondent(out resp))
					{
						if ((progress != null) && progress.CheckForCancel())
						{
							// The writer is closed before File.Delete removes the partial output;
							// a cancel still returns true.
							writer.Close();
							File.Delete(strDemoFile);
							break;
						}
						StringBuilder strLine = new StringBuilder();
						if (!bFirst)
						{
							bFirst = true;
							strLine.Append("RespondentNumber");
							if (resp.Demographics != null)
							{
								int i = 1;
								foreach (double dData in resp.Demographics)
								{
									strLine.AppendFormat("{0}Variable{1}", culture.TextInfo.ListSeparator, i++);
								}
							}
							strLine.AppendLine();
						}
						strLine.Append(resp.RespondentID);
						if (resp.Demographics != null)
						{
							foreach (double dData in resp.Demographics)
							{
								// Values are formatted with the given culture, whose decimal
								// separator goes with its list separator.
								strLine.AppendFormat(culture, "{0}{1}", culture.TextInfo.ListSeparator, dData);
							}
						}
						writer.WriteLine(strLine.ToString());
					}
				}
			}
			catch (Exception e)
			{
				strResults = e.Message;
				bSuccess = false;
			}
			finally
			{
				// Runs on success, cancel and exception alike, closing the file only if it is
				// still open.
				if (choFile != null && choFile.IsOpen)
					choFile.Close();

				if (progress != null)
					progress.End();
			}

			return bSuccess;
		}
	}
}
