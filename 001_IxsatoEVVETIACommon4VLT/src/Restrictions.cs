/*
 * Collects restriction messages under string keys and, for administrators, turns them into a
 * dialog decision. Every AddToResultList overload passes through the key/message version, which
 * adds each new message to the key's entry and skips repeats. GetAdminDialogResultRestrictions
 * then takes the finished dictionary. For an admin with entries, it shows RestrictionsResultForm
 * and empties the dictionary on Ignore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Connectivity.WebServices;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class Restrictions
    {
        public static void AddToResultList(ref Dictionary<string, string> resultList, string key, string msg, string delimiter = "; ")
        {
            if (resultList.ContainsKey(key))
            {
                // Add only unique message: whole messages are compared, each bounded by the
                // delimiter. For example, with "not A; B" stored, "B" is skipped and "A" is added.
                string newMsg = delimiter + msg + delimiter;
                if (!(delimiter + resultList[key] + delimiter).Contains(newMsg))
                {
                    // Appended with a leading delimiter so the bounded comparison above still
                    // matches it later; for example, stored "A" plus "B" gives "A; B".
                    resultList[key] += (delimiter + msg);
                }
            }
            else
            {
                // The first message for a key is stored bare, with no delimiter around it.
                resultList.Add(key, msg);
            }
        }
        public static void AddToResultList(ref Dictionary<string, string> resultList, KeyValuePair<string, string> kvp, string delimiter = "; ")
        {
            Restrictions.AddToResultList(ref resultList, kvp.Key, kvp.Value, delimiter);
        }
        public static void AddToResultList(ref Dictionary<string, string> resultList, Dictionary<string, string> listToAdd, string delimiter = "; ")
        {
            // Each entry is checked against resultList on its own, so duplicates inside listToAdd
            // collapse too; listToAdd must not be null, as foreach over null throws.
            foreach (KeyValuePair<string, string> kvp in listToAdd)
            {
                Restrictions.AddToResultList(ref resultList, kvp.Key, kvp.Value, delimiter);
            }
        }
        public static Dictionary<string, string> GetAdminDialogResultRestrictions(Dictionary<string, string> restrList, bool userIsAdmin = false,
                                                                                  string caption = null, string description = null, Form parentForm = null)
        {
            // A null argument becomes a new empty dictionary, so callers never get null back.
            if (restrList == null || restrList.Count < 0) restrList = new Dictionary<string, string>();

            // Inform administrators about restrictions that would stop non-admin users.
            if (userIsAdmin && restrList.Any())
            {
                if (string.IsNullOrWhiteSpace(caption)) caption = Properties.Resources.AdministratorWarning;
                if (string.IsNullOrWhiteSpace(description)) description = Properties.Resources.Restrictions_NonAdminUserWouldNotBeAllowedToFinishTheOperation;

                using (Forms.RestrictionsResultForm adminDialog = new Forms.RestrictionsResultForm(caption, description, restrList))
                {
                    if (parentForm == null)
                    {
                        if (adminDialog.ShowDialog() == DialogResult.Ignore) restrList.Clear(); // Operation was forced by administrator
                    }
                    else
                    {
                        if (adminDialog.ShowDialog(parentForm) == DialogResult.Ignore) restrList.Clear(); // Operation was forced by administrator
                    }
                }
            }
            // Returns the instance it was given, or the new empty one. It comes back unchanged for
            // non-admins, for an empty list or when the dialog returns anything but Ignore.
            return restrList;
        }
        /// <summary>
        /// Marked obsolete with the error flag set, so any call to it fails to compile; its body
        /// does nothing.
        /// </summary>
        [Obsolete("Použij GetAdminDialogResultRestrictions a restrikce vytvoř přímo v assembly pluginu", true)]
        public static void AddRestrictions(WebServiceCommandEventArgs e,
                                           Dictionary<string, string> restrList, bool userIsAdmin = false,
                                           string caption = null, string description = null)
        {
        }
    }
}
