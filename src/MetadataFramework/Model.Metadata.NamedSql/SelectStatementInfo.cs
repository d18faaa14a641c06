/*
 * Select statement metadata, serialized as "select", that adds to the statement base the name of
 * the result map its rows are read into.
 */
using System;
using VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
    [XStreamAlias("select")]
    public class SelectStatementInfo : AbstractStatementInfo , ISelectInfo
    {
        private String resultMap;

        /// <summary>
        /// 查询结果集映射的名字
        /// </summary>
        [ResultMapExistValidator]
        public String ResultMap
        {
            get
            {
                return resultMap;
            }
            set
            {
                if( NotifyEnabled)
                {
                    // The old value is read through the property before the field is replaced,
                    // then passed with the new value to OnPropertyChanged; with NotifyEnabled
                    // false only the field changes.
                    string oldValue = this.ResultMap;
                    this.resultMap = value;
                    this.OnPropertyChanged("ResultMap", oldValue, value );
                }
                else
                {
                    this.resultMap = value;
                }
            }
        }
    }
}
