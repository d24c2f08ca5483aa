/*
 * Runs an IEnumerator inside a Unity coroutine and captures the first yielded value whose runtime
 * type is exactly T, ending the routine there; every other yield is passed on to Unity. An
 * exception raised while the routine advances is stored and rethrown when Value is read.
 */
using System;
using System.Collections;
using UnityEngine;

namespace CAD2VR.CADImport.Util
{
    public static class MonoBehaviourExt
    {
        public static Coroutine<T> StartCoroutine<T>(this MonoBehaviour obj, IEnumerator coroutine)
        {
            Coroutine<T> co = new Coroutine<T>();
            co.coroutine = obj.StartCoroutine(co.InternalRoutine(coroutine));
            return co;
        }
    }

    public class Coroutine<T> // not Monobehaviour, so we can use it for editor coroutines
    {
        public Coroutine coroutine = null;

        private T returnValue;
        private Exception ex = null;

        public T Value
        {
            get
            {
                // Logs the stored exception before rethrowing it, so it reaches the console even
                // if the caller catches it.
                if (ex != null)
                {
                    Debug.LogException(ex);
                    throw ex;
                }
                return returnValue;
            }
        }

        // Instead of using StartCoroutine(), this allows "nested coroutines" similar to Unity 5's yield return StartCoroutine().
        public IEnumerator InternalRoutine(IEnumerator coroutine)
        {
            while (true)
            {
                // Only MoveNext sits in the try because C# forbids yield return inside a try block
                // that has a catch clause.
                try
                {
                    if (!coroutine.MoveNext())
                        yield break;
                }
                catch (Exception e)
                {
                    ex = e;
                }

                object yielded = coroutine.Current;
                // The check is an exact type match, so a subclass of T is forwarded rather than
                // captured, and null yields are forwarded as well.
                if (yielded != null && yielded.GetType() == typeof(T))
                {
                    returnValue = (T)yielded;
                    yield break;
                }
                else
                {
                    yield return coroutine.Current;
                }
            }
        }
    }
}
