/*
 * Builds Vault web-service access control entries from four per-operation rights. CreateACE pairs
 * a user or group id with the array from CreateAccessPermisArray, which calls CreateAccessPermis
 * once for each right that is not NotDefined. Each AccessPermis takes its Id from the numeric
 * AccessPermissTypes value and its Val from whether the right is Allow, so Deny yields false.
 */
using System.Collections.Generic;

using Autodesk.Connectivity.WebServices;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class SecurityMaster
    {
        #region << SECURITY ROLES >>
        public enum AccessPermissRights
        {
            Allow,
            Deny,
            NotDefined
        }
        /// <summary>
        /// These numeric values become AccessPermis.Id, so renumbering a member changes the Id
        /// written into every permission built for it.
        /// </summary>
        public enum AccessPermissTypes
        {
            Read = 1,
            Write = 2,
            Delete = 3,
            Download = 4
        }

        public static Autodesk.Connectivity.WebServices.ACE CreateACE(long userOrGroupId, AccessPermissRights rightToRead, AccessPermissRights rightToWrite, AccessPermissRights rightToDelete, AccessPermissRights rightToDownload)
        {
            return new Autodesk.Connectivity.WebServices.ACE()
            {
                UserGrpId = userOrGroupId,
                PermisArray = CreateAccessPermisArray(rightToRead, rightToWrite, rightToDelete, rightToDownload)
            };
        }
        /// <summary>
        /// For example, (Allow, Deny, NotDefined, Allow) gives three entries: Id 1 true, Id 2
        /// false, Id 4 true; all NotDefined gives an empty array.
        /// </summary>
        public static Autodesk.Connectivity.WebServices.AccessPermis[] CreateAccessPermisArray(AccessPermissRights rightToRead, AccessPermissRights rightToWrite,
                                                                                               AccessPermissRights rightToDelete, AccessPermissRights rightToDownload)
        {
            List<Autodesk.Connectivity.WebServices.AccessPermis> permissions = new List<Autodesk.Connectivity.WebServices.AccessPermis>();
            if (rightToRead != AccessPermissRights.NotDefined) permissions.Add(CreateAccessPermis(AccessPermissTypes.Read, rightToRead));
            if (rightToWrite != AccessPermissRights.NotDefined) permissions.Add(CreateAccessPermis(AccessPermissTypes.Write, rightToWrite));
            if (rightToDelete != AccessPermissRights.NotDefined) permissions.Add(CreateAccessPermis(AccessPermissTypes.Delete, rightToDelete));
            if (rightToDownload != AccessPermissRights.NotDefined) permissions.Add(CreateAccessPermis(AccessPermissTypes.Download, rightToDownload));
            return permissions.ToArray();
        }
        public static Autodesk.Connectivity.WebServices.AccessPermis CreateAccessPermis(AccessPermissTypes accessPermissType, AccessPermissRights accessPermissRight)
        {
            Autodesk.Connectivity.WebServices.AccessPermis retVal = null;
            // Returns null for NotDefined; CreateAccessPermisArray checks before calling, so its
            // arrays hold no nulls.
            if (accessPermissRight != AccessPermissRights.NotDefined) retVal = new Autodesk.Connectivity.WebServices.AccessPermis() { Id = (long)accessPermissType, Val = (accessPermissRight == AccessPermissRights.Allow) };
            return retVal;
        }
        #endregion << SECURITY ROLES >>
    }
}
