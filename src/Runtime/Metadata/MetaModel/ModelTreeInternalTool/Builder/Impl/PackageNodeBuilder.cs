/*
 * Turns a package item into a "Package" node at the PackageItem level and copies its alias and
 * extension data, after passing the item through an optional include or exclude filter. When a
 * parent is given, Build attaches the new node under it and returns the parent rather than the new
 * node. Without a parent it returns the new node. A null or rejected item yields null.
 */
using VALRELIO.Runtime.Metadata.ModelTree.Config;
using VALRELIO.Runtime.Metadata.Model.Packages;

namespace VALRELIO.Runtime.Metadata.ModelTree.Builder.Impl
{
    class PackageNodeBuilder
    {
        private PackageNodeFilter _packageConfig;

        public PackageNodeBuilder(PackageNodeFilter packageFilter)
        {
            this._packageConfig = packageFilter;
        }

        public ModelTreeNode Build(IPackageItemInfo packageItem, ModelTreeNode parentNode)
        {
            //这里Filter对于Mode为Include的只是去掉子节点，并不是这个节点本身的意思，这是程序的约定
            //是否接受这个包，根据外部的版本过滤条件、排除条件、
            if (packageItem == null || !Accept(packageItem))
            {
                return null;
            }
            var currentNode = new ModelTreeNode("Package", NodeLevel.PackageItem,
                                                packageItem.FullName, packageItem.Name);
            if (packageItem.Alias != null)
            {
                currentNode.Alias.Assign(packageItem.Alias);
            }
            if(packageItem.ExtData != null)
            {
                currentNode.ExtData.Assign(packageItem.ExtData);
            }
            
            if (parentNode != null)
            {
                parentNode.AddChild(currentNode);
                currentNode = parentNode;
            }
            return currentNode;

        }

        internal bool Accept(IPackageItemInfo packageItem)
        {
            // With no filter configured, every package is accepted.
            if (this._packageConfig != null && this._packageConfig.Filter != null)
            {
                bool isMatch = this._packageConfig.Filter.Match(packageItem);
                // Exclude inverts the match, so matching packages are dropped; every other action
                // type keeps only matching packages. For example, a filter that matches package A,
                // used with Exclude, rejects A and accepts B.
                if (this._packageConfig.ActionType == Config.Filter.Impl.ActionType.Exclude)
                {
                    return !isMatch;
                }
                else
                {
                    return isMatch;
                }
            }
            return true;
        }
    }
}
