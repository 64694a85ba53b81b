/*
 * Holds name/value parameters for Vault job queue entries in a case-insensitive dictionary and
 * converts between that dictionary and Autodesk.Connectivity.WebServices.JobParam objects.
 * Constructors seed the dictionary from one pair, a JobParam sequence, another dictionary or a
 * Vault entity. Add, AddRange and SetParam grow it, and Parse and TryParse read it. ToArray turns
 * it back into a JobParam array for the web services. The static helpers build JobParam arrays and
 * compare two arrays without regard to order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class JobParams
    {
        /// <summary>
        /// Names matching the keys the IEntity constructor writes; nothing in the class requires
        /// keys to come from this enum.
        /// </summary>
        public enum JobParamNames
        {
            EntityClassId,
            EntityId,
            ScheduledJobId,
            ChangeOrderId
        }

        private Dictionary<string, string> _jobParams;

        public JobParams()
        {
            // InvariantCultureIgnoreCase makes "EntityId" and "entityid" the same key, so lookups,
            // Exists and duplicate checks all ignore case.
            _jobParams = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        }

        public JobParams(string jobParamName, string jobParamValue)
        {
            _jobParams = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            _jobParams.Add(jobParamName, jobParamValue);
        }

        public JobParams(Autodesk.Connectivity.WebServices.JobParam jobParameter)
        {
            _jobParams = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            _jobParams.Add(jobParameter.Name, jobParameter.Val);
        }

        public JobParams(IEnumerable<Autodesk.Connectivity.WebServices.JobParam> jobParameters)
        {
            _jobParams = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            if (jobParameters == null) return;
            // A repeated name, including one differing only in case, makes Dictionary.Add throw
            // ArgumentException, and a null name throws as well.
            foreach (Autodesk.Connectivity.WebServices.JobParam p in jobParameters)
                _jobParams.Add(p.Name, p.Val);
        }

        public JobParams(Dictionary<string, string> jobParameters)
        {
            _jobParams = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            if (jobParameters == null) return;
            foreach (var parm in jobParameters)
                _jobParams.Add(parm.Key, parm.Value);
        }

        public JobParams(Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity entity)
        {
            _jobParams = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            if (entity == null) return;
            // A change order gets only ChangeOrderId; every other entity class gets EntityClassId
            // plus EntityId, and both id values come from the iteration id rather than the master
            // id.
            if (Common4VLT.Enums.ParseClassId(entity) == Enums.ClassIds.CO)
            {
                _jobParams.Add("ChangeOrderId", entity.EntityIterationId.ToString());
            }
            else
            {
                _jobParams.Add("EntityClassId", entity.EntityClass.ServerId);
                _jobParams.Add("EntityId", entity.EntityIterationId.ToString());
            }
        }

        public void Add(Autodesk.Connectivity.WebServices.JobParam jobParameter)
        {
            if (jobParameter == null)
                return;
            // Duplicates are checked here so the caller gets a message naming the parameter
            // instead of the dictionary's own ArgumentException.
            if (_jobParams.ContainsKey(jobParameter.Name))
                throw new Exception("job parameter name '" + jobParameter.Name + "' is already on the list");
            _jobParams.Add(jobParameter.Name, jobParameter.Val);
        }

        public void Add(string name, string value)
        {
            // A null name or value is ignored without error, but a duplicate name still throws
            // from Dictionary.Add, unlike SetParam, which overwrites.
            if (name == null || value == null)
                return;
            _jobParams.Add(name, value);
        }

        public void AddRange(IEnumerable<Autodesk.Connectivity.WebServices.JobParam> jobParameters)
        {
            if (jobParameters == null)
                return;
            foreach (var parm in jobParameters)
                Add(parm);
        }

        public void AddRange(string[] names, string[] vals)
        {
            if (names == null || vals == null)
                return;
            // Pairs are matched by index, so names {"A","B"} with vals {"1","2"} add A=1 and B=2.
            // Each pair goes through Add(JobParam), so a duplicate stops the loop midway with the
            // earlier pairs already added.
            if (names.Length != vals.Length)
                throw new Exception("arrays lengths do not match (names/values)");
            for (int i = 0; i < names.Length; i++)
                Add(JobParams.CreateJobParam(names[i], vals[i]));
        }

        /// <summary>
        /// Inserts or replaces. Because the key comparer ignores case, setting "entityid" replaces
        /// the value stored under an existing "EntityId" and keeps the original key spelling.
        /// </summary>
        public void SetParam(string name, string value)
        {
            if (this.Exists(name))
                this._jobParams[name] = value;
            else
                this._jobParams.Add(name, value);
        }

        [Obsolete("use ToArray() instead")]
        public Autodesk.Connectivity.WebServices.JobParam[] GetAllJobParams()
        {
            return this.ToArray();
        }

        public Autodesk.Connectivity.WebServices.JobParam[] ToArray()
        {
            List<Autodesk.Connectivity.WebServices.JobParam> jobParams = new List<Autodesk.Connectivity.WebServices.JobParam>();
            // Output order follows dictionary enumeration, and each entry becomes a new JobParam.
            foreach (KeyValuePair<string, string> parm in _jobParams)
            {
                jobParams.Add(CreateJobParam(parm.Key, parm.Value));
            }
            return jobParams.ToArray();
        }

        /// <summary>
        /// Marked as an error, so any call to it fails to compile; Parse takes its place.
        /// </summary>
        [Obsolete("použij Parse()", true)]
        public string GetParmValueByName(string parmName)
        {
            if (!Exists(parmName))
                throw new Exception("parameter does not exist: " + parmName);

            return _jobParams[parmName];
        }

        public string Parse(string parmName)
        {
            string parmValue;
            // Throws when the name is missing and also when its stored value is null, since
            // TryParse reports false in both cases.
            if (TryParse(parmName, out parmValue))
                return parmValue;
            else
                throw new Exception("job parameter '" + parmName + "' not found");
        }

        public bool TryParse(string parmName, out string parmValue)
        {
            parmValue = null;
            if (Exists(parmName))
                parmValue = _jobParams[parmName];
            // Success depends on the value, not the key: an entry stored with a null value through
            // a constructor or SetParam returns false.
            return parmValue != null;
        }

        public bool Exists(string parmName)
        {
            return _jobParams.ContainsKey(parmName);
        }

        public Dictionary<string, string> ToDict
        {
            // Returns the internal dictionary itself, so changes made through it change this
            // object.
            get { return _jobParams; }
        }

        public static Autodesk.Connectivity.WebServices.JobParam CreateJobParam(string name, string val)
        {
            return new Autodesk.Connectivity.WebServices.JobParam() { Name = name, Val = val };
        }

        public static Autodesk.Connectivity.WebServices.JobParam[] CreateJobParams(Dictionary<string, string> ParamNamesAndVals)
        {
            List<Autodesk.Connectivity.WebServices.JobParam> jobParams = new List<Autodesk.Connectivity.WebServices.JobParam>();
            // A null or empty dictionary yields an empty array, never null.
            if (ParamNamesAndVals != null && ParamNamesAndVals.Count > 0)
            {
                foreach (KeyValuePair<string, string> parm in ParamNamesAndVals)
                {
                    jobParams.Add(CreateJobParam(parm.Key, parm.Value));
                }
            }
            return jobParams.ToArray();
        }

        public static bool JobsParamsEqual(Autodesk.Connectivity.WebServices.JobParam[] jps1, Autodesk.Connectivity.WebServices.JobParam[] jps2)
        {
            bool isEqual = true;
            // Null arrays count as empty, so two nulls compare equal.
            if (jps1 == null) jps1 = new Autodesk.Connectivity.WebServices.JobParam[0];
            if (jps2 == null) jps2 = new Autodesk.Connectivity.WebServices.JobParam[0];
            if (jps1.Length == jps2.Length)
            {
                for (int i = 0; i < jps1.Length; i++)
                {
                    // Each element is looked up by name in the other array, in both directions, so
                    // order does not matter: [A=1,B=2] and [B=2,A=1] are equal, while [A=1,B=2]
                    // and [A=1,A=1] differ once B is not found. Names and values are compared
                    // case-sensitively here, unlike the dictionary keys.
                    Autodesk.Connectivity.WebServices.JobParam p2 = jps2.FirstOrDefault(p => p.Name.Equals(jps1[i].Name));   // Take the first element that matches the condition (if any), otherwise null.
                    if (p2 == null || !p2.Val.Equals(jps1[i].Val))
                    {
                        isEqual = false;
                        break;
                    }

                    Autodesk.Connectivity.WebServices.JobParam p1 = jps1.FirstOrDefault(p => p.Name.Equals(jps2[i].Name));   // Take the first element that matches the condition (if any), otherwise null.
                    if (p1 == null || !p1.Val.Equals(jps2[i].Val))
                    {
                        isEqual = false;
                        break;
                    }
                }
            }
            else
                isEqual = false;

            return isEqual;
        }
    }
}
