/*
 * Property bag of eight strings with no logic, used by DictionaryInfo and the Studio DTOs in their
 * MultiLangProperties lists.
 */
using System;
using System.Collections.Generic;

namespace VALRELIO.Runtime.Ioc.Dictionary.Model
{
    public class MultiLangInfo
    {
        public string LangName { get; set; }

        public string LangID { get; set; }

        public string SimpleName { get ;set;}
        public string Value { get; set; }
        public string DefaultValue { get; set; }
        public string DefaultDesc { get; set; }
        public string Desc { get; set; }
        public string Guid { get; set; }
    }
}
