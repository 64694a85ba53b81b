/*
 * Reads and prepares Vault property data for other code. Property definitions are looked up by
 * display name, and their values are fetched for one or many entities through
 * PropertyService.GetProperties or PropertyManager.GetPropertyValues. Each requested property
 * starts at a default value, and any non-null value found on the entity replaces it. Defaults come
 * either from GetDefaultPropValues, based on data type, or from each definition's DefaultValue.
 * Other members turn definition/value pairs into a PropInstParamArray, decode thumbnail bytes into
 * an image, and find an item number through a file's content-source mappings. Every member is
 * static and keeps no state, so calls need no set order.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.Connectivity.WebServicesTools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixsato.EVVETIA.Common4VLT
{
    /// <summary>
    /// Static helpers only; no instance data is created or shared between calls.
    /// </summary>
    public class PropertyMaster
    {
        #region methods
        /// <summary>
        /// Gets a image from a binary array of an VDF image
        /// </summary>
        static public System.Drawing.Image GetThumbnail(object propVal, int width, int height)
        {
            // A null value and any non-byte-array value (for example a string) both give null, so
            // callers must handle a missing image.
            if (propVal == null) return null;
            if (!(propVal is Byte[])) return null;
            Byte[] bytes = (Byte[])propVal;
            System.Drawing.Image returnImage = null;
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(bytes))
            {
                try
                {
                    // The first attempt skips the first 12 bytes and reads the rest as a metafile.
                    // If that fails, the fallback below rereads the stream from the start as an
                    // ordinary image.
                    memoryStream.Seek(12, System.IO.SeekOrigin.Begin);
                    using (System.Drawing.Imaging.Metafile meta = new System.Drawing.Imaging.Metafile(memoryStream))
                    {
                        // GetThumbnailImage returns a new image, so the thumbnail is still usable
                        // after the metafile and the stream are disposed.
                        returnImage = meta.GetThumbnailImage(width, height, new System.Drawing.Image.GetThumbnailImageAbort(GetThumbnailImageAbort), IntPtr.Zero);
                    }
                }
                catch
                {
                    // Any decoding error is swallowed so that the second format can still be
                    // tried.
                    returnImage = null;
                }
                if (returnImage == null)
                {
                    try
                    {
                        // The stream position must go back to 0 because the metafile attempt moved
                        // it to 12 and may have read further.
                        memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                        using (System.Drawing.Image image = System.Drawing.Image.FromStream(memoryStream, true))
                        {
                            returnImage = image.GetThumbnailImage(width, height, new System.Drawing.Image.GetThumbnailImageAbort(GetThumbnailImageAbort), IntPtr.Zero);
                        }
                    }
                    catch
                    {
                        // When neither format decodes, the method returns null instead of
                        // throwing.
                        returnImage = null;
                    }
                }
            }
            return returnImage;
        }
        /// <summary>
        /// The callback is only needed to satisfy the GetThumbnailImage signature. Returning false
        /// means it never asks for thumbnail creation to stop.
        /// </summary>
        static private bool GetThumbnailImageAbort()
        {
            return false;
        }
        /// <summary>
        /// Get VDF property definitions and assign values to them - relation based on property display name values presented in Vault
        /// </summary>
        public static Dictionary<PropertyDefinition, object> GetVdfPropDefDictByPropDispNames(Connection vltCn, Enums.ClassIds classId, Dictionary<string, object> propVals)
        {
            // Each display name maps to the matching definition for the given entity class, and
            // the caller's value is kept beside it.
            Dictionary<PropertyDefinition, object> returnDict = new Dictionary<PropertyDefinition,object>();
            foreach (KeyValuePair<string, object> kvp in propVals)
            {
                // The full definition list for the class is fetched again for every entry. Names
                // match case-insensitively, so "Title" and "TITLE" find the same definition.
                PropertyDefinition propDef = vltCn.PropertyManager.GetPropertyDefinitions(classId.ToString(), null, PropertyDefinitionFilter.IncludeAll).Values.FirstOrDefault(p => p.DisplayName.Equals(kvp.Key, StringComparison.InvariantCultureIgnoreCase));
                // An unknown display name stops the whole conversion with a formatted message
                // holding the name, the vault and the class; no partial dictionary is returned.
                if (propDef == null) throw new Exception(string.Format(Properties.Resources.PropertyNotFoundInVaultForEntityType,kvp.Key,vltCn.Vault,classId.ToString()));
                // Two keys that resolve to the same definition (for example "Title" and "title")
                // make Add throw, because the definition is already a key.
                returnDict.Add(propDef, kvp.Value);
            }
            return returnDict;
        }
        public static object GetEnumeratedPropVal(PropertyDefinition propDef, object propVal, bool forceUsingOnlyEnumValues = false)
        {
            // Values pass through unchanged unless the definition has a list of allowed values.
            object returnVal = propVal;
            if (propDef.HasListValues)
            {
                // The match uses object.Equals, so a boxed 5 of type int does not equal a stored
                // 5.0 of type double, and no match is found.
                PropertyDefinition.EnumeratedValue enumVal = propDef.ValueList.FirstOrDefault(v => Equals(v.Value, propVal));
                if (enumVal != null)
                {
                    returnVal = enumVal.Value;
                }
                else if (forceUsingOnlyEnumValues)
                {
                    // With forceUsingOnlyEnumValues set, a value that is not in the list is
                    // replaced by the definition's default. Without it, the unlisted value is kept
                    // as given.
                    returnVal = propDef.DefaultValue;
                }
            }
            return returnVal;
        }
        /// <summary>
        /// Converts dictionary of property definition and values to a PropInstParamArray object that can be used as a parameter of a method eg. ItemService.AddItem
        /// </summary>
        public static PropInstParamArray GetPropInstParamArray(Dictionary<PropertyDefinition, object> propVals)
        {
            // Builds one PropInstParam per dictionary entry, in the order the dictionary
            // enumerates its entries.
            var propInstParamList = new System.Collections.Generic.List<PropInstParam>();
            foreach (KeyValuePair<PropertyDefinition, object> kvp in propVals)
            {
                var prop = new PropInstParam();
                prop.PropDefId = kvp.Key.Id;
                // Unlisted values are not forced to the default here (false), so a value outside a
                // list property's allowed values is sent as given.
                prop.Val = GetEnumeratedPropVal(kvp.Key, kvp.Value, false);
                propInstParamList.Add(prop);
            }
            return new PropInstParamArray { Items = propInstParamList.ToArray() };
        }
        static public IEnumerable<long> GetUserDefinedPropDefIdsByCategory(WebServiceManager webSvcMgr, long catId)
        {
            List<long> returnList = new List<long>();
            // Configurations are requested only for categories that carry the
            // user-defined-property behaviour, and the filter to the single category id is applied
            // afterwards on the client.
            CatCfg[] categories = webSvcMgr.CategoryService.GetCategoryConfigurationsByBehaviorNames(null, true, new string[] { Enums.BehaviourClassNames.UserDefinedProperty.ToString() });
            if (categories != null)
            {
                // A category id that matches nothing gives an empty list rather than an error.
                foreach (CatCfg category in categories.Where(c => c.Cat.Id == catId))
                {
                    if (category.BhvCfgArray != null)
                    {
                        foreach (BhvCfg bhvs in category.BhvCfgArray)
                        {
                            if (bhvs.BhvArray != null)
                            {
                                foreach (Bhv bhv in bhvs.BhvArray)
                                {
                                    // Each behaviour id in every matching configuration is
                                    // collected. The same id can appear more than once if several
                                    // configurations list it.
                                    returnList.Add(bhv.Id);
                                }
                            }
                        }
                    }
                }
            }
            return returnList;
        }
        static public object[] GetSinglePropVal(Connection vltCn, Enums.ClassIds classId, long[] entityIds, long propDefId, object defaultPropVal)
        {
            // The result array lines up with entityIds by index: slot i holds the value for
            // entityIds[i].
            object[] returnArray = new object[entityIds.Length];
            // tmpLocation records the last step reached, so the rethrown message shows where a
            // failure happened.
            string tmpLocation = "Init";//for diagostic purposes
            try
            {
                tmpLocation = "CheckPropDef";
                // A negative id is rejected before any server call. The exception it throws is
                // caught below and rethrown with the "CheckPropDef" location.
                if (propDefId < 0)
                {
                    throw new Exception(string.Format("invalid property definition id (< 0)"));
                }
                tmpLocation = "FetchPropVals";
                PropInst[] propInstArray = vltCn.WebServiceManager.PropertyService.GetProperties(classId.ToString(), entityIds, new long[] { propDefId });
                for (int i = 0; i < entityIds.Length; i++)
                {
                    // Every slot starts at the caller's default. It stays at the default when the
                    // server returns no array, no instance for that entity, or a null value.
                    returnArray[i] = defaultPropVal;
                    if (propInstArray != null)
                    {
                        tmpLocation = "IterA";
                        // Duplicate ids in entityIds each get the same value, because the lookup
                        // is by entity id and not by position.
                        PropInst propInst = propInstArray.FirstOrDefault(p => p.EntityId == entityIds[i]);
                        if (propInst != null && propInst.Val != null)
                        {
                            returnArray[i] = propInst.Val;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The original exception type and stack are not kept; only the message is wrapped,
                // e.g. "GetSinglePropVal/FetchPropVals: ...".
                throw new Exception(string.Format("GetSinglePropVal/{0}: {1}", tmpLocation, ex.Message));
            }
            return returnArray;
        }
        /// <summary>
        /// Get property values from different entities of the same property, returns dictionary with entity id as a key and prop values array as a value. It allows to control the sequence of the property values while grabbing properties from vault
        /// </summary>
        /// <param name="vltCn">Vault connection</param>
        /// <param name="classId">Entity class id</param>
        /// <param name="entityIds">IDs Belonging to entities from which property values should be grabed</param>
        /// <param name="propDispNames">Display names of properties which values should be grabed</param>
        /// <param name="defaultPropVals">Array of default property values. This parameter is optional, if it is not set than default values are initialize based on property definition data type</param>
        public static Dictionary<long, object[]> GetEntsPropVals(Connection vltCn, Enums.ClassIds classId, long[] entityIds, string[] propDispNames, object[] defaultPropVals = null)
        {
            //Simple function which gets values of properties in propDispNames. If defaultPropVals is null, sets the default values based on datatype
            PropertyDefinition[] propDefs = GetPropDefsByPropDispNames(vltCn, propDispNames, classId);
            if (defaultPropVals == null)
            {
                // Without explicit defaults, data-type defaults are used, e.g. a Bool and a String
                // property give [false, ""].
                defaultPropVals = GetDefaultPropValues(propDefs);
            }
            else if (defaultPropVals.Length != propDispNames.Length)
            {
                // Defaults must line up one to one with the display names, because index i of one
                // array pairs with index i of the other.
                throw new Exception("propDispNames array lenght is not equal to defaultPropVals array");
            }
            // A single server call fetches all requested properties for all entities.
            PropInst[] propVals = vltCn.WebServiceManager.PropertyService.GetProperties(classId.ToString(), entityIds, propDefs.Select(pd => pd.Id).ToArray());
         
            Dictionary<long, object[]> returnDict = new Dictionary<long, object[]>();
            // The merge helper fills each entity's inner dictionary with keys in propDefs order,
            // defaults first and then found values. Its Values are then copied into the array
            // placed under the entity id.
            foreach (KeyValuePair<long, Dictionary<long, object>> kvp in GetEntsPropVals(entityIds, propDefs.Select(pd => pd.Id).ToArray(), propVals, defaultPropVals))
            {
                returnDict.Add(kvp.Key, kvp.Value.Values.ToArray());
            }
            return returnDict;
        }

        /// <summary>
        /// The true flag turns any call to this overload into a compile error, so callers must use
        /// one of the overloads that take definitions.
        /// </summary>
        [Obsolete("Požij oddělené načtení PropDefs", true)]
        public static object[] GetPropVals(Connection vltCn, Enums.ClassIds classId, 
                                                             long entityId, string[] propDispNames, object[] defaultPropVals = null)
        {
            //Simple function which gets values of properties in propDispNames. If defaultPropVals is null, sets the default values based on datatype
            PropertyDefinition[] propDefs = GetPropDefsByPropDispNames(vltCn, propDispNames, classId);
            // Same default handling as the multi-entity version, but here the length check
            // compares against the resolved definitions.
            if (defaultPropVals == null)
            {
                defaultPropVals = GetDefaultPropValues(propDefs);
            }
            else if (defaultPropVals.Length != propDefs.Length)
            {
                throw new Exception("propDispNames array lenght is not equal to defaultPropVals array");
            }
            PropInst[] propVals = vltCn.WebServiceManager.PropertyService.GetProperties(classId.ToString(), new long[] { entityId}, propDefs.Select(pd => pd.Id).ToArray());
            // Only one entity is requested, so the first dictionary entry is that entity's values,
            // copied out as an array.
            return GetEntsPropVals(new long[] { entityId}, propDefs.Select(pd => pd.Id).ToArray(), propVals, defaultPropVals).FirstOrDefault().Value.Values.ToArray();
        }
        /// <param name="vltCn">Aktuální připojení</param>
        /// <param name="classId">1 class odpovídající entityIds</param>
        /// <param name="entityIds">Kolekce entit pro načítání vlastností</param>
        /// <param name="propDefs">Definice vlastností</param>
        /// <param name="defaultPropVals">Je akceptována i null hodnota</param>
        public static Dictionary<long,Dictionary<PropertyDefinition,object>> GetPropVals(Connection vltCn, 
                                                                                     Enums.ClassIds classId, 
                                                                                     IEnumerable<long> entityIds, 
                                                                                     PropertyDefinition[] propDefs,
                                                                                     object[] defaultPropVals = null)
        {
            // Unlike the other overloads, this one uses each definition's own DefaultValue instead
            // of data-type defaults.
            if (defaultPropVals == null)
            {
                defaultPropVals = new object[propDefs.Length];
                for (int i = 0; i < propDefs.Length; i++)
                {
                    defaultPropVals[i] = propDefs[i].DefaultValue;
                }
            }
            else if (defaultPropVals.Length != propDefs.Length)
            {
                // A defaults array of the wrong length is rejected before any server call.
                throw new Exception("propDefs array lenght is not equal to defaultPropVals array lenght");
            }
            //First get all properties from propDefs on all entities
            PropInst[] propVals = vltCn.WebServiceManager.PropertyService.GetProperties(classId.ToString(), entityIds.ToArray(), propDefs.Select(pd => pd.Id).ToArray());
            
            // The result maps each entity id to a dictionary keyed by property definition, holding
            // the default or the fetched value.
            var retVal = new Dictionary<long, Dictionary<PropertyDefinition, object>>();
            //Iterate over entities...
            foreach (long iterId in entityIds)
            {
                //And add into retVal the entity iterId
                if (!retVal.ContainsKey(iterId))
                {
                    // An entity id that appears several times in entityIds is filled only once.
                    retVal.Add(iterId, new Dictionary<PropertyDefinition, object>());
                }
                else
                {
                    // A repeated entity id already has all its values from its first occurrence.
                    continue;
                }
                //... and set default values for individual property definition
                for (int i=0;i<propDefs.Length;i++)
                {
                    // Every requested definition gets an entry, so callers can index
                    // retVal[id][propDef] without checking for the key.
                    retVal[iterId].Add(propDefs[i],defaultPropVals[i]);
                }
                // With no instances returned, every entity keeps only its defaults.
                if ((propVals != null) && (propVals.Any()))
                {
                    //Fetch all properties related to current entity iterId
                    var propInstsForSingleEntity = propVals.Where(pi => pi.EntityId == iterId);
                    if ((propInstsForSingleEntity != null) && propInstsForSingleEntity.Any())
                    {
                        //Iterate over properies definitions ... 
                        foreach (var pd in propDefs)
                        {
                            //... check the respective value for each initialized property 
                            var pi = propInstsForSingleEntity.FirstOrDefault(i => i.PropDefId == pd.Id);
                            // A definition with no instance for this entity keeps its default.
                            if (pi==null) continue;
                            var v = pi.Val;
                            if (v!=null)
                            {
                                // Only non-null values replace the default, and list-valued
                                // properties go through GetEnumeratedPropVal without forcing
                                // allowed values.
                                retVal[iterId][pd] = GetEnumeratedPropVal(pd, v);
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        public static object[] GetPropVals(Connection vltCn,
                                                                 IEntity vltEnt,
                                                                 PropertyDefinition[] propDefs,
                                                                 object[] defaultPropVals = null
                                                                 )
        {
            if (defaultPropVals == null)
            {
                // Data-type defaults are used when none are given, e.g. a Numeric property
                // defaults to a boxed int 0.
                defaultPropVals = GetDefaultPropValues(propDefs);
            }
            else if (defaultPropVals.Length != propDefs.Length)
            {
                throw new Exception("propDefs array lenght is not equal to defaultPropVals array");
            }
            // Values are read through the framework's PropertyManager for this one entity, not
            // through the raw property web service.
            var properties = vltCn.PropertyManager.GetPropertyValues(new IEntity[] { vltEnt }, propDefs, null).GetValues(vltEnt);
            var returnValue = new object[propDefs.Length];
            for (int i = 0; i < propDefs.Length; i++)
            {
                object valueToSet = null;
                // A definition missing from the returned values is treated like a null value.
                if (properties.ContainsKey(propDefs[i]))
                {
                    valueToSet = properties[propDefs[i]].Value;
                }
                if (valueToSet == null)
                {
                    // The default fills in both for missing properties and for properties whose
                    // value is null.
                    valueToSet = defaultPropVals[i];
                }
                else
                {
                    // Only non-null values are checked against list values; defaults are returned
                    // as given.
                    valueToSet = GetEnumeratedPropVal(propDefs[i], valueToSet);
                }
                // The output array lines up with propDefs by index.
                returnValue[i] = valueToSet;
            }
            return returnValue;
        }


        public static object[] GetPropVals(Connection vltCn,
                                                                 IEntity vltEnt,
                                                                 string[] propDispNames,
                                                                 object[] defaultPropVals = null)
        {
            // The entity class is taken from the entity itself, so the names are resolved against
            // that class's definitions.
            PropertyDefinition[] propDefs = GetPropDefsByPropDispNames(vltCn, propDispNames, Enums.ParseClassId(vltEnt));
            return GetPropVals(vltCn, vltEnt, propDefs, defaultPropVals);
        }

        /// <summary>
        /// Builds one default per definition, in the same order, based only on data type.
        /// </summary>
        public static object[] GetDefaultPropValues(PropertyDefinition[] propDefs)
        {
            object[] defaultPropVals = new object[propDefs.Length];
            for (int i = 0; i < propDefs.Length; i++)
            {
                switch (propDefs[i].DataType)
                {
                    case PropertyDefinition.PropertyDataType.Bool:
                        defaultPropVals[i] = false;
                        break;
                    case PropertyDefinition.PropertyDataType.DateTime:
                        defaultPropVals[i] = DateTime.MinValue;
                        break;
                    case PropertyDefinition.PropertyDataType.Numeric:
                        // The default is a boxed int, not a double, which matters for callers that
                        // cast or compare by type.
                        defaultPropVals[i] = 0;
                        break;
                    case PropertyDefinition.PropertyDataType.String:
                        defaultPropVals[i] = string.Empty;
                        break;
                    default: //  Or PropertyDefinition.PropertyDataType.Undefined
                        // Any other data type gets null, so its slot stays empty unless the entity
                        // has a value.
                        defaultPropVals[i] = null;
                        break;
                }
            }
            return defaultPropVals;
        }

        /// <summary>
        /// Same mapping as the overload above, but for the web-service PropDef type and its Typ
        /// field.
        /// </summary>
        public static object[] GetDefaultPropValues(PropDef[] propDefs)
        {
            object[] defaultPropVals = new object[propDefs.Length];
            for (int i = 0; i < propDefs.Length; i++)
            {
                switch (propDefs[i].Typ)
                {
                    case DataType.Bool:
                        defaultPropVals[i] = false;
                        break;
                    case DataType.DateTime:
                        defaultPropVals[i] = DateTime.MinValue;
                        break;
                    case DataType.Numeric:
                        defaultPropVals[i] = 0;
                        break;
                    case DataType.String:
                        defaultPropVals[i] = string.Empty;
                        break;
                    default:
                        defaultPropVals[i] = null;
                        break;
                }
            }
            return defaultPropVals;
        }
        /// <summary>
        /// Merges raw property instances into a per-entity dictionary keyed by definition id. Every
        /// requested id starts at its default, and any non-null fetched value overwrites it.
        /// </summary>
        public static Dictionary<long /*entityId*/, Dictionary<long /*propDefId*/, object /*value*/>> GetEntsPropVals(long[] entityIds, long[] propDefIds, PropInst[] propInsts, object[] defaultPropVals)
        {
            Dictionary<long, Dictionary<long, object>> returnDict = new Dictionary<long, Dictionary<long, object>>();
            string tmpLocation = "InitMain";//for diagostic purposes
            try
            {
                // A null or empty entity list is rejected. An empty propDefIds array is allowed
                // and gives empty inner dictionaries.
                if (entityIds == null || entityIds.Length == 0)
                {
                    throw new Exception("entityIds array is void");
                }
                if (propDefIds == null)
                {
                    throw new Exception("propDefIds array is void");
                }
                if (defaultPropVals == null)
                {
                    // Defaults are required here because, unlike the public overloads, this method
                    // has no definitions to derive them from.
                    throw new Exception("defaultPropVals array is not defined");
                }
                else if (defaultPropVals.Length != propDefIds.Length)
                {
                    //propDefIds and defaultPropVals lenghts are different so function cannot work correctly 
                    throw new Exception("propDefIds array leght is not equal to defaultPropVals array lenght");
                }
                //iteration through entityIds
                foreach (long iterId in entityIds)
                {
                    if (!returnDict.ContainsKey(iterId))
                    {
                        // Repeated entity ids are filled only once.
                        returnDict.Add(iterId, new Dictionary<long, object>());
                    }
                    else
                    {
                        // A repeated entity id already has all its values from its first occurrence.
                        continue;
                    }
                    tmpLocation = "InitEntPropVals";
                    //define default values for each property
                    for (int i = 0; i < propDefIds.Length; i++)
                    {
                        // A repeated definition id in propDefIds makes Add throw. The error is
                        // wrapped below together with the "InitEntPropVals" location.
                        returnDict[iterId].Add(propDefIds[i], defaultPropVals[i]);
                    }
                    //check if AEC.PropInst array was passed through parameter
                    if (propInsts != null)
                    {
                        tmpLocation = "GetPropInstsForSingleEntity";
                        // Instances for other entities are filtered out, so passing instances
                        // fetched for a larger set of entities is harmless.
                        PropInst[] propInstsForSingleEntity = propInsts.Where(
                                                                              pi => pi.EntityId == iterId
                                                                              ).ToArray();
                        if (propInstsForSingleEntity != null && propInstsForSingleEntity.Length > 0)
                        {
                            tmpLocation = "AssignPropInsts";//for diagostic purposes
                            foreach (PropInst pi in propInstsForSingleEntity)
                            {
                                // Null values leave the default in place. Values are stored as
                                // given, without enumeration mapping.
                                if (pi.Val != null)
                                {
                                    returnDict[iterId][pi.PropDefId] = pi.Val;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the checks above, comes out as a new exception whose
                // message is built by AdminMaster from the original exception, the step name and
                // this method.
                throw new Exception(AdminMaster.GetExceptionMessage(ex, tmpLocation, System.Reflection.MethodInfo.GetCurrentMethod()));
            }
            return returnDict;
        }

        public static PropertyDefinition[] GetPropDefsByPropDispNames(Connection vltCn, string[] propDispNames, Enums.ClassIds class_id, PropertyDefinitionFilter filter = PropertyDefinitionFilter.IncludeAll)
        {
            // The enum name is passed as the entity-class string. For N_A, null is passed instead.
            string classIdStr = class_id.ToString();
            if (class_id == Enums.ClassIds.N_A)
                classIdStr = null;
            // The output array lines up with propDispNames by index, so callers can pair results
            // and defaults by position.
            PropertyDefinition[] propDefs = new PropertyDefinition[propDispNames.Length];
            for (int i = 0; i < propDispNames.Length; i++)
            {
                // Matching is case-insensitive. If two definitions share a display name, whichever
                // comes first in the returned collection is used.
                propDefs[i] = vltCn.PropertyManager.GetPropertyDefinitions(classIdStr, null, filter).Values.FirstOrDefault(d => d.DisplayName.Equals(propDispNames[i], StringComparison.InvariantCultureIgnoreCase));
                // The first unknown name throws, so the result never holds null entries.
                if (propDefs[i] == null) throw new Exception(string.Format(Properties.Resources.PropertyNotFoundInVaultForEntityType, propDispNames[i], vltCn.Vault,class_id));
            }
            return propDefs;
        }

        /// <summary>
        /// Gets item number from Vault file.
        /// </summary>
        public static string GetItemNumberByFileProperties(FileIteration file )
        {
            string returnValue = null;
            // Only the property definition whose system name is "Number" is examined. Without
            // mappings, the method returns null without calling the server.
            PropertyDefinition propDef = file.VaultConnection.PropertyManager.GetPropertyDefinitionBySystemName("Number");
            if (propDef.Mappings.HasMappings)
            {
                // A file with no content source gives 0 from FirstOrDefault and is skipped.
                long contSrcid = file.VaultConnection.WebServiceManager.DocumentService.GetContentSourceIdsByFileIds(new long[] { file.EntityIterationId }).FirstOrDefault();
                if (contSrcid > 0)
                {
                    ContentSourceProvider contSrcProv = file.VaultConnection.ConfigurationManager.GetContentSourceProvider(contSrcid);
                    // Only mappings between the ITEM entity class and this file's content-source
                    // provider are considered.
                    IEnumerable<ContentSourcePropertyMapping> mappings = propDef.Mappings.GetContentSourcePropertyMappings("ITEM", contSrcProv.SystemName);
                    if (mappings != null)
                    {
                        // Only mappings that read from the content source are relevant; if none
                        // exist, the method returns null.
                        if (mappings.Any(m => m.MappingDirection == MappingDirection.ContentSource))
                        {
                            // Some mapping from a content source exists, search file's properties
                            List<BOMProp> bomValues = new List<BOMProp>();
                            // The BOM and component properties are each fetched once, before the
                            // loop, and reused for every mapping.
                            BOM bom = file.VaultConnection.WebServiceManager.DocumentService.GetBOMByFileId(file.EntityIterationId);
                            if (bom != null && bom.PropArray != null && bom.PropArray.Any())
                                bomValues.AddRange(bom.PropArray);

                            List<CompProp> compValues = new List<CompProp>();
                            CompProp[] compValuesArray = file.VaultConnection.WebServiceManager.DocumentService.GetComponentProperties(file.EntityIterationId, null);
                            if (compValuesArray != null)
                                compValues.AddRange(compValuesArray);

                            // Mappings are tried in ascending ReadPriority, and the first
                            // non-blank value found ends the search. Example: priorities 1 and 2
                            // both with values return the priority 1 value.
                            foreach (ContentSourcePropertyMapping mapping in mappings.OrderBy(m => m.ReadPriority).Where(m => m.MappingDirection == MappingDirection.ContentSource))
                            {
                                string moniker = mapping.ContentPropertyDefinition.Moniker;
                                // BOM monikers match case-insensitively using the current culture.
                                BOMProp bp = bomValues.FirstOrDefault(b => b.Moniker.Equals(moniker, StringComparison.CurrentCultureIgnoreCase));
                                if (bp != null)
                                {
                                    // The BOM property id links the moniker to its value in the
                                    // component attribute array. A blank value falls through to
                                    // the component check.
                                    BOMCompAttr bomVal = bom.CompAttrArray.FirstOrDefault(a => a.PropId == bp.Id);
                                    if (bomVal != null && !string.IsNullOrWhiteSpace(bomVal.Val))
                                    {
                                        returnValue = bomVal.Val;
                                        break;
                                    }
                                }

                                // Check component values
                                CompProp compVal = compValues.FirstOrDefault(p => p.Moniker.Equals(moniker));
                                if (compVal != null)    // Yes, sometimes also compVal.Val == null
                                {
                                    // Component values are objects, so they are turned into
                                    // strings before the blank check.
                                    if (compVal.Val != null && !string.IsNullOrWhiteSpace(compVal.Val.ToString()))
                                    {
                                        returnValue = compVal.Val.ToString();
                                        break;
                                    }
                                }                                
                            }
                        }
                    }
                }
            }

            // Stays null when no mapping gives a non-blank value.
            return returnValue;
        }
        /// <summary>
        /// Returns collection of editable, not read only, property definitions.
        /// </summary>
        public static List<PropertyDefinition> GetPropertyDefinitionsWithFriendlyDataType(Connection vltCn, Enums.ClassIds class_id)
        {
            var returnVal = new List<PropertyDefinition>();
            // Starts from the definitions the Editable filter returns for the class.
            ICollection<PropertyDefinition> propDefs = vltCn.PropertyManager.GetPropertyDefinitions(class_id.ToString(), null, PropertyDefinitionFilter.Editable).Values;
            if (propDefs != null) {
                foreach (PropertyDefinition propDef in propDefs) {
                    // Only Bool, DateTime, Numeric and String definitions are kept; any other data
                    // type is dropped.
                    if (propDef.DataType == PropertyDefinition.PropertyDataType.Bool
                        || propDef.DataType == PropertyDefinition.PropertyDataType.DateTime
                        || propDef.DataType == PropertyDefinition.PropertyDataType.Numeric
                        || propDef.DataType == PropertyDefinition.PropertyDataType.String) 
                    {
                        returnVal.Add(propDef);
                    }
                }
            }
            // The result is sorted by display name with the default string comparer.
            return returnVal.OrderBy(p => p.DisplayName).ToList();
        }
        #endregion methods
    }
}
