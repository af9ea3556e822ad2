using System;
using System.Collections.Generic;

namespace BRASATEC.Data.CBC
{
    /// <summary>
    /// The versions of a design, found by their version number.
    /// </summary>
    public class ConjointDesign
    {
        private Dictionary<int, ConjointDesignVersion> dicVersions = new Dictionary<int, ConjointDesignVersion>();

        public void AddVersion(ConjointDesignVersion dver)
        {
            if (dicVersions.ContainsKey(dver.Version))
                throw new Exception(string.Format("Version {0} appears more than once in the design; the rows of a version must be together.", dver.Version));
            dicVersions.Add(dver.Version, dver);
        }

        /// <summary>
        /// Null for a version the design does not hold.
        /// </summary>
        public ConjointDesignVersion this[int version]
        {
            get
            {
                ConjointDesignVersion dver = null;
                dicVersions.TryGetValue(version, out dver);
                return dver;
            }
        }
    }
}
