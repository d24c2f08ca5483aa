/*
 * Keeps a map from assembly IDs to IData objects. Entries are added or replaced, looked up untyped
 * or as a checked type, removed, or the whole map is swapped for a caller-supplied dictionary.
 */
using System;
using System.Collections.Generic;
using MellaRix;

namespace CAD2VR.DataModel
{
    public class DataConnector
    {
        private Dictionary<int, IData> map;


        public DataConnector()
        {
            map = new Dictionary<int, IData>();
        }

        /// <summary>
        /// Adding an ID that already exists overwrites its data instead of throwing.
        /// </summary>
        public void AddConnection(int assemblyId, IData data)
        {
            if (map.ContainsKey(assemblyId))
            {
                map[assemblyId] = data;
            }
            else
            {
                map.Add(assemblyId, data);
            }
        }

        /// <summary>
        /// An unknown ID also throws here, because the null lookup result is never of type T.
        /// </summary>
        public T GetData<T>(int assemblyId) where T : IData
        {
            var data = GetData(assemblyId);
            if (!(data is T))
            {
                throw new ArgumentException("data with id " + assemblyId + " is not of type " + typeof(T));
            }

            return (T)data;
        }

        public IData GetData(int assemblyId)
        {
            IData result;
            map.TryGetValue(assemblyId, out result);
            return result;
        }

        /// <summary>
        /// Stores the given dictionary reference itself, so later changes through either reference
        /// are shared.
        /// </summary>
        public void SetData(Dictionary<int, IData> data)
        {
            map = data;
        }
        
        public void RemoveData(int id)
        {
            if (map.ContainsKey(id))
            {
                map.Remove(id);
            }
        }
    }
}
