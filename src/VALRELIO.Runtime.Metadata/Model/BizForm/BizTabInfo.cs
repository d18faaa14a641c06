/*
 * Wraps a tab definition and exposes its name, caption and the name of the page view the tab
 * shows. BizRefView resolves that name on first use against the page of the owning tab view. It
 * wraps the view it finds as a grid or entity business view and copies the tab's caption into it,
 * with events paused on both the wrapper and the underlying view. It then subscribes, so later
 * caption map changes on the referenced view are copied back into the tab's caption. A successful
 * result is cached in _BizRefView; a later RefView change does not rebuild it.
 */
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.UI.TabView;
using System.ComponentModel;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public class BizTabInfo : ValueChangeNotifier, IBizTabInfo
    {
        private ITabInfo targetTab;

        public ITabInfo TargetTab
        {
            get
            {
                return targetTab;
            }
        }
        public BizTabInfo(ITabInfo tabInfo)
        {
            targetTab = tabInfo;
        }

        #region IBizTabInfo 成员

        public string Name
        {
            get
            {
                return targetTab.Name;
            }
            set
            {
                var oldValue = targetTab.Name;
                targetTab.Name = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Name", oldValue, value);
                }
            }
        }

        public IMultilingualField Text
        {
            get
            {
                return targetTab.Alias;
            }
            set
            {
                targetTab.Alias = value;
            }
        }

        /// <summary>
        /// A null here means the view has not been resolved yet. A failed lookup leaves it null, so
        /// the next read tries again.
        /// </summary>
        private BizPageViewInfo _BizRefView = null;
        public IBizPageViewInfo BizRefView
        {
            get
            {
                // Resolution is attempted only when nothing is cached, RefView holds a non-blank
                // name and Owner is set.
                if (_BizRefView == null && !string.IsNullOrWhiteSpace(RefView) && this.Owner != null)
                {
                    // The owner's owner is expected to be the tab view that holds this tab,
                    // because its BizPage gives access to the page's views.
                    var owner = this.Owner.Owner as IBizTabViewInfo;
                    IBaseView targetView = null;
                    // Contains is checked before the indexer, so an unknown view name leaves
                    // targetView null and the property returns null.
                    if (owner.BizPage.TargetPage.Views.Contains(RefView))
                    {
                        targetView = owner.BizPage.TargetPage.Views[RefView];
                    }

                    if (targetView != null)
                    {
                        // Only GridView and EntityView targets get a wrapper. Any other view type
                        // leaves _BizRefView null.
                        if (targetView.Type == ComponentType.GridView)
                        {
                            _BizRefView = new BizGridViewInfo(owner.BizPage, targetView);
                            // The caption copy runs with both the wrapper and the underlying view
                            // paused. The finally block resumes both even if Assign throws.
                            _BizRefView.BeginPauseEvent();
                            (targetView as IValueChangeNotifier).BeginPauseEvent();
                            try
                            {
                                _BizRefView.Text.Assign(this.Text);
                            }
                            finally
                            {
                                _BizRefView.EndPauseEvent();
                                (targetView as IValueChangeNotifier).EndPauseEvent();
                            }
                        }
                        else if (targetView.Type == ComponentType.EntityView)
                        {
                            _BizRefView = new BizEntityViewInfo(owner.BizPage, targetView);
                            _BizRefView.BeginPauseEvent();
                            (targetView as IValueChangeNotifier).BeginPauseEvent();
                            try
                            {
                                _BizRefView.Text.Assign(this.Text);
                            }
                            finally
                            {
                                _BizRefView.EndPauseEvent();
                                (targetView as IValueChangeNotifier).EndPauseEvent();
                            }
                        }

                        // The handlers are attached after the initial caption copy, so the
                        // handlers only see caption changes made after resolution.
                        if (_BizRefView != null)
                        {
                            _BizRefView.MapChanged += new MapChangedEventHandler(BizTabInfo_MapChanged);
                            _BizRefView.PropertyChanged += new PropertyChangedEventHandler(BizTabInfo_PropertyChanged);
                        }
                    }
                }
                return _BizRefView;
            }
        }

        void BizTabInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        void BizTabInfo_MapChanged(object sender, MapChangedEventArgs e)
        {
            // The referenced view raises MapChanged with its caption as the sender, and that
            // caption is copied into this tab's caption.
            this.Text.Assign(sender as IMultilingualField);
        }

        public string RefView
        {
            get
            {
                // The view name is kept on the tab's ViewRef, and BizRefView uses it as the key
                // into the page's view collection.
                return targetTab.ViewRef;
            }
            set
            {
                var oldValue = targetTab.ViewRef;
                targetTab.ViewRef = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("RefView", oldValue, value);
                }
            }
        }
        #endregion
    }
}
