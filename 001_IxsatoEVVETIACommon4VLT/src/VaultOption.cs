/*
 * Static helpers read and write Vault options through KnowledgeVaultService. A missing option
 * yields a given default. Names can be prefixed with the server host. A value can be split into a
 * trimmed list. Values too long for one option are stored across numbered chunks and read back
 * from them. Each helper rethrows failures as a new exception naming the method, followed by the
 * inner message. The instance part only holds a value, a description and an admin-only flag set at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class VaultOption
    {
        private bool _visibleForAdminOnly;
        private string _optionValue = string.Empty;
        private string _optionDescription = string.Empty;

        public VaultOption(string OptionDefaultValue, string OptionDescription = "", bool VisibleForAdminOnly = false)
        {
            _optionValue = OptionDefaultValue;
            _optionDescription = OptionDescription;
            _visibleForAdminOnly = VisibleForAdminOnly;
        }

        public string OptionValue
        {
            get { return _optionValue; }
            set { _optionValue = value; }
        }
        public string OptionDescription
        {
            get { return _optionDescription; }
            set { _optionDescription = value; }
        }
        public bool VisibleForAdminOnly
        {
            get { return _visibleForAdminOnly; }
        }        

        /// <summary>
        /// A null result from the service means the option is not set, and the default is returned
        /// instead; the default may itself be null.
        /// </summary>
        public static string ReadVaultOption(KnowledgeVaultService knowledgeSvc, string optionName, string optionDefaultValue)
        {
            string optionValue = null;
            try
            {
                optionValue = knowledgeSvc.GetVaultOption(optionName);
                if (optionValue == null)
                    optionValue = optionDefaultValue;
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ": " + ex.Message);
            }
            return optionValue;
        }

        public static string ReadVaultOptionWithSite(Connection vltCn, string optionName, string optionDefaultValue)
        {
            string optionValue = null;
            try
            {
                string vltOptionName = VaultOption.GetVaultOptionNameWithSite(vltCn, optionName);
                optionValue = ReadVaultOption(vltCn.WebServiceManager.KnowledgeVaultService, vltOptionName, optionDefaultValue);
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ": " + ex.Message);
            }
            return optionValue;
        }

        /// <summary>
        /// The host part of the server, before any colon, becomes a prefix: server "srv:80" and
        /// option "Sync" give "srv.Sync". Lengths outside 1 to 50 are reset to 50, and longer names
        /// are cut to the limit.
        /// </summary>
        public static string GetVaultOptionNameWithSite(Connection vltCn, string optionName, int nameMaxLength = 50)
        {
            const int MaxLength = 50;
            string validOptionName = null;
            try
            {
                if (nameMaxLength < 1 || nameMaxLength > MaxLength)
                    nameMaxLength = MaxLength;
                validOptionName = vltCn.Server.Split(':')[0] + "." + optionName;
                if (validOptionName.Length > nameMaxLength)
                    validOptionName = validOptionName.Substring(0, nameMaxLength);
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ": " + ex.Message);
            }
            return validOptionName;
        }

        public static void WriteVaultOptionWithSite(Connection vltCn, string optionName, string optionValue)
        {
            try
            {
                string vltOptionName = VaultOption.GetVaultOptionNameWithSite(vltCn, optionName);
                vltCn.WebServiceManager.KnowledgeVaultService.SetVaultOption(vltOptionName, optionValue);
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Each character of separator splits. Empty pieces are dropped before trimming, so "a |
        /// b||c" gives a, b and c. A piece of only spaces still yields an empty string.
        /// </summary>
        public static List<string> GetVaultOptionToListString(Connection vltCn, string optionName, string optionDefaultValue, string separator = "|")
        {
            List<string> values = new List<string>();

            try
            {
                string optionValue = VaultOption.ReadVaultOption(vltCn.WebServiceManager.KnowledgeVaultService, optionName, optionDefaultValue);            
                if (string.IsNullOrEmpty(optionValue) == false)
                {
                    string[] entries = optionValue.Split(separator.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (entries.Length > 0)
                        foreach (string entry in entries)
                            values.Add(entry.Trim());
                }
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ": " + ex.Message);
            }
            return values;
        }        

        /// <summary>
        /// Reads optionName0, optionName1 and so on, appending each, until the first unset chunk;
        /// if optionName0 is unset, the result is empty.
        /// </summary>
        public static string LoadVaultOption(Connection vltCn, string optionName)
        {
            // larger option values are divided in smaller chunks
            System.Text.StringBuilder optionValue = new System.Text.StringBuilder();
            bool isLoading = true;
            int j = 0;
            try
            {
                while (isLoading)
                {
                    string value = VaultOption.ReadVaultOption(vltCn.WebServiceManager.KnowledgeVaultService, string.Format("{0}{1}", optionName, j), null);
                    if (value != null)
                        optionValue.Append(value);
                    else isLoading = false;
                    j++;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ": " + ex.Message);
            }
            return optionValue.ToString();
        }

        /// <summary>
        /// Splits the value into 3990-character chunks named optionName0, optionName1 and so on,
        /// then sets one more name to null as the end marker for LoadVaultOption. An 8000-character
        /// value writes chunks 0 and 1 of 3990 each, chunk 2 with 20 characters, and null for chunk
        /// 3.
        /// </summary>
        public static void SaveVaultOption(Connection vltCn, string optionName, string optionValue)
        {
            const int VaultOptionMaxLength = 3990;
            int j = 0;
            Dictionary<string, string> chunks = new Dictionary<string, string>();
            string buffer = optionValue;

            try
            {
                while (buffer.Length > VaultOptionMaxLength)
                {
                    // larger option values are divided in smaller chunks
                    chunks.Add(string.Format("{0}{1}", optionName, j), buffer.Substring(0, VaultOptionMaxLength));
                    buffer = buffer.Substring(VaultOptionMaxLength);
                    j++;
                }
                // An empty value writes no data chunk, so only optionName0 is set to null and
                // loading returns an empty string.
                if (buffer != string.Empty)
                {
                    chunks.Add(string.Format("{0}{1}", optionName, j), buffer);
                    j++;
                }
                // an empty chunk marks the end of the value
                chunks.Add(string.Format("{0}{1}", optionName, j), null);
                foreach (var chunk in chunks)
                {
                    vltCn.WebServiceManager.KnowledgeVaultService.SetVaultOption(chunk.Key, chunk.Value);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ": " + ex.Message);
            }
        }
    }
}
