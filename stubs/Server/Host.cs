// Stand-in for the host's part of a vault session: the log-in that opens a connection to an
// in-memory vault, and a small seeding API with which tests and examples fill that vault.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace VaultStub
{
    public static class Host
    {
        /// <summary>Opens a connection of the named user to the vault.</summary>
        public static Connection LogIn(VaultServer server, string userName)
        {
            var user = server.Users.FirstOrDefault(u => u.Name.Equals(userName, StringComparison.OrdinalIgnoreCase));
            if (user == null)
                server.Fail(1600, "Unknown user: " + userName);
            return new Connection(new WebServiceManager(server, user.Id), server.VaultName, user.Id, server.ServerName, AuthenticationFlags.Standard);
        }
    }

    public partial class VaultServer
    {
        /// <summary>Adds a user with the named permissions (see PermissionIds).</summary>
        public User AddUser(string name, params string[] permissions)
        {
            var user = new User { Id = NewId(), Name = name };
            Users.Add(user);
            Permissions[user.Id] = permissions.Select(p => PermissionIds[p]).ToList();
            return user;
        }

        /// <summary>Adds a group whose members are the users and groups of the given ids.</summary>
        public Group AddGroup(string name, params long[] memberIds)
        {
            var group = new Group { Id = NewId(), Name = name };
            Groups.Add(group);
            GroupMembers[group.Id] = memberIds.ToList();
            return group;
        }

        /// <summary>Creates each missing folder of a path such as "$/A/B" and returns the last.</summary>
        public Folder AddFolder(string path)
        {
            var folder = Root;
            foreach (var name in path.Split('/').Skip(1).Where(n => n.Length > 0))
            {
                var child = Folders.FirstOrDefault(f => f.ParId == folder.Id && f.Name == name);
                if (child == null)
                    Folders.Add(child = new Folder { Id = NewId(), Name = name, FullName = folder.FullName + "/" + name, ParId = folder.Id, CreateDate = DateTime.Now, Cat = new CatInfo { CatId = -1 } });
                folder = child;
            }
            return folder;
        }

        /// <summary>Adds version 1 of a file with the given bytes (and embedded properties) to a folder.</summary>
        public File AddFile(string folderPath, string name, byte[] content, Dictionary<string, object> embedded = null)
        {
            return new WebServiceManager(this, -1).DocumentService.Add(AddFolder(folderPath).Id, name, null, DateTime.Now, null, null, FileClassification.None, false, content, embedded);
        }

        /// <summary>Adds a user-defined property definition for the given entity classes.</summary>
        public PropDef AddPropDef(string displayName, DataType type, params string[] entityClassIds)
        {
            var def = new PropDef { Id = NewId(), DispName = displayName, Typ = type, EntClassIdArray = entityClassIds };
            PropDefs.Add(new PropDefRecord { Def = def });
            return def;
        }

        /// <summary>Maps a property to a moniker of a content source for an entity class.</summary>
        public void AddMapping(PropDef def, string entityClassId, ContentSource source, string moniker, AllowedMappingDirection direction, bool canCreate = true)
        {
            PropDefs.First(p => p.Def.Id == def.Id).Mappings.Add(new EntClassCtntSrcPropCfg
            {
                EntClassId = entityClassId,
                CtntSrcPropDefArray = new[] { new CtntSrcPropDef { CtntSrcId = source.Id, Moniker = moniker, MapDirection = direction, CanCreateNew = canCreate } },
                MapDirectionArray = new[] { direction },
            });
        }

        public ContentSource AddContentSource(string systemName, params string[] extensions)
        {
            var source = new ContentSource { Id = NewId(), SystemName = systemName, ReadSources = extensions, WriteSources = extensions };
            ContentSources.Add(source);
            return source;
        }

        public Cat AddCategory(string name, string entityClassId, string description = "")
        {
            var cat = new Cat { Id = NewId(), Name = name, SysName = name, Descr = description, EntClassIdArray = new[] { entityClassId } };
            Categories.Add(cat);
            CategoryConfigs.Add(new CatCfg { Cat = cat, BhvCfgArray = new BhvCfg[0] });
            return cat;
        }

        /// <summary>Adds a lifecycle with states given as name/description pairs; the first state is the default.</summary>
        public LfCycDef AddLifeCycle(string name, string description, params string[] stateNamesAndDescriptions)
        {
            var def = new LfCycDef { Id = NewId(), Name = name, SysName = name, DispName = name, Descr = description };
            var states = new List<LfCycState>();
            for (int i = 0; i + 1 < stateNamesAndDescriptions.Length; i += 2)
                states.Add(new LfCycState { Id = NewId(), LfCycDefId = def.Id, Name = stateNamesAndDescriptions[i], DispName = stateNamesAndDescriptions[i], Descr = stateNamesAndDescriptions[i + 1], IsDflt = i == 0 });
            def.StateArray = states.ToArray();
            LifeCycles.Add(def);
            return def;
        }
    }
}
