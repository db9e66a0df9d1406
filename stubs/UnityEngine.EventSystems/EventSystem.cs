// Stand-in for UnityEngine.EventSystems' EventSystem (the engine is not rebuilt here).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();

        // The first enabled event system, as in Unity.
        public static EventSystem current
        {
            get { systems.RemoveAll(s => s == null); return systems.Count > 0 ? systems[0] : null; }
        }

        protected virtual void OnEnable()
        {
            if (!systems.Contains(this)) systems.Add(this);
        }

        protected virtual void OnDisable()
        {
            systems.Remove(this);
        }
    }
}
