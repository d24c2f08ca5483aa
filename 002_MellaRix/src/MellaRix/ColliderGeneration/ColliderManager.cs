/*
 * Queues requests to add or remove Rigidbodies on components, merges related requests into one
 * RigidbodyAction and runs each as a coroutine owned by this manager. AddRigidbody and
 * RemoveRigidbody only append to two pending lists. LateUpdate then folds requests for parent and
 * child components into one action, absorbs or joins actions already running, starts the rest and
 * empties the pending lists. Update shows a loading notification once actions have run for over
 * half a second. A collider-to-component map sits alongside, and the collider mode follows the
 * imported scene's scale.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Data.Import;
using MellaRix.Notification;
using MellaRix.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.ColliderGeneration
{
    public class ColliderManager : Singleton<ColliderManager>
    {
        /// <summary>
        /// Lookup used by GetComponentScript; Add overwrites an existing key, so each collider maps
        /// to the last component registered for it.
        /// </summary>
        private Dictionary<Collider, ComponentScript> _colliderToComponent = new Dictionary<Collider, ComponentScript>();

        /// <summary>
        /// Requests queued since the last LateUpdate, which merges them, starts them or hands them
        /// to running actions, then clears both lists.
        /// </summary>
        private List<RigidbodyAction> newSetupActions = new List<RigidbodyAction>();
        private List<RigidbodyAction> newTeardownActions = new List<RigidbodyAction>();

        /// <summary>
        /// Actions whose coroutines have started and were not yet seen as finished; a non-empty
        /// list is what Update treats as busy.
        /// </summary>
        private List<RigidbodyAction> rigidbodyActions = new List<RigidbodyAction>();


        private ColliderCreator _colliderCreator = null;

        /// <summary>
        /// Set only from the scene scale listener registered in Start, and passed on to the
        /// ColliderCreator.
        /// </summary>
        public ColliderCreator.ColliderMode CurrentColliderMode { get; private set; }

        public void Add(Collider collider, ComponentScript component)
        {
            // Indexer assignment, so registering a collider a second time replaces its component
            // instead of throwing.
            _colliderToComponent[collider] = component;
        }

        /// <summary>
        /// Returns whether the collider was registered.
        /// </summary>
        private bool Remove(Collider collider)
        {
            if (_colliderToComponent.ContainsKey(collider))
            {
                _colliderToComponent.Remove(collider);
                return true;
            }

            return false;
        }

        public void ClearAllColliders()
        {
            _colliderToComponent = new Dictionary<Collider, ComponentScript>();
            // Every RigidbodyAction is created with this manager as owner, so this also halts
            // every running action before the lists holding them are replaced below.
            StopAllCoroutines();

            // _colliderCreator is null until Start has run, or when no ColliderCreator is on this
            // GameObject.
            if(_colliderCreator != null)
            {
                _colliderCreator.ClearAllColliders();
            }

            // Hides any loading notification and zeroes its timing, so the next busy period waits
            // the full half second again.
            ResetNotification();
            newSetupActions = new List<RigidbodyAction>();
            newTeardownActions = new List<RigidbodyAction>();
            rigidbodyActions = new List<RigidbodyAction>();
        }

        public ComponentScript GetComponentScript(Collider collider)
        {
            // TryGetValue leaves outComponent at its default of null when the collider is unknown.
            _colliderToComponent.TryGetValue(collider, out ComponentScript outComponent);
            return outComponent;
        }

        /// <summary>
        /// Passes a component to the collider manager to add a Rigidbody to the component.
        /// This happens asynchronously and an optional post event will trigger upon completion.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="postEvent"></param>
        public void AddRigidbody(ComponentScript component, Action postEvent = null)
        {
            // Nothing runs here; the request waits in newSetupActions until the next LateUpdate.
            newSetupActions.Add(new RigidbodyAction(this, RigidbodyActionType.Add, component, postEvent: postEvent));
        }

        /// <summary>
        /// Passes a component to the collider manager to remove a Rigidbody from the component.
        /// This happens asynchronously and an optional pre and post event will trigger upon start and completion.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="preEvent"></param>
        /// <param name="postEvent"></param>
        public void RemoveRigidbody(ComponentScript component, Action preEvent = null, Action postEvent = null)
        {
            // Like AddRigidbody, this only queues; the pre and post events fire later, when the
            // action executes inside a coroutine.
            newTeardownActions.Add(new RigidbodyAction(this, RigidbodyActionType.Remove, component, preEvent, postEvent));
        }

        protected virtual void Start()
        {
            _colliderCreator = GetComponent<ColliderCreator>();

            // A new scale listener is attached for each successful import; the handler casts the
            // scene to SceneScript and expects a SceneScaling component on it.
            ModelImportBase.Instance.OnImportSucceed += scene =>
            {
                ((SceneScript)scene).GetComponent<SceneScaling>().OnScaleChanged.AddListener(newScale =>
                {
                    // For example, a scale of 0.5 selects box colliders, while 1 or 2 selects mesh
                    // colliders.
                    if(newScale < 1)
                    {
                        CurrentColliderMode = ColliderCreator.ColliderMode.BoxCollider;
                    }
                    else
                    {
                        CurrentColliderMode = ColliderCreator.ColliderMode.MeshCollider;
                    }
                    _colliderCreator.SetColliderMode(CurrentColliderMode);
                });
            };
        }

        void ResetNotification()
        {
            NotificationManager.Instance.HideNotification();
            _timeRunning = 0;
            _didInvokeNotification = false;
        }

        private bool _isActionRunning = false;
        private float _timeRunning = 0;
        private bool _didInvokeNotification = false;

        void Update()
        {
            // Kept in a field because the notification's close condition lambda reads it each time
            // it is polled.
            _isActionRunning = rigidbodyActions.Count > 0;

            if (_isActionRunning)
            {
                _timeRunning += Time.deltaTime;

                // The notification is shown at most once per continuous busy period; at 60 frames
                // per second that is after about 30 frames.
                if(!_didInvokeNotification && _timeRunning > 0.5f)
                {
                    // Show notification
                    NotificationManager.Instance.ShowLoadingNotification(() => !_isActionRunning);
                    _didInvokeNotification = true;
                }
            }
            else
            {
                // Zeroing here means a later busy period waits 0.5 seconds again before notifying.
                _timeRunning = 0;
                _didInvokeNotification = false;
            }
        }

        /// <summary>
        /// LateUpdate runs after every Update of the frame, so all requests queued during the frame
        /// are merged in one pass.
        /// </summary>
        private void LateUpdate()
        {
            // Search for any new Remove Actions that are children of any new Add Actions
            for (int removeIndex = newTeardownActions.Count - 1; removeIndex >= 0; removeIndex--)
            {
                for (int addIndex = newSetupActions.Count - 1; addIndex >= 0; addIndex--)
                {
                    // Both lists are walked backwards so RemoveAt drops the current request
                    // without skipping another; the break is needed because the request at
                    // removeIndex is gone, and it also keeps a request from being folded into more
                    // than one add.
                    if (newSetupActions[addIndex].Component.IsParentOf(newTeardownActions[removeIndex].Component))
                    {
                        // AddAction also copies the absorbed request's own sub-actions, so the add
                        // carries the whole subtree.
                        newSetupActions[addIndex].AddAction(newTeardownActions[removeIndex]);
                        newTeardownActions.RemoveAt(removeIndex);
                        break;
                    }
                }
            }

            // Search for any new Add Actions that are children of any new Remove Actions
            for (int addIndex = newSetupActions.Count - 1; addIndex >= 0; addIndex--)
            {
                for (int removeIndex = newTeardownActions.Count - 1; removeIndex >= 0; removeIndex--)
                {
                    // Only removes that were not folded in the previous loop remain here to absorb
                    // adds.
                    if (newTeardownActions[removeIndex].Component.IsParentOf(newSetupActions[addIndex].Component))
                    {
                        newTeardownActions[removeIndex].AddAction(newSetupActions[addIndex]);
                        newSetupActions.RemoveAt(addIndex);
                        break;
                    }
                }
            }

            // Remove any running action that's done
            for (int actionIndex = rigidbodyActions.Count - 1; actionIndex >= 0; actionIndex--)
            {
                // Finished actions are pruned first, so new requests are never merged into work
                // that has already completed.
                if (rigidbodyActions[actionIndex].DidFinish)
                {
                    rigidbodyActions.Remove(rigidbodyActions[actionIndex]);
                }
            }

            // Search for Remove child / reassign ancestors / start
            for (int removeIndex = newTeardownActions.Count - 1; removeIndex >= 0; removeIndex--)
            {
                if (newTeardownActions[removeIndex] != null)
                {
                    // actionIndex lives outside the loop: a break leaves it at the matched index,
                    // and -1 afterwards means no running action matched.
                    int actionIndex = rigidbodyActions.Count - 1;
                    for (; actionIndex >= 0; actionIndex--)
                    {
                        // First case: the new remove covers a running descendant, which is
                        // stopped, taken in as a sub-action and replaced by the new remove in
                        // rigidbodyActions.
                        if (newTeardownActions[removeIndex].Component.IsParentOf(rigidbodyActions[actionIndex].Component))
                        {
                            rigidbodyActions[actionIndex].StopCoroutine();
                            newTeardownActions[removeIndex].AddAction(rigidbodyActions[actionIndex]);
                            // Started once for the first running descendant absorbed; the loop
                            // stops there.
                            newTeardownActions[removeIndex].StartCoroutine();
                            rigidbodyActions.Remove(rigidbodyActions[actionIndex]);
                            rigidbodyActions.Add(newTeardownActions[removeIndex]);

                            break;

                        }

                        else if (newTeardownActions[removeIndex].Component.Equals(rigidbodyActions[actionIndex].Component))
                        {
                            // Same component: the running action is replaced and only its
                            // sub-actions are carried over, for components the new request does
                            // not already hold. For example, a running Add on X followed by a new
                            // Remove on X leaves only the Remove for X.
                            rigidbodyActions[actionIndex].StopCoroutine();
                            foreach (var pair in rigidbodyActions[actionIndex].AdditionalActions)
                            {
                                if (!newTeardownActions[removeIndex].AdditionalActions.ContainsKey(pair.Key))
                                {
                                    newTeardownActions[removeIndex].AdditionalActions.Add(pair.Key, pair.Value);
                                }
                            }
                            newTeardownActions[removeIndex].StartCoroutine();
                            rigidbodyActions.Remove(rigidbodyActions[actionIndex]);
                            rigidbodyActions.Add(newTeardownActions[removeIndex]);

                            break;
                        }
                        else if (newTeardownActions[removeIndex].Component.IsChildOf(rigidbodyActions[actionIndex].Component))
                        {
                            // The new remove belongs under a running action, which restarts from
                            // the beginning with the request as a sub-action and keeps its place
                            // in rigidbodyActions.
                            rigidbodyActions[actionIndex].StopCoroutine();
                            rigidbodyActions[actionIndex].AddAction(newTeardownActions[removeIndex]);
                            rigidbodyActions[actionIndex].StartCoroutine();

                            break;
                        }
                    }
                    // If action wasn't stolen then run it
                    if (actionIndex == -1)
                    {
                        newTeardownActions[removeIndex].StartCoroutine();
                        rigidbodyActions.Add(newTeardownActions[removeIndex]);
                    }
                }
            }

            // Search for Add child / reassign ancestors / start
            for (int addIndex = newSetupActions.Count - 1; addIndex >= 0; addIndex--)
            {
                // Adds are matched after removes, so when a remove and an add for one component
                // both reach this stage in one frame, the add replaces the just-started remove
                // through the same-component case.
                if (newSetupActions[addIndex] != null)
                {
                    int actionIndex = rigidbodyActions.Count - 1;
                    for (; actionIndex >= 0; actionIndex--)
                    {
                        if (newSetupActions[addIndex].Component.IsParentOf(rigidbodyActions[actionIndex].Component))
                        {
                            rigidbodyActions[actionIndex].StopCoroutine();
                            newSetupActions[addIndex].AddAction(rigidbodyActions[actionIndex]);
                            newSetupActions[addIndex].StartCoroutine();
                            rigidbodyActions.Remove(rigidbodyActions[actionIndex]);
                            rigidbodyActions.Add(newSetupActions[addIndex]);

                            break;
                        }
                        else if (newSetupActions[addIndex].Component.Equals((rigidbodyActions[actionIndex].Component)))
                        {
                            // Need to stop coroutine and restart it, since the add action may have been already sent upwards
                            rigidbodyActions[actionIndex].StopCoroutine();

                            foreach (var pair in rigidbodyActions[actionIndex].AdditionalActions)
                            {
                                if (!newSetupActions[addIndex].AdditionalActions.ContainsKey(pair.Key))
                                {
                                    newSetupActions[addIndex].AdditionalActions.Add(pair.Key, pair.Value);
                                }
                            }
                            newSetupActions[addIndex].StartCoroutine();
                            rigidbodyActions.Remove(rigidbodyActions[actionIndex]);
                            rigidbodyActions.Add(newSetupActions[addIndex]);

                            break;
                        }
                        else if (newSetupActions[addIndex].Component.IsChildOf(rigidbodyActions[actionIndex].Component))
                        {
                            // A restarted ancestor repeats its whole coroutine, including
                            // disabling and re-enabling every collider of its component.
                            rigidbodyActions[actionIndex].StopCoroutine();
                            rigidbodyActions[actionIndex].AddAction(newSetupActions[addIndex]);
                            rigidbodyActions[actionIndex].StartCoroutine();

                            break;
                        }

                    }
                    if (actionIndex == -1 && newSetupActions[addIndex] != null)
                    {
                        newSetupActions[addIndex].StartCoroutine();
                        rigidbodyActions.Add(newSetupActions[addIndex]);
                    }
                }
            }

            // Each request has by now been started, stored as a sub-action or added to
            // rigidbodyActions, so the pending lists can be emptied.
            newSetupActions.Clear();
            newTeardownActions.Clear();
        }

        public void DestroyComponent(ComponentScript component)
        {
            // Drops the component's colliders from the map, its queued requests and its running
            // action, which is stopped; where it is only a sub-action of a running action, just
            // that entry goes and the running action carries on.
            foreach(Collider col in component.Colliders)
            {
                Remove(col);
            }

            //Remove actions from Queue
            for (int actionIndex = newSetupActions.Count - 1; actionIndex >= 0; actionIndex--)
            {
                if(newSetupActions[actionIndex].Component == component)
                {
                    newSetupActions.RemoveAt(actionIndex);
                }
            }

            for (int actionIndex = newTeardownActions.Count - 1; actionIndex >= 0; actionIndex--)
            {
                if (newTeardownActions[actionIndex].Component == component)
                {
                    newTeardownActions.RemoveAt(actionIndex);
                }
            }

            for (int actionIndex = rigidbodyActions.Count - 1; actionIndex >= 0; actionIndex--)
            {
                if (rigidbodyActions[actionIndex].Component == component)
                {
                    rigidbodyActions[actionIndex].StopCoroutine();
                    rigidbodyActions.RemoveAt(actionIndex);
                }else if(rigidbodyActions[actionIndex].AdditionalActions.ContainsKey(component))
                {
                    rigidbodyActions[actionIndex].AdditionalActions.Remove(component);
                }
            }
        }
    }
}
