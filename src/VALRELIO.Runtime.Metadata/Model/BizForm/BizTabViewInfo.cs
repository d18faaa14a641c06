/*
 * Wraps a tab view for the business form layer, exposing its tab position, active tab index and a
 * list of wrapped tabs. Position and index are read from and written to the view's property bag on
 * each access and cached in fields that the setters report as old values. The tab list is built on
 * first access by wrapping each underlying tab in BizTabInfo while list events are paused. No
 * ListChanged handler is attached to that list.
 */
using System;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Runtime.Metadata.Model.UI.TabView;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public class BizTabViewInfo : BizPageViewInfo, IBizTabViewInfo
    {
        private ITabViewInfo targetTabView;
        public BizTabViewInfo(BizPageInfo bizPage, IBaseView targetView) : base(bizPage, targetView)
        {
            targetTabView = targetView as ITabViewInfo;
        }

        private TabPosition tabPosition;
        public TabPosition TabPosition
        {
            get
            {
                // The stored value is turned into a string and parsed by Enum.Parse. Enum.Parse
                // accepts an enum member name or a numeric string and throws ArgumentException for
                // any other text.
                string value = targetTabView.Properties["TabPosition"].Value.ToString();
                tabPosition = (TabPosition)Enum.Parse(typeof(TabPosition), value);
                return tabPosition;
            }
            set
            {
                // The old value is the one cached by the last getter read, and it is the enum
                // default if the getter has not run yet.
                var oldValue = tabPosition;
                targetTabView.Properties["TabPosition"].Value = value; 
                if (NotifyEnabled)
                {
                    OnPropertyChanged("TabPosition", oldValue, value);
                }
            }
        }

        private int activeTabIndex;
        public int ActiveTabIndex
        {
            get
            {
                // The bag holds a zero-based index and this property exposes it one-based. For
                // example, a stored 0 reads as 1, and setting 3 stores 2.
                activeTabIndex = (Convert.ToInt32(targetTabView.Properties["ActiveTabIndex"].Value) + 1);
                return activeTabIndex;
            }
            set
            {
                var oldValue = activeTabIndex;
                targetTabView.Properties["ActiveTabIndex"].Value = value - 1;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("ActiveTabIndex", oldValue, value);
                }
            }
        }

        private NoKeyNotifierList<IBizTabInfo> tabs;
        public NoKeyNotifierList<IBizTabInfo> Tabs
        {
            get
            {
                if (tabs == null)
                {
                    // This is double-checked locking on this instance, so concurrent first reads
                    // build the tab list only once.
                    lock (this)
                    {
                        if (tabs == null)
                        {
                            InitBizTabs();
                        }
                    }
                }
                return tabs;
            }
        }

        private void InitBizTabs()
        {
            tabs = new NoKeyNotifierList<IBizTabInfo>(this, "tabs");

            try
            {
                tabs.BeginPauseEvent();
                foreach (ITabInfo targetTab in targetTabView.Tabs)
                {
                    IBizTabInfo bizTab = new BizTabInfo(targetTab);
                    tabs.Add(bizTab);
                }
            }
            finally
            {
                // The finally block resumes list events even if wrapping a tab throws.
                tabs.EndPauseEvent();
            }
        }
    }
}
