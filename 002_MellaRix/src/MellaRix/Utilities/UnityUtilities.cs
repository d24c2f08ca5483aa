/*
 * Transform and GameObject extension helpers. IsFacing tests whether one transform points toward
 * another. GetComponentList maps each object in a list to its component of a given type. The
 * interface lookups fetch every MonoBehaviour on an object, its children or its parents and keep
 * those that implement T. FindInterfaces does that filtering and keeps Unity's order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Utilities
{
    static class UnityUtilities
    {
        internal static bool IsFacing(this Transform a, Transform b, float minAllowedDotProduct = 0.8f)
        {
            // Compares the unit direction from a to b with a.forward. The default 0.8 allows about
            // 36.9 degrees either side. When both positions are equal the direction is zero and
            // the result is false.
            return Vector3.Dot((b.position - a.position).normalized, a.forward) > minAllowedDotProduct;
        }
        
        internal static List<TResult> GetComponentList<TResult>(this List<GameObject> objectList)
        {
            // The result has one entry per input object, in the same order, so indexes line up
            // with the input list.
            List<TResult> componentList = new List<TResult>(objectList.Count);
            for (int i = 0; i < objectList.Count; i++)
            {
                componentList.Add(objectList[i].GetComponent<TResult>());
            }
            return componentList;
        }
        internal static List<TResult> GetComponentList<TResult>(this List<Component> componentList)
        {
            List<TResult> componentList2 = new List<TResult>(componentList.Count);
            for (int i = 0; i < componentList.Count; i++)
            {
                componentList2.Add(componentList[i].GetComponent<TResult>());
            }
            return componentList2;
        }
        
        internal static T GetInterface<T>(this GameObject component)
        {
            return component.GetComponent<T>();
        }

        /// <summary>
        /// Returns every MonoBehaviour on this object that implements T, or an empty array when
        /// none does.
        /// </summary>
        internal static MonoBehaviour[] GetInterfaces<T>(this GameObject component)
        {
            return FindInterfaces<T>(component.GetComponents<MonoBehaviour>());
        }
        
        /// <summary>
        /// GetComponentsInChildren includes the object itself and, without the flag, skips inactive
        /// children; the first match in Unity's order is returned, or null.
        /// </summary>
        internal static MonoBehaviour GetInterfaceInChildren<T>(this GameObject component)
        {
            MonoBehaviour[] found = FindInterfaces<T>(component.GetComponentsInChildren<MonoBehaviour>());
            return found.Length > 0 ? found[0] : null;
        }

        internal static MonoBehaviour GetInterfaceInChildren<T>(this GameObject component, bool includeInactive)
        {
            MonoBehaviour[] found = FindInterfaces<T>(component.GetComponentsInChildren<MonoBehaviour>(includeInactive));
            return found.Length > 0 ? found[0] : null;
        }
        
        internal static MonoBehaviour[] GetInterfacesInChildren<T>(this GameObject component)
        {
            return FindInterfaces<T>(component.GetComponentsInChildren<MonoBehaviour>());
        }

        internal static MonoBehaviour[] GetInterfacesInChildren<T>(this GameObject component, bool includeInactive)
        {
            return FindInterfaces<T>(component.GetComponentsInChildren<MonoBehaviour>(includeInactive));
        }

        /// <summary>
        /// GetComponentsInParent also checks the object itself before its ancestors, so a match on
        /// the object wins.
        /// </summary>
        internal static MonoBehaviour GetInterfaceInParent<T>(this GameObject component)
        {
            MonoBehaviour[] found = FindInterfaces<T>(component.GetComponentsInParent<MonoBehaviour>());
            return found.Length > 0 ? found[0] : null;
        }

        internal static MonoBehaviour GetInterfaceInParent<T>(this GameObject component, bool includeInactive)
        {
            MonoBehaviour[] found = FindInterfaces<T>(component.GetComponentsInParent<MonoBehaviour>(includeInactive));
            return found.Length > 0 ? found[0] : null;
        }

        internal static MonoBehaviour[] GetInterfacesInParents<T>(this GameObject component)
        {
            return FindInterfaces<T>(component.GetComponentsInParent<MonoBehaviour>());
        }

        internal static MonoBehaviour[] GetInterfacesInParents<T>(this GameObject component, bool includeInactive)
        {
            return FindInterfaces<T>(component.GetComponentsInParent<MonoBehaviour>(includeInactive));
        }
        
        /// <summary>
        /// Keeps the behaviours for which the is T test holds, in their input order; the result is
        /// never null.
        /// </summary>
        private static MonoBehaviour[] FindInterfaces<T>(MonoBehaviour[] allBehaviours)
        {
            List<MonoBehaviour> interfaceBehaviours = new List<MonoBehaviour>();
            for (int i = 0; i < allBehaviours.Length; i++)
            {
                MonoBehaviour component = allBehaviours[i];
                if (allBehaviours[i] is T)
                {
                    interfaceBehaviours.Add(component);
                }
            }
            return interfaceBehaviours.ToArray();
        }
    }
}
