/*
 * ScriptableObject asset that maps string keys to styles through two parallel lists and falls back
 * to a parent sheet for keys it lacks.
 */
using System.Collections.Generic;
using SRF;
using UnityEngine;

namespace SRF.UI
{
    [System.Serializable]
    public class StyleSheet : ScriptableObject
    {
        [SerializeField]
        public StyleSheet Parent;

        [SerializeField]
        private List<string> _keys = new List<string>();

        [SerializeField]
        private List<Style> _styles = new List<Style>();

        public Style GetStyle(string key, bool searchParent = true)
        {
            // Keys and styles match by index, so both lists must keep the same length and order;
            // for duplicate keys, IndexOf returns the first match.
            int index = _keys.IndexOf(key);

            if (index < 0)
            {
                if (searchParent && Parent != null)
                {
                    // Recursion climbs the parent chain until a sheet holds the key, or returns
                    // null once a sheet has no parent.
                    return Parent.GetStyle(key, searchParent: true);
                }

                return null;
            }

            return _styles[index];
        }
    }
}
