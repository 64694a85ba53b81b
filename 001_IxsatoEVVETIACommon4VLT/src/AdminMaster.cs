/*
 * Queries a Vault server for the product edition, users, groups and group membership, and formats
 * exceptions into readable messages. The static methods take a connection or web service manager
 * and call the server each time. An AdminMaster instance is bound to one connection and loads all
 * users, groups and group infos lazily on first access, then keeps them until ClearCache is
 * called. Instance membership checks read only the cached group infos and recurse through
 * subgroups by id. The static membership check looks the group up by name on the server at every
 * level.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class AdminMaster
    {
        /// <summary>
        /// Lazily filled caches: null means not loaded yet. The properties below fill them and
        /// ClearCache resets them.
        /// </summary>
        private Group[] zz_Groups;
        private GroupInfo[] zz_GroupInfos;
        private User[] zz_Users;

        public AdminMaster(Connection vaultConnection)
        {
            VltCn = vaultConnection;            
        }

        private Connection VltCn { get; set; }

        /// <summary>
        /// Professional is tested first, so a server reporting both editions counts as
        /// Professional. Basic is returned when neither flag is set, including when the product
        /// list is empty.
        /// </summary>
        public static Enums.VaultProductTypes GetVaultProduct(Connection vltCn)
        {
            Enums.VaultProductTypes vaultProduct = Enums.VaultProductTypes.Basic;

            var products = vltCn.WebServiceManager.InformationService.GetSupportedProducts();
            if (products.Any(p => p.IsProfessionalEdition))
            {
                vaultProduct = Enums.VaultProductTypes.Professional;
            }
            else if (products.Any(p => p.IsWorkgroupEdition))
            {
                vaultProduct = Enums.VaultProductTypes.Workgroup;
            }

            return vaultProduct;
        }

        /// <summary>
        /// Returns the literal "N/A" whenever GetUserByUserId reports failure.
        /// </summary>
        public static string GetUserNameByUserId(Connection cn, long userID)
        {
            string toReturn = "N/A";

            User user = null;
            bool isOK = GetUserByUserId(cn, userID, out user);
            if (isOK)
            {
                toReturn = user.Name;
            }

            return toReturn;
        }

        /// <summary>
        /// Loads the full user list from the server on every call. First throws when no user has
        /// the id, and the empty catch turns that, like any server error, into a false result with
        /// user left null.
        /// </summary>
        public static bool GetUserByUserId(Connection cn, long userID, out User user)
        {
            bool isOK = false;
            user = null;
            try
            {
                user = cn.WebServiceManager.AdminService.GetAllUsers().First(u => u.Id == userID);
                if (user != null)
                {
                    isOK = true;
                }
            }
            catch
            {
            }

            return isOK;
        }

        [Obsolete("použij zkrácenou GetExceptionMessage()", false)]
        public static string GetExceptionMessage(Exception ex, string stage, MethodBase currentMethod, Type callingClass, Assembly executingAssembly = null)
        {
            return GetExceptionMessage(ex, stage, currentMethod);
        }

        /// <summary>
        /// The prefix is "DeclaringType.Method", then "/stage", then ": " and the parsed message.
        /// For example, method Ns.Cls.Load with stage "read" gives "Ns.Cls.Load/read: msg". Either
        /// prefix part may be absent, and with neither the message stands alone.
        /// </summary>
        public static string GetExceptionMessage(Exception ex, string stage = null, MethodBase currentMethod = null)
        {
            StringBuilder sb = new StringBuilder();

            if (null != currentMethod)
            {
                sb.Append(currentMethod.DeclaringType.FullName + "." + currentMethod.Name);
            }

            if (stage != null)
            {
                // A separator is added only when something precedes it, so a stage-only call gives
                // "read: msg" with no leading slash.
                sb.Append((sb.Length > 0 ? "/" : "") + stage);
            }

            sb.Append((sb.Length > 0 ? ": " : "") + ExceptionParser.GetMessage(ex));

            IList<ExceptionRestriction> restrictions = ExceptionParser.GetRestrictions(ex);
            if (restrictions != null && restrictions.Count > 0)
            {
                sb.AppendFormat("\r\n{0}:", Properties.Resources.GetExceptionMessage_Restrictions);
                foreach (ExceptionRestriction restriction in restrictions)
                {
                    // Each restriction becomes one line of the form "- code/param1;param2".
                    sb.AppendFormat("\r\n- {0}/{1}", restriction.RestrictionCode, String.Join(";", restriction.Params.ToArray()));
                }
            }

            if (ex.InnerException != null)
            {
                // Inner exceptions are formatted recursively with the same stage and method, so
                // every nested level repeats the prefix on its own new line.
                sb.AppendFormat("\r\n{0}", GetExceptionMessage(ex.InnerException, stage, currentMethod));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Appends the full ex.ToString(), which includes type and stack trace, after the formatted
        /// message for logging.
        /// </summary>
        public static string GetExceptionString(Exception ex, string stage = null, MethodBase currentMethod = null)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(GetExceptionMessage(ex, stage, currentMethod));
            sb.Append("\r\n");
            sb.Append(ex.ToString());

            return sb.ToString();
        }

        /// <summary>
        /// Membership includes indirect membership through nested subgroups, each resolved again by
        /// name with new server calls. Any exception, including a failed group lookup, yields false
        /// rather than propagating.
        /// </summary>
        public static bool UserIsMemberOfGroup(WebServiceManager wsMgr, string groupName)
        {
            bool isMember = false;

            try
            {
                // Die gesuchte Gruppe ermitteln
                Group grp = wsMgr.AdminService.GetGroupByName(groupName);
                if (grp != null)
                {
                    // Die Eigenschaften (Users, Groups) der Gruppe ermitteln
                    long userId = wsMgr.AdminService.Session.User.Id;
                    GroupInfo gi = wsMgr.AdminService.GetGroupInfoByGroupId(grp.Id);

                    isMember = false;
                    if (gi.Users != null && gi.Users.Any(u => u.Id == userId))
                    {
                        // Der aktuelle Benutzer gehört direkt zur Gruppe
                        isMember = true;
                    }
                    else
                    {
                        // Die Benutzer der Untergruppen werden geprüft
                        if (gi.Groups != null)
                        {
                            foreach (Group g in gi.Groups)
                            {
                                if (AdminMaster.UserIsMemberOfGroup(wsMgr, g.Name))
                                {
                                    isMember = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return isMember;
        }

        /// <summary>
        /// Matches the name case-insensitively against a fresh server list of all groups, not the
        /// cached Groups property, then delegates to the id-based check. An unknown name or any
        /// error gives false.
        /// </summary>
        public bool UserIsMemberOfGroup(string groupName, long userId = -1)
        {
            bool isMember = false;
            try
            {
                // Die gesuchte Gruppe ermitteln
                var grp = VltCn.WebServiceManager.AdminService.GetAllGroups().FirstOrDefault(g => g.Name.Equals(groupName, StringComparison.InvariantCultureIgnoreCase));

                // Die Eigenschaften (Users, Groups) der Gruppe ermitteln
                if (grp != null)
                {
                    isMember = UserIsMemberOfGroup(grp.Id, userId);
                }
            }
            catch
            {
            }
            return isMember;
        }

        /// <summary>
        /// A negative userId means the connection's own user. Reads the cached GroupInfos, so the
        /// first call loads all groups and their infos. Example: the user is directly in group B
        /// and B is a subgroup of A, so checking A misses on A's users, recurses into B and returns
        /// true.
        /// </summary>
        public bool UserIsMemberOfGroup(long groupId, long userId = -1)
        {
            bool isMember = false;
            try
            {
                // Die Eigenschaften (Users, Groups) der Gruppe ermitteln
                if (userId < 0)
                {
                    userId = VltCn.UserID;
                }

                // An id not found in the cached infos yields false. A group created after the
                // cache was filled stays unknown until ClearCache is called.
                GroupInfo gi = GroupInfos.FirstOrDefault(i => i.Group.Id == groupId);
                if (gi != null)
                {
                    if (gi.Users != null && gi.Users.Any(u => u.Id == userId))
                    {
                        // Der aktuelle Benutzer gehört direkt zur Gruppe
                        isMember = true;
                    }
                    else
                    {
                        // Die Benutzer der Untergruppen werden geprüft
                        if (gi.Groups != null)
                        {
                            foreach (var g in gi.Groups)
                            {
                                if (UserIsMemberOfGroup(g.Id, userId))
                                {
                                    isMember = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return isMember;
        }

        public GroupInfo[] GroupInfos
        {
            get
            {
                if (zz_GroupInfos == null)
                {
                    // Reading Groups here loads that cache as well, then fetches infos for all
                    // group ids in one server call.
                    zz_GroupInfos = VltCn.WebServiceManager.AdminService.GetGroupInfosByGroupIds(Groups.Select(g => g.Id).ToArray());
                }
                return zz_GroupInfos;
            }
        }

        public Group[] Groups
        {
            get
            {
                if (zz_Groups == null)
                {
                    zz_Groups = VltCn.WebServiceManager.AdminService.GetAllGroups();
                }
                return zz_Groups;
            }
        }
        public User[] Users
        {
            get
            {
                if (zz_Users == null)
                {
                    zz_Users = VltCn.WebServiceManager.AdminService.GetAllUsers();
                }
                return zz_Users;
            }
        }

        /// <summary>
        /// Call after users or groups change on the server so the next property access reloads all
        /// three lists together.
        /// </summary>
        public void ClearCache()
        {
            zz_Users = null;
            zz_Groups = null;
            zz_GroupInfos = null;
        }

        public enum ProductRestrict
        {
            NoRestriction = 0,
            WarningRestrictions = 1,
            HardRestrictions = 2,
        }

        [Obsolete("Přesunuto do třídy PermissionMaster", false)]
        public static bool UserIsAdministrator(Connection cn)
        {
            return UserIsAdministrator(cn, cn.UserID);
        }

        /// <summary>
        /// Counts a user as administrator only when one of their permissions has the ManageSite id.
        /// Failures are rethrown as a plain Exception carrying only the message, without the
        /// original as inner exception.
        /// </summary>
        [Obsolete("Přesunuto do třídy PermissionMaster", false)]
        public static bool UserIsAdministrator(Connection vltCn, long userID)
        {
            bool isAdmin = false;
            try
            {
                // Liste der Berechtigungen des Benutzers ermitteln
                var perms = vltCn.WebServiceManager.AdminService.GetPermissionsByUserId(userID);
                isAdmin = perms.Any(n => n.Id == PermissionMaster.GetPermissIdByEnum(PermissionMaster.Permissions.ManageSite));
            }
            catch (Exception ex)
            {
                throw new Exception("UserIsAdministrator(): " + ex.Message);
            }

            return isAdmin;
        }
    }
}
