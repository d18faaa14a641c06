using System;

namespace VALRELIO.Runtime.Metadata.Listener
{
    /// <summary>
    /// 列表或字典事件通知类型
    /// </summary>
	public enum ActionType
	{
        /// <summary>
        /// 添加
        /// </summary>
		Add,
        /// <summary>
        /// 移除
        /// </summary>
        Remove,
        /// <summary>
        /// 替换
        /// </summary>
        Replace
	}

	/// <summary>
	/// 值改变消息通知功能
	/// </summary>
    public interface IValueChangeNotifier
	{

        /// <summary>
        /// 开始临时性地组织引发关于当前对象以下的，所有其它的新改变的事件
        /// </summary>
        void BeginPauseEvent();


        /// <summary>
        /// 恢复事件通知
        /// </summary>
        void EndPauseEvent();
        

        /// <summary>
        /// 通知是否已经被禁止，此标志值独立于暂停通知事件功能
        /// </summary>
	    bool NotifyEnabled { get; }

        /// <summary>
        /// 属性发生改变前事件
        /// </summary>
		event PropertyChangingHandler PropertyChanging;

        /// <summary>
        /// 属性发生改变前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		void FirePropertyChanging(Object sender, PropertyChangingArgs e);


        /// <summary>
        /// 属性发生改变后
        /// </summary>
       event PropertyChangedHandler MetadataPropertyChanged;


        /// <param name="sender"></param>
        /// <param name="e"></param>
		void FirePropertyChanged(Object sender, PropertyChangedArgs e );


        /// <summary>
        /// 列表内容发生改变
        /// </summary>
        event ListChangedEventHandler ListChanged;


        /// <summary>
        /// 标记列表改变通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FireListChanged(Object sender, ListChangedEventArgs e );


        /// <summary>
        /// 字典内容发生改变后
        /// </summary>
		event MapChangedEventHandler MapChanged;


		void FireMapChanged( Object sender, MapChangedEventArgs e );
	}


    /// <summary>
    /// 列表或字典改变
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ListChangedEventHandler( Object sender, ListChangedEventArgs e );

    /// <summary>
    /// 字典改变
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void MapChangedEventHandler( Object sender, MapChangedEventArgs e );

    /// <summary>
    /// 属性改变通知
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void PropertyChangedHandler( Object sender, PropertyChangedArgs args );

    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void PropertyChangingHandler(Object sender, PropertyChangingArgs args);
}
