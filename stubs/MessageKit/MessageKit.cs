// Stand-in for prime31's MessageKit: observers of int message ids, with or without one argument.
using System;
using System.Collections.Generic;

namespace Prime31.MessageKit
{
    public static class MessageKit
    {
        private static readonly Dictionary<int, List<Action>> table = new Dictionary<int, List<Action>>();

        // The Clear of every MessageKit<T> in use.
        internal static readonly List<Action> typedClears = new List<Action>();

        public static void addObserver(int messageType, Action handler)
        {
            List<Action> list;
            if (!table.TryGetValue(messageType, out list))
            {
                list = new List<Action>();
                table.Add(messageType, list);
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public static void removeObserver(int messageType, Action handler)
        {
            List<Action> list;
            if (table.TryGetValue(messageType, out list))
            {
                list.Remove(handler);
            }
        }

        // Calls the observers in the order they were added; one removed during the post is skipped.
        public static void post(int messageType)
        {
            List<Action> list;
            if (!table.TryGetValue(messageType, out list))
            {
                return;
            }
            foreach (Action handler in list.ToArray())
            {
                if (list.Contains(handler))
                {
                    handler();
                }
            }
        }

        internal static void Clear()
        {
            table.Clear();
            foreach (Action clear in typedClears.ToArray())
            {
                clear();
            }
        }
    }

    public static class MessageKit<T>
    {
        private static readonly Dictionary<int, List<Action<T>>> table = new Dictionary<int, List<Action<T>>>();

        static MessageKit()
        {
            MessageKit.typedClears.Add(Clear);
        }

        public static void addObserver(int messageType, Action<T> handler)
        {
            List<Action<T>> list;
            if (!table.TryGetValue(messageType, out list))
            {
                list = new List<Action<T>>();
                table.Add(messageType, list);
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public static void removeObserver(int messageType, Action<T> handler)
        {
            List<Action<T>> list;
            if (table.TryGetValue(messageType, out list))
            {
                list.Remove(handler);
            }
        }

        public static void post(int messageType, T param)
        {
            List<Action<T>> list;
            if (!table.TryGetValue(messageType, out list))
            {
                return;
            }
            foreach (Action<T> handler in list.ToArray())
            {
                if (list.Contains(handler))
                {
                    handler(param);
                }
            }
        }

        internal static void Clear()
        {
            table.Clear();
        }
    }
}
