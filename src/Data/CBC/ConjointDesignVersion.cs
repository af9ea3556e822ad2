/*
 * Keeps one design version's tasks in the order they are added, under a version number fixed at
 * construction.
 */
using System;
using System.Collections.Generic;

namespace BRASATEC.Data.CBC
{
    /// <summary>
    /// The tasks of one design version, in the design file's order.
    /// </summary>
    public class ConjointDesignVersion
    {
        private List<ConjointTask> lstTasks = new List<ConjointTask>();

        public ConjointDesignVersion(int iVersion)
        {
            Version = iVersion;
        }

        public int Version { get; private set; }

        public int NumTasks
        {
            get { return lstTasks.Count; }
        }

        public ConjointTask this[int task]
        {
            get { return lstTasks[task]; }
        }

        /// <summary>
        /// ToArray builds a new array on each read, so changing the returned array leaves the
        /// version's own task list unchanged.
        /// </summary>
        public ConjointTask[] Tasks
        {
            get { return lstTasks.ToArray(); }
        }

        public void AddTask(ConjointTask task)
        {
            lstTasks.Add(task);
        }
    }
}
