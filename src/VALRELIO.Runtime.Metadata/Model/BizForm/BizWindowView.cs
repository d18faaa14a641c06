/*
 * Wraps a window view that points by name to another view on the same page, and exposes that view
 * through its own business wrapper, built on first read. Changing RefView discards the built
 * wrapper so the next read resolves the new name.
 */
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.UI.WindowView;
using System;
using System.Linq;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    /// <summary>
    /// 窗口视图
    /// </summary>
    public class BizWindowView : BizPageViewInfo, IBizWindowView
    {
        public BizWindowView(BizPageInfo bizPage, IBaseView targetView)
            : base(bizPage, targetView)
        {
        }

        /// <summary>
        /// 引用视图名称
        /// </summary>
        public string RefView
        {
            // TargetView is cast with as, so a target that is not a WindowViewInfo makes this
            // throw NullReferenceException.
            get { return (TargetView as WindowViewInfo).ViewName; }
            set
            {
                string oldValue = (TargetView as WindowViewInfo).ViewName;
                (TargetView as WindowViewInfo).ViewName = value;
                // Cleared so BizRefView rebuilds for the new name on its next read.
                _BizRefView = null;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("RefView", oldValue, value);
                }
            }
        }

        /// <summary>
        /// 业务引用视图
        /// </summary>
        private BizPageViewInfo _BizRefView = null;

        public IBizPageViewInfo BizRefView
        {
            get
            {
                // Resolution needs a non-blank name and an Owner, otherwise null is returned; once
                // built, the wrapper is reused.
                if (_BizRefView == null && !string.IsNullOrWhiteSpace(RefView) && Owner != null)
                {
                    IBaseView baseRefView = null;
                    // Contains is checked first so a missing name leaves baseRefView null instead
                    // of indexing into the collection.
                    if (BizPage.TargetPage.Views.Contains(RefView))
                    {
                        baseRefView = BizPage.TargetPage.Views[RefView];
                    }
                    if (baseRefView != null)
                    {
                        // Only GridView and EntityView targets get a wrapper; for any other type
                        // the field stays null and each read retries the lookup.
                        if (baseRefView.Type == ComponentType.GridView)
                        {
                            _BizRefView = new BizGridViewInfo(BizPage, baseRefView);

                        }
                        else if (baseRefView.Type == ComponentType.EntityView)
                        {
                            _BizRefView = new BizEntityViewInfo(BizPage, baseRefView);
                        }
                    }
                }
                return _BizRefView;
            }
        }
    }
}
