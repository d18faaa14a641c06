using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Metadata.Engine;

namespace VALRELIO.Runtime.Metadata.Validation.Validators
{
    /// <summary>
    /// 元数据校验器公共基类。
    /// </summary>
    public abstract class AbstractMetadataValidator:Validator
    {


        protected AbstractMetadataValidator()
            : base(null, null)
        {

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractMetadataValidator"/> class.
        /// </summary>
        /// <param name="messageTemplate">Message template.</param>
        /// <param name="tag">Tag.</param>
        protected AbstractMetadataValidator(string messageTemplate,
            string tag) : base(messageTemplate, tag)
        {
        }

        protected IMetadataEngine Engine
        {
            get
            {
                return MetadataValidationUtils.Engine;
            }
        }
    }

}
