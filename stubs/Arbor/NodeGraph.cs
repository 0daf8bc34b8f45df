// Stand-in for Arbor's graph base: NodeGraph (graphs found by name) and NodeBehaviour.
using System.Collections.Generic;
using UnityEngine;

namespace Arbor
{
    /// <summary>
    /// A graph component identified by graphName; the lookups search the live (active) graphs.
    /// </summary>
    public class NodeGraph : MonoBehaviour
    {
        public string graphName;

        public static T FindGraph<T>(string name) where T : NodeGraph
        {
            return First(Object.FindObjectsOfType<T>(), name);
        }

        public static T[] FindGraphs<T>(string name) where T : NodeGraph
        {
            return All(Object.FindObjectsOfType<T>(), name);
        }

        // The GameObject forms search that object and its children.
        public static T FindGraph<T>(GameObject gameObject, string name) where T : NodeGraph
        {
            return gameObject ? First(gameObject.GetComponentsInChildren<T>(), name) : null;
        }

        public static T[] FindGraphs<T>(GameObject gameObject, string name) where T : NodeGraph
        {
            return gameObject ? All(gameObject.GetComponentsInChildren<T>(), name) : new T[0];
        }

        static T First<T>(T[] graphs, string name) where T : NodeGraph
        {
            foreach (var graph in graphs)
            {
                if (graph && graph.graphName == name)
                {
                    return graph;
                }
            }
            return null;
        }

        static T[] All<T>(T[] graphs, string name) where T : NodeGraph
        {
            var found = new List<T>();
            foreach (var graph in graphs)
            {
                if (graph && graph.graphName == name)
                {
                    found.Add(graph);
                }
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// A behaviour component that belongs to a node of a graph on the same GameObject.
    /// </summary>
    public class NodeBehaviour : MonoBehaviour
    {
        [SerializeField, HideInInspector]
        NodeGraph _NodeGraph;

        public NodeGraph nodeGraph
        {
            get { return _NodeGraph; }
            internal set { _NodeGraph = value; }
        }
    }
}
