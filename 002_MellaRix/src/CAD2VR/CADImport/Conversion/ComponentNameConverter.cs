/*
 * Builds a component's display name: instance "Bolt1" with name "Bolt" gives "Bolt1 (Bolt)"; an
 * empty name yields the instance name; an equal or empty instance name yields the name.
 */
using LorneNex;
using UnityEngine;

namespace CAD2VR.CADImport.Conversion
{
    public class ComponentNameConverter
    {
        public string Convert(IDtk_Component component)
        {
            string instanceName = component.InstanceName();
            string name = component.Name();

            if (name.Length == 0)
                return instanceName;
            if (instanceName != name && instanceName.Length > 0)
                return instanceName + " (" + name + ")";

            return name;
        }
    }
}
