/*
 * Reads choice-based conjoint data from a pair of files: a design file holding each version's
 * tasks and concept attribute values, and a response file holding each respondent's ID, design
 * version and response values. OpenFile loads every design version into memory, opens the response
 * file and settles the none-option mode. After that, each ReadNextRespondent call pairs one
 * respondent's values with that respondent's design version to build a CBCRespondent of
 * ChoiceTasks. The static helpers open the design file separately to detect a none concept, infer
 * attribute levels and coding, and build a default task list. Close and Dispose release the
 * response file.
 */
using System;
using System.Globalization;
using BRASATEC.Data.ConjointAttributes;
using static BRASATEC.Data.CBC.CBCData;

namespace BRASATEC.Data.CBC
{
    /// <summary>
    /// Instances come only from OpenFile, because the constructor is protected.
    /// </summary>
    public class DualCSVChoiceFile : ICBCDataFile, IDisposable
    {
        string strDesignFile = string.Empty;
        string strResponseFile = string.Empty;
        ConjointDesign design = new ConjointDesign();
        RespondentFile filResponses;
        ChoiceTaskResponseType enumResponseType = ChoiceTaskResponseType.PerConcept;
        ChoiceTaskNoneOption enumNoneType;
        /// <summary>
        /// True when the first task of the first design version contains a concept whose attributes
        /// are all zero.
        /// </summary>
        bool bDesignHasNoneOption = false;

        protected DualCSVChoiceFile() {}

        public static DualCSVChoiceFile OpenFile( string strDesignFile, string strResponseFile,
            ChoiceTaskResponseType enumResponseType, ChoiceTaskNoneOption enumNoneType,
            System.Globalization.CultureInfo locale )
        {
            DualCSVChoiceFile file = new DualCSVChoiceFile();
            file.strDesignFile = strDesignFile;

            // Does the design file have a none option already?
            file.bDesignHasNoneOption = DesignHasNoneOption(file.strDesignFile,locale);

            // Open design file
            using (DesignFile dFile = DesignFile.Open(strDesignFile, locale))
            {
                // Every version in the design file is kept, so respondents can then be matched to
                // any version number.
                ConjointDesignVersion dver = null;
                while( dFile.ReadNextVersion( out dver ) )
                {
                    file.design.AddVersion(dver);
                }
            }
            file.strResponseFile = strResponseFile;
            // The design file is read and disposed before the response file is opened, so a
            // failure while reading the design leaves nothing open.
            file.filResponses = RespondentFile.Open(strResponseFile,locale);
            file.enumResponseType = enumResponseType;
            file.enumNoneType = enumNoneType;

            // A design that already contains a none concept, used with per-concept responses,
            // forces the Present mode whatever none type was requested.
            if( file.enumResponseType == ChoiceTaskResponseType.PerConcept && file.bDesignHasNoneOption )
                file.enumNoneType = ChoiceTaskNoneOption.Present;

            // These checks run after the override above, so the second one only fires for
            // non-per-concept response types. Either closes the response file before it throws.
            if (file.enumResponseType == ChoiceTaskResponseType.PerConcept && file.enumNoneType == ChoiceTaskNoneOption.DualResponse)
            {
                file.Close();
                throw new Exception("Dual none responses cannot be used with per-concept (constant sum) responses.");
            }
            if (file.bDesignHasNoneOption && file.enumNoneType == ChoiceTaskNoneOption.DualResponse)
            {
                file.Close();
                throw new Exception("Dual none responses cannot be used with none concepts in the design.");
            }

            return( file );
        }
        /// <summary>
        /// After this, ReadNextRespondent throws and SeekToBegin cannot work, because the response
        /// file reference is cleared.
        /// </summary>
        public void Close()
        {
            // A second call, or Dispose after Close, finds the response file closed already.
            if (filResponses != null)
                filResponses.Close();
            filResponses = null;
        }
        /// <summary>
        /// Needs an open file, that is, OpenFile has run and Close has not.
        /// </summary>
        public void SeekToBegin()
        {
            filResponses.SeekToBegin();
        }
        /// <summary>
        /// Returns false at the end of the response file and true after building a respondent.
        /// </summary>
        public bool ReadNextRespondent(out CBCRespondent resp)
        {
            // null response output until we get one
            resp = null;

            // Open?
            if (filResponses == null)
                throw new Exception("The file has not been opened.");

            // Read respondent data (csv-based)
            try
            {
                string strID = string.Empty;
                int iVersion = 0;
                double[] adResponses = null;
                // The response file supplies the ID, the design version number and the raw numeric
                // values for one respondent.
                if (!filResponses.ReadNextRespondent(out strID, out iVersion, out adResponses))
                    return (false);

                // Get design matrix
                ConjointDesignVersion dver = design[iVersion];
                // A null version is reported with the respondent's ID and version number.
                if (dver == null)
                    throw new Exception(string.Format("Respondent {0} has an invalid version ({1}).", strID, iVersion));

                // Create output item
                resp = new CBCRespondent();
                resp.RespondentID = strID;

                // Parse data into format acceptable for respondent data
                int iNumTasks = dver.NumTasks;
                // PerTask answers give one chosen-concept number per task, plus one dual-none code
                // per task when DualResponse is set. For example, 8 tasks with dual none expect 16
                // values.
                if (this.enumResponseType == ChoiceTaskResponseType.PerTask)
                {
                    // Get number of responses expected
                    int iNumResponses = iNumTasks;
                    if (this.enumNoneType == ChoiceTaskNoneOption.DualResponse)
                        iNumResponses *= 2;
                    if (adResponses.Length != iNumResponses)
                        throw new Exception("The number of responses is not equal to the expected number.");

                    // Create tasks
                    int idx = 0;
                    for (int i = 0; i < iNumTasks; i++)
                    {
                        // Build array of concepts for the task
                        int iNumConcepts = dver[i].NumConcepts;
                        // Was the none option constructed?
                        if ((!this.bDesignHasNoneOption) && (this.enumNoneType == ChoiceTaskNoneOption.Present))
                            iNumConcepts++;
                        // Design concepts are copied into the first rows. A constructed none row
                        // stays all zeros, because new double arrays start at zero.
                        ChoiceTask task = new ChoiceTask();
                        task.Concepts = new double[iNumConcepts, dver[i].NumAttributes];
                        for (int c = 0; c < dver[i].NumConcepts; c++)
                        {
                            for (int a = 0; a < dver[i].NumAttributes; a++)
                            {
                                task[c, a] = dver[i][c, a];
                            }
                        }

                        // Responses
                        double[] adResp = new double[iNumConcepts];
                        // The accepted range is 1..iNumConcepts; fractional values inside it are
                        // rounded by Convert.ToInt32.
                        if (adResponses[idx] >= 1.0 && adResponses[idx] <= iNumConcepts)
                        {
                            // For example, with 4 design concepts and a constructed none,
                            // iNumConcepts is 5. A response of 5 chooses the none slot and gives
                            // adResp = [0,0,0,0,1].
                            int iChosen = Convert.ToInt32(adResponses[idx]);
                            adResp[iChosen - 1] = 1.0;
                            task.Responses = adResp;
                        }
                        else
                        {
                            throw new Exception("Invalid response.");
                        }
                        idx++;

                        // Set the none option
                        task.NoneOption = enumNoneType;
                        if (enumNoneType == ChoiceTaskNoneOption.DualResponse)
                        {
                            // The dual code follows each task's choice, so the values alternate as
                            // choice1, dual1, choice2, dual2, and so on.
                            switch (Convert.ToInt32(adResponses[idx++]))
                            {
                                case 0:
                                    task.DualResponseChoice = DualNoneResponse.Missing;
                                    break;
                                case 1:
                                    task.DualResponseChoice = DualNoneResponse.WouldBuy;
                                    break;
                                case 2:
                                    task.DualResponseChoice = DualNoneResponse.WouldNotBuy;
                                    break;
                                default:
                                    throw new Exception("Invalid dual-none response.");
                            }
                        }

                        // Add to output
                        resp.AddTask(task);
                    }
                }
                else
                {
                    // Find total number of conepts expected
                    int iNumConcepts = 0;
                    // With per-concept responses, the expected count is the total number of
                    // concepts. For example, 3 tasks of 3 concepts each with a constructed none
                    // expect 9 + 3 = 12 values.
                    foreach (ConjointTask task in dver.Tasks)
                        iNumConcepts += task.NumConcepts;
                    // Was the none option constructed?
                    if ((!this.bDesignHasNoneOption) && (this.enumNoneType == ChoiceTaskNoneOption.Present))
                        iNumConcepts += iNumTasks;
                    if (adResponses.Length != iNumConcepts)
                        throw new Exception("The number of responses is not equal to the expected number.");

                    // Create tasks
                    int index = 0;
                    for (int i = 0; i < iNumTasks; i++)
                    {
                        // Build array of concepts for the task
                        int iNumTaskConcepts = dver[i].NumConcepts;
                        // Was the none option constructed?
                        if ((!this.bDesignHasNoneOption) && (this.enumNoneType == ChoiceTaskNoneOption.Present))
                            iNumTaskConcepts++;
                        // Concepts are built the same way as in the per-task branch; only the way
                        // responses are filled differs.
                        ChoiceTask task = new ChoiceTask();
                        task.Concepts = new double[iNumTaskConcepts, dver[i].NumAttributes];
                        for (int c = 0; c < dver[i].NumConcepts; c++)
                        {
                            for (int a = 0; a < dver[i].NumAttributes; a++)
                            {
                                task[c, a] = dver[i][c, a];
                            }
                        }

                        // Responses
                        double[] adResp = new double[iNumTaskConcepts];
                        // Design concepts, then the constructed none slot when there is one
                        for (int c = 0; c < iNumTaskConcepts; c++)
                            adResp[c] = adResponses[index++];
                        // Per-concept values, such as constant-sum allocations, are stored as
                        // read, without range checks.
                        task.Responses = adResp;

                        // Set the "none" option
                        task.NoneOption = enumNoneType;

                        // Add to output
                        resp.AddTask(task);
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure is rethrown as a plain Exception whose message names the response
                // file and carries the original message.
                throw new Exception(string.Format("Error in '{0}':\n{1}", strResponseFile, exp.Message));
            }

            // This line is reached only after resp has been created, so it returns true here.
            return (resp != null);
        }
        /// <summary>
        /// Only the first task of the first version is examined. A missing file, an empty design or
        /// any read error returns false, because the exceptions are swallowed.
        /// </summary>
        public static bool DesignHasNoneOption(string strFile, CultureInfo locale)
        {
            try
            {
                if (System.IO.File.Exists(strFile))
                {
                    using (DesignFile dFile = DesignFile.Open(strFile, locale))
                    {
                        ConjointDesignVersion dver = null;
                        if (dFile.ReadNextVersion(out dver))
                        {
                            ConjointTask task = dver[0];
                            // Look for a none option
                            for (int c = 0; c < task.NumConcepts; c++)
                            {
                                // Look for all zeroes
                                bool bIsZero = true;
                                for (int i = 0; i < task.NumAttributes; i++)
                                {
                                    // The comparison is exact, so a value such as 0.0001 counts as
                                    // non-zero.
                                    if (task[c, i] != 0.0)
                                    {
                                        bIsZero = false;
                                        break;
                                    }
                                }
                                if (bIsZero)
                                {
                                    return (true);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return (false);
        }

        /// <summary>
        /// Scans every concept in every version. An attribute stays categorical while all of its
        /// values are non-negative whole numbers, and its level count is the largest value seen.
        /// The first negative or fractional value switches it to Linear with a level count of 0,
        /// and later values are then skipped. For example, values 1, 3 and 2 give 3 levels, while
        /// 1.5 makes the attribute linear.
        /// </summary>
        public static void BuildAttributeTable( string strDesignFile, CultureInfo locale,
            ref int[] aiNumLevels, ref AttributeCodingMethod[] aenumCodings, ref string[] astrAttLabels )
        {
            using (DesignFile dFile = DesignFile.Open(strDesignFile, locale))
            {
                // Set to true once the arrays have been sized, so they are sized on the first
                // version only.
                bool bFirst = false;

                // Are there labels for the attributes?
                if (dFile.AttributeLabels.Length > 0)
                {
                    // With no labels in the file, null is returned instead of an empty array.
                    astrAttLabels = dFile.AttributeLabels;
                }
                else
                {
                    astrAttLabels = null;
                }

                // Go through the file
                ConjointDesignVersion dver = null;
                while (dFile.ReadNextVersion(out dver))
                {
                    // Size arrays one time
                    if (!bFirst)
                    {
                        // The arrays are sized from the file's attribute count and start as
                        // categorical with 0 levels.
                        int iNumAtts = dFile.NumAttributes;

                        // Keep track of the max level for each category
                        aiNumLevels = new int[iNumAtts];

                        // Keep track what coding method is necessary per attribute
                        aenumCodings = new AttributeCodingMethod[iNumAtts];
                        for (int i = 0; i < iNumAtts; i++)
                            aenumCodings[i] = AttributeCodingMethod.Categorical;

                        bFirst = true;
                    }

                    // Go through the design matrix
                    foreach (ConjointTask task in dver.Tasks)
                    {
                        foreach (ConjointConcept concept in task.Concepts)
                        {
                            for (int i = 0; i < concept.NumAttributes; i++)
                            {
                                if (aenumCodings[i] != AttributeCodingMethod.Linear)
                                {
                                    double d = concept[i];
                                    if (d >= 0.0 && d % 1.0 == 0.0)
                                    {
                                        aiNumLevels[i] = Math.Max(aiNumLevels[i], Convert.ToInt32(d));
                                    }
                                    else
                                    {
                                        aenumCodings[i] = AttributeCodingMethod.Linear;
                                        aiNumLevels[i] = 0;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // If all are categorical with level count of one, then make them all linear
            bool bLinear = true;
            // When every attribute is categorical with at most one level, all attributes become
            // linear. For example, a design whose attributes take only the values 0 and 1 is
            // treated as fully linear, but a single attribute with 2 levels keeps them all as they
            // are.
            for (int i = 0; i < aiNumLevels.Length && bLinear; i++)
            {
                if (aiNumLevels[i] > 1 || aenumCodings[i] != AttributeCodingMethod.Categorical)
                    bLinear = false;
            }
            if (bLinear)
            {
                for (int i = 0; i < aenumCodings.Length; i++)
                    aenumCodings[i] = AttributeCodingMethod.Linear;
            }
        }

        /// <summary>
        /// The list length is the largest task count in any version. For example, versions with 8
        /// and 10 tasks give Task1 to Task10, all random and included; a design with no versions
        /// gives an empty array.
        /// </summary>
        public static void BuildTaskList( string strDesignFile, CultureInfo locale, ref ChoiceTaskListItem[] aoTaskList )
        {
            aoTaskList = null;
            using (DesignFile dFile = DesignFile.Open(strDesignFile, locale))
            {
                int iNumTasks = 0;
                ConjointDesignVersion dver = null;
                while (dFile.ReadNextVersion(out dver))
                {
                    iNumTasks = Math.Max(iNumTasks, dver.NumTasks);
                }

                aoTaskList = new ChoiceTaskListItem[iNumTasks];
                for (int i = 0; i < iNumTasks; i++)
                {
                    aoTaskList[i] = new ChoiceTaskListItem(string.Format("Task{0}", i + 1), ChoiceTaskType.Random, true);
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Runs the same code as Close, so calling it after Close does nothing more.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        #endregion
    }
}
