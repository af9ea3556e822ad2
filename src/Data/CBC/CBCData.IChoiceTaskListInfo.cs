/*
 * Keeps the editable list of choice tasks for a CBCData object and exposes it by index; each task
 * has a label, a task type and an include flag. Every setter and structural change goes through
 * SetDirty, which raises DirtyChanged, and returns the object's overall dirty flag rather than
 * whether that call changed anything. BuildTaskList replaces the whole list from the file in
 * strDataFile, choosing a reader by enumDataFileType, so the file and its type must be set first.
 * TaskInfoList copies the list on get and set, so replacing elements of a returned array leaves
 * the stored list alone, though the items themselves are shared.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

namespace BRASATEC.Data.CBC
{
	public partial class CBCData : IChoiceTaskListInfo
	{
		#region Member Variables
		/// <summary>
		/// Backing store for the tasks; the index taken by every Get and Set method is the position
		/// in this list.
		/// </summary>
		private List<ChoiceTaskListItem> lstTaskInfo = new List<ChoiceTaskListItem>();
		#endregion

		#region Properties
		public ChoiceTaskListItem[] TaskInfoList
		{
			set { lstTaskInfo = new List<ChoiceTaskListItem>(value); }
			get { return lstTaskInfo.ToArray(); }
		}
		#endregion

		#region IChoiceTaskListInfo
		public int GetTaskCount()
		{
			return lstTaskInfo.Count;
		}

		/// <summary>
		/// Counts tasks whose IncludeTask is set; for example three tasks flagged true, false, true
		/// give 2.
		/// </summary>
		public int GetIncludedTaskCount()
		{
			int iCount = 0;
			foreach (ChoiceTaskListItem item in lstTaskInfo)
			{
				iCount += item.IncludeTask ? 1 : 0;
			}
			return iCount;
		}

		public string GetTaskLabel(int iTask)
		{
			// Valid indexes run from 0 to Count - 1; anything outside throws ArgumentException
			// instead of the list's own out-of-range exception.
			if (iTask < 0 || iTask >= lstTaskInfo.Count)
			{
				throw new System.ArgumentException();
			}
			return lstTaskInfo[iTask].TaskLabel;
		}

		public bool SetTaskLabel(int iTask, string strLabel)
		{
			if (iTask < 0 || iTask >= lstTaskInfo.Count)
			{
				throw new System.ArgumentException();
			}
			// Compares against the trimmed label, so ' Task1 ' against a stored 'Task1' changes
			// nothing and does not mark the object dirty. strLabel must not be null, since Trim is
			// called on it.
			if (lstTaskInfo[iTask].TaskLabel != strLabel.Trim())
			{
				lstTaskInfo[iTask].TaskLabel = strLabel.Trim();
				SetDirty();
			}
			// This is the object-wide flag, so it can be true even when this call left the label
			// unchanged.
			return this.bIsDirty;
		}

		public ChoiceTaskType GetTaskType(int iTask)
		{
			if (iTask < 0 || iTask >= lstTaskInfo.Count)
			{
				throw new System.ArgumentException();
			}
			return lstTaskInfo[iTask].TaskType;
		}

		public bool SetTaskType(int iTask, ChoiceTaskType type)
		{
			if (iTask < 0 || iTask >= lstTaskInfo.Count)
			{
				throw new System.ArgumentException();
			}
			if (lstTaskInfo[iTask].TaskType != type)
			{
				lstTaskInfo[iTask].TaskType = type;
				SetDirty();
			}
			return this.bIsDirty;
		}

		public bool GetIncludeTask(int iTask)
		{
			if (iTask < 0 || iTask >= lstTaskInfo.Count)
			{
				throw new System.ArgumentException();
			}
			return lstTaskInfo[iTask].IncludeTask;
		}

		public bool SetIncludeTask(int iTask, bool bInclude)
		{
			if (iTask < 0 || iTask >= lstTaskInfo.Count)
			{
				throw new System.ArgumentException();
			}
			if (lstTaskInfo[iTask].IncludeTask != bInclude)
			{
				lstTaskInfo[iTask].IncludeTask = bInclude;
				SetDirty();
			}
			return this.bIsDirty;
		}

		public bool BuildTaskList()
		{
			ChoiceTaskListItem[] aoTaskList = null;
			// Each branch checks that the file exists before handing it to that format's reader,
			// which fills aoTaskList through the ref parameter; for DualCSV strDataFile is the
			// design file.
			switch (enumDataFileType)
			{
				case CBCDataFileTypes.LegacyCho:
					if (!File.Exists(strDataFile))
					{
						throw new System.Exception("The data file '" + strDataFile + "' does not exist.");
					}
					BRASATEC.Data.CBC.LegacyChoFile.BuildTaskList(strDataFile, ref aoTaskList);
					break;
				case CBCDataFileTypes.SingleCSV:
					if (!File.Exists(strDataFile))
					{
						throw new System.Exception("The data file '" + strDataFile + "' does not exist.");
					}
					// The CSV readers take the culture from ApplicationSettings, so that property
					// must be assigned before this runs.
					BRASATEC.Data.CBC.CSVChoiceFile.BuildTaskList(strDataFile, ApplicationSettings.CurrentCulture, ref aoTaskList);
					break;
				case CBCDataFileTypes.DualCSV:
					if (!File.Exists(strDataFile))
					{
						throw new System.Exception("The design file '" + strDataFile + "' does not exist.");
					}
					BRASATEC.Data.CBC.DualCSVChoiceFile.BuildTaskList(strDataFile, ApplicationSettings.CurrentCulture, ref aoTaskList);
					break;
			}

			// An empty result leaves the current list and dirty flag untouched; only a non-empty
			// list replaces the old one.
			if (aoTaskList.Length > 0)
			{
				lstTaskInfo.Clear();
				lstTaskInfo.AddRange(aoTaskList);
				SetDirty();
			}

			return bIsDirty;
		}

		public bool AddTask(string strLabel, ChoiceTaskType type, bool bInclude)
		{
			// Appends without checking for duplicate labels, so the new task's index equals the
			// previous count.
			lstTaskInfo.Add(new ChoiceTaskListItem(strLabel, type, bInclude));
			SetDirty();
			return bIsDirty;
		}

		/// <summary>
		/// Removes the Nth task in the list.  
		/// </summary>
		public bool RemoveTask(int iTask)
		{
			if (iTask < 0 || iTask >= lstTaskInfo.Count)
			{
				throw new System.ArgumentException();
			}
			// Later tasks shift down by one, so an index past iTask held by a caller now points at
			// the next task.
			lstTaskInfo.RemoveAt(iTask);
			SetDirty();
			return bIsDirty;
		}
		#endregion

		/// <summary>
		/// Structure containing task label, type, and include in analysis for a given choice task.
		/// </summary>
		public class ChoiceTaskListItem
		{
			#region Properties
			public string TaskLabel { get; set; }
			public ChoiceTaskType TaskType { get; set; }
			public bool IncludeTask { get; set; }

			#endregion

			#region Constructor
			/// <summary>
			/// Leaves TaskLabel null, TaskType at its default and IncludeTask false.
			/// </summary>
			public ChoiceTaskListItem() { }
			public ChoiceTaskListItem(string strLabel, ChoiceTaskType enumType, bool bInclude)
			{
				TaskLabel = strLabel;
				TaskType = enumType;
				IncludeTask = bInclude;
			}
			#endregion
		}
	}
}
