/*
 * A List<T> whose Add and AddRange record an Action name and raise ListChanged. Both hide rather
 * than override the base methods, so calls through a List<T> or IList<T> reference raise nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeviceCommon
{
    [Serializable]
    public class CustomList<T> : List<T> 
    {
        public string Action { get; set; }
        public event ListChangedEventHandler<T> ListChanged;

        private void DoQueueChangedEvent(T t)
        {
            //被订阅时立即触发事件
            if (ListChanged != null) ListChanged(this, t);
        }

        public new void Add(T t)
        {
            base.Add(t);
            Action = "Add";
            DoQueueChangedEvent(t);
        }

        public new void AddRange(IEnumerable<T> t)
        {
            base.AddRange(t);
            Action = "AddRange";
            // Carries only the first added item, or default(T) for an empty range, and fires even
            // when nothing was added.
            DoQueueChangedEvent(t.FirstOrDefault());
        }

    }
}
