/*
 * One queued change to a component's Rigidbody, either adding a kinematic, gravity-free one or
 * destroying the existing one, plus any actions for other components it has absorbed.
 * ColliderManager creates these, merges them with AddAction and runs them through StartCoroutine
 * on the owning MonoBehaviour. The coroutine locks the component's colliders and disables them
 * over several frames. It then executes this action and its sub-actions, re-enables the colliders
 * and recomputes centres of mass before setting DidFinish. StopCoroutine halts the work and
 * releases the collider lock.
 */
using CAD2VR.UnityExport.ObjectScripts;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace MellaRix.ColliderGeneration
{
    public class RigidbodyAction
    {
        public RigidbodyActionType Type { get; private set; }
        public ComponentScript Component { get; private set; }
        public Action PreEvent { get; private set; }
        public Action PostEvent { get; private set; }

        public bool DidFinish { get; private set; }

        /// <summary>
        /// Keyed by component, so each component has at most one sub-action; RecursivelyAddActions
        /// replaces an older entry for the same component.
        /// </summary>
        public Dictionary<ComponentScript, RigidbodyAction> AdditionalActions { get; set; }

        Coroutine _rigidbodyActionCoroutine = null;

        /// <summary>
        /// The MonoBehaviour that hosts the coroutine, so stopping that object's coroutines also
        /// ends this one.
        /// </summary>
        MonoBehaviour _owner = null;

        public RigidbodyAction(MonoBehaviour owner, RigidbodyActionType type, ComponentScript component, Action preEvent = null, Action postEvent = null)
        {
            _owner = owner;
            Type = type;
            Component = component;

            PreEvent = preEvent;
            PostEvent = postEvent;

            DidFinish = false;

            AdditionalActions = new Dictionary<ComponentScript, RigidbodyAction>();
        }

        public IEnumerator RigidbodyActionCoroutine()
        {
            if (Component.Colliders != null)
            {
                // Paired with the Release at the end of this branch and with the one in
                // StopCoroutine.
                Component.Colliders.Lock();
                

                long sum = 0;
                Stopwatch timer = new Stopwatch();
                timer.Start();

                // Disable any colliders to avoid further interference between different colliders.
                // Especially, VHACD might compute a collider that perfectly fits the collider it'sinside which causes unnecessary lag.
                foreach (Collider col in Component.Colliders)
                {
                    if (col == null)
                    {
                        UnityEngine.Debug.LogWarning("Destroyed Collider still being referenced: ", col);
                        continue;
                    }

                    // Reset stops the stopwatch, so it is restarted here on the first collider
                    // after a yield, keeping the wait for the next frame out of the budget.
                    if (!timer.IsRunning)
                    {
                        timer.Start();
                    }

                    // After more than 8 ms the loop waits for the next frame; the current collider
                    // is still disabled once work resumes.
                    if (timer.ElapsedMilliseconds > 8)
                    {
                        sum += timer.ElapsedMilliseconds;
                        timer.Reset();
                        yield return null;
                    }

                    col.enabled = false;
                }

                // This action's own change and events run at once, while every collider of the
                // component is disabled.
                Execute();

                // Iterates over a copy so that entries can be removed from AdditionalActions
                // inside the loop; a sub-action whose component has no Rigidbody at this point is
                // dropped without running.
                foreach (KeyValuePair<ComponentScript, RigidbodyAction> subAction in new Dictionary<ComponentScript, RigidbodyAction>(AdditionalActions))
                {
                    if (subAction.Key.Rigidbody != null)
                        subAction.Value.Execute();
                    else
                    {
                        AdditionalActions.Remove(subAction.Key);
                    }
                }

                

                sum += timer.ElapsedMilliseconds;
                timer.Reset();

                foreach (Collider col in Component.Colliders)
                {
                    if (col == null)
                    {
                        UnityEngine.Debug.LogWarning("Destroyed Collider still being referenced: ", col);
                        continue;
                    }

                    if (!timer.IsRunning)
                    {
                        timer.Start();
                    }

                    if (timer.ElapsedMilliseconds > 8)
                    {
                        sum += timer.ElapsedMilliseconds;
                        timer.Reset();
                        yield return null;
                    }

                    col.enabled = true;
                }

                // The body is briefly made non-kinematic while its centre of mass is recomputed
                // from the re-enabled colliders, then set back to kinematic.
                if (Component.Rigidbody != null)
                {
                    Component.Rigidbody.isKinematic = false;
                    Component.Rigidbody.ResetCenterOfMass();
                    Component.Rigidbody.isKinematic = true;
                }

                // Repeated for each remaining sub-action's component that has a Rigidbody.
                foreach (KeyValuePair<ComponentScript, RigidbodyAction> subAction in new Dictionary<ComponentScript, RigidbodyAction>(AdditionalActions))
                {
                    if (subAction.Key.Rigidbody != null)
                    {
                        subAction.Key.Rigidbody.isKinematic = false;
                        subAction.Key.Rigidbody.ResetCenterOfMass();
                        subAction.Key.Rigidbody.isKinematic = true;
                    }
                }

                Component.Colliders.Release();

                DidFinish = true;
                sum += timer.ElapsedMilliseconds;
            }
        }

        public void Execute()
        {
            // Runs synchronously: PreEvent, then the add or remove, then PostEvent; sub-actions
            // run from the coroutine fire their own events the same way.
            if (PreEvent != null)
                PreEvent();

            if (Type.Equals(RigidbodyActionType.Add))
            {
                AddRigidbody(Component);
            }
            else if (Type.Equals(RigidbodyActionType.Remove))
            {
                RemoveRigidbody(Component);
            }

            if (PostEvent != null)
                PostEvent();
        }

        private void AddRigidbody(ComponentScript component)
        {
            if (component.Rigidbody == null)
            {
                Rigidbody rb = component.gameObject.AddComponent<Rigidbody>();
                // rb is null if it is deactivated.
                if (rb == null)
                {
                    rb = component.GetComponent<Rigidbody>();
                }

                component.Rigidbody = rb;
                rb.useGravity = false;
                rb.isKinematic = true;
            }
            else
            {
                // An existing Rigidbody is kept and only has collision detection switched back on.
                component.GetComponent<Rigidbody>().detectCollisions = true;
            }
        }

        private void RemoveRigidbody(ComponentScript component)
        {
            if (component.Rigidbody != null)
            {
                // Object.Destroy takes effect after the current frame's update, while the
                // reference is cleared at once so later checks already see no Rigidbody.
                UnityEngine.Object.Destroy(component.Rigidbody);
                component.Rigidbody = null;
            }
        }

        public void AddAction(RigidbodyAction action)
        {

            RecursivelyAddActions(action);
        }

        void RecursivelyAddActions(RigidbodyAction action)
        {
            // Flattens the tree: if B holds C and D, adding B puts B, C and D directly into this
            // dictionary, each replacing any older entry for its component.
            if (AdditionalActions.ContainsKey(action.Component))
            {
                AdditionalActions.Remove(action.Component);
            }
            AdditionalActions.Add(action.Component, action);

            if(action.AdditionalActions != null && action.AdditionalActions.Count > 0)
            {
                foreach(KeyValuePair<ComponentScript, RigidbodyAction> actionInner in action.AdditionalActions)
                {
                    if(actionInner.Value == null)
                    {
                        UnityEngine.Debug.Log("subAction.Value = " + actionInner.Key.name);
                    }
                    RecursivelyAddActions(actionInner.Value);
                }
            }
        }

        public void StartCoroutine()
        {
            // Each call builds a new enumerator, so a restarted action repeats every step from the
            // beginning.
            _rigidbodyActionCoroutine = _owner.StartCoroutine(RigidbodyActionCoroutine());
        }

        public void StopCoroutine()
        {
            if (_rigidbodyActionCoroutine != null)
            {
                _owner.StopCoroutine(_rigidbodyActionCoroutine);
                _rigidbodyActionCoroutine = null;
            }

            // A stopped coroutine never reaches its own Release, so the collider lock is released
            // here.
            if(Component != null && Component.Colliders != null)
                Component.Colliders.Release();
        }

        public override string ToString()
        {
            return Type.ToString() + " action for component " + Component.gameObject.name;
        }
    }
}
