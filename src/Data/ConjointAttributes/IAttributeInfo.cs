/*
 * The attributes of a study as the host application describes them. The library declares the
 * interface and does not implement it: the host hands it in to the constraint screens.
 */
namespace BRASATEC.Data.ConjointAttributes
{
	/// <summary>
	/// How an attribute's levels are coded in estimation.
	/// </summary>
	public enum AttributeCodingMethod
	{
		Unspecified,
		Categorical,
		AsPartWorth,
		Linear,
		LinearNominal,
		LinearOrdinal,
		Continuous,
	}

	/// <summary>
	/// The attributes, their levels and codings. Attributes and levels are 0-based.
	/// </summary>
	public interface IAttributeInfo
	{
		int GetAttributeCount();
		string GetAttributeLabel(int iAtt);
		int GetAttributeLevelCount(int iAtt);
		string GetAttributeLevelLabel(int iAtt, int iLevel);
		AttributeCodingMethod GetAttributeCodingMethod(int iAtt);
	}
}
