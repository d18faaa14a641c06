/*
 * One package member, serialized as "packageItem", with a required FullName. Name is redeclared
 * here without validator attributes.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Packages
{
	#region XStreamAliasAttribute

	
	[XStreamAliasAttribute("packageItem")]
	#endregion

	public class PackageItemInfo : AbstractMetadataObject, IPackageItemInfo
	{
		[NotNullOrEmptyValidator]
		public string FullName {
			get {
				return this._fullName;
			}
			set {
				this._fullName = value;
			}
		}
		private string _fullName;
		#region Name
		public new string Name {
			get {
				return base.Name;
			}
			set {
				base.Name = value;
			}
		}
		#endregion

	}
}
