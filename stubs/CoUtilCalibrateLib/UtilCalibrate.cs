/*
 * Stands in for the CoUtilCalibrateLib COM component, which cannot be had here. It reads and writes
 * no file: Calibrate takes each respondent's utility sums and responses (on 0..1, each held inside
 * [0.001, 0.999] and turned into its logit ln(p / (1 - p))) and fits logit = offset + mult x sum by
 * least squares; fit is the correlation of the sums with the logits (the caller squares it). When
 * the sums do not vary: mult 1, offset = mean logit - mean sum, fit 0.
 */
using System;

namespace CoUtilCalibrateLib
{
	public interface IUtilCalibrate
	{
		void Calibrate(ref double[] adSums, ref double[] adResponses, ref double dOffset, ref double dMult, ref double dFit);
	}

	public class UtilCalibrateClass : IUtilCalibrate
	{
		#region IUtilCalibrate Members
		public void Calibrate(ref double[] adSums, ref double[] adResponses, ref double dOffset, ref double dMult, ref double dFit)
		{
			int iCount = adSums.Length;
			double[] adLogits = new double[iCount];
			double dMeanSum = 0, dMeanLogit = 0;
			for (int i = 0; i < iCount; i++)
			{
				double dP = Math.Min(0.999, Math.Max(0.001, adResponses[i]));
				adLogits[i] = Math.Log(dP / (1 - dP));
				dMeanSum += adSums[i] / iCount;
				dMeanLogit += adLogits[i] / iCount;
			}

			double dSxx = 0, dSxy = 0, dSyy = 0;
			for (int i = 0; i < iCount; i++)
			{
				dSxx += (adSums[i] - dMeanSum) * (adSums[i] - dMeanSum);
				dSxy += (adSums[i] - dMeanSum) * (adLogits[i] - dMeanLogit);
				dSyy += (adLogits[i] - dMeanLogit) * (adLogits[i] - dMeanLogit);
			}

			if (dSxx == 0)
			{
				dMult = 1;
				dOffset = dMeanLogit - dMeanSum;
				dFit = 0;
				return;
			}
			dMult = dSxy / dSxx;
			dOffset = dMeanLogit - dMult * dMeanSum;
			dFit = dSyy == 0 ? 0 : dSxy / Math.Sqrt(dSxx * dSyy);
		}
		#endregion
	}
}
