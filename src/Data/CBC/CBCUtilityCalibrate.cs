/*
 * Reads a utility file's header and each respondent's utilities into a dictionary keyed by
 * respondent number, then attaches each respondent's calibration concepts and ratings from a data
 * file. For each respondent, Calibrate sums the utilities of every calibration concept, rescales
 * the ratings to a 0–1 scale, and asks the calibration library for an offset and a multiplier. It
 * then writes the adjusted utilities to a new utility file with the input's header.
 * ReadUtilityFile has to run first, because ReadDataFile, GetUtilitySum and CreateDefaultConcepts
 * all use the header fields and respondent dictionary it fills. Any exception ends the run with
 * false and its message in strResults.
 */
using System;
using System.Collections.Generic;
using CoUtilCalibrateLib;
using CoLegacyFileLib;
using BRASATEC.Application;

namespace BRASATEC.Data.CBC
{
	public class CBCUtilityCalibrate
	{
		/// <summary>
		/// Gathers one respondent's values from both files; CalibrationInfo stays null until the
		/// data file supplies at least one task for this respondent.
		/// </summary>
		internal class RespondentInfo
		{
			public int RespNum { get; set; }
			public int InterviewDuration { get; set; }
			public double[] MergedVariables { get; set; }
			public CalibrationInfo[] CalibrationInfo { get; set; }
			public double[] Utilities { get; set; }
			/// <summary>
			/// Builds a new array from the concepts' ratings on every read, so callers can change
			/// it without touching CalibrationInfo; null when there are no concepts.
			/// </summary>
			public double[] Responses 
			{ 
				get 
				{
					if (CalibrationInfo == null) return null;
					double[] adResponses = new double[CalibrationInfo.Length]; 
					for(int i=0; i<CalibrationInfo.Length; i++) 
						adResponses[i] = CalibrationInfo[i].Response;
					return adResponses;
				} 
			}
		}
		/// <summary>
		/// One calibration concept: one level per attribute plus the rating given to it.
		/// </summary>
		internal class CalibrationInfo
		{
			public int[] Levels { get; set; }
			public double Response { get; set; }
		}
		Dictionary<int, RespondentInfo> dicRespondents = new Dictionary<int, RespondentInfo>();
		bool bAnyCalibrationData;

		int iNumAttributes;
		/// <summary>
		/// Levels per attribute as used for utility offsets, with linear attributes forced to 1;
		/// aiFileLevels keeps the counts read from the file.
		/// </summary>
		int[] aiNumLevels;
		int[] aiFileLevels;
		ENUM_LEGACY_FILE_ATT_CODING[] aenumAttCodings;
		/// <summary>
		/// Flat list of attribute index pairs, two entries per interaction.
		/// </summary>
		int[] aiInteractions;
		string[] astrLabels;
		bool bNoneOption;
		int iMinGroups;
		int iMaxGroups;

		public bool Calibrate(string strCalibrationFile, string strHbu, string strOutput, double dScaleMin, double dScaleMax, bool bGenerateDefaultConcepts, IProgressMeter IProgress, ref string strResults)
		{
			strResults = "Utility Calibration\n=====================================================";
			strResults += String.Format("\nUtility file:  {0}", strHbu);
			strResults += String.Format("\nData file:     {0}", strCalibrationFile);
			strResults += String.Format("\nOutput file:   {0}", strOutput);
	
			bool bSuccess = true;
			IUtilityFile outFile = null;

			try
			{	
				if (IProgress != null) IProgress.Begin();
				if (IProgress != null) IProgress.IncrementPosition("Reading utility file...");

				//read and save information from utility file
				ReadUtilityFile(strHbu);

				if (IProgress != null)
				{
					IProgress.SetParameters(0, dicRespondents.Count + 50);
					IProgress.SetPosition(25, "Reading data file...");
				}

				//read calibration concept information from data file 
				ReadDataFile(strCalibrationFile);

				if (IProgress != null) IProgress.SetPosition(50, "Calibrating respondents...");

				// This check runs before the output file is created, so no output is left when it
				// throws.
				if (!bAnyCalibrationData && !bGenerateDefaultConcepts)
					throw new Exception("There is no calibration concept information in the data file.");

				//create a new utility file for output
				outFile = new CoUtilityFileClass();
				outFile.CreateNew(strOutput, ENUM_LEGACY_FILE_ENCODING.ENUM_LEGACY_FILE_ENCODING_ASCII, ENUM_LEGACY_FILE_LINEFEED.ENUM_LEGACY_FILE_LINEFEED_CRLF);

				IUtilCalibrate utilCal = new UtilCalibrateClass();
			
				//write header
				outFile.WriteHeader(iNumAttributes, ref aiFileLevels, ref aenumAttCodings, ref aiInteractions, ref astrLabels, bNoneOption, iMinGroups, iMaxGroups);

				//now, calibrate
				int iNumMainEffects = 0;
				// Counts main-effect slots using the forced counts, e.g. levels 3 and 4 plus one
				// linear attribute give 3+4+1 = 8.
				foreach (int iLevels in aiNumLevels) iNumMainEffects += iLevels;

				foreach (RespondentInfo info in dicRespondents.Values)
				{
					if (IProgress != null) IProgress.IncrementPosition(String.Format("Calibrating respondent {0}...", info.RespNum));

					//calibrate as necessary
					double[] adUtilitySums = GetUtilitySums(info);

					// A fresh copy, so the rescaling below leaves the stored ratings unchanged.
					double[] adResponses = info.Responses;
					double dOffset = 0.0;
					double dMult = 1.0;
					double dRsq = 0.0;
					bool bCalibrated = false;

					// At least two concepts are needed to fit an offset and a multiplier; with
					// zero or one concept, default concepts are used if allowed, otherwise the
					// utilities pass through unchanged.
					if (adUtilitySums.Length > 1)
					{
						// Maps ratings onto 0–1, e.g. with a 1–10 scale a rating of 7 becomes
						// (7-1)/9 ≈ 0.667.
						for (int i = 0; i < adResponses.Length; i++) adResponses[i] = (adResponses[i] - dScaleMin) / (dScaleMax - dScaleMin);
						utilCal.Calibrate(ref adUtilitySums, ref adResponses, ref dOffset, ref dMult, ref dRsq);
						bCalibrated = true;
						// A negative value is recorded as 0 and a non-negative one is squared,
						// e.g. 0.9 becomes 0.81.
						if (dRsq < 0)
							dRsq = 0.0;
						else
							dRsq *= dRsq ;
					}
					else if (bGenerateDefaultConcepts)
					{
						strResults += String.Format("\nCalibrating using default calibration concepts for respondent {0}.", info.RespNum);
						CreateDefaultConcepts(info.Utilities, ref adUtilitySums, ref adResponses);
						utilCal.Calibrate(ref adUtilitySums, ref adResponses, ref dOffset, ref dMult, ref dRsq);
					}
					else
					{
						strResults += String.Format("\nNo calibration data is available for respondent {0}.", info.RespNum);
					}
					// Each utility is multiplied by dMult, and the offset is spread over the
					// attributes' main effects (not interactions or none) so that a sum over one
					// level per attribute shifts by the whole offset. With no calibration, dMult 1
					// and offset 0 leave the utilities as they were.
					double[] adFinalUtilities = new double[info.Utilities.Length];		
					for (int i=0; i<info.Utilities.Length; i++)
					{
						adFinalUtilities[i] = info.Utilities[i] * dMult;
						// With 3 attributes and an offset of 1.5, each main-effect slot gains 0.5,
						// so any concept built from one level per attribute gains 1.5.
						if (i < iNumMainEffects) adFinalUtilities[i] += dOffset/iNumAttributes;
					}
					double[] adMergedVariables = info.MergedVariables;
					outFile.AddRespondent(info.RespNum, bCalibrated, dRsq, info.InterviewDuration, ref adMergedVariables, ref adFinalUtilities);
				}	

				outFile.Close();

				strResults += String.Format("\n\nPart worths have been calibrated for {0} respondents.", dicRespondents.Count);
			}
			catch (Exception ex)
			{
				strResults = ex.Message;
				bSuccess = false;
				if (outFile != null) outFile.Close();
			}
			finally
			{
				if (IProgress != null) IProgress.End();
			}
			return bSuccess;
		}

		/// <summary>
		/// Generates and returns sums of utilities in the utility set for each task in the design
		/// </summary>
		private double[] GetUtilitySums(RespondentInfo resp)
		{
			// An empty result sends Calibrate down its default-concept or no-data branch.
			if (resp.CalibrationInfo == null) return new double[0];
			double[] dUtilitySums = new double[resp.CalibrationInfo.Length];
			for (int i = 0; i < dUtilitySums.Length; i++)
			{
				dUtilitySums[i] = GetUtilitySum(resp.CalibrationInfo[i].Levels, resp.Utilities);
			}
			return dUtilitySums;
		}
      
		/// <summary>
		/// Generates and returns sum of utilities in a utility set
		/// </summary>
		private double GetUtilitySum(int[] aiLevels, double[] adUtilities)
		{
			// Utilities are laid out as each attribute's main-effect block in order, then one
			// block per interaction pair; levels are 1-based.
			double	dSum = 0;
			int idx = 0;
			for (int i = 0; i < iNumAttributes; i++)
			{
				// A linear attribute's one utility is its coefficient, scaled by the level.
				if (aenumAttCodings[i] == ENUM_LEGACY_FILE_ATT_CODING.ENUM_LEGACY_FILE_ATT_CODING_PUNIT || aenumAttCodings[i] == ENUM_LEGACY_FILE_ATT_CODING.ENUM_LEGACY_FILE_ATT_CODING_PWUNIT)
					dSum += adUtilities[idx] * aiLevels[i];
				else
					dSum += adUtilities[idx + aiLevels[i] - 1];
				// Example: attributes with 3 and 4 levels and concept levels {2,3} add u[1] and
				// u[3+2]=u[5], leaving idx at 7.
				idx += aiNumLevels[i];
			}
			if (aiInteractions.Length > 0)
			{
				for (int i = 0; i < aiInteractions.Length; i += 2)
				{
					int iAtt1 = aiInteractions[i];
					int iAtt2 = aiInteractions[i + 1];
					int iLevel1 = aiLevels[iAtt1] - 1;
					int iLevel2 = aiLevels[iAtt2] - 1;
					// Continuing the example, pair (0,1) reads u[7 + (1*4+2)] = u[13] from a 3×4
					// block of 12 slots.
					dSum += adUtilities[idx + (iLevel1 * aiNumLevels[iAtt2] + iLevel2)];
					idx += aiNumLevels[iAtt1] * aiNumLevels[iAtt2];
				}
			}
			return dSum;
		}


		/// <summary>
		/// Reads and stores information from the utility file
		/// </summary>
		private void ReadUtilityFile(string strHbu)
		{
			IUtilityFile fileIn = null;

			fileIn = new CoUtilityFileClass();
			fileIn.OpenRead(strHbu);

			try
			{
				fileIn.ReadHeader(ref iNumAttributes, ref aiNumLevels, ref aenumAttCodings, ref aiInteractions, ref astrLabels, ref bNoneOption, ref iMinGroups, ref iMaxGroups);
				// Copied before linear attributes are forced to one slot, so the written header
				// keeps the file's own counts.
				aiFileLevels = (int[])aiNumLevels.Clone();

				// Linear-coded attributes take up one utility slot, so their level count is forced
				// to 1 to keep the offsets right; the output header keeps the file's counts.
				for (int nAtt = 0; nAtt < iNumAttributes; nAtt++)
					if (aenumAttCodings[nAtt] == ENUM_LEGACY_FILE_ATT_CODING.ENUM_LEGACY_FILE_ATT_CODING_PUNIT || aenumAttCodings[nAtt] == ENUM_LEGACY_FILE_ATT_CODING.ENUM_LEGACY_FILE_ATT_CODING_PWUNIT)
						aiNumLevels[nAtt] = 1;

				int nRespondentID = 0;
				bool bCalibrated = false;
				double dRSquared = 0;
				int nInterviewDuration = 0;
				double[] adMergedVariables = null;
				double[] adUtilities = null;			

				while (fileIn.ReadNextRespondent(ref nRespondentID, ref bCalibrated, ref dRSquared, ref nInterviewDuration, ref adMergedVariables, ref adUtilities))
				{
					RespondentInfo info = new RespondentInfo();
					info.RespNum = nRespondentID;
					info.InterviewDuration = nInterviewDuration;
					info.MergedVariables = adMergedVariables;
					info.Utilities = adUtilities;
					// A later record with the same respondent number replaces an earlier one.
					dicRespondents[nRespondentID] = info;
				}
			}
			finally
			{
				fileIn.Close();
			}
		}

		/// <summary>
		/// Reads and stores calibration information from the data file
		/// </summary>
		private void ReadDataFile(string strCalibrationFile)
		{
			ICalFile calIn = new CoCalFileClass();
			calIn.OpenRead(strCalibrationFile);

			try
			{
				// Reads exactly one record per stored respondent; running out throws, and any
				// records past that count are never read.
				for (int i = 0; i < dicRespondents.Count; i++)
				{
					int nRespondentID = 0;
					int nNumTasks = 0;
					int nNumAtts = 0;
					int[] anLevels = null;
					double[] adResponses = null;
				
					if (!calIn.ReadNextRespondent(ref nRespondentID, ref nNumTasks, ref nNumAtts, ref anLevels, ref adResponses))
						throw new Exception("The utility file contains a respondent not present in the calibration file.");

					if (nNumAtts != iNumAttributes)
						throw new Exception("The utility file contains a different number of attributes than the calibration file.");

					RespondentInfo info;
					dicRespondents.TryGetValue(nRespondentID, out info);

					// TryGetValue leaves info null when the number is unknown, which is caught
					// here.
					if (info == null) 
						throw new Exception("The calibration file contains a respondent not present in the utility file.");
					
					// A respondent with zero tasks keeps CalibrationInfo null and later takes the
					// default or no-data path.
					if (nNumTasks > 0)
					{
						info.CalibrationInfo = new CalibrationInfo[nNumTasks];
						int iIdx = 0;
						// anLevels is flat and task-major, so with 3 attributes task 1 takes
						// entries 3 to 5.
						for (int j=0; j<nNumTasks; j++)
						{
							info.CalibrationInfo[j] = new CalibrationInfo();
							info.CalibrationInfo[j].Levels = new int[nNumAtts];
							for (int k=0; k<nNumAtts; k++)
								info.CalibrationInfo[j].Levels[k] = anLevels[iIdx++];
							info.CalibrationInfo[j].Response = adResponses[j];
						}
						bAnyCalibrationData = true;
					}
				}
			}
			finally
			{
				calIn.Close();
			}
		}

		/// <summary>
		/// Builds two synthetic concepts, the worst (sum of each attribute's lowest utility) rated
		/// 0.05 and the best (sum of highest) rated 0.95, already on the 0–1 scale.
		/// </summary>
		private void CreateDefaultConcepts(double[] adUtilities, ref double[] adUtilitySums, ref double[] adResponses)
		{
			adUtilitySums = new double[] { 0, 0 };
			adResponses = new double[] { 0.05, 0.95 };
			
			int iOffset = 0;
			// Only main effects are scanned; e.g. utilities {-1, 0.5, 0.5} and {2, -2} give sums
			// -3 and 2.5.
			for (int i = 0; i < iNumAttributes; i++)
			{
				double dMin = adUtilities[iOffset];
				double dMax = adUtilities[iOffset];
				for (int j = 0; j < aiNumLevels[i]; j++)
				{
					dMin = System.Math.Min(dMin, adUtilities[iOffset + j]);
					dMax = System.Math.Max(dMax, adUtilities[iOffset + j]);
				}
				adUtilitySums[0] += dMin;
				adUtilitySums[1] += dMax;
				iOffset += aiNumLevels[i];
			}
		}
	}
}
