/*
 * Finds ArborFSM graphs by name, either anywhere or on a given GameObject. Each method hands the
 * work to NodeGraph's generic finders with the type fixed to ArborFSM, so all matching rules live
 * there.
 */
using UnityEngine;

namespace Arbor
{
    public sealed class ArborFSM : ArborFSMInternal
    {
        public static ArborFSM FindFSM(string name)
        {
            return NodeGraph.FindGraph<ArborFSM>(name);
        }

        /// <summary>
        /// These overloads return an array from NodeGraph.FindGraphs, where the single-result ones
        /// call FindGraph.
        /// </summary>
        public static ArborFSM[] FindFSMs(string name)
        {
            return NodeGraph.FindGraphs<ArborFSM>(name);
        }

        public static ArborFSM FindFSM(GameObject gameObject, string name)
        {
            return NodeGraph.FindGraph<ArborFSM>(gameObject, name);
        }

        public static ArborFSM[] FindFSMs(GameObject gameObject, string name)
        {
            return NodeGraph.FindGraphs<ArborFSM>(gameObject, name);
        }
    }
}
