/*
 * One task of a conjoint design: its concepts in order, read as a concept-by-attribute matrix.
 */
using System.Collections.Generic;

namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// The concepts shown together in one choice task.
	/// </summary>
	public class ConjointTask
	{
		#region Member Variables
		private List<ConjointConcept> lstConcepts = new List<ConjointConcept>();
		#endregion

		#region Construction
		protected ConjointTask() { }

		/// <summary>
		/// A new task without concepts on each read, since callers add concepts to it.
		/// </summary>
		public static ConjointTask Empty
		{
			get { return new ConjointTask(); }
		}

		public void AddConcept(ConjointConcept concept)
		{
			lstConcepts.Add(concept);
		}
		#endregion

		#region Properties
		public int NumConcepts
		{
			get { return lstConcepts.Count; }
		}

		/// <summary>
		/// The attribute count of the first concept; zero while the task has no concept.
		/// </summary>
		public int NumAttributes
		{
			get { return (lstConcepts.Count > 0) ? lstConcepts[0].NumAttributes : 0; }
		}

		public double this[int iConcept, int iAtt]
		{
			get { return lstConcepts[iConcept][iAtt]; }
		}

		public ConjointConcept[] Concepts
		{
			get { return lstConcepts.ToArray(); }
		}
		#endregion
	}
}
