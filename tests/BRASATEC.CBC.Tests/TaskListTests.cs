/*
 * Tests of CBCData's task list: building it from a single CSV file, editing labels, types and
 * inclusion, adding and removing tasks, and the messages QueryErrors returns. Each test writes its
 * data into a fresh temporary folder through TestSupport. Handlers on DirtyChanged record each
 * IsDirty value, so a test can assert exactly which calls raised the event and in what order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRASATEC.Application;
using BRASATEC.Data.CBC;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// The study's task list kept by CBCData, its dirty events and the checks of QueryErrors.
	/// </summary>
	public class TaskListTests
	{
		// Respondent 1 has 2 tasks, respondent 2 has 3.
		private const string Data =
			"RespID,Task,Concept,Brand,Points\n1,1,1,1,60\n1,1,2,2,40\n1,2,1,2,10\n1,2,2,1,90\n" +
			"2,1,1,1,5\n2,1,2,2,95\n2,2,1,2,50\n2,2,2,1,50\n2,3,1,1,70\n2,3,2,2,30\n";

		/// <summary>
		/// Sets the settings, then the file type, then the data file; QueryErrorsReportsEachProblem
		/// repeats this setup by hand so that it can start with no data file at all.
		/// </summary>
		private static CBCData NewData(string strDir, string strName, string strText)
		{
			CBCData data = new CBCData();
			data.ApplicationSettings = TestSupport.Settings;
			data.SetFileType(CBCDataFileTypes.SingleCSV);
			data.SetDataFile(TestSupport.WriteFile(strDir, strName, strText));
			return data;
		}

		private static string[] Messages(CBCData data)
		{
			// Only the message text is kept, in the order QueryErrors yields it, so a whole list
			// can be compared with one Assert.Equal.
			return data.QueryErrors().Select(e => e.Message).ToArray();
		}

		[Fact]
		public void TaskListIsBuiltFromTheLongestRespondent()
		{
			CBCData data = NewData(TestSupport.TempDir(), "data.csv", Data);
			List<bool> lstEvents = new List<bool>();
			// The handler is attached before BuildTaskList so that the event raised by the build
			// itself is recorded.
			data.DirtyChanged += (s, e) => lstEvents.Add(e.IsDirty);

			Assert.True(data.BuildTaskList());
			// Respondent 1 has tasks 1 and 2 and respondent 2 has tasks 1 to 3, so a count of 3
			// shows the list follows the longer respondent.
			Assert.Equal(3, data.GetTaskCount());
			Assert.Equal(3, data.GetIncludedTaskCount());
			// A built task is labelled "Task" plus its number, and every one starts as Random and
			// included.
			Assert.Equal(new string[] { "Task1", "Task2", "Task3" }, data.TaskInfoList.Select(t => t.TaskLabel).ToArray());
			Assert.All(data.TaskInfoList, t => Assert.Equal(ChoiceTaskType.Random, t.TaskType));
			// The whole build raised exactly one event, with IsDirty true.
			Assert.Equal(new bool[] { true }, lstEvents.ToArray());
			Assert.Empty(data.QueryErrors());

			// A file without tasks keeps the list as it was and marks nothing.
			data.ClearDirty();
			data.SetDataFile(TestSupport.WriteFile(TestSupport.TempDir(), "data.csv", "RespID,Task,Concept,Brand,Points\n"));
			// The flag is cleared again after SetDataFile, so the next call starts from a clean
			// state whatever SetDataFile did to it.
			data.ClearDirty();
			// A file holding only the header yields no tasks, so the call returns false and the
			// three earlier tasks remain.
			Assert.False(data.BuildTaskList());
			Assert.Equal(3, data.GetTaskCount());

			data.SetDataFile("/nonexistent/data.csv");
			// Assert.Throws matches the exact type, so a missing file must raise a plain Exception
			// and not a subclass.
			Exception ex = Assert.Throws<Exception>(() => data.BuildTaskList());
			Assert.Contains("does not exist", ex.Message);
		}

		[Fact]
		public void TaskEditsChangeTheListAndRaiseDirtyChanged()
		{
			CBCData data = NewData(TestSupport.TempDir(), "data.csv", Data);
			data.BuildTaskList();
			data.ClearDirty();
			List<bool> lstEvents = new List<bool>();
			// The handler is attached only after ClearDirty, so the recorded list starts empty.
			data.DirtyChanged += (s, e) => lstEvents.Add(e.IsDirty);

			// Labels are stored trimmed; setting the same value again changes nothing.
			Assert.True(data.SetTaskLabel(0, "  Warm-up "));
			Assert.Equal("Warm-up", data.GetTaskLabel(0));
			data.ClearDirty();
			Assert.False(data.SetTaskLabel(0, "Warm-up"));
			Assert.False(data.SetTaskType(1, ChoiceTaskType.Random));
			Assert.False(data.SetIncludeTask(1, true));
			// The true comes from the label change and the false from ClearDirty; the three calls
			// that set a value already held raised nothing.
			Assert.Equal(new bool[] { true, false }, lstEvents.ToArray());

			Assert.True(data.SetTaskType(1, ChoiceTaskType.Fixed));
			Assert.True(data.SetIncludeTask(2, false));
			Assert.Equal(ChoiceTaskType.Fixed, data.GetTaskType(1));
			Assert.False(data.GetIncludeTask(2));
			// Excluding task index 2 leaves 2 of the 3 tasks included.
			Assert.Equal(2, data.GetIncludedTaskCount());

			data.AddTask("Holdout", ChoiceTaskType.Fixed, false);
			Assert.Equal(4, data.GetTaskCount());
			Assert.Equal("Holdout", data.GetTaskLabel(3));
			data.RemoveTask(0);
			// Removing index 0 drops "Warm-up", and every later task moves down by one.
			Assert.Equal(new string[] { "Task2", "Task3", "Holdout" }, data.TaskInfoList.Select(t => t.TaskLabel).ToArray());
			// After the first two entries come four more true values, one each for SetTaskType,
			// SetIncludeTask, AddTask and RemoveTask, although the data was already dirty.
			Assert.Equal(new bool[] { true, false, true, true, true, true }, lstEvents.ToArray());

			// An index outside the list is refused by every accessor.
			Assert.Throws<ArgumentException>(() => data.GetTaskLabel(3));
			// Once the removal leaves three tasks, index 3 is out of range, just like -1 and 5.
			Assert.Throws<ArgumentException>(() => data.SetTaskType(-1, ChoiceTaskType.Fixed));
			Assert.Throws<ArgumentException>(() => data.SetIncludeTask(5, true));
			Assert.Throws<ArgumentException>(() => data.RemoveTask(3));
		}

		[Fact]
		public void QueryErrorsReportsEachProblem()
		{
			string strDir = TestSupport.TempDir();
			CBCData data = new CBCData();
			data.ApplicationSettings = TestSupport.Settings;
			data.SetFileType(CBCDataFileTypes.SingleCSV);
			// A new CBCData with no file and no tasks reports both problems, each as an Error.
			Assert.Equal(new string[] { "Error: No data file has been specified.", "Error: There are no defined tasks." }, Messages(data));
			Assert.All(data.QueryErrors(), e => Assert.Equal(QueryErrorInfo.ErrorTypes.Error, e.ErrorType));

			data.SetDataFile(Path.Combine(strDir, "missing.csv"));
			Assert.Equal("Error: The data file does not exist.", Messages(data)[0]);

			data.SetDataFile(TestSupport.WriteFile(strDir, "data.txt", Data));
			// The file exists here, so the first message now comes from the extension check.
			Assert.Equal("Error: The data file requires one of the following extensions: *.csv", Messages(data)[0]);

			// The extension is compared without regard to case.
			data.SetDataFile(TestSupport.WriteFile(strDir, "DATA.CSV", Data));
			data.AddTask("T1", ChoiceTaskType.Random, false);
			data.AddTask("T2", ChoiceTaskType.Fixed, false);
			// Both tasks were added excluded, so only the exclusion error remains; upper-case
			// DATA.CSV passed the extension check.
			Assert.Equal(new string[] { "Error: All tasks have been excluded from analysis." }, Messages(data));

			// An included fixed task is a warning, not an error.
			data.SetIncludeTask(0, true);
			data.SetIncludeTask(1, true);
			QueryErrorInfo[] aoErrors = data.QueryErrors().ToArray();
			// The included random task T1 adds nothing; only the fixed T2 gives a warning.
			Assert.Single(aoErrors);
			Assert.Equal(QueryErrorInfo.ErrorTypes.Warning, aoErrors[0].ErrorType);
			Assert.Equal("Warning: A fixed choice task 'T2' is included in the estimation.", aoErrors[0].Message);
		}
	}
}
