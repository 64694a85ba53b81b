// Stand-in for the vault server's AdminService, answering from the in-memory vault of stubs/Server.
using System;
using System.Collections.Generic;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    public class AdminService : ServiceBase
    {
        internal AdminService(WebServiceManager manager) : base(manager) { }

        public class SessionInfo { public User User { get; set; } }

        public SessionInfo Session { get { return new SessionInfo { User = Server.UserById(UserId) }; } }

        public User[] GetAllUsers() { return Server.Users.ToArray(); }

        public Group[] GetAllGroups() { return Server.Groups.ToArray(); }

        /// <summary>The group of that exact name, or null when there is none.</summary>
        public Group GetGroupByName(string name) { return Server.Groups.FirstOrDefault(g => g.Name == name); }

        public GroupInfo GetGroupInfoByGroupId(long groupId)
        {
            var group = Server.Groups.First(g => g.Id == groupId);
            List<long> members;
            Server.GroupMembers.TryGetValue(groupId, out members);
            members = members ?? new List<long>();
            var users = Server.Users.Where(u => members.Contains(u.Id)).ToArray();
            var groups = Server.Groups.Where(g => members.Contains(g.Id)).ToArray();
            return new GroupInfo { Group = group, Users = users.Length == 0 ? null : users, Groups = groups.Length == 0 ? null : groups };
        }

        public GroupInfo[] GetGroupInfosByGroupIds(long[] groupIds) { return groupIds.Select(GetGroupInfoByGroupId).ToArray(); }

        public Permis[] GetPermissionsByUserId(long userId)
        {
            List<long> ids;
            Server.Permissions.TryGetValue(userId, out ids);
            return (ids ?? new List<long>()).Select(id => new Permis { Id = id, Descr = VaultServer.PermissionIds.FirstOrDefault(p => p.Value == id).Key }).ToArray();
        }
    }
}
