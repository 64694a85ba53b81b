// Stand-in for the vault server's CategoryService, answering from the in-memory vault of stubs/Server.
using System;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    public class CategoryService : ServiceBase
    {
        internal CategoryService(WebServiceManager manager) : base(manager) { }

        /// <summary>
        /// The activeOnly argument is ignored in this stub, so inactive categories are returned
        /// too. The server returns only active categories when activeOnly is true.
        /// </summary>
        public Cat[] GetCategoriesByEntityClassId(string entityClassId, bool activeOnly) { return Server.Categories.Where(c => c.EntClassIdArray.Contains(entityClassId)).ToArray(); }

        public Cat AddCategory(string entityClassId, string systemName, string name, int color, string description, BehaviorAssignmentType assignment)
        {
            if (!Server.HasPermission(UserId, "AddCategory"))
                Server.Fail(303, "Permission denied: AddCategory");
            if (Server.Categories.Any(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && c.EntClassIdArray.Contains(entityClassId)))
                Server.Fail(1300, "Category exists already: " + name);
            var cat = new Cat { Id = Server.NewId(), SysName = systemName, Name = name, Color = color, Descr = description, EntClassIdArray = new[] { entityClassId } };
            Server.Categories.Add(cat);
            Server.CategoryConfigs.Add(new CatCfg { Cat = cat, BhvCfgArray = new BhvCfg[0] });
            return cat;
        }

        public CatCfg[] GetCategoryConfigurationsByBehaviorNames(string entityClassId, bool activeOnly, string[] behaviorNames)
        {
            return Server.CategoryConfigs.Where(c => entityClassId == null || c.Cat.EntClassIdArray.Contains(entityClassId))
                .Select(c => new CatCfg { Cat = c.Cat, BhvCfgArray = c.BhvCfgArray.Where(b => behaviorNames.Contains(b.Name)).ToArray() }).ToArray();
        }

        /// <summary>Assigns the behaviour (by name and id) to each category.</summary>
        public void UpdateCategoriesBehaviorAssignmentTypes(string behaviorName, long behaviorId, long[] catIds, BehaviorAssignmentType[] types)
        {
            // No permission check is made here, unlike in AddCategory. The server refuses this
            // call for a user who lacks the permission to update behavior assignments.
            for (int i = 0; i < catIds.Length; i++)
            {
                var cfg = Server.CategoryConfigs.First(c => c.Cat.Id == catIds[i]);
                var bhvCfg = cfg.BhvCfgArray.FirstOrDefault(b => b.Name == behaviorName);
                if (bhvCfg == null)
                    cfg.BhvCfgArray = cfg.BhvCfgArray.Concat(new[] { bhvCfg = new BhvCfg { Name = behaviorName, BhvArray = new Bhv[0] } }).ToArray();
                bhvCfg.BhvArray = bhvCfg.BhvArray.Where(b => b.Id != behaviorId).Concat(new[] { new Bhv { Id = behaviorId, AssignTyp = types[i] } }).ToArray();
            }
        }
    }
}
