using System;
using System.Globalization;
using BRASATEC.Data.IO;

namespace BRASATEC.Data.CBC
{
    //*************************************************************
    //
    //  Response File Structure (one row per respondent)
    //
    //      RespID,Version,Answer1,Answer2,...             (optional label row)
    //      1001,1,2,3,1,4
    //      1002,2,1,1,3,2
    //
    //*************************************************************

    /// <summary>
    /// Reads the respondents' answers of a dual CSV data set, one respondent per row.
    /// </summary>
    public class RespondentFile
    {
        private CSVFile filData;
        private CultureInfo locale;
        private bool bHasLabels = false;

        protected RespondentFile() { }

        public static RespondentFile Open(string strFileName, CultureInfo locale)
        {
            RespondentFile file = new RespondentFile();
            file.locale = locale;
            file.filData = CSVFile.Open(strFileName, locale);

            // A first row holding a version or answer that is not a number is the label row
            string[] astrTokens = file.filData.ReadLine();
            if (astrTokens != null)
            {
                for (int i = 1; i < astrTokens.Length && !file.bHasLabels; i++)
                    file.bHasLabels = !double.TryParse(astrTokens[i], NumberStyles.Float, locale, out double d);
            }
            file.SeekToBegin();
            return file;
        }

        public void SeekToBegin()
        {
            filData.SeekToBegin();
            if (bHasLabels)
                filData.ReadLine();
        }

        public void Close()
        {
            filData.Close();
            filData = null;
        }

        /// <summary>
        /// Returns false at the end of the file; blank rows are skipped.
        /// </summary>
        public bool ReadNextRespondent(out string strID, out int iVersion, out double[] adResponses)
        {
            strID = null;
            iVersion = 0;
            adResponses = null;

            string[] astrTokens;
            while ((astrTokens = filData.ReadLine()) != null && astrTokens.Length == 0) { }
            if (astrTokens == null)
                return false;

            if (astrTokens.Length < 2 || !int.TryParse(astrTokens[1], NumberStyles.Integer, locale, out iVersion))
                throw new Exception(string.Format("Line {0}: the respondent ID must be followed by a version number.", filData.Line));
            strID = astrTokens[0];
            adResponses = new double[astrTokens.Length - 2];
            for (int i = 2; i < astrTokens.Length; i++)
            {
                if (!double.TryParse(astrTokens[i], NumberStyles.Float, locale, out adResponses[i - 2]))
                    throw new Exception(string.Format("Line {0}: '{1}' is not a number.", filData.Line, astrTokens[i]));
            }
            return true;
        }
    }
}
