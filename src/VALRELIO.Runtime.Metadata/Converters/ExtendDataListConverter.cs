/*
 * Serves ExtendDataList under the alias "extend-data", and all reading and writing comes from
 * NotifierListConverter.
 */
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Converters {
    public class ExtendDataListConverter : NotifierListConverter {
        public override string DefaultAlias {
            get {
                return "extend-data";
            }
        }
        public ExtendDataListConverter()
            : base(typeof(ExtendDataList)) {
            
        }
    }
}
