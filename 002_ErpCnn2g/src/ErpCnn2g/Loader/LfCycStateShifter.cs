/*
 * Classifies Vault lifecycle states and decides when a loader stage should shift an entity's
 * state. As written, the category lookup always gives Undefined, both state lookups return null,
 * and the stage check always answers true, so callers must expect null states.
 */
using System;

using ACW = Autodesk.Connectivity.WebServices;
using VDF = Autodesk.DataManagement.Client.Framework;

namespace ErpCnn2g.Loader
{
    public class LfCycStateShifter
    {
        EcCore core;

        public LfCycStateShifter(EcCore ec)
        {
        }

        internal EcCore Core { get; private set; }

        internal static LfCycStateTypes GetLfCycStTypeByLfCycState(ACW.LfCycState lfcState)
        {

            return LfCycStateTypes.Undefined;
        }

        internal static ACW.LfCycState GetTrgLfCycStateByEntityLoaderData(EcCore Ec, EntityLoaderData eld, ACW.EntLfCyc curLfCyc, long entCatId = -1)
        {

            return null;
        }

        internal static ACW.LfCycState GetCurLfCycStateByLfCycStateId(EcCore Ec, long lfCycStateId)
        {

            return null;
        }

        /// <summary>
        /// Undefined is 0, the default for an unset value; the other members are distinct bits 1, 2
        /// and 4.
        /// </summary>
        internal enum LfCycStateTypes
        {
            Undefined = 0,
            WIP = 1,
            Released = 2,
            Obsolete = 4
        }

        #region Big Decision
        public enum LoaderStages
        {
            Start,
            End
        }

        /// <summary>
        /// Returns true for any stage and any state pair, including nulls from the lookups above.
        /// </summary>
        public static bool TimeToChangeLfCycState(LoaderStages loadStage, ACW.LfCycState lfCycState_Cur, ACW.LfCycState lfCycState_Trg)
        {

            return true;
        }
        #endregion Big Decision
    }

}
