// Stand-in for Unity's UnityEngine.Animator: no animation; floats and triggers are kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>Stand-in's own (not Unity API): the triggers set so far, oldest first.</summary>
        public readonly List<string> triggersSet = new List<string>();

        public void SetTrigger(string name) { triggersSet.Add(name); }
        public void SetFloat(string name, float value) { floats[name] = value; }
    }
}
