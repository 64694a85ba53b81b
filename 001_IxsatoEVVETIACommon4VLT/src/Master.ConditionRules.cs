/*
 * Decides whether a Vault entity passes configured property condition rules and category rules.
 * EntityMatchesConditions keeps the checked rules for the entity's class and reads all their
 * property values in one call. It hands each value to IsConditionTrue, which picks a string,
 * number, date or bool comparer from the rule's data type. EntityMatchesCategory reads the
 * category id from the entity's concrete class and compares it with the category rules, and
 * EntityMatchesConditionsAndCategory joins both checks. A null entity or an empty rule list passes
 * either check, and comparer failures surface as an Exception naming the method and the rule.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Ixsato.EVVETIA.Common4VLT.ConfigControls;
using Ixsato.EVVETIA.Common4VLT.Properties;
using Ixsato.EVVETIA.Common4VLT.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Ixsato.EVVETIA.Common4VLT
{
    /// <summary>
    /// Holds no state and every member is static, so callers pass their own connection on each
    /// call.
    /// </summary>
    public class ConditionMaster
    {
        #region Methods

        /// <summary>
        /// Checks whether the vault file matches the conditions
        /// </summary>
        /// <param name="vltCn"></param>
        /// <param name="iEntity"></param>
        /// <param name="conditionsRuleConfig"></param>
        /// <param name="atLeastOne"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static bool EntityMatchesConditions(Connection vltCn, IEntity iEntity, List<ConditionRule> conditionsRuleConfig, bool atLeastOne = false)
        {
            // When there is nothing to test, the entity counts as a match: a null entity or an
            // empty rule list passes in both AND and OR mode.
            if (iEntity == null || conditionsRuleConfig.IsNullOrEmpty())
            {
                return true;
            }

            var classId = Enums.ParseClassId(iEntity.EntityClass.ServerId);
            // Only rules for this entity's class with Checked set take part. Unchecked rules are
            // ignored entirely, so a list holding only unchecked rules also passes below.
            var conditionCheckedRuleConfig = conditionsRuleConfig.Where(w => w.EntityClassId == classId && w.Checked).ToList();

            if (conditionCheckedRuleConfig.IsNullOrEmpty())
            {
                return true;
            }

            // Values are fetched in one call in rule order, so allValuesFromProperties[i] belongs
            // to conditionCheckedRuleConfig[i]; the object array supplies one default per rule.
            // Each rule finds its property by the PropDefId it saved, so a renamed property still
            // matches.
            var propDefs = vltCn.PropertyManager.GetPropertyDefinitions(classId.ToString(), null, PropertyDefinitionFilter.IncludeAll).Values;
            // First throws InvalidOperationException when no definition of the class has a rule's
            // saved PropDefId. In that case the whole check stops before any comparison is made.
            var allValuesFromProperties = PropertyMaster.GetPropVals(
                vltCn,
                iEntity,
                conditionCheckedRuleConfig.Select(s => propDefs.First(d => d.Id == s.PropDefId)).ToArray(),
                new object[conditionCheckedRuleConfig.Count]
            );

            // The loop stops early: in OR mode (atLeastOne) the first true rule decides, and in
            // AND mode the first false one does. Later rules are not evaluated, so a later rule
            // that would throw is never reached.
            for (int i = 0; i < conditionCheckedRuleConfig.Count; i++)
            {
                var result = IsConditionTrue(conditionCheckedRuleConfig[i], allValuesFromProperties[i]);

                if (atLeastOne && result)
                {
                    return true;
                }
                else if (!atLeastOne && !result)
                {
                    return false;
                }
            }

            // Reached only when no rule decided early. In OR mode that means no rule was true, so
            // the result is false; in AND mode every rule was true, so it is true. Example with
            // three rules giving true, false, true: AND returns false at the second rule, OR
            // returns true at the first.
            return atLeastOne ? false : true;
        }

        /// <summary>
        /// Checks whether the vault file matches the category(ies)
        /// </summary>
        /// <param name="vltCn"></param>
        /// <param name="iEntity"></param>
        /// <param name="categoryRulesConfig"></param>
        /// <returns></returns>
        public static bool EntityMatchesCategory(Connection vltCn, IEntity iEntity, List<CategoryRule> categoryRulesConfig)
        {
            // The same pass-through as for conditions applies: no entity or no category rules
            // means a match.
            if (iEntity == null || categoryRulesConfig.IsNullOrEmpty())
            {
                return true;
            }

            var classId = Enums.ParseClassId(iEntity.EntityClass.ServerId);
            long categoryId = -1;

            // Each supported class exposes Category on its own type, so the entity is cast to the
            // matching class. Change orders, links and every other class skip the category test
            // and pass.
            switch (classId)
            {
                case Enums.ClassIds.FILE:
                    categoryId = (iEntity as FileIteration).Category.ID;
                    break;
                case Enums.ClassIds.ITEM:
                    categoryId = (iEntity as ItemRevision).Category.ID;
                    break;
                case Enums.ClassIds.FLDR:
                    categoryId = (iEntity as Folder).Category.ID;
                    break;
                case Enums.ClassIds.CUSTENT:
                    categoryId = (iEntity as CustomObject).Category.ID;
                    break;
                default:
                    return true;
            }

            // The entity passes if any rule names both its class and its exact category id; with
            // rules only for other classes it passes, as no rule applies to it.
            return !categoryRulesConfig.Any(w => w.EntityClassId == classId) || categoryRulesConfig.Any(w => w.EntityClassId == classId && w.CategoryId == categoryId);
        }

        /// <summary>
        /// Checks if the file matches the conditions and is assigned to at least a defined category.
        /// </summary>
        /// <param name="vltCn"></param>
        /// <param name="iEntity"></param>
        /// <param name="conditionsRuleConfig"></param>
        /// <param name="categoryRulesConfig"></param>
        /// <param name="atLeastOne">False = all conditions must be true for the result; True = at least 1 condition is true</param>
        /// <returns>True = entity matches</returns>
        public static bool EntityMatchesConditionsAndCategory(Connection vltCn, IEntity iEntity, List<ConditionRule> conditionsRuleConfig, List<CategoryRule> categoryRulesConfig, bool atLeastOne = false)
        {
            // The && stops early: when the conditions fail, the category rules are not evaluated
            // at all.
            return
                ConditionMaster.EntityMatchesConditions(vltCn, iEntity, conditionsRuleConfig, atLeastOne)
                &&
                ConditionMaster.EntityMatchesCategory(vltCn, iEntity, categoryRulesConfig)
            ;
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// A null property value reads as empty text in string rules and in list rules with the
        /// "Null or Empty" value (compared as text whatever the data type); it satisfies no other
        /// condition.
        /// </summary>
        private static bool IsConditionTrue(ConditionRule conditionRuleConfig, object propValue)
        {
            var isTrue = false;
            // The Null or Empty value forces the string comparer whatever DataType the rule
            // stores, so a numeric or date property can be tested for emptiness as text.
            var dataType = conditionRuleConfig.Value == ConditionRulesControl.NULLOREMPTYCONDITIONVALUE ? PropertyDefinition.PropertyDataType.String : conditionRuleConfig.DataType.ToEnums<PropertyDefinition.PropertyDataType>();

            // The numeric, date and bool comparers cannot read a null value, so a missing value
            // makes those rules false rather than throwing.
            if (propValue == null && dataType != PropertyDefinition.PropertyDataType.String)
            {
                return isTrue;
            }

            // Any data type without a case here leaves isTrue false, so such a rule never matches.
            switch (dataType)
            {
                case PropertyDefinition.PropertyDataType.String:
                    isTrue = IsStringConditionEqualPropInst(conditionRuleConfig, propValue);
                    break;
                case PropertyDefinition.PropertyDataType.Numeric:
                    isTrue = IsNumberConditionEqualPropInst(conditionRuleConfig, propValue);
                    break;
                case PropertyDefinition.PropertyDataType.DateTime:
                    isTrue = IsDateConditionEqualPropInst(conditionRuleConfig, propValue);
                    break;
                case PropertyDefinition.PropertyDataType.Bool:
                    isTrue = IsBoolConditionEqualPropInst(conditionRuleConfig, propValue);
                    break;
            }

            return isTrue;
        }

        /// <summary>
        /// string and list
        /// </summary>
        /// <param name="ci"></param>
        /// <param name="propValue"></param>
        /// <returns></returns>
        private static bool IsStringConditionEqualPropInst(ConditionRule ci, object propValue)
        {
            var CondIsTrue = false;

            try
            {
                var Operator = ci.Condition.ToEnums<Enums.StringPropertyConditions>();
                // Both sides are upper-cased, so comparisons ignore case, and Convert.ToString
                // turns a null property value into an empty string. With the Null or Empty value
                // the condition text is empty, so Is matches only an empty value while Contains,
                // StartWith and EndWith match every value.
                var ConditionValue = ci.Value == ConditionRulesControl.NULLOREMPTYCONDITIONVALUE ? "" : ci.Value.ToUpper();
                var PropValue = Convert.ToString(propValue).ToUpper();

                switch (Operator)
                {
                    case Enums.StringPropertyConditions.Contains:
                        if (PropValue.Contains(ConditionValue)) { CondIsTrue = true; }
                        break;
                    case Enums.StringPropertyConditions.DoesNotContain:
                        if (!PropValue.Contains(ConditionValue)) { CondIsTrue = true; }
                        break;
                    case Enums.StringPropertyConditions.StartWith:
                        if (PropValue.StartsWith(ConditionValue)) { CondIsTrue = true; }
                        break;
                    case Enums.StringPropertyConditions.DoesNotStartWith:
                        if (!PropValue.StartsWith(ConditionValue)) { CondIsTrue = true; }
                        break;
                    case Enums.StringPropertyConditions.EndWith:
                        if (PropValue.EndsWith(ConditionValue)) { CondIsTrue = true; }
                        break;
                    case Enums.StringPropertyConditions.DoesNotEndWith:
                        if (!PropValue.EndsWith(ConditionValue)) { CondIsTrue = true; }
                        break;
                    case Enums.StringPropertyConditions.IsEmpty:
                        // Whitespace counts as empty here, unlike Is with the Null or Empty value:
                        // a value of two spaces passes IsEmpty but not Is.
                        if (string.IsNullOrWhiteSpace(PropValue)) { CondIsTrue = true; }
                        break;
                    case Enums.StringPropertyConditions.IsNotEmpty:
                        if (!string.IsNullOrWhiteSpace(PropValue)) { CondIsTrue = true; }
                        break;
                    case Enums.StringPropertyConditions.Is:
                        if (PropValue.Equals(ConditionValue)) { CondIsTrue = true; }
                        break;
                    case Enums.StringPropertyConditions.IsNot:
                        if (!PropValue.Equals(ConditionValue)) { CondIsTrue = true; }
                        break;
                }

                // An operator without a case here leaves the result false.
                return CondIsTrue;
            }
            catch (Exception ex)
            {
                // Any failure, such as a null rule Value, is rethrown as a plain Exception whose
                // message carries the method name and the rule's ToInfo text.
                throw new Exception($"{MethodBase.GetCurrentMethod().Name} - Error Condition [{ci.ToInfo()}]: {ex.Message}");
            }
        }

        private static bool IsNumberConditionEqualPropInst(ConditionRule ci, object propValue)
        {
            var CondIsTrue = false;

            try
            {
                var Operator = ci.Condition.ToEnums<Enums.NumberPropertyConditions>();
                // Commas become dots and parsing uses the invariant culture, so "12,5" and "12.5"
                // both read as 12.5. A value that still does not parse throws and is rewrapped
                // below.
                var PropValue = System.Convert.ToDouble(propValue.ToString().Replace(',', '.'), CultureInfo.InvariantCulture);
                var ConditionValue = System.Convert.ToDouble(ci.Value.Replace(',', '.'), CultureInfo.InvariantCulture);

                switch (Operator)
                {
                    case Enums.NumberPropertyConditions.Is:
                        // Equality is an exact double comparison: "2.50" and "2.5" match, but
                        // values that differ only in their last binary digits do not.
                        if (PropValue.Equals(ConditionValue)) { CondIsTrue = true; }
                        break;
                    case Enums.NumberPropertyConditions.IsNot:
                        if (!PropValue.Equals(ConditionValue)) { CondIsTrue = true; }
                        break;
                    case Enums.NumberPropertyConditions.GreaterThan:
                        if (PropValue > ConditionValue) { CondIsTrue = true; }
                        break;
                    case Enums.NumberPropertyConditions.LessThan:
                        if (PropValue < ConditionValue) { CondIsTrue = true; }
                        break;
                    case Enums.NumberPropertyConditions.GreaterThanOrEqual:
                        if (PropValue >= ConditionValue) { CondIsTrue = true; }
                        break;
                    case Enums.NumberPropertyConditions.LessThanOrEqual:
                        if (PropValue <= ConditionValue) { CondIsTrue = true; }
                        break;
                }

                return CondIsTrue;
            }
            catch (Exception ex)
            {
                throw new Exception($"{MethodBase.GetCurrentMethod().Name} - Error Condition [{ci.ToInfo()}]: {ex.Message}");
            }
        }

        private static bool IsDateConditionEqualPropInst(ConditionRule ci, object propValue)
        {
            var CondIsTrue = false;

            try
            {
                var Operator = ci.Condition.ToEnums<Enums.DatePropertyConditions>();
                // Convert.ToDateTime keeps a DateTime value as it is and parses text with the
                // current culture, so the rule's date text must fit that culture's format.
                DateTime PropValue = Convert.ToDateTime(propValue);
                DateTime ConditionValue = Convert.ToDateTime(ci.Value.ToLower());

                switch (Operator)
                {
                    case Enums.DatePropertyConditions.Is:
                        // Comparisons include the time of day. A condition date written without a
                        // time parses to midnight, so a value later that same day fails Is and
                        // passes GreaterThan.
                        if (PropValue.Equals(ConditionValue)) { CondIsTrue = true; }
                        break;
                    case Enums.DatePropertyConditions.IsNot:
                        if (!PropValue.Equals(ConditionValue)) { CondIsTrue = true; }
                        break;
                    case Enums.DatePropertyConditions.GreaterThan:
                        if (PropValue > ConditionValue) { CondIsTrue = true; }
                        break;
                    case Enums.DatePropertyConditions.LessThan:
                        if (PropValue < ConditionValue) { CondIsTrue = true; }
                        break;
                    case Enums.DatePropertyConditions.GreaterThanOrEqual:
                        if (PropValue >= ConditionValue) { CondIsTrue = true; }
                        break;
                    case Enums.DatePropertyConditions.LessThanOrEqual:
                        if (PropValue <= ConditionValue) { CondIsTrue = true; }
                        break;
                }

                return CondIsTrue;
            }
            catch (Exception ex)
            {
                throw new Exception($"{MethodBase.GetCurrentMethod().Name} - Error Condition [{ci.ToInfo()}]: {ex.Message}");
            }
        }


        private static bool IsBoolConditionEqualPropInst(ConditionRule ci, object propValue)
        {
            var CondIsTrue = false;

            try
            {
                // For text, Convert.ToBoolean accepts "True" or "False" in any case; other text
                // such as "1" throws and is rewrapped. Only the Is operator is handled, so any
                // other operator leaves the result false.
                bool ConditionValue = Convert.ToBoolean(ci.Value);
                bool PropValue = Convert.ToBoolean(propValue);
                var dbOperator = ci.Condition.ToEnums<Enums.BooleanPropertyConditions>();

                if (dbOperator == Enums.BooleanPropertyConditions.Is)
                {
                    // Together the two branches make Is true exactly when the rule value and the
                    // property value are equal.
                    if (ConditionValue && PropValue != false) { CondIsTrue = true; }
                    else if (!ConditionValue && !PropValue) { CondIsTrue = true; }
                }

                return CondIsTrue;
            }
            catch (Exception ex)
            {
                throw new Exception($"{MethodBase.GetCurrentMethod().Name} - Error Condition [{ci.ToInfo()}]: {ex.Message}");
            }
        }

        #endregion
    }
}
