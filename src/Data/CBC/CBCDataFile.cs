/*
 * Holds the file settings of a CBCData object (file type, data or design file, response file,
 * response type and none option) and routes reading to the matching format class. Each Set method
 * stores a value only when it differs and then calls SetDirty, while the plain properties write
 * the fields without touching the dirty flag. Some getters depend on the type: for LegacyCho,
 * GetResponseType goes by the file extension and GetNoneOption opens the file instead of returning
 * the stored value. Reading respondents takes OpenDataFile, then ReadNextRespondent until it
 * returns false, then CloseDataFile, with the open reader kept in IDataFile between those calls.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BRASATEC.Application;

namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// Input layouts: one .cho or .chs file, one CSV file, or a CSV design file paired with a CSV
	/// response file.
	/// </summary>
	public enum CBCDataFileTypes
	{
		LegacyCho,
		SingleCSV,
		DualCSV,
	}

	public partial class CBCData : IRequireApplicationSettings, ICBCData
	{
		#region Member Variables
		private string strDataFile = string.Empty;
		private string strRespondentFile = string.Empty;
		private CBCDataFileTypes enumDataFileType;
		private ChoiceTaskResponseType enumResponse;
		private ChoiceTaskNoneOption enumNone;
		// Private, not serialized
		private ICBCDataFile IDataFile;
		#endregion

		#region Constructor
		public CBCData()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Supplies CurrentCulture to the CSV readers; it is excluded from XML serialization and
		/// must be set before CSV files are opened, listed or queried for a none option.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public IApplicationSettings ApplicationSettings { get; set; }

		public CBCDataFileTypes DataFileType
		{
			set { enumDataFileType = value; }
			get { return enumDataFileType; }
		}

		public string DataFile
		{
			set { strDataFile = value; }
			get { return strDataFile; }
		}

		public string RespondentFile
		{
			set { strRespondentFile = value; }
			get { return strRespondentFile; }
		}

		public ChoiceTaskResponseType ResponseType
		{
			set { enumResponse = value; }
			get { return enumResponse; }
		}

		public ChoiceTaskNoneOption NoneType
		{
			set { enumNone = value; }
			get { return enumNone; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Both CSV layouts share one filter; a value outside the three named types falls through
		/// to the exception.
		/// </summary>
		public string GetFileFilter(CBCDataFileTypes enumType)
		{
			switch (enumType)
			{
				case CBCDataFileTypes.LegacyCho:
					return LegacyChoFile.FileFilter;
				case CBCDataFileTypes.SingleCSV:
				case CBCDataFileTypes.DualCSV:
					return BRASATEC.Data.IO.CSVFile.FileFilter;
			}
			throw new Exception("Could not find the appropriate filter.");
		}

		public CBCDataFileTypes GetFileType()
		{
			return enumDataFileType;
		}

		public bool SetFileType(CBCDataFileTypes enumType)
		{
			if (enumType != enumDataFileType)
			{
				enumDataFileType = enumType;
				SetDirty();
			}
			return this.bIsDirty;
		}


		public string GetDataFile()
		{
			return strDataFile;
		}

		public bool SetDataFile(string strDataFile)
		{
			// Case-insensitive, so a path differing only in letter case is neither stored nor
			// marks the object dirty.
			if (0 != string.Compare(this.strDataFile, strDataFile, true))
			{
				this.strDataFile = strDataFile;
				SetDirty();
			}
			return this.bIsDirty;
		}


		public string GetRespondentFile()
		{
			return strRespondentFile;
		}

		public bool SetRespondentFile(string strRespFile)
		{
			if (0 != string.Compare(this.strRespondentFile, strRespFile, true))
			{
				this.strRespondentFile = strRespFile;
				SetDirty();
			}
			return this.bIsDirty;
		}


		public ChoiceTaskResponseType GetResponseType()
		{
			// LegacyCho decides by extension (.chs is per-concept, anything else per-task),
			// SingleCSV is fixed at PerConcept, and only DualCSV returns the stored enumResponse.
			switch (enumDataFileType)
			{
				case CBCDataFileTypes.LegacyCho:
					{
						return LegacyChoFile.GetResponseType(this.strDataFile);
					}
				case CBCDataFileTypes.SingleCSV:
					{
						return ChoiceTaskResponseType.PerConcept;
					}
				case CBCDataFileTypes.DualCSV:
					{
						return enumResponse;
					}
				default:
					{
						throw new System.ArgumentException("The data type does not exist.");
					}
			}
		}

		public bool SetResponseType(ChoiceTaskResponseType enumType)
		{
			if (enumType != this.enumResponse)
			{
				this.enumResponse = enumType;
				SetDirty();
			}
			return this.bIsDirty;
		}

		public ChoiceTaskNoneOption GetNoneOption()
		{
			// An ArgumentException for an unknown type is rethrown, while any other failure, such
			// as an unreadable file, is reported as NotPresent.
			try
			{
				switch (enumDataFileType)
				{
					case CBCDataFileTypes.LegacyCho:
						{
							return LegacyChoFile.GetQuickNoneOption(strDataFile);
						}
					case CBCDataFileTypes.SingleCSV:
						{
							return enumNone;
						}
					case CBCDataFileTypes.DualCSV:
						{
							// A none option found in the design file takes precedence; otherwise
							// the stored setting is returned.
							if (DualCSVChoiceFile.DesignHasNoneOption(strDataFile, ApplicationSettings.CurrentCulture))
							{
								return ChoiceTaskNoneOption.Present;
							}
							return enumNone;
						}
					default:
						{
							throw new System.ArgumentException("The data type does not exist.");
						}
				}
			}
			catch (System.ArgumentException)
			{
				throw;
			}
			catch (System.Exception)
			{
				return ChoiceTaskNoneOption.NotPresent;
			}
		}

		public bool SetNoneOption(ChoiceTaskNoneOption enumNone)
		{
			if (enumNone != this.enumNone)
			{
				this.enumNone = enumNone;
				SetDirty();
			}
			return this.bIsDirty;
		}

		public string GetSummary(IStatus IStatus)
		{
			// Only LegacyCho reads the file to produce statistics; the CSV types return just their
			// file names.
			switch (enumDataFileType)
			{
				case CBCDataFileTypes.LegacyCho:
					{
						string strSummary;
						// The using block closes the legacy file even when GetSummary throws.
						using (LegacyChoFile choFile = LegacyChoFile.OpenFile(strDataFile))
						{
							strSummary = choFile.GetSummary(IStatus);
						}
						return strSummary;
					}
				case CBCDataFileTypes.SingleCSV:
					{
						return string.Format("Data File: {0}", strDataFile);
					}
				case CBCDataFileTypes.DualCSV:
					{
						return string.Format("Design File: {0}\nResponse File: {1}", strDataFile, strRespondentFile);
					}
				default:
					{
						return string.Empty;
					}
			}
		}

		public string GetDataFileString()
		{
			switch (enumDataFileType)
			{
				case CBCDataFileTypes.LegacyCho:
				case CBCDataFileTypes.SingleCSV:
					{
						return string.Format("Data File: {0}", strDataFile);
					}
				case CBCDataFileTypes.DualCSV:
					{
						return string.Format("Design File: {0}\nResponse File: {1}", strDataFile, strRespondentFile);
					}
				default:
					{
						return string.Empty;
					}
			}
		}

		public void OpenDataFile()
		{
			// Stores the new reader in IDataFile, so CloseDataFile should come before opening
			// again; a type outside the three cases leaves IDataFile as it was.
			switch (enumDataFileType)
			{
				case CBCDataFileTypes.LegacyCho:
					{
						if (!File.Exists(strDataFile))
						{
							throw new System.Exception("The data file '" + strDataFile + "' does not exist.");
						}
						IDataFile = LegacyChoFile.OpenFile(strDataFile);
						break;
					}
				case CBCDataFileTypes.SingleCSV:
					{
						if (!File.Exists(strDataFile))
						{
							throw new System.Exception("The data file '" + strDataFile + "' does not exist.");
						}
						IDataFile = CSVChoiceFile.OpenFile(strDataFile, enumNone, ApplicationSettings.CurrentCulture);
						break;
					}
				case CBCDataFileTypes.DualCSV:
					{
						if (!File.Exists(strDataFile))
						{
							throw new System.Exception("The design file '" + strDataFile + "' does not exist.");
						}
						if (!File.Exists(strRespondentFile))
						{
							throw new System.Exception("The response file '" + strRespondentFile + "' does not exist.");
						}
						// DualCSV needs both files and passes the stored response type, none
						// option and culture to the reader.
						IDataFile = DualCSVChoiceFile.OpenFile(strDataFile, strRespondentFile, enumResponse, this.enumNone,
							ApplicationSettings.CurrentCulture);
						break;
					}
			}
		}

		public void CloseDataFile()
		{
			if (IDataFile == null)
			{
				throw new System.Exception("The data file has not been opened.");
			}
			IDataFile.Close();
			// Clearing the reference makes a later ReadNextRespondent or a second CloseDataFile
			// throw the not-opened exception.
			IDataFile = null;
		}

		public bool ReadNextRespondent(out CBCRespondent respondent)
		{
			if (IDataFile == null)
			{
				throw new System.Exception("The data file has not been opened.");
			}
			// Delegates to the open reader; callers loop until it returns false.
			return IDataFile.ReadNextRespondent(out respondent);
		}
		#endregion
	}
}
