/*
 * Keeps a registry of VirtualComponent objects keyed by a uint id, each built with the same
 * crawler callback that was given to the factory's constructor. Every new factory replaces the
 * static INSTANCE, so INSTANCE refers to the most recently built one. Create throws on an id that
 * is already taken and Get throws on an id that is missing, so callers must create before they
 * get. LogUnfinished prints the counters of every component whose finished flag is still false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Util = CAD2VR.CADImport.Util.Util;

namespace CAD2VR.CADImport.Conversion.Threaded.InternalContainers
{
    public class VComponentFactory
    {
        /// <summary>
        /// Each constructor call overwrites this, so it points at the last factory created.
        /// </summary>
        public static VComponentFactory INSTANCE;

        private Dictionary<uint, VirtualComponent> _componentDictionary;
        private ICrawlerCallback _facade;

        public VComponentFactory(ICrawlerCallback facade)
        {
            _componentDictionary = new Dictionary<uint, VirtualComponent>();
            _facade = facade;
            INSTANCE = this;
        }

        public void LogUnfinished()
        {
            foreach (var pair in _componentDictionary)
            {
                var vc = pair.Value;
                if (!vc.finished)
                    Debug.Log(vc.Name + " | " + vc.NumberOfBodies + " | " + vc.NumberOfNodes + " | " +
                              vc.NumberOfConversions);
            }
        }

        public VirtualComponent CreateVirtualComponent(uint id)
        {
            if (ComponentExists(id))
                throw new Exception("Component already created");
            // The id check above means a duplicate id raises the message exception rather than the
            // dictionary's own ArgumentException.
            _componentDictionary.Add(id, new VirtualComponent(_facade));
            return _componentDictionary[id];
        }

        public VirtualComponent GetVirtualComponent(uint id)
        {
            if (!ComponentExists(id))
                throw new Exception("Requested component doesn't exist");
            return _componentDictionary[id];
        }

        public bool ComponentExists(uint id)
        {
            return _componentDictionary.ContainsKey(id);
        }
    }
}
