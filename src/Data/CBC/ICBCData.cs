/*
 * The contracts of a study's choice data: the layout and files (ICBCData, bound by
 * CBCDataFileView), the reader of one layout (ICBCDataFile) and the study's task list
 * (IChoiceTaskListInfo). CBCData implements ICBCData and IChoiceTaskListInfo.
 */
namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// The data layout, files, response type and none option of a study. Each Set returns the
	/// overall dirty flag.
	/// </summary>
	public interface ICBCData
	{
		CBCDataFileTypes GetFileType();
		bool SetFileType(CBCDataFileTypes enumType);
		string GetDataFile();
		bool SetDataFile(string strDataFile);
		string GetRespondentFile();
		bool SetRespondentFile(string strRespFile);
		ChoiceTaskResponseType GetResponseType();
		bool SetResponseType(ChoiceTaskResponseType enumType);
		ChoiceTaskNoneOption GetNoneOption();
		bool SetNoneOption(ChoiceTaskNoneOption enumNone);
		string GetFileFilter(CBCDataFileTypes enumType);
	}

	/// <summary>
	/// An open data file read one respondent at a time.
	/// </summary>
	public interface ICBCDataFile
	{
		/// <summary>
		/// False at the end of the data.
		/// </summary>
		bool ReadNextRespondent(out CBCRespondent respondent);
		void Close();
	}

	/// <summary>
	/// The study's choice tasks: label, type and whether each is included. Each Set, Add and
	/// Remove returns the overall dirty flag.
	/// </summary>
	public interface IChoiceTaskListInfo
	{
		int GetTaskCount();
		int GetIncludedTaskCount();
		string GetTaskLabel(int iTask);
		bool SetTaskLabel(int iTask, string strLabel);
		ChoiceTaskType GetTaskType(int iTask);
		bool SetTaskType(int iTask, ChoiceTaskType type);
		bool GetIncludeTask(int iTask);
		bool SetIncludeTask(int iTask, bool bInclude);
		bool BuildTaskList();
		bool AddTask(string strLabel, ChoiceTaskType type, bool bInclude);
		bool RemoveTask(int iTask);
	}
}
