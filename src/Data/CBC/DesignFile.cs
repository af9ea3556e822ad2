using System;
using System.Globalization;
using BRASATEC.Data.IO;

namespace BRASATEC.Data.CBC
{
    //*************************************************************
    //
    //  Design File Structure (one row per concept, rows of a version together)
    //
    //      Version,Task,Concept,Att1Label,Att2Label,...,AttNLabel     (optional label row)
    //      1,1,1,2,1,3
    //      1,1,2,1,3,2
    //      1,2,1,3,2,1
    //      ...
    //      2,1,1,1,1,2
    //
    //*************************************************************

    /// <summary>
    /// Reads a design file one whole version at a time; tasks and concepts keep the file's order.
    /// </summary>
    public class DesignFile : IDisposable
    {
        private string strFileName = string.Empty;
        private CultureInfo locale;
        private CSVFile filDesign;
        private string[] astrAttributeLabels = new string[0];
        private int iNumAttributes = 0;
        // The first row of the next version, read ahead (null at the end of the file)
        private double[] adNextRow;

        #region Construction and Opening
        protected DesignFile() { }

        public static DesignFile Open(string strFileName, CultureInfo locale)
        {
            DesignFile file = new DesignFile();
            file.strFileName = strFileName;
            file.locale = locale;
            file.filDesign = CSVFile.Open(strFileName, locale);

            // A first row holding any field that is not a number is the label row:
            //      Version,Task,Concept,Att1Label,...,AttNLabel
            string[] astrTokens = file.filDesign.ReadLine();
            if (astrTokens != null && astrTokens.Length > 3 && !Array.TrueForAll(astrTokens, file.IsNumber))
            {
                file.astrAttributeLabels = new string[astrTokens.Length - 3];
                Array.Copy(astrTokens, 3, file.astrAttributeLabels, 0, file.astrAttributeLabels.Length);
                file.iNumAttributes = file.astrAttributeLabels.Length;
            }
            else
            {
                file.filDesign.SeekToBegin();
            }
            try
            {
                file.adNextRow = file.ReadRow();
            }
            catch
            {
                file.Close();
                throw;
            }
            return file;
        }

        public void Close()
        {
            if (filDesign != null)
            {
                filDesign.Close();
                filDesign = null;
            }
        }
        #endregion

        #region Properties
        public string[] AttributeLabels
        {
            get { return astrAttributeLabels; }
        }

        public int NumAttributes
        {
            get { return iNumAttributes; }
        }
        #endregion

        #region Read functions
        /// <summary>
        /// Returns false at the end of the file.
        /// </summary>
        public bool ReadNextVersion(out ConjointDesignVersion dver)
        {
            dver = null;
            if (adNextRow == null)
                return false;

            dver = new ConjointDesignVersion(Convert.ToInt32(adNextRow[0]));
            ConjointTask task = null;
            int iTask = 0;
            while (adNextRow != null && Convert.ToInt32(adNextRow[0]) == dver.Version)
            {
                // A new task number starts a new task
                if (task == null || Convert.ToInt32(adNextRow[1]) != iTask)
                {
                    iTask = Convert.ToInt32(adNextRow[1]);
                    task = ConjointTask.Empty;
                    dver.AddTask(task);
                }
                double[] adLevels = new double[adNextRow.Length - 3];
                Array.Copy(adNextRow, 3, adLevels, 0, adLevels.Length);
                task.AddConcept(ConjointConcept.Create(adLevels));

                adNextRow = ReadRow();
            }
            return true;
        }

        /// <summary>
        /// Reads the next row that is not blank: version, task, concept and the levels.
        /// </summary>
        private double[] ReadRow()
        {
            string[] astrTokens;
            while ((astrTokens = filDesign.ReadLine()) != null && astrTokens.Length == 0) { }
            if (astrTokens == null)
                return null;

            try
            {
                if (iNumAttributes == 0)
                    iNumAttributes = astrTokens.Length - 3;
                if (iNumAttributes < 1 || astrTokens.Length != iNumAttributes + 3)
                    throw new Exception(string.Format("Expected the version, task, concept and {0} attribute levels.", Math.Max(iNumAttributes, 1)));
                double[] adRow = new double[astrTokens.Length];
                for (int i = 0; i < astrTokens.Length; i++)
                {
                    if (!double.TryParse(astrTokens[i], NumberStyles.Float, locale, out adRow[i]))
                        throw new Exception(string.Format("'{0}' is not a number.", astrTokens[i]));
                }
                return adRow;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error in '{0}' on line {1}:\n{2}", strFileName, filDesign.Line, ex.Message));
            }
        }

        private bool IsNumber(string str)
        {
            double d;
            return double.TryParse(str, NumberStyles.Float, locale, out d);
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Close();
        }

        #endregion
    }
}
