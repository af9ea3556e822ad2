/*
 * Holds one respondent's identifier, demographic values and choice tasks in the order they were
 * added. Tasks come in through Create or AddTask, and NoneOption reads the first task, so at least
 * one task must be added before NoneOption is read.
 */
using System;
using System.Collections.Generic;

namespace BRASATEC.Data.CBC
{
    public class CBCRespondent
    {
        List<double> lstDemographics = new List<double>();
        List<ChoiceTask> lstTasks = new List<ChoiceTask>();

        public string RespondentID { get; set; }

        public int NumDemographics
        {
            get { return lstDemographics.Count; }
        }

        public double[] Demographics
        {
            // ToArray returns a new array on each call, so changing the result leaves the stored
            // values unchanged.
            get { return lstDemographics.ToArray(); }
            // The incoming array is copied into a new list, replacing any earlier values.
            set { lstDemographics = new List<double>(value); }
        }

        public int NumTasks
        {
            get { return lstTasks.Count; }
        }

        public ChoiceTaskNoneOption NoneOption
        {
            get
            {
                // The first task's setting is taken for the whole respondent; with zero tasks this
                // throws instead of returning a default.
                if (lstTasks.Count >= 1)
                {
                    return lstTasks[0].NoneOption;
                }
                else
                {
                    throw new Exception("The respondent has not been initialized.");
                }
            }
        }

        public ChoiceTask[] Tasks
        {
            // Reordering or replacing entries in the returned array does not change the
            // respondent's task list.
            get { return lstTasks.ToArray(); }
        }
        public CBCRespondent() { }

        public static CBCRespondent Create(string strRespID, IEnumerable<ChoiceTask> tasks)
        {
            CBCRespondent resp = new CBCRespondent();
            resp.RespondentID = strRespID;
            resp.lstTasks.AddRange(tasks);
            return resp;
        }

        public void AddTask(ChoiceTask task)
        {
            lstTasks.Add(task);
        }

    }
}
