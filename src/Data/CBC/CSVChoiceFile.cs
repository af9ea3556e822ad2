/*
 * Reads a comma-separated choice-experiment file in which each row is one concept of one task for
 * one respondent, and turns runs of rows into CBCRespondent objects holding ChoiceTask lists.
 * OpenFile creates the reader, rejects an unsupported none option and consumes an optional header
 * of attribute labels. ReadNextRespondent then streams one respondent per call, using a one-row
 * lookahead buffer to find where the next respondent begins. A nested line class parses each row,
 * and rows sharing a task number are merged into one task with one response value per concept.
 * Static helpers open the file themselves to infer the none option, per-attribute levels and
 * codings, and the task list, disposing the reader when done.
 */
using System;
using System.Collections.Generic;
using BRASATEC.Data.IO;
using System.Globalization;
using BRASATEC.Data.ConjointAttributes;

namespace BRASATEC.Data.CBC
{
    //*************************************************************
    //
    //  Choice File Structure
    //
    //      RespID,Task#,Concept#,AttValue1,AttValue2,AttValue3,...,AttValueN,Resp
    //      1,1,1,0,1,2.51,0,0,1,8
    //      1,1,2,1,0,4.66,1,0,0,4
    //      1,1,3,2,0,3.85,0,1,0,32
    //      1,1,4,0,2,3.85,0,0,1,28
    //      1,2,1,1,0,4.66,0,0,1,32
    //      1,2,2,0,2,3.85,1,0,0,36
    //      1,2,3,2,2,3.85,0,1,0,50
    //      1,2,4,2,1,3.85,0,0,1,32
    //      2,1,1,1,0,4.66,0,0,1,32
    //      2,1,2,0,0,4.33,1,0,0,32
    //      2,1,3,0,0,4.33,0,1,0,16
    //      2,1,4,2,2,4.66,0,0,1,32
    //      2,2,1,0,0,4.33,0,0,1,32
    //      2,2,2,2,2,4.66,1,0,0,32
    //      2,2,3,0,0,3.85,0,1,0,32
    //      2,2,4,0,0,4.00,0,0,1,36
    //      2,3,1,1,0,4.66,0,0,1,36
    //      2,3,2,2,0,4.66,1,0,0,64
    //      2,3,3,1,0,4.33,0,1,0,32
    //      2,3,4,0,1,4.00,0,0,1,28
    //
    //*************************************************************


    public class CSVChoiceFile : ICBCDataFile, IDisposable
    {
        /// <summary>
        /// Header labels with the first three columns and the final response column removed; it
        /// stays empty when the first line is numeric data. For a header
        /// RespID,Task#,Concept#,A,B,Resp it holds [A,B].
        /// </summary>
        private List<string> lstAttributeLabels = new List<string>();

        /// <summary>
        /// Used only to name the file in error messages raised while reading respondents.
        /// </summary>
        private string strFileName = String.Empty;
        private CSVFile filData;
        /// <summary>
        /// Lookahead buffer: the row that ended the previous respondent's group belongs to the next
        /// respondent, so it is kept here and replayed at the start of the next ReadNextRespondent
        /// call. It becomes null once the end of the file is reached.
        /// </summary>
        private string[] astrLastLine;
        /// <summary>
        /// Passed unchanged to every ChoiceTask built by ConvertToTaskList; the private OpenFile
        /// overload never sets it, so there it keeps the enum's default value.
        /// </summary>
        private ChoiceTaskNoneOption enumNoneType;
        /// <summary>
        /// Given to the CSV reader and used when converting attribute and response values.
        /// </summary>
        private CultureInfo locale;

        #region Construction and Opening
        /// <summary>
        /// Protected so instances come from the OpenFile factories, which open the reader and
        /// handle the header before any read.
        /// </summary>
        protected CSVChoiceFile() { }

        /// <summary>
        /// Opens the reader, rejects DualResponse, then reads the header so the first
        /// ReadNextRespondent call starts on data rows. The caller owns the returned object and
        /// must Close or Dispose it.
        /// </summary>
        public static CSVChoiceFile OpenFile(string strFileName, ChoiceTaskNoneOption enumNoneType, CultureInfo locale)
        {
            CSVChoiceFile file = new CSVChoiceFile();
            file.strFileName = strFileName;
            file.filData = CSVFile.Open(strFileName, locale);
            file.locale = locale;
            file.enumNoneType = enumNoneType;
            // The reader is fully opened before this check, so it is closed before the exception.
            if (enumNoneType == ChoiceTaskNoneOption.DualResponse)
            {
                file.Close();
                throw new Exception("Dual none responses cannot be used with per-concept (constant sum) responses.");
            }
            file.ReadHeader();
            return file;
        }

        /// <summary>
        /// Overload for the static helpers, which only inspect the file and so take no none option.
        /// </summary>
        private static CSVChoiceFile OpenFile(string strFileName, CultureInfo locale)
        {
            CSVChoiceFile file = new CSVChoiceFile();
            file.strFileName = strFileName;
            file.filData = CSVFile.Open(strFileName, locale);
            file.locale = locale;
            file.ReadHeader();
            return file;
        }

        /// <summary>
        /// Sets filData to null, after which ReadNextRespondent throws and Dispose does nothing.
        /// </summary>
        public void Close()
        {
            filData.Close();
            filData = null;
        }
        #endregion

        #region Seek/Read functions
        /// <summary>
        /// Only the reader is rewound; astrLastLine is not cleared, so a pending lookahead row is
        /// still replayed on the next read.
        /// </summary>
        public void SeekToBegin()
        {
            // Seek to the beginning of the file
            filData.SeekToBegin();
        }

        /// <summary>
        /// Returns false with resp null when no rows remain. Rows must be grouped by respondent:
        /// each ID is compared as a string with the first row of the group, so a respondent whose
        /// rows are split apart comes back as two respondents, and an empty row also ends the
        /// group. With the sample above, the first call gathers respondent 1's eight rows, stops on
        /// "2,1,1,...", and keeps that row for the second call, which returns respondent 2 with
        /// twelve rows.
        /// </summary>
        public bool ReadNextRespondent(out CBCRespondent resp)
        {
            resp = null;
            if (filData == null)
            {
                throw new Exception("The file has not been opened.");
            }

            // Any parse or construction error is rethrown as a plain Exception carrying the file
            // name and the reader's current line.
            try
            {
                // Create an array of design lines to process
                List<CSVChoiceFileLine> lstDesign = new List<CSVChoiceFileLine>();

                // Pop the last line if there is one
                if (astrLastLine != null && astrLastLine.Length > 0)
                {
                    // Replays the row that ended the previous call, so it is not lost.
                    lstDesign.Add(CSVChoiceFileLine.Create(astrLastLine, locale));
                }

                // Read next line
                while ((astrLastLine = filData.ReadLine()) != null && astrLastLine.Length > 0)
                {
                    // Create the next line in the file
                    CSVChoiceFileLine oNextLine = CSVChoiceFileLine.Create(astrLastLine, locale);

                    // Break if we read another respondent
                    if (lstDesign.Count >= 1 && lstDesign[0].Respondent != oNextLine.Respondent)
                    {
                        // astrLastLine keeps the new respondent's row; it is not added to this
                        // group.
                        break;
                    }
                    lstDesign.Add(oNextLine);
                }

                // Create the respondent from the lines read
                if (lstDesign.Count > 0)
                {
                    // The respondent ID comes from the first row; the task list is built from all
                    // gathered rows in order.
                    resp = CBCRespondent.Create(lstDesign[0].Respondent, ConvertToTaskList(lstDesign));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Error in '{0}' on line {1}:\n{2}", strFileName, filData.Line, ex.Message));
            }

            return (resp != null);
        }

        /// <summary>
        /// The first line counts as a header when any token fails Double.TryParse; otherwise the
        /// reader rewinds so that line is read again as data. On any failure, including an empty
        /// file or a header with fewer than four columns (where RemoveRange or RemoveAt throws),
        /// the reader is closed and a generic exception is thrown.
        /// </summary>
        private void ReadHeader()
        {
            // Populate the attribute labels is we have them
            try
            {
                string[] astrTokens = filData.ReadLine();
                if (astrTokens == null)
                {
                    // An empty file has no first line; throwing here routes it to the catch below.
                    throw new Exception();
                }

                // Check if we should add a header. A header will always have the following format:
                //      ResponseID,Task#,Concept#,Att1Label,Att2Label,...,Resp
                // If any field is not parsable as a double, read the labels.
                bool bAddHeader = false;
                double dValue;
                foreach (string str in astrTokens)
                {
                    dValue = 0.0;
                    if (!Double.TryParse(str, out dValue))
                    {
                        bAddHeader = true;
                        break;
                    }
                }

                if (bAddHeader)
                {
                    lstAttributeLabels.Clear();
                    lstAttributeLabels.AddRange(astrTokens);
                    lstAttributeLabels.RemoveRange(0, 3);
                    lstAttributeLabels.RemoveAt(lstAttributeLabels.Count - 1);
                }
                else
                {
                    // The numeric first line is real data, so rewinding makes ReadNextRespondent
                    // read it.
                    SeekToBegin();
                }
            }
            catch
            {
                // The file is closed, since the caller gets no object to close it through.
                Close();
                throw new Exception("There was an error attempting to read the header line.");
            }
        }

        /// <summary>
        /// Parsed form of one data row, built only through Create.
        /// </summary>
        private class CSVChoiceFileLine
        {
            public string Respondent = String.Empty;
            public int Task = -1;
            public int Concept = -1;

            public double[] Attributes;
            public double Response;

            /// <summary>
            /// Needs at least five tokens; every token between the third and the last is an
            /// attribute, so the attribute count is the token count minus four. Example:
            /// "1,1,1,0,1,2.51,0,0,1,8" has ten tokens, giving six attributes {0,1,2.51,0,0,1} and
            /// response 8. Task and concept numbers are converted without the locale, attributes
            /// and response with it, and any conversion failure becomes one generic message.
            /// </summary>
            public static CSVChoiceFileLine Create(string[] astrTokens, CultureInfo locale)
            {
                // Return null if nothing passed
                if (astrTokens == null)
                {
                    return null;
                }

                // Check the number of tokens. Must have RespondentID, Task#, Concept#,
                // At least one attribute, and then the response.
                if (astrTokens.Length < 5)
                {
                    throw new Exception("There are not enough tokens to create a task.");
                }

                // Create the line
                CSVChoiceFileLine oLine = new CSVChoiceFileLine();
                try
                {
                    // Keep track of what value spot we are at
                    int iValue = 0;

                    // 0.) ResponseID
                    oLine.Respondent = astrTokens[iValue++];

                    // 1.) Task#
                    oLine.Task = Convert.ToInt32(astrTokens[iValue++]);

                    // 2.) Concept#
                    oLine.Concept = Convert.ToInt32(astrTokens[iValue++]);

                    // 3.) N * Att
                    oLine.Attributes = new double[(astrTokens.Length - 4)];
                    for (int iAtt = 0; iAtt < astrTokens.Length - 4; iAtt++)
                    {
                        oLine.Attributes[iAtt] = Convert.ToDouble(astrTokens[iValue++], locale);
                    }

                    // 4.) Resp
                    oLine.Response = Convert.ToDouble(astrTokens[iValue++], locale);
                    if (iValue != astrTokens.Length)
                    {
                        throw new Exception();
                    }
                }
                catch
                {
                    throw new Exception("There was an error parsing a line.");
                }

                // Return the line
                return oLine;
            }
        }

        #region Helpers
        /// <summary>
        /// Groups rows into runs of equal task number in file order; the concept number column is
        /// not read, so concepts keep row order, and a task number that reappears after a different
        /// one starts a separate task. Example: respondent 2 above has tasks 1, 2 and 3 of four
        /// rows each, giving three tasks of four concepts, with responses {32,32,16,32} for task 1.
        /// Requires a non-empty list, which ReadNextRespondent ensures.
        /// </summary>
        private List<ChoiceTask> ConvertToTaskList(List<CSVChoiceFileLine> lstDesign)
        {
            // Create the return value
            List<ChoiceTask> lstTasks = new List<ChoiceTask>();

            // Create an array of concepts and responses
            ConjointTask tskConjoint = ConjointTask.Empty;
            List<double> lstResponses = new List<double>();

            int iCurrentTask = lstDesign[0].Task;
            for (int iTaskLine = 0; iTaskLine < lstDesign.Count; iTaskLine++)
            {
                // Save task if this is a different task
                if (lstDesign[iTaskLine].Task != iCurrentTask)
                {
                    // Convert it to a choice task and add it to the list
                    lstTasks.Add(ChoiceTask.Create(tskConjoint, enumNoneType, lstResponses.ToArray()));
                    // The finished task's responses were already copied by ToArray, so the list
                    // can be cleared and reused for the new task number.
                    tskConjoint = ConjointTask.Empty;
                    lstResponses.Clear();

                    iCurrentTask = lstDesign[iTaskLine].Task;
                }

                // Add the concept and response to the conjoint task and list
                tskConjoint.AddConcept(ConjointConcept.Create(lstDesign[iTaskLine].Attributes));
                lstResponses.Add(lstDesign[iTaskLine].Response);
            }

            // Save off any lingering task
            if (tskConjoint.NumConcepts > 0)
            {
                // Convert it to a choice task and add it to the list
                lstTasks.Add(ChoiceTask.Create(tskConjoint, enumNoneType, lstResponses.ToArray()));
            }

            // Return the final list
            return lstTasks;
        }

        /// <summary>
        /// Checks for null, so it can run after Close has already been called, as happens when the
        /// using blocks below end.
        /// </summary>
        public void Dispose()
        {
            if (filData != null)
            {
                filData.Close();
                filData = null;
            }
        }
        #endregion
        #endregion


        #region INITIALIZATION Functions
        /// <summary>
        /// Infers a none alternative from the first task of the first respondent only: if any
        /// concept has every attribute equal to zero, it returns Present. A missing file, an empty
        /// file or any read error gives NotPresent, since exceptions are swallowed. In the sample
        /// above no concept of respondent 1's first task is all zeros, so the result is NotPresent.
        /// </summary>
        public static ChoiceTaskNoneOption GetQuickNoneOption(string strFile, CultureInfo locale)
        {
            try
            {
                if (System.IO.File.Exists(strFile))
                {
                    using (CSVChoiceFile file = CSVChoiceFile.OpenFile(strFile, locale))
                    {
                        CBCRespondent resp = null;
                        if (file.ReadNextRespondent(out resp))
                        {
                            // grab the first task
                            ChoiceTask tsk = resp.Tasks[0];

                            // Search though the concepts for one that consists entirely of zeros
                            for (int iConcept = 0; iConcept < tsk.NumConcepts; iConcept++)
                            {
                                bool blnConceptIsZero = true;
                                for (int iAttribute = 0; iAttribute < tsk.NumAttributes; iAttribute++)
                                {
                                    if (tsk[iConcept, iAttribute] != 0)
                                    {
                                        blnConceptIsZero = false;
                                        break;
                                    }
                                }

                                if (blnConceptIsZero)
                                {
                                    return ChoiceTaskNoneOption.Present;
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }

            return ChoiceTaskNoneOption.NotPresent;
        }

        /// <summary>
        /// Scans every respondent to find, per attribute, the highest whole-number value and
        /// whether it must be coded as continuous. Any negative or fractional value marks the
        /// attribute Continuous with zero levels, and its later values are skipped. With the
        /// sample, the first attribute takes 0, 1 and 2 and gets 2, while the third has 2.51 and
        /// becomes Continuous. Labels come from the header or are null; with no respondents the
        /// level and coding arrays stay null.
        /// </summary>
        public static void BuildAttributeTable(string strFile, CultureInfo locale, ref int[] aiNumLevels, ref AttributeCodingMethod[] aenumCodings, ref string[] astrAttLabels)
        {
            int iNumAttributes = 0;
            aiNumLevels = null;
            aenumCodings = null;

            // Open the file for reading
            using (CSVChoiceFile fileBRASATEC = CSVChoiceFile.OpenFile(strFile, locale))
            {
                // Set the attribute lables if there are any
                if (fileBRASATEC.lstAttributeLabels.Count > 0)
                {
                    astrAttLabels = fileBRASATEC.lstAttributeLabels.ToArray();
                }
                else
                {
                    astrAttLabels = null;
                }

                // Read each respondent
                CBCRespondent resp = null;
                while (fileBRASATEC.ReadNextRespondent(out resp))
                {
                    // Initialzie the attributes if we haven't already
                    if (iNumAttributes == 0)
                    {
                        // Array sizes come from the first respondent's first task, while later
                        // tasks are looped with their own NumAttributes, so none of them may have
                        // more attributes.
                        iNumAttributes = resp.Tasks[0].NumAttributes;
                        aiNumLevels = new int[iNumAttributes];
                        aenumCodings = new AttributeCodingMethod[iNumAttributes];
                        for (int iAttribute = 0; iAttribute < iNumAttributes; iAttribute++)
                        {
                            aenumCodings[iAttribute] = AttributeCodingMethod.Unspecified;
                        }
                    }

                    // Get the maximum level for each attribute
                    foreach (ChoiceTask tsk in resp.Tasks)
                    {
                        for (int iConcept = 0; iConcept < tsk.NumConcepts; iConcept++)
                        {
                            for (int iAttribute = 0; iAttribute < tsk.NumAttributes; iAttribute++)
                            {
                                // Don't check continuous attributes
                                if (aenumCodings[iAttribute] != AttributeCodingMethod.Continuous)
                                {
                                    // Get the value
                                    double dblLevel = tsk.Concepts[iConcept, iAttribute];
                                    // The remainder test checks for a whole number: 3.85 % 1 is
                                    // 0.85, so 3.85 takes the else branch.
                                    if (dblLevel >= 0 && dblLevel % 1 == 0)
                                    {
                                        aiNumLevels[iAttribute] = Math.Max(aiNumLevels[iAttribute], Convert.ToInt32(dblLevel));
                                    }
                                    else
                                    {
                                        aenumCodings[iAttribute] = AttributeCodingMethod.Continuous;
                                        aiNumLevels[iAttribute] = 0;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Check if we should force all to be continuous
            bool blnAllContinuous = true;
            // The flag stays true only if every attribute is still Unspecified with a maximum
            // value of at most 1, that is, the design holds only 0/1 values; then every attribute
            // is switched to Continuous. In the sample the first attribute reaches 2, so nothing
            // is forced.
            for (int iAttribute = 0; iAttribute < iNumAttributes && blnAllContinuous == true; iAttribute++)
            {
                if (aiNumLevels[iAttribute] > 1 || aenumCodings[iAttribute] != AttributeCodingMethod.Unspecified)
                {
                    blnAllContinuous = false;
                }
            }
            if (blnAllContinuous)
            {
                for (int iAttribute = 0; iAttribute < iNumAttributes; iAttribute++)
                {
                    aenumCodings[iAttribute] = AttributeCodingMethod.Continuous;
                }
            }
        }

        /// <summary>
        /// Builds one list item per task position, sized by the largest task count of any
        /// respondent and named Task1, Task2 and so on; in the sample respondent 2 has three tasks,
        /// giving Task1 to Task3. A file with no respondents gives an empty array.
        /// </summary>
        public static void BuildTaskList(string strFile, CultureInfo locale, ref CBCData.ChoiceTaskListItem[] aoTaskList)
        {
            aoTaskList = null;

            // Count the number of tasks
            using (CSVChoiceFile fileBRASATEC = CSVChoiceFile.OpenFile(strFile, locale))
            {
                int inbrTasks = 0;
                CBCRespondent resp = null;
                while (fileBRASATEC.ReadNextRespondent(out resp))
                {
                    inbrTasks = Math.Max(inbrTasks, resp.NumTasks);
                }

                // Create a random task list item for each task
                aoTaskList = new CBCData.ChoiceTaskListItem[inbrTasks];
                for (int iTask = 0; iTask < inbrTasks; iTask++)
                {
                    aoTaskList[iTask] = new CBCData.ChoiceTaskListItem(string.Format("Task{0}", iTask + 1),
                        ChoiceTaskType.Random, true);
                }
            }
        }
        #endregion
    }
}
