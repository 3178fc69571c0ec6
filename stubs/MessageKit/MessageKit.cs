// Stand-in for prime31's MessageKit: observers of int message ids, with or without one argument.
using System;
using System.Collections.Generic;

namespace Prime31.MessageKit
{
    // The observers of each message id, for MessageKit and MessageKit<T>.
    internal sealed class ObserverTable<D> where D : Delegate
    {
        private readonly Dictionary<int, List<D>> table = new Dictionary<int, List<D>>();

        public void Add(int messageType, D handler)
        {
            List<D> list;
            if (!table.TryGetValue(messageType, out list))
            {
                list = new List<D>();
                table.Add(messageType, list);
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public void Remove(int messageType, D handler)
        {
            List<D> list;
            if (table.TryGetValue(messageType, out list))
            {
                list.Remove(handler);
            }
        }

        // Calls the observers in the order they were added; one removed during the post is skipped.
        public void Post(int messageType, Action<D> call)
        {
            List<D> list;
            if (!table.TryGetValue(messageType, out list))
            {
                return;
            }
            foreach (D handler in list.ToArray())
            {
                if (list.Contains(handler))
                {
                    call(handler);
                }
            }
        }

        public void Clear()
        {
            table.Clear();
        }
    }

    public static class MessageKit
    {
        private static readonly ObserverTable<Action> observers = new ObserverTable<Action>();

        // The Clear of every MessageKit<T> in use.
        internal static readonly List<Action> typedClears = new List<Action>();

        public static void addObserver(int messageType, Action handler)
        {
            observers.Add(messageType, handler);
        }

        public static void removeObserver(int messageType, Action handler)
        {
            observers.Remove(messageType, handler);
        }

        public static void post(int messageType)
        {
            observers.Post(messageType, handler => handler());
        }

        internal static void Clear()
        {
            observers.Clear();
            foreach (Action clear in typedClears.ToArray())
            {
                clear();
            }
        }
    }

    public static class MessageKit<T>
    {
        private static readonly ObserverTable<Action<T>> observers = new ObserverTable<Action<T>>();

        static MessageKit()
        {
            MessageKit.typedClears.Add(observers.Clear);
        }

        public static void addObserver(int messageType, Action<T> handler)
        {
            observers.Add(messageType, handler);
        }

        public static void removeObserver(int messageType, Action<T> handler)
        {
            observers.Remove(messageType, handler);
        }

        public static void post(int messageType, T param)
        {
            observers.Post(messageType, handler => handler(param));
        }
    }
}
