using System;
using System.Globalization;
using System.Text;
using VALRELIO.Runtime.Resources;

namespace VALRELIO.Runtime.Metadata.Resources
{
    internal static class ErrorResources
    {
        private const string Prefix = "ValidationExceptions|";

        private static CultureInfo _resourceCulture;

        internal static CultureInfo Culture
        {
            get { return _resourceCulture; }
            set { _resourceCulture = value; }
        }


        #region ---------- ---------- ---------- ---------- ---------- ---------- ---------- ----------
        //EnterpriseLibraryResourceType

        /// <summary>
        /// <b>Error accessing target value. The value being accessed is null.</b>.
        /// </summary>
        public static string ErrorValueAccessNull
        {
            get { return ResourceBundleManager.GetString(Prefix + "ErrorValueAccessNull"); }
        }

        /// <summary>
        /// <b>Error accessing target value. The type of value being accessed is invalid for this value accessor.</b>.
        /// </summary>
        public static string ErrorValueAccessInvalidType
        {
            get { return ResourceBundleManager.GetString(Prefix + "ErrorValueAccessInvalidType"); }
        }

        /// <summary>
        /// <b>Wrong property assigned to the validator "{0}" that validates the {1} "{2}". The property "{3}" does not exist in the expected {1} "{4}".</b>
        /// </summary>
        public static string ExceptionInvalidProperty
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionInvalidProperty"); }
        }

        /// <summary>
        /// <b>Wrong field assigned to the validator "{0}" that validates the {1} "{2}". The field "{3}" does not exist in the expected {1} "{4}".</b>
        /// </summary>
        public static string ExceptionInvalidField
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionInvalidField"); }
        }

        /// <summary>
        /// <b>Wrong type assigned to the validator "{0}" that validates the {1} "{2}". The type "{3}" is required but the actual type is "{4}".</b>
        /// </summary>
        public static string ExceptionInvalidTargetType
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionInvalidTargetType"); }
        }


        /// <summary>
        /// <b>Cannot set message templates for hosting attributes if resource based template is set.</b>
        /// </summary>
        public static string ExceptionCannotSetResourceMessageTemplatesIfResourceTemplateIsSet
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionCannotSetResourceMessageTemplatesIfResourceTemplateIsSet"); }
        }


        /// <summary>
        /// <b>Cannot set message resource based template if template is set.</b>
        /// </summary>
        public static string ExceptionCannotSetResourceBasedMessageTemplatesIfTemplateIsSet
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionCannotSetResourceBasedMessageTemplatesIfTemplateIsSet"); }
        }

        #endregion

        #region ---------- ---------- ---------- ---------- ---------- ---------- ---------- ----------
        //EnterpriseLibraryResourceType_Values

        /// <summary>
        /// <b>Resource {0} contains incorrect format string '{1}' for date conversion.</b>
        /// </summary>
        public static string ExceptionInvalidDate
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionInvalidDate"); }
        }

        /// <summary>
        /// <b>The property to compare was not found on the current type.</b>.
        /// </summary>
        public static string ExceptionPropertyToCompareNotFound
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionPropertyToCompareNotFound"); }
        }

        /// <summary>
        /// <b>Upper bound cannot be null.</b>.
        /// </summary>
        public static string ExceptionUpperBoundNull
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionUpperBoundNull"); }
        }

        /// <summary>
        /// <b>Lower bound cannot be null.</b>.
        /// </summary>
        public static string ExceptionLowerBoundNull
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionLowerBoundNull"); }
        }

        /// <summary>
        /// <b>Upper bound cannot be lower than lower bound.</b>.
        /// </summary>
        public static string ExceptionUpperBoundLowerThanLowerBound
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionUpperBoundLowerThanLowerBound"); }
        }

        /// <summary>
        /// <b>Range bounds type must implement IComparable interface.</b>.
        /// </summary>
        public static string ExceptionBoundTypeNotIComparable
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionBoundTypeNotIComparable"); }
        }

        /// <summary>
        /// <b>Cannot convert bound value "{0}" to validation type ({1}).</b>.
        /// </summary>
        public static string ExceptionCannotConvertBound
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionCannotConvertBound"); }
        }

        /// <summary>
        /// <b>Self validation method {0} in type {1} should only take one parameter of the type ValidationResults</b>.
        /// </summary>
        public static string ExceptionSelfValidationMethodWithInvalidSignature
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionSelfValidationMethodWithInvalidSignature"); }
        }

        /// <summary>
        /// <b>Time ranges validator with ignore range options for both boundaries would always evaluate to true.</b>.
        /// </summary>
        public static string ExceptionCannotIgnoreBothBoundariesInRange
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionCannotIgnoreBothBoundariesInRange"); }
        }

        /// <summary>
        /// <b>Both bounds in range validator must be of the same type.</b>.
        /// </summary>
        public static string ExceptionTypeOfBoundsMustMatch
        {
            get { return ResourceBundleManager.GetString(Prefix + "ExceptionTypeOfBoundsMustMatch"); }
        }
        #endregion
    }
}
