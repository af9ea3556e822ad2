/*
 * Holds one choice task: a concept-by-attribute matrix of levels, one response per concept, and
 * its label, type, none option, weight and timings. The count properties read the array sizes and
 * report 0 while the arrays are unset. Create fills a task from a design cell by cell, and the
 * explicit conversion turns it into a list item.
 */
using System;
namespace BRASATEC.Data.CBC
{
	public class ChoiceTask
	{
		public string TaskLabel
		{
			get;
			set;
		}
		public ChoiceTaskType TaskType
		{
			get;
			set;
		}
		public ChoiceTaskNoneOption NoneOption
		{
			get;
			set;
		}
		public double[,] Concepts
		{
			get;
			set;
		}
		public double[] Responses
		{
			get;
			set;
		}	
		public double TaskWeight
		{
			get;
			set;
		}
		public int ResponseTime
		{
			get;
			set;
		}
		public DualNoneResponse DualResponseChoice
		{
			get;
			set;
		}
		public int DualResponseTime
		{
			get;
			set;
		}

		/// <summary>
		/// Rows of Concepts are concepts and columns are attributes.
		/// </summary>
		public int NumConcepts
		{
			get 
			{ 
				if (Concepts == null) return 0; 
				return Concepts.GetLength(0); 
			}
		}
		public int NumAttributes
		{
			get 
			{ 
				if (Concepts == null) return 0; 
				return Concepts.GetLength(1); 
			}
		}	
		public int NumResponses
		{
			get 
			{ 
				if (Responses == null) return 0; 
				return Responses.Length; 
			}
		}
		/// <summary>
		/// Concepts must be assigned before using the indexer, or the access fails on null.
		/// </summary>
		public double this[int concept, int att]
		{
			get
			{
				return this.Concepts[concept, att];
			}
			set
			{
				this.Concepts[concept, att] = value;
			}
		}

		/// <summary>
		/// Defaults: random type, no none option, weight 1 and a missing dual-response answer.
		/// </summary>
		public ChoiceTask()
		{
			this.TaskLabel = string.Empty ;
			this.TaskType = ChoiceTaskType.Random ;
			this.NoneOption = ChoiceTaskNoneOption.NotPresent ;
			this.Concepts = null;
			this.Responses = null;
			this.TaskWeight = 1;
			this.ResponseTime = 0;
			this.DualResponseChoice = DualNoneResponse.Missing;
			this.DualResponseTime = 0;
		}

		/// <summary>
		/// Requires exactly one response per concept; the responses array is stored by reference
		/// rather than copied.
		/// </summary>
		public static ChoiceTask Create(ConjointTask design, ChoiceTaskNoneOption enumNone, double[] adResponses)
		{
			if (design.NumConcepts != adResponses.Length)
				throw new Exception("The number of responses does not equal the number of concepts.");

			ChoiceTask task = new ChoiceTask();
			task.Concepts = new double[design.NumConcepts, design.NumAttributes] ;
			for (int nConcept = 0; nConcept < design.NumConcepts; nConcept++)
				for (int nAtt = 0; nAtt < design.NumAttributes; nAtt++) 
					task[nConcept, nAtt] = design[nConcept, nAtt] ;
			task.Responses = adResponses ;
			task.NoneOption = enumNone ;

			return task;
		}
		public static explicit operator CBCData.ChoiceTaskListItem(ChoiceTask oTask)
		{
			// The list item's random flag is true only for the Random task type.
			bool bRandom = oTask.TaskType == ChoiceTaskType.Random;
			return new CBCData.ChoiceTaskListItem(oTask.TaskLabel, oTask.TaskType, bRandom);
		}

	}
}
