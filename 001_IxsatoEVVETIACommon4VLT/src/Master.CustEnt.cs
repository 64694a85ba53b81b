/*
 * Looks up a custom entity through a Vault search, matching its exact name and, when one is given,
 * its GUID. CustEntExists builds one or two Must search conditions, so every condition must hold.
 * It runs a single search call and reports the first hit through the out parameter. A step label
 * tracks progress, so a failure message names the part that failed.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Ixsato.EVVETIA.Common4VLT.Properties;
using System;
using System.Linq;
using System.Reflection;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class CustEntMaster
    {

        #region Properties

        private Connection VltCn { get; set; }

        #endregion


        #region Constructors

        /// <summary>
        /// The instance only keeps the given connection; CustEntExists is static and takes its own.
        /// </summary>
        public CustEntMaster(Connection vltCn) => VltCn = vltCn;

        #endregion


        #region Methods

        /// <summary>
        /// Checks whether a custom entity with the given name (and GUID) exists
        /// </summary>
        /// <param name="vltCn"></param>
        /// <param name="ceGuid"></param>
        /// <param name="ceName"></param>
        /// <param name="ce"></param>
        /// <returns></returns>
        public static bool CustEntExists(Connection vltCn, string ceGuid, string ceName, out CustEnt ce)
        {
            ce = null;
            string step = "init";
            try
            {
                var srchConds = new System.Collections.Generic.List<SrchCond>();

                step = "SrchCond - CustEnt name";
                var scName = new SrchCond()
                {
                    PropDefId = vltCn.PropertyManager.GetPropertyDefinitionBySystemName("Name").Id,
                    PropTyp = PropertySearchType.SingleProperty,
                    SrchOper = (long)Enums.SearchOpers.IsExactlyOrEquals,
                    SrchRule = SearchRuleType.Must,
                    SrchTxt = ceName
                };
                srchConds.Add(scName);

                // A blank or whitespace GUID drops this condition, so the search then matches by
                // name alone.
                if (!string.IsNullOrWhiteSpace(ceGuid))
                {
                    step = "SrchCond - CustEnt GUID";
                    var scGuid = new SrchCond()
                    {
                        PropDefId = vltCn.PropertyManager.GetPropertyDefinitionBySystemName("CustomEntitySystemName").Id,
                        PropTyp = PropertySearchType.SingleProperty,
                        SrchOper = (long)Enums.SearchOpers.IsExactlyOrEquals,
                        SrchRule = SearchRuleType.Must,
                        SrchTxt = ceGuid
                    };
                    srchConds.Add(scGuid);
                }

                step = $"FindCeByGuidAndName('{ceGuid}'/'{ceName}')";
                // An empty bookmark starts the search from the beginning. Only the first returned
                // batch is read, and when several entities match, the first one wins.
                var bookmark = string.Empty;
                SrchStatus status = null;
                var ces = vltCn.WebServiceManager.CustomEntityService.FindCustomEntitiesBySearchConditions(srchConds.ToArray(), null, ref bookmark, out status);
                if (ces != null && ces.Any())
                {
                    ce = ces[0];
                }
            }
            catch (Exception ex)
            {
                // Errors from any step are rewrapped with a message that
                // AdminMaster.GetExceptionMessage builds from the exception, the current step
                // label and this method.
                throw new Exception(AdminMaster.GetExceptionMessage(ex, step, MethodBase.GetCurrentMethod()));
            }

            // With no hit, ce stays null, so the result is false and the out value is null.
            return ce != null;
        }
        #endregion
    }
}
