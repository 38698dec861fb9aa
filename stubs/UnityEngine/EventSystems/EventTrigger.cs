// Stand-in for Unity's UnityEngine.EventSystems.EventTrigger: entries whose callbacks Host.Press runs.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public TriggerEvent callback = new TriggerEvent();
        }

        /// <summary>
        /// Null until set; Unity's getter creates an empty list.
        /// </summary>
        public List<Entry> triggers;
    }
}
