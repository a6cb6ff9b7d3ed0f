/*
 * Static publish-subscribe hub: listeners are stored per message string and called in registration
 * order when that message is sent. Registering returns an UnRegisterData token holding the same
 * string and delegate, which is what RemoveListenerEvent needs to drop the listener. The table is
 * static, so registrations persist until removed.
 */
using System.Collections.Generic;

namespace CR
{
    public static class MessageCenter
    {
        public delegate void ListenerEvent(object data, object sender);

        private static readonly Dictionary<string, List<ListenerEvent>> msgEventList =
            new Dictionary<string, List<ListenerEvent>>();

        public static UnRegisterData AddListenerEvent(string msg, ListenerEvent listenerEvent)
        {
            if (!msgEventList.ContainsKey(msg))
            {
                msgEventList.Add(msg, new List<ListenerEvent>());
            }

            // Duplicates are kept, so a delegate added twice runs twice per notice and needs two
            // removals.
            msgEventList[msg].Add(listenerEvent);
            return new UnRegisterData(msg, listenerEvent);
        }

        public static void RemoveListenerEvent(string msg, ListenerEvent listenerEvent)
        {
            if (msgEventList.ContainsKey(msg))
            {
                if (msgEventList[msg].Contains(listenerEvent))
                {
                    // List.Remove drops only the first matching delegate, compared by target and
                    // method.
                    msgEventList[msg].Remove(listenerEvent);
                }
            }
        }

        public static void SendNotice(string msg, object data = null, object sender = null)
        {
            // Messages with no registered listeners are ignored.
            if (msgEventList.ContainsKey(msg))
            {
                // Calls the listeners registered when the notice was sent.
                foreach (var listenerEvent in msgEventList[msg].ToArray())
                {
                    listenerEvent(data, sender);
                }
            }
        }
    }

    public class UnRegisterData
    {
        public UnRegisterData(string msg, MessageCenter.ListenerEvent listenerEvent)
        {
            this.msg = msg;
            this.listenerEvent = listenerEvent;
        }

        public string msg { get; private set; }
        public MessageCenter.ListenerEvent listenerEvent { get; private set; }
    }
}
