/*
 * Root metadata object of type Packages, serialized as "packages". It holds package items in an
 * unkeyed notifier list that the constructor creates with this root as owner and the member name
 * "multilangualFields".
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.Packages
{
	/// <summary>
	/// 包的定义元数据对象
	/// </summary>
	[RootMetadataObject("packages", RootObjectType.Packages)]
	#region XStreamAliasAttribute

	
	[XStreamAliasAttribute("packages")]
	#endregion

	public class PackagesInfo : AbstractRootMetadataObject, IPackagesInfo
	{
		/// <summary>
		/// 包成员表
		/// </summary>
		private NoKeyNotifierList<IPackageItemInfo> multilangualFields;
		public NoKeyNotifierList<IPackageItemInfo> MultilangualFields {
			get {
				return this.multilangualFields;
			}
		}
		/// <summary>
		/// Fixed value, so the reported type matches the RootMetadataObject attribute on the class.
		/// </summary>
		public override RootObjectType ObjectType {
			get {
				return RootObjectType.Packages;
			}
		}

		public PackagesInfo()
		{
			this.multilangualFields = new NoKeyNotifierList<IPackageItemInfo>(this, "multilangualFields");
		}

	}
}
