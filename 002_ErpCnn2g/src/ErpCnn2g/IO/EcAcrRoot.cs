using System;
using System.Collections.Generic;

namespace ErpCnn2g.IO
{
    /// <summary>
    /// Root of a request or reply file (ACR) that the connector exchanges with a client app; it is
    /// written as XML with one Request element.
    /// </summary>
    public class EcAcrRoot
    {
        public EcCoreAbstractRequestReply.RequestResult Request { get; set; } = new EcCoreAbstractRequestReply.RequestResult();
    }

    public class EcCoreAbstractRequestReply
    {
        /// <summary>
        /// A request on one entity: the method asked for, the entity's data and the user asking.
        /// </summary>
        public class RequestResult
        {
            public int EntityMethodId { get; set; }
            public EntityInfo EntityData { get; set; }
            public string UserName { get; set; }

            public class EntityInfo
            {
                public long EntityId { get; set; }
                public string EntityClassId { get; set; }
                public string EntityName { get; set; }
                public string ParentClassId { get; set; }
                public long ParentEntityId { get; set; }
                public long MasterId { get; set; }
                public long RevisionId { get; set; }
                public long State { get; set; }
                public string StateString { get; set; }
                public int StateColor { get; set; }
                public int Version { get; set; }
                public long FolderID { get; set; }
                public string FilePath { get; set; }
                public string FullFileName { get; set; }
                public string Thumb { get; set; }
                public bool IsPromoted { get; set; }
                public int MaturityCount { get; set; }
                public long PreviousMaster { get; set; }
                public string MaturityRev { get; set; }
                public DateTime CreationDate { get; set; }
                public List<KeyValuePair<string, object>> Properties { get; set; } = new List<KeyValuePair<string, object>>();
                public long CustEntityId { get; set; }
                public List<string> FileNames { get; set; } = new List<string>();
            }
        }
    }
}
