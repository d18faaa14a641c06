/*
 * Base class that gives metadata objects change notification bubbling up an ownership chain. Each
 * object keeps an owner (another notifier or an owning list) and a member name. The Fire methods
 * pass every property-changing, property-changed, list and map event to the owner first and then
 * raise the object's own event, so handlers on the root see changes from any descendant, with the
 * original sender kept. The On methods build the arguments and drop no-op changes, the list hooks
 * keep the owner current, and ObjectPath turns the chain into a path string.
 */
using System;
using System.Text;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.Listener
{
    /// <summary>
    /// <see cref="ValueChangeNotifier"/>/<see cref="IValueChangeNotifier"/>基类。实现属性变化通知机制。
    /// </summary>
    /// <remarks>不能使用[Serializable], 因为<b>ProcessingFlagInfo.ProcessingName</b>属性会包含ExtenedChangeNotifier对象，
    /// ExtendedChangeNotifier由于包含事件将会导致反序列化：找不到对应的事件处理方法。</remarks>
    public abstract class ValueChangeNotifier : System.ComponentModel.INotifyPropertyChanged, IValueChangeNotifier, IOwnerAware, IListAware
    {
        #region Fields
        /// <summary>
        /// Holds either another notifier or an INotifierList; NotifyEnabled, the Fire methods and
        /// ObjectPath all branch on which of the two it is.
        /// </summary>
        [XStreamOmitField]
        protected IOwnerAware owner;

        [XStreamOmitField]
        protected string memberName;

        /// <summary>
        /// 是否触发任何通知属性变化事件，true：触发；false：不触发
        /// </summary>
        [XStreamOmitField]
        private bool defaultNotifyEnabled;

        /// <summary>
        /// 暂停事件的发送（不触发任何事件）
        /// </summary>
        [XStreamOmitField]
        private bool pauseEvent;
        #endregion

        #region Methods
        /// <summary>
        /// 暂停当前对象所有属性改变通知事件及当前对象所拥有的子对象
        /// </summary>
        /// <remarks>暂停当前对象所有属性改变通知事件及当前对象所拥有的子对象</remarks>
        public void BeginPauseEvent()
        {
            // Sets a plain flag rather than a counter, so after two Begin calls the first
            // EndPauseEvent resumes. Descendants reached through notifier owners also report
            // disabled, but the Fire and On methods here never read NotifyEnabled.
            this.pauseEvent = true;
        }

        /// <summary>
        /// 恢复(开启)当前对象所有属性改变通知事件及当前对象所拥有的子对象
        /// </summary>
        /// <remarks>恢复(开启)当前对象所有属性改变通知事件及当前对象所拥有的子对象</remarks>
        public void EndPauseEvent()
        {
            this.pauseEvent = false;
        }

        public bool IsPauseEvent
        {
            get { return pauseEvent; }
        } 
        #endregion

        #region IValueChangeNotifier Members
        /// <summary>
        /// 获取或设置当前数据对象NotifyEnabled。获取“当前对象”是否触发任何通知属性变化事件；当前对象是否发送属性更改通知；当前对象是否发送列表更改通知。
        /// </summary>
        /// <value>Value type is bool.</value>
        /// <returns>“当前对象”是否触发任何通知属性变化事件，True：触发；false：不触发
        /// ，如果当前对象没有所属对象，则使用<see cref="DefaultNotifyEnabled"/>值。</returns>
        /// <remarks>using this property to determine whether entity has availed.</remarks>
        public virtual bool NotifyEnabled
        {
            get
            {
                // Pause wins over everything else. Otherwise an object with a notifier owner
                // defers entirely to that owner, so DefaultNotifyEnabled matters only at the root,
                // and its backing field starts false. Example: root true and child false gives the
                // child true; pausing the root makes both report false.
                if (pauseEvent)
                    return false;
                if (this.Owner != null && this.Owner is IValueChangeNotifier)
                    return ((IValueChangeNotifier)(this.Owner)).NotifyEnabled;

                return this.DefaultNotifyEnabled;
            }
        }

        /// <summary>
        /// 获取或设置值类型为boolean的DefaultNotifyEnabled。获取或设置“是否触发任何通知属性变化事件”；当前对象是否发送属性更改通知；当前对象是否发送列表更改通知。
        /// </summary>
        /// <value>Value type is bool.</value>
        /// <returns>如果“返回True”“当前对象”将触发任何通知属性变化事件：触发属性A；当对象所拥有的值类型是列表时，
        /// 触发列表的增、删、改、清空、排序等动作；当对象所拥有的值类型是映射集时，触发映射集的增、删、改、清空等动作。
        /// 如果设置”“当前对象是否发送属性更改通知”和”当前对象是否发送列表更改通知”。
        /// 属性触发通知事件：1)“属性修改前”事件；2)“属性修改后”事件。
        /// 列表触发通知事件：“列表修改后”事件。
        /// </returns>
        /// <remarks>using this property to set whether entity has availed.</remarks>
        public bool DefaultNotifyEnabled
        {
            get { return this.defaultNotifyEnabled; }
            set { this.defaultNotifyEnabled = value; }
        }
        #endregion

        #region Entity attribute changing

        [field: NonSerialized]
        public event PropertyChangingHandler PropertyChanging;

        public virtual void FirePropertyChanging(object sender, PropertyChangingArgs e)
        {
            // Bubbles up before raising locally, so the topmost ancestor's handlers run first and
            // this object's handlers run last, all with the original sender.
            if (this.Owner != null && this.Owner is IValueChangeNotifier)
                ((IValueChangeNotifier)this.Owner).FirePropertyChanging(sender, e);
            if (this.PropertyChanging != null)
                this.PropertyChanging(sender, e);
        }

        protected virtual void OnPropertyChanging(string propertyName, object oldValue, object newValue, out bool cancel)
        {
            // Values that are equal under object.Equals (null equals null) set cancel to true and
            // raise nothing, the same result as a handler veto.
            if (object.Equals(oldValue, newValue))
            {
                cancel = true;
                return;
            }

            PropertyChangingArgs args = new PropertyChangingArgs(propertyName, oldValue, newValue);
            this.FirePropertyChanging(this, args);
            // Read after every handler up the chain has run, so any single handler setting Cancel
            // vetoes the change.
            cancel = args.Cancel;
        }
        #endregion

        #region Entity attribute changed
        [field: NonSerialized]
        public event PropertyChangedHandler MetadataPropertyChanged;

        public void FirePropertyChanged(object sender, PropertyChangedArgs e)
        {
            if (this.Owner != null && this.Owner is IValueChangeNotifier)
                ((IValueChangeNotifier)this.Owner).FirePropertyChanged(sender, e);
            if (this.MetadataPropertyChanged != null)
                this.MetadataPropertyChanged(sender, e);
        }

        protected void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            if (object.Equals(oldValue, newValue))
                return;

            // Only this metadata event bubbles to owners. The standard PropertyChanged event is
            // raised on this object alone, and only when the name matches a public property of the
            // runtime type, so synthetic names reach metadata listeners only.
            this.FirePropertyChanged(this, new PropertyChangedArgs(propertyName, oldValue, newValue));

            if (this.PropertyChanged != null && this.GetType().GetProperty(propertyName) != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        
        #region List item changed
        [field: NonSerialized]
        public event ListChangedEventHandler ListChanged;

        public void FireListChanged(object sender, ListChangedEventArgs e)
        {
            if (this.Owner != null && this.Owner is IValueChangeNotifier)
                ((IValueChangeNotifier)this.Owner).FireListChanged(sender, e);
            if (this.ListChanged != null)
                this.ListChanged(sender, e);
        }

        protected void OnListChanged(ActionType actionType, int index, object oldValue, object newValue)
        {
            // No equality check is made here, so a list action is always reported even when its
            // old and new values match.
            this.FireListChanged(this, new ListChangedEventArgs(actionType, index, oldValue, newValue));
        }
        #endregion

        #region Map item changed
        [field: NonSerialized]
        public event MapChangedEventHandler MapChanged;

        public void FireMapChanged(object sender, MapChangedEventArgs e)
        {
            if (this.Owner != null && this.Owner is IValueChangeNotifier)
                ((IValueChangeNotifier)this.Owner).FireMapChanged(sender, e);
            if (this.MapChanged != null)
                this.MapChanged(sender, e);
        }

        protected void OnMapChanged(ActionType actionType, object key, object oldValue, object newValue)
        {
            // Equal old and new values suppress the event; for example, an action whose old and
            // new values are both null is not reported.
            if (object.Equals(oldValue, newValue))
                return;

            this.FireMapChanged(this, new MapChangedEventArgs(actionType, key, oldValue, newValue));
        }
        #endregion

        #region Owner state
        /// <summary>
        /// 获取或设置Owner。确定“当前元数据模型/对象标记接口”—Maker Interface
        /// </summary>
        /// <value>Value type is <see cref="IOwnerAware"/>.</value>
        /// <remarks>using this property to add current entity to changing notify manager and drop current entity from changing
        /// notify manager.</remarks>
        public IOwnerAware Owner
        {
            get
            {
                return this.owner;
            }
            set
            {
                this.owner = value;
            }
        }

        /// <summary>
        /// 获取或设置MemberName
        /// </summary>
        /// <value>Value type is string.</value>
        /// <remarks>using this property to get entity name.</remarks>
        public string MemberName
        {
            get
            {
                return this.memberName;
            }
            set
            {
                this.memberName = value;
            }
        }

        /// <summary>
        /// 获取或设置ObjectPath。<see cref="ObjectPath"/>
        /// </summary>
        /// <value>Value type is string.</value>
        /// <remarks>using this property to set entity object path.</remarks>
        public virtual string ObjectPath
        {
            get
            {
                IOwnerAware bindable = (IOwnerAware)this;
                StringBuilder result = new StringBuilder(200);
                // Built recursively from the owner's ObjectPath, so the result spells out the
                // chain from the root.
                if (bindable.Owner != null)
                    result.Append(bindable.Owner.ObjectPath);

                INotifierList list = this.owner as INotifierList;
                if (list != null)
                {
                    // Inside a list, an element is addressed by Name when it is a metadata object
                    // in a metadata list, by Key when it is an extend data item in an extend data
                    // list, and by position otherwise. With list path P this gives P["ID"] or
                    // P[2].
                    if (list is IMetadataList && this is IMetadataObject)
                    {
                        string key = ((IMetadataObject)this).Name;
                        result.Append('[').Append('"').Append(key).Append('"').Append(']');
                    }
                    else if (list is IExtendDataList && this is IExtendDataItem)
                    {
                        string key = ((IExtendDataItem)this).Key;
                        result.Append('[').Append('"').Append(key).Append('"').Append(']');
                    }
                    else
                    {
                        // The cast assumes the owning list also implements IList; an object not
                        // found in it gets index -1.
                        int index = ((System.Collections.IList)list).IndexOf(this);
                        result.Append('[').Append(index).Append(']');
                    }
                }
                else
                {
                    // Outside a list, a slash separates the owner's path from MemberName unless
                    // one is already there. Owner path Root and member Columns give Root/Columns;
                    // a root object yields just its MemberName, or an empty string when that is
                    // null.
                    if (result.Length > 0 && result[result.Length - 1] != '/')
                        result.Append('/');

                    result.Append(bindable.MemberName);
                }

                return result.ToString();
            }
        }

        /// <summary>
        /// 当有一个成员(“当前元数据模型”或“当前成员对象”)被添加到“成员列表”时引发该事件
        /// </summary>
        /// <param name="list">被添加到的对象列表</param>
        void IListAware.OnAdded(INotifierList list)
        {
            INotifierList ownerList = this.owner as INotifierList;

            // An object moving from another list first removes itself from that list, while an
            // owner that was not a list is simply replaced. Assigning the new owner after the
            // removal keeps any owner reset during Remove from clearing it.
            if (!Object.ReferenceEquals(ownerList, list))
            {
                if (ownerList != null)
                    ((System.Collections.IList)ownerList).Remove(this);
            }

            this.owner = list;
        }

        /// <summary>
        /// 当有一个成员(“当前元数据模型”或“当前成员对象”)被从“成员列表”中移除时引发该事件
        /// </summary>
        /// <param name="list">从哪一个对象列表中被删除</param>
        void IListAware.OnRemoved(INotifierList list)
        {
            // Clears the owner whatever list is passed, but leaves MemberName unchanged.
            this.owner = null;
        }

        /// <summary>
        /// 当一个元数据对象属性发生变化时引发该事件，设置Owner状态
        /// </summary>
        /// <param name="oldValue">旧属性Value值</param>
        /// <param name="newValue">新属性Value值</param>
        /// <param name="memberName">属性名称</param>
        protected virtual void OnOwnerAwareFieldChanged(IOwnerAware oldValue, IOwnerAware newValue, string memberName)
        {
            // Detach runs before attach, so when old and new are the same instance it ends up
            // attached under the new member name rather than left without an owner.
            if (oldValue != null)
            {
                oldValue.Owner = null;
                oldValue.MemberName = null;
            }
            if (newValue != null)
            {
                newValue.Owner = this;
                newValue.MemberName = memberName;
            }
        }
        #endregion

        #region old
        /// <summary>
        /// Raised only from OnPropertyChanged and never bubbled to owners.
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
