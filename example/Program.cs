/*
 * The example host. It hands the library what a host supplies (an IApplicationSettings giving the
 * current culture, an IAttributeInfo built from a design file) and starts each job:
 *   read <cho|csv|dual> <data file> [<response file>] [choice|allocation] [none|dual-none]
 *   convert-csv | convert-chs | calibrate | tie-draws [constraints.xml] | constraints <design.csv> <constraints.xml>
 * The dialogs' ReportToUser texts go to standard output.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using BRASATEC.Application;
using BRASATEC.Data.CBC;
using BRASATEC.Data.ConjointAttributes;
using BRASATEC.Forms.CBC;

namespace BRASATEC.Example
{
	/// <summary>
	/// The host's settings: the culture of the current thread.
	/// </summary>
	class ApplicationSettings : IApplicationSettings
	{
		public CultureInfo CurrentCulture
		{
			// Read on every call, so the CSV readers see the thread's culture as it is at that
			// moment.
			get { return CultureInfo.CurrentCulture; }
		}
	}

	/// <summary>
	/// The host's attribute table, as DualCSVChoiceFile.BuildAttributeTable reads it from a design.
	/// </summary>
	class AttributeInfo : IAttributeInfo
	{
		#region Member Variables
		/// <summary>
		/// Filled through BuildAttributeTable's ref parameters; the level-count array sets how many
		/// attributes there are, and the labels may be null or fewer.
		/// </summary>
		private int[] aiNumLevels;
		private AttributeCodingMethod[] aenumCodings;
		private string[] astrLabels;
		#endregion

		#region Constructor
		public AttributeInfo(string strDesignFile, CultureInfo locale)
		{
			// All three arrays start null and come back through ref; a null level-count array
			// afterwards is reported as a design holding no concepts.
			DualCSVChoiceFile.BuildAttributeTable(strDesignFile, locale, ref aiNumLevels, ref aenumCodings, ref astrLabels);
			if (aiNumLevels == null)
			{
				throw new Exception("The design file '" + strDesignFile + "' holds no concepts.");
			}
		}
		#endregion

		#region IAttributeInfo
		public int GetAttributeCount()
		{
			return aiNumLevels.Length;
		}

		public string GetAttributeLabel(int iAtt)
		{
			// Falls back to a one-based name when labels are absent or too few: with two labels,
			// index 2 gives "Attribute 3".
			return (astrLabels != null && iAtt < astrLabels.Length) ? astrLabels[iAtt] : "Attribute " + (iAtt + 1);
		}

		public int GetAttributeLevelCount(int iAtt)
		{
			return aiNumLevels[iAtt];
		}

		public string GetAttributeLevelLabel(int iAtt, int iLevel)
		{
			// Level names are always generated, one-based: index 0 gives "Level 1".
			return "Level " + (iLevel + 1);
		}

		public AttributeCodingMethod GetAttributeCodingMethod(int iAtt)
		{
			// Linear coding is reported as LinearOrdinal; any other coding passes through
			// unchanged.
			return aenumCodings[iAtt] == AttributeCodingMethod.Linear ? AttributeCodingMethod.LinearOrdinal : aenumCodings[iAtt];
		}
		#endregion
	}

	static class Program
	{
		const string strUsage = "usage: BRASATEC.CBC.Example read <cho|csv|dual> <data file> [<response file>] [choice|allocation] [none|dual-none]"
			+ " | convert-csv | convert-chs | calibrate | tie-draws [constraints.xml] | constraints <design.csv> <constraints.xml>";

		/// <summary>
		/// The Windows Forms dialogs run on this thread, which they expect to be a single-threaded
		/// apartment.
		/// </summary>
		[STAThread]
		static int Main(string[] astrArgs)
		{
			// No arguments give an empty command, which matches no case, so the usage text is
			// printed and 1 returned.
			string strCommand = astrArgs.Length > 0 ? astrArgs[0] : string.Empty;
			try
			{
				// Each dialog case runs modally, sends the dialog's ReportToUser texts to standard
				// output and returns 0 however the dialog was closed.
				switch (strCommand)
				{
					case "read":
						return Read(astrArgs);
					case "convert-csv":
						{
							ChoToCSVConverterForm form = new ChoToCSVConverterForm();
							form.ReportToUser += Console.WriteLine;
							form.ShowDialog();
							return 0;
						}
					case "convert-chs":
						{
							ChoToChsConverterForm form = new ChoToChsConverterForm();
							form.ReportToUser += Console.WriteLine;
							form.ShowDialog();
							return 0;
						}
					case "calibrate":
						{
							UtilityCalibrateForm form = new UtilityCalibrateForm();
							form.ReportToUser += Console.WriteLine;
							form.ShowDialog();
							return 0;
						}
					case "tie-draws":
						{
							TieDrawsForm form = new TieDrawsForm();
							form.ConstraintInfo = LoadConstraints(astrArgs.Length > 1 ? astrArgs[1] : null);
							form.ReportToUser += Console.WriteLine;
							form.ShowDialog();
							return 0;
						}
					case "constraints":
						return EditConstraints(astrArgs);
				}
			}
			catch (Exception ex)
			{
				// Any exception from a job ends the run with only its message on standard error
				// and exit code 1.
				Console.Error.WriteLine("Error: " + ex.Message);
				return 1;
			}
			Console.Error.WriteLine(strUsage);
			return 1;
		}

		/// <summary>
		/// Sets up a CBCData with the given layout, checks it and lists its respondents.
		/// </summary>
		static int Read(string[] astrArgs)
		{
			// Needs at least the layout word and the data file.
			if (astrArgs.Length < 3)
			{
				Console.Error.WriteLine(strUsage);
				return 1;
			}
			CBCData data = new CBCData();
			data.ApplicationSettings = new ApplicationSettings();
			switch (astrArgs[1])
			{
				case "cho": data.SetFileType(CBCDataFileTypes.LegacyCho); break;
				case "csv": data.SetFileType(CBCDataFileTypes.SingleCSV); break;
				case "dual": data.SetFileType(CBCDataFileTypes.DualCSV); break;
				default: Console.Error.WriteLine(strUsage); return 1;
			}
			data.SetDataFile(astrArgs[2]);
			int iArg = 3;
			// For the dual layout the argument after the data file is always taken as the
			// respondent file, even if it is an option word.
			if (data.GetFileType() == CBCDataFileTypes.DualCSV && iArg < astrArgs.Length)
			{
				data.SetRespondentFile(astrArgs[iArg++]);
			}
			// The remaining arguments are options in any order; an unknown word prints the usage
			// and returns 1 before anything is read.
			for (; iArg < astrArgs.Length; iArg++)
			{
				switch (astrArgs[iArg])
				{
					case "choice": data.SetResponseType(ChoiceTaskResponseType.PerTask); break;
					case "allocation": data.SetResponseType(ChoiceTaskResponseType.PerConcept); break;
					case "none": data.SetNoneOption(ChoiceTaskNoneOption.Present); break;
					case "dual-none": data.SetNoneOption(ChoiceTaskNoneOption.DualResponse); break;
					default: Console.Error.WriteLine(strUsage); return 1;
				}
			}

			data.BuildTaskList();
			int iErrors = 0;
			// Every entry is counted, warnings included, and reading goes on whatever the count.
			foreach (QueryErrorInfo info in data.QueryErrors())
			{
				Console.WriteLine(info.Message);
				iErrors++;
			}
			Console.WriteLine("{0} tasks, {1} errors or warnings", data.GetTaskCount(), iErrors);

			// The file is opened once, read respondent by respondent until ReadNextRespondent
			// returns false, then closed.
			data.OpenDataFile();
			CBCRespondent respondent;
			while (data.ReadNextRespondent(out respondent))
			{
				StringBuilder sbLine = new StringBuilder();
				sbLine.AppendFormat("Respondent {0}: {1} tasks", respondent.RespondentID, respondent.NumTasks);
				// Only the first task is shown, e.g. "Respondent 7: 12 tasks; task 1 concepts (1 2
				// 3) (2 1 1), responses (0 1)".
				if (respondent.NumTasks > 0)
				{
					ChoiceTask task = respondent.Tasks[0];
					sbLine.Append("; task 1 concepts");
					for (int iConcept = 0; iConcept < task.NumConcepts; iConcept++)
					{
						double[] adLevels = new double[task.NumAttributes];
						for (int iAtt = 0; iAtt < task.NumAttributes; iAtt++)
						{
							adLevels[iAtt] = task[iConcept, iAtt];
						}
						sbLine.AppendFormat(" ({0})", string.Join(" ", adLevels));
					}
					sbLine.AppendFormat(", responses ({0})", string.Join(" ", task.Responses ?? new double[0]));
				}
				Console.WriteLine(sbLine);
			}
			data.CloseDataFile();

			// The summary is printed only for the legacy CHO layout.
			if (data.GetFileType() == CBCDataFileTypes.LegacyCho)
			{
				Console.WriteLine(data.GetSummary(null));
			}
			// Exit code 0 even when errors or warnings were listed.
			return 0;
		}

		/// <summary>
		/// Shows ConstraintForm on the design's attributes, then saves the constraints and lists them.
		/// </summary>
		static int EditConstraints(string[] astrArgs)
		{
			if (astrArgs.Length < 3)
			{
				Console.Error.WriteLine(strUsage);
				return 1;
			}
			AttributeInfo attributes = new AttributeInfo(astrArgs[1], new ApplicationSettings().CurrentCulture);
			ConstraintInfo constraints = LoadConstraints(astrArgs[2]);

			ConstraintForm form = new ConstraintForm();
			form.ConstraintInfo = constraints;
			form.AttributeInfo = attributes;
			form.ShowDialog();

			// The loaded object, as the dialog left it, is written over the same file whatever the
			// dialog returned.
			using (StreamWriter writer = new StreamWriter(astrArgs[2]))
			{
				new XmlSerializer(typeof(ConstraintInfo)).Serialize(writer, constraints);
			}
			// Stored attribute numbers are treated as one-based here and shifted down for
			// GetAttributeLabel; constraints of any other type print nothing.
			foreach (Constraint cst in constraints.Constraints)
			{
				if (cst is LevelConstraint)
				{
					LevelConstraint lc = (LevelConstraint)cst;
					Console.WriteLine("Level: '{0}', level {1} preferred over level {2}", attributes.GetAttributeLabel(lc.Attribute - 1), lc.Level1, lc.Level2);
				}
				else if (cst is LinearZeroConstraint)
				{
					LinearZeroConstraint zc = (LinearZeroConstraint)cst;
					Console.WriteLine("LinearZero: '{0}' {1} zero", attributes.GetAttributeLabel(zc.Attribute - 1), zc.Comparator);
				}
				else if (cst is TwoLinearsConstraint)
				{
					TwoLinearsConstraint tc = (TwoLinearsConstraint)cst;
					Console.WriteLine("TwoLinears: '{0}' {1} '{2}'", attributes.GetAttributeLabel(tc.Attribute1 - 1), tc.Comparator, attributes.GetAttributeLabel(tc.Attribute2 - 1));
				}
			}
			return 0;
		}

		/// <summary>
		/// Reads a ConstraintInfo saved by XmlSerializer; a new one when there is no file.
		/// </summary>
		static ConstraintInfo LoadConstraints(string strFile)
		{
			// Null, empty or nonexistent paths give a new ConstraintInfo, so tie-draws runs
			// without an argument and constraints can create the file.
			if (string.IsNullOrEmpty(strFile) || !File.Exists(strFile))
			{
				return new ConstraintInfo();
			}
			using (StreamReader reader = new StreamReader(strFile))
			{
				// Any deserialization failure propagates to Main, which reports it and returns 1.
				return (ConstraintInfo)new XmlSerializer(typeof(ConstraintInfo)).Deserialize(reader);
			}
		}
	}
}
