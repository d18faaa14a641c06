/*
 * Turns rule settings into readable Chinese descriptions and copies validation rules from
 * persistent entities into UI rules for a page. GetRangeDiscrip picks the lower-bound phrase, the
 * upper-bound phrase, or both joined by a comma, and flips each comparison when the rule is
 * negated. GetEnityRules walks the page's data items and looks each data type up in the metadata
 * engine. It keeps entity rules that run everywhere and target non-key persistent properties, then
 * translates them with TranslateEntityRuleToUiRule. Each result is renamed with GetUniqueName and
 * tagged with its data item key.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Model.Entity;
using EntityRules = VALRELIO.Runtime.Metadata.Model.Entity.Rules;
using VALRELIO.Runtime.Metadata.Engine;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    public class RuleInfoHelper
    {
        /// <summary>
        /// Format strings for String.Format, keyed by string operator. The {0} placeholder receives
        /// the rule's value, which is shown in quotes. StringRuleInfo.ToString indexes this table,
        /// so an operator without an entry makes the dictionary throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<StringOperator, string> OperatorDiscrip = new Dictionary<StringOperator, string>()
        {
            { StringOperator.StartWith, "以\"{0}\"开头" },
            { StringOperator.EndWith, "以\"{0}\"结尾" },
            { StringOperator.Contains, "包含\"{0}\"" },
            { StringOperator.Equal, "等于\"{0}\"" },
            { StringOperator.NotEqual, "不等于\"{0}\"" }
        };

        /// <summary>
        /// Plain comparison words for each ComparisonType, with no placeholder.
        /// </summary>
        public static Dictionary<ComparisonType, string> ComparisonTypeDiscrip = new Dictionary<ComparisonType, string>()
        {
            { ComparisonType.Equal, "等于" },
            { ComparisonType.NotEqual, "不等于" },
            { ComparisonType.GreatThan, "大于" },
            { ComparisonType.GreatEqual, "大于等于" },
            { ComparisonType.LessThan, "小于" },
            { ComparisonType.LessEqual, "小于等于" }
        };

        public static string GetRangeDiscrip(string Lower, BoundType LowerBound, string Upper, BoundType UpperBound, bool IsNegated)
        {
            string strRuleRange = "";
            // When both bounds are ignored there is nothing to describe, so a fixed phrase is
            // returned and neither helper is called.
            if (LowerBound == BoundType.Ignore && UpperBound == BoundType.Ignore)
            {
                return "无意义的规则";
            }

            if (LowerBound == BoundType.Ignore)
            {
                strRuleRange = GetUpperBoundDiscrip(Upper, UpperBound, IsNegated);
                return strRuleRange;
            }
            if (UpperBound == BoundType.Ignore)
            {
                strRuleRange = GetLowerBoundDiscrip(Lower, LowerBound, IsNegated);
                return strRuleRange;
            }

            // With both bounds present, the result is the lower phrase, a comma, then the upper
            // phrase. Example: Lower "1" Inclusive and Upper "9" Exclusive, not negated, give
            // "大于等于1,小于9". Negated, they give "小于1,大于等于9".
            strRuleRange = GetLowerBoundDiscrip(Lower, LowerBound, IsNegated) + "," + GetUpperBoundDiscrip(Upper, UpperBound, IsNegated);
            return strRuleRange;
        }

        /// <summary>
        /// Builds the phrase for a lower limit. A bound of Ignore yields an empty string.
        /// </summary>
        private static string GetLowerBoundDiscrip(string lowerValue, BoundType lowerBound, bool IsNegated = false)
        {
            string strRangeValue = "";

            if (lowerBound == BoundType.Ignore)
            {
                return strRangeValue;
            }
            // Negation replaces each comparison with its complement. A negated Inclusive lower x
            // reads "less than x", and a negated Exclusive lower x reads "less than or equal to
            // x". Without negation they read "greater than or equal to x" and "greater than x".
            if (IsNegated)
            {
                if (lowerBound == BoundType.Inclusive)
                {
                    strRangeValue = "小于" + lowerValue;
                }
                else
                {
                    strRangeValue = "小于等于" + lowerValue;
                }
            }
            else
            {
                if (lowerBound == BoundType.Inclusive)
                {
                    strRangeValue = "大于等于" + lowerValue;
                }
                else
                {
                    strRangeValue = "大于" + lowerValue;
                }
            }
            return strRangeValue;
        }

        /// <summary>
        /// Mirror of the lower-bound helper for an upper limit, and GetRangeDiscrip passes
        /// UpperBound into its lowerBound parameter. A negated Inclusive bound reads "greater than
        /// x" and a negated Exclusive bound reads "greater than or equal to x". Without negation
        /// they read "less than or equal to x" and "less than x".
        /// </summary>
        private static string GetUpperBoundDiscrip(string upperValue, BoundType lowerBound, bool IsNegated = false)
        {
            string strRangeValue = "";

            if (lowerBound == BoundType.Ignore)
            {
                return strRangeValue;
            }
            if (IsNegated)
            {
                if (lowerBound == BoundType.Inclusive)
                {
                    strRangeValue = "大于" + upperValue;
                }
                else
                {
                    strRangeValue = "大于等于" + upperValue;
                }
            }
            else
            {
                if (lowerBound == BoundType.Inclusive)
                {
                    strRangeValue = "小于等于" + upperValue;
                }
                else
                {
                    strRangeValue = "小于" + upperValue;
                }
            }
            return strRangeValue;
        }

        public static List<IDataRuleInfo> GetEnityRules(IMetadataEngine engine, IPageInfo _pageInfo)
        {
            List<IDataRuleInfo> _uiRules = new List<IDataRuleInfo>();
            // The keys of this dictionary become each translated rule's DataSource. Items whose
            // data type has no full type name are skipped.
            Dictionary<string, IDataItem> dataitems = DataItemHelper.GetPageDataItems(_pageInfo);
            foreach (var item in dataitems)
            {
                if (!String.IsNullOrEmpty(item.Value.DataType.FullTypeName))
                { 
                    // A null result, or any metadata object other than PersistentEntityInfo,
                    // contributes no rules.
                    IRootMetadataObject mdObj = engine.TryGetObject(item.Value.DataType.FullTypeName);
                    if(mdObj != null&&mdObj is PersistentEntityInfo)
                    { 
                        PersistentEntityInfo ent = (PersistentEntityInfo)mdObj;
                        List<EntityRules.IRuleInfo> entitesRules = new List<EntityRules.IRuleInfo>();
                        // Only rules with RunAt.All are considered, and ToArray takes a snapshot
                        // of the filtered rules before the loop starts.
                        foreach (EntityRules.IRuleInfo rule in ent.Rules.Where(r=>r.RunAt == EntityRules.RunAt.All).ToArray())
                        {
                           // A rule is kept only if its PropertyName names a non-key property
                           // returned by GetAllPersistentProperties. Rules on key properties or on
                           // unknown names are dropped.
                           IEnumerable<IPersistentPropertyInfo> ps = ent.GetAllPersistentProperties().Where(p => !p.IsKey);
                           if (ps.Any(p => p.Name ==rule.PropertyName))
                           { 
                               entitesRules.Add(rule);
                           }                             
                        }
                        List<IDataRuleInfo> uiRules = TranslateEntityRuleToUiRule(entitesRules);
                        IDataRuleInfo[] array = uiRules.ToArray();
                        // Each translated rule is renamed against the names already in _uiRules,
                        // which at this point holds rules from earlier data items only. The rule
                        // is then pointed at this data item's key and marked IsRef. Example:
                        // existing names "r" and "r1" turn a rule named "r" into "r2".
                        Array.ForEach(array, r => { r.Name = GetUniqueName(_uiRules.Select(x=>x.Name).ToArray(), r.Name); r.DataSource = item.Key;  r.IsRef = true; });
                        // The array holds the same rule objects as uiRules, so the list added here
                        // carries the new names, data source and IsRef flag.
                        _uiRules.AddRange(uiRules);
                    }                    
                }
            }
            return _uiRules;
        }
        /// <summary>
        /// Builds a UI rule of the matching kind for each entity rule, copying the name, the
        /// property, the limits or operands, the enabled flag and the prompt. Entity rules of any
        /// other kind are left out of the result.
        /// </summary>
        private static List<IDataRuleInfo> TranslateEntityRuleToUiRule(List<EntityRules.IRuleInfo> entityRules)
        { 
            List<IDataRuleInfo> result = new List<IDataRuleInfo>();
            foreach (EntityRules.IRuleInfo item in entityRules)
            {
                if (item is EntityRules.NumberRangeRuleInfo)
                { 
                    EntityRules.NumberRangeRuleInfo entityRule = (EntityRules.NumberRangeRuleInfo)item;
                    NumberRangeRuleInfo uiRule = new NumberRangeRuleInfo();
                    uiRule.Name = entityRule.Name;
                    uiRule.PropertyName = entityRule.PropertyName;
                    // Enum values cross from the entity enum to the UI enum by member name through
                    // ToString and Enum.Parse, so both enums must share member names. A name
                    // missing on the UI side makes Enum.Parse throw ArgumentException.
                    uiRule.NumberType = (NumberType)Enum.Parse(typeof(NumberType), entityRule.NumberType.ToString());
                    uiRule.Lower = entityRule.Lower;
                    uiRule.LowerBound = (BoundType)Enum.Parse(typeof(BoundType), entityRule.LowerBound.ToString());
                    uiRule.Upper = entityRule.Upper;
                    uiRule.UpperBound = (BoundType)Enum.Parse(typeof(BoundType), entityRule.UpperBound.ToString());
                    uiRule.IsNegated = entityRule.IsNegated;
                    uiRule.Enabled = entityRule.Enable;
                    // The prompt is transferred through Assign on the UI rule's existing Prompt
                    // object instead of replacing that object.
                    uiRule.Prompt.Assign(entityRule.Prompt);
                    result.Add(uiRule);
                }
                else if (item is EntityRules.DateTimeRangeRuleInfo)
                {
                    EntityRules.DateTimeRangeRuleInfo entityRule = (EntityRules.DateTimeRangeRuleInfo)item;
                    DateTimeRangeRuleInfo uiRule = new DateTimeRangeRuleInfo();
                    uiRule.Name = entityRule.Name;
                    uiRule.PropertyName = entityRule.PropertyName;
                    uiRule.Lower = entityRule.Lower;
                    uiRule.LowerBound = (BoundType)Enum.Parse(typeof(BoundType), entityRule.LowerBound.ToString());
                    uiRule.Upper = entityRule.Upper;
                    uiRule.UpperBound = (BoundType)Enum.Parse(typeof(BoundType), entityRule.UpperBound.ToString());
                    uiRule.IsNegated = entityRule.IsNegated;
                    uiRule.Enabled = entityRule.Enable;
                    uiRule.Prompt.Assign(entityRule.Prompt);
                    result.Add(uiRule);
                }
                else if (item is EntityRules.PropertyComparisionRuleInfo)
                {
                    EntityRules.PropertyComparisionRuleInfo entityRule = (EntityRules.PropertyComparisionRuleInfo)item;
                    PropertyComparisionRuleInfo uiRule = new PropertyComparisionRuleInfo();
                    uiRule.Name = entityRule.Name;
                    uiRule.PropertyName = entityRule.PropertyName;
                    uiRule.ComparisonOperator = (ComparisonType)Enum.Parse(typeof(ComparisonType), entityRule.ComparisonOperator.ToString());
                    uiRule.PropertyToCompare = entityRule.PropertyToCompare;
                    uiRule.Enabled = entityRule.Enable;
                    uiRule.Prompt.Assign(entityRule.Prompt);
                    result.Add(uiRule);
                }
                else if (item is EntityRules.StringRuleInfo)
                {
                    EntityRules.StringRuleInfo entityRule = (EntityRules.StringRuleInfo)item;
                    StringRuleInfo uiRule = new StringRuleInfo();
                    uiRule.Name = entityRule.Name;
                    uiRule.PropertyName = entityRule.PropertyName;
                    uiRule.Operator = (StringOperator)Enum.Parse(typeof(StringOperator), entityRule.Operator.ToString());

                    uiRule.Value = entityRule.Value;
                    uiRule.Enabled = entityRule.Enable;
                    uiRule.Prompt.Assign(entityRule.Prompt);
                    result.Add(uiRule);
                }
                else if (item is EntityRules.StringLengthRuleInfo)
                {
                    EntityRules.StringLengthRuleInfo entityRule = (EntityRules.StringLengthRuleInfo)item;
                    StringLengthRuleInfo uiRule = new StringLengthRuleInfo();
                    uiRule.Name = entityRule.Name;
                    uiRule.PropertyName = entityRule.PropertyName;
                    uiRule.Lower = entityRule.Lower;
                    uiRule.LowerBound = (BoundType)Enum.Parse(typeof(BoundType), entityRule.LowerBound.ToString());
                    uiRule.Upper = entityRule.Upper;
                    uiRule.UpperBound = (BoundType)Enum.Parse(typeof(BoundType), entityRule.UpperBound.ToString());
                    uiRule.IsNegated = entityRule.IsNegated;
                    uiRule.Enabled = entityRule.Enable;
                    uiRule.Prompt.Assign(entityRule.Prompt);
                    result.Add(uiRule);
                }
                else if (item is EntityRules.RegexRuleInfo)
                {
                    EntityRules.RegexRuleInfo entityRule = (EntityRules.RegexRuleInfo)item;
                    RegexRuleInfo uiRule = new RegexRuleInfo();
                    uiRule.Name = entityRule.Name;
                    uiRule.PropertyName = entityRule.PropertyName;
                    uiRule.Pattern = entityRule.Pattern;
                    uiRule.Enabled = entityRule.Enable;
                    // Regex options are mapped by member name, in the same way as the other enums.
                    uiRule.Options = (RegexOptions)Enum.Parse(typeof(RegexOptions), entityRule.Options.ToString());
                    uiRule.Prompt.Assign(entityRule.Prompt);
                    result.Add(uiRule);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns baseName if it is not in names. Otherwise it appends the smallest counter,
        /// counting up from 1, that gives an unused name. Example: names {"rule", "rule1"} with
        /// baseName "rule" yield "rule2", and an empty array returns "rule".
        /// </summary>
        public static string GetUniqueName(string[] names, string baseName)
        {
            var newVersion = baseName;
            bool isExists = true;
            int index = 0;
            while (isExists)
            {
                isExists = false;
                if (names.Contains(newVersion))
                {
                    isExists = true;
                    index++;
                    // The counter is always appended to the original baseName, not to the previous
                    // attempt, so the candidates run rule1, rule2 rather than rule12.
                    newVersion = baseName + index;
                }
            }
            return newVersion;
        }
    }
}
