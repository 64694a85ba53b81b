/*
 * Client-side job description that implements IJob. It carries a job type name, a parameter map, a
 * description and a priority, and can hand the parameters out as a JobParam array for queueing.
 * Both constructors end in InitiateMe, which sets Id to -1 and VaultName to null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using System.Windows.Forms;

using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Vault = Autodesk.DataManagement.Client.Framework.Vault;

using Ixsato.EVVETIA.Common4VLT.Utilities;


namespace Ixsato.EVVETIA.Common4VLT
{
    public class Job : IJob
    {
        #region Properties
        public string JobType { get; set; }
        public Dictionary<string, string> Params { get; set; }
        public string Description { get; set; }
        public int Priority { get; set; }

        public Int64 Id { get; set; }
        public string VaultName { get; set; }
        public JobParam[] ParamsAsArray
        {
            // Builds a new array from the current map on every read, so a later AddParam call
            // shows up in the next read but not in an array already taken.
            get { return new JobParams(Params).ToArray(); }
        }
        #endregion Properties


        #region Ctor
        public Job(string jobName)
        {
            this.JobType = jobName;
            // Case-insensitive keys make AddParam treat "ItemId" and "itemid" as one parameter.
            // The other constructor keeps whatever comparer ToDict yields.
            this.Params = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            this.Description = String.Empty;
            // Default priority 10 matches the optional argument of the other constructor.
            this.Priority = 10;
            InitiateMe();
        }

        public Job(string jobName, JobParams jobParams, string description, int priority = 10)
        {
            this.JobType = jobName;
            this.Params = jobParams.ToDict;
            this.Description = description;
            this.Priority = priority;
            InitiateMe();
        }
        private void InitiateMe()            
        {
            this.Id = -1;
            this.VaultName = null;
        }
        #endregion Ctor


        #region Methods
        /// <summary>
        /// Adds or overwrites, so a second call with the same name replaces the value instead of
        /// throwing.
        /// </summary>
        public void AddParam(string paramName, string paramValue)
        {
            if (Params.ContainsKey(paramName))
                Params[paramName] = paramValue;
            else
                Params.Add(paramName, paramValue);
        }
        #endregion Methods

    }
}
