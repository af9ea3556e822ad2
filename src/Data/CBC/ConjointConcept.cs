/*
 * One concept of a conjoint design: the level (or value) of each attribute.
 */
namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// The attribute levels of one concept.
	/// </summary>
	public class ConjointConcept
	{
		#region Member Variables
		private double[] adLevels;
		#endregion

		#region Construction
		protected ConjointConcept() { }

		/// <summary>
		/// Keeps a copy of the levels, so later changes to the array do not reach the concept.
		/// </summary>
		public static ConjointConcept Create(double[] adLevels)
		{
			ConjointConcept concept = new ConjointConcept();
			concept.adLevels = (double[])adLevels.Clone();
			return concept;
		}
		#endregion

		#region Properties
		public int NumAttributes
		{
			get { return adLevels.Length; }
		}

		public double this[int iAtt]
		{
			get { return adLevels[iAtt]; }
		}
		#endregion
	}
}
