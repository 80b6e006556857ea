using System;
using System.Collections.Generic;
using C2Common;

namespace C2HtmlEditor.Common
{
    /// <summary>
    /// The editor's command buses, one per id: the editor's own (ID_EDITOR) and one for each view
    /// that keeps its commands apart. A bus is made the first time its id is asked for.
    /// </summary>
    public class CCommandDispatchers
    {
        public const string ID_EDITOR = "Editor";

        private static readonly CCommandDispatchers s_instance = new CCommandDispatchers();

        private readonly Dictionary<string, CCommandDispatcher> m_dispatchers =
            new Dictionary<string, CCommandDispatcher>(StringComparer.OrdinalIgnoreCase);

        public static CCommandDispatchers Instance
        {
            get { return s_instance; }
        }

        public CCommandDispatcher Editor
        {
            get { return this[ID_EDITOR]; }
        }

        public CCommandDispatcher this[string strId]
        {
            get
            {
                lock (m_dispatchers)
                {
                    CCommandDispatcher dispatcher;
                    if (!m_dispatchers.TryGetValue(strId, out dispatcher))
                    {
                        dispatcher = new CCommandDispatcher();
                        m_dispatchers.Add(strId, dispatcher);
                    }
                    return dispatcher;
                }
            }
        }
    }

    /// <summary>
    /// One command bus: a command sent is handed to every subscriber, in subscription order.
    /// </summary>
    public class CCommandDispatcher
    {
        public event C2Common.Action<object, ICmd> OnCommandReceived;

        public void SendCommand(object sender, ICmd cmd)
        {
            C2Common.Action<object, ICmd> handler = OnCommandReceived;
            if (handler != null)
            {
                handler(sender, cmd);
            }
        }
    }
}
