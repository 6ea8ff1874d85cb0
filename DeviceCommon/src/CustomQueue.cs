/*
 * A Queue<T> whose Enqueue records the action name and then raises QueueChanged with the item,
 * which is already in the queue by then. Enqueue hides the base method, so a call through a
 * Queue<T> reference raises nothing, and Dequeue raises nothing either.
 */
using System;
using System.Collections.Generic;

namespace DeviceCommon
{
    /// <summary>
    /// 自定义队列泛型集合Queue扩展类，改写入队操作，使队列<see cref="Queue{T}"/>改变时，触发自定义事件处理相应的动作
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    public class CustomQueue<T> : Queue<T>
    {
        /// <summary>
        /// 操作名称
        /// </summary>
        public string Action { get; set; }
        public event QueueChangedEventHandler<T> QueueChanged;

        private void DoQueueChangedEvent(T t)
        {
            //被订阅时立即触发事件
            if (QueueChanged != null) QueueChanged(this, t);
        }

        public new void Enqueue(T t)
        {
            base.Enqueue(t);
            Action = "Enqueue";
            DoQueueChangedEvent(t);
        }

    }
}
