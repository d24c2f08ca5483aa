using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Selection;

using UnityEngine;


namespace MellaRix.Moduls.MTM
{
    /// <summary>
    /// Track graspable interactions with both hands of the hand controller.
    /// </summary>
    public class MTMGraspableTrackingHands : MTMGraspable
    {
        #region On Release
        /// <summary>
        /// Both hands are checked because the same component may be held by either side; each side
        /// only reports a release when its own grab hand matches the component.
        /// </summary>
        protected override void Release(ComponentScript script)
        {
            base.Release(script);
            ReleaseLeft(script);
            ReleaseRight(script);
        }

        /// <summary>
        /// Collect information from the component that can no longer be grasped
        /// if the component was previously grasped by the left hand.
        /// </summary>
        /// <param name="component">
        /// Component that can no longer be grasped
        /// </param>
        private void ReleaseLeft(ComponentScript component)
        {
            // No grab hand has been set for this side yet, so there is nothing to release.
            if (LeftGrabHand == null)
            {
                return;
            }

            if (LeftGrabHand.IsRelease(component))
            {
                // The release is reported before Clear so the contact data and component are still
                // filled in when they are passed on.
                ReleaseObject(LeftGrabHand.ContactData, LeftGrabHand.Component);
                LeftGrabHand.Clear();
            }
        }

        /// <summary>
        /// Collect information from the component that can no longer be grasped
        /// if the component was previously grasped by the Right hand.
        /// </summary>
        /// <param name="component">
        /// Component that can no longer be grasped
        /// </param>
        private void ReleaseRight(ComponentScript component)
        {
            if (RightGrabHand == null)
            {
                return;
            }

            if (RightGrabHand.IsRelease(component))
            {
                ReleaseObject(RightGrabHand.ContactData, RightGrabHand.Component);
                RightGrabHand.Clear();
            }
        }

        #endregion


        #region On Graspable
        /// <summary>
        /// The base call runs first, then only the hand named by isLeft starts a new record.
        /// </summary>
        protected override void Graspable(ComponentScript component, bool isLeft)
        {
            base.Graspable(component, isLeft);
            if (isLeft)
            {
                GraspableLeft(component);
            }
            else
            {
                GraspableRight(component);
            }
        }

        /// <summary>
        /// Collecting information when a component can be grabbed with the Right hand controller.
        /// </summary>
        /// <param name="component">
        /// The component that can be grasped.
        /// </param>
        private void GraspableRight(ComponentScript component)
        {
            // A repeated graspable event for the component this hand already holds is ignored, so
            // no duplicate record is created.
            if (RightGrabHand != null)
            {
                if (RightGrabHand.Equal(component))
                {
                    return;
                }
            }

            // Every new grasp gets its own contact data entry; the side is stamped on it before
            // the obtain motion is reported.
            MTMContactData newData = AddNewData(component);
            newData.ControllerType = Side.right;

            // The previous right grab hand is replaced without a release call, so any open record
            // on it is not closed here.
            this.RightGrabHand = new MTMGrabHand(SideType.Right, component, newData);

            ObtainObject(RightGrabHand.ContactData, component);
        }

        /// <summary>
        /// Collecting information when a component can be grabbed with the Left hand controller.
        /// </summary>
        /// <param name="component">
        /// The component that can be grasped.
        /// </param>
        private void GraspableLeft(ComponentScript component)
        {
            if (LeftGrabHand != null)
            {
                if (LeftGrabHand.Equal(component))
                {
                    return;
                }
            }

            MTMContactData newData = AddNewData(component);
            newData.ControllerType = Side.left;

            LeftGrabHand = new MTMGrabHand(SideType.Left, component, newData);

            ObtainObject(LeftGrabHand.ContactData, component);
        }

        #endregion

        #region On Change Type

        protected override void OnTypeChanged(MTMGrabHand grabHand, SideType handType)
        {
            base.OnTypeChanged(grabHand, handType);

            // The tracking mode is read on every change, so a settings switch at runtime takes
            // effect on the next hand change.
            switch (Singleton<MTMManager>.Instance.TrackingHand)
            {
                case TrackingHandType.Separately:
                    OnTypeChangedSeparately(grabHand, handType);
                    break;
                case TrackingHandType.Both:
                    OnTypeChangedBoth(grabHand, handType);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Both hands are used to track the components.
        /// </summary>
        private void OnTypeChangedBoth(MTMGrabHand grabHand, SideType handType)
        {
            // Left and Right only hand over when the named side has no grab hand yet; None and
            // Both do nothing here but still reach ItemCheck.
            switch (handType)
            {
                case SideType.Left:
                    if (LeftGrabHand == null)
                    {
                        OtherHandRight(grabHand);
                    }
                    break;
                case SideType.Right:
                    if (RightGrabHand == null)
                    {
                        OtherHandLeft(grabHand);
                    }
                    break;
                case SideType.None:
                    break;
                case SideType.Both:
                    break;
                default:
                    break;
            }

            // Runs for every hand type, including the ones that changed nothing.
            ItemCheck(handType);
        }

        /// <summary>
        /// The right-hand part is tracking the component.
        /// If there is an active tracking component, it is released
        /// and the left-hand tracking is set for the new component.
        /// </summary>
        /// <param name="grabHand">Information about the new data surface</param>
        private void OtherHandRight(MTMGrabHand grabHand)
        {
            // A handover needs an active contact on the right; without one the call does nothing
            // and no left hand is created.
            if (RightGrabHand != null)
            {
                if (RightGrabHand.IsContact)
                {
                    Debug.Log("Changing hands from right to left");

                    // The hand change is reported against the old right contact before that hand
                    // is dropped, so the record keeps its data.
                    OtherHand(RightGrabHand.ContactData, grabHand.Component);
                    RightGrabHand = null;

                    // The left hand starts a fresh contact entry for the same component instead of
                    // reusing the right one.
                    MTMContactData newData = AddNewData(grabHand.Component);
                    newData.ControllerType = Side.left;

                    LeftGrabHand = new MTMGrabHand(SideType.Left, grabHand.Component, newData);
                }
            }
        }

        /// <summary>
        /// The left-hand part is tracking the component.
        /// If there is an active tracking component, it is released
        /// and the right-hand tracking is set for the new component.
        /// </summary>
        /// <param name="grabHand">Information about the new data surface.</param>
        private void OtherHandLeft(MTMGrabHand grabHand)
        {
            // Mirror of OtherHandRight: only an active left contact is handed over to the right.
            if (LeftGrabHand != null)
            {
                if (LeftGrabHand.IsContact)
                {
                    Debug.Log("Changing hands from left to right.");

                    OtherHand(LeftGrabHand.ContactData, grabHand.Component);
                    LeftGrabHand = null;

                    MTMContactData newData = AddNewData(grabHand.Component);
                    newData.ControllerType = Side.right;

                    RightGrabHand = new MTMGrabHand(SideType.Right, grabHand.Component, newData);
                }
            }
        }

        /// <summary>
        /// Only one hand is used to track the components.
        /// It can be changed as desired at runtime
        /// </summary>
        private void OnTypeChangedSeparately(MTMGrabHand grabHand, SideType handType)
        {
            switch (handType)
            {
                case SideType.Left:

                    if (LeftGrabHand != null)
                    {
                        // A left hand that is still in contact keeps its record; only an idle or
                        // missing left hand starts a new grasp.
                        if (!LeftGrabHand.IsContact)
                        {
                            GraspableLeft(grabHand.Component);
                        }
                    }
                    else
                    {
                        GraspableLeft(grabHand.Component);
                    }

                    if (RightGrabHand != null)
                    {
                        // The other hand is released only when it has a behaviour attached, so one
                        // hand is tracked at a time.
                        if (RightGrabHand.IBehaviour != null)
                        {
                            ReleaseObject(RightGrabHand.ContactData, RightGrabHand.Component);
                            RightGrabHand.Clear();
                        }
                    }

                    break;
                case SideType.Right:

                    if (RightGrabHand != null)
                    {
                        if (!RightGrabHand.IsContact)
                        {
                            GraspableRight(grabHand.Component);
                        }
                    }
                    else
                    {
                        GraspableRight(grabHand.Component);
                    }

                    if (LeftGrabHand != null)
                    {
                        if (LeftGrabHand.IBehaviour != null)
                        {
                            ReleaseObject(LeftGrabHand.ContactData, LeftGrabHand.Component);
                            LeftGrabHand.Clear();
                        }
                    }

                    break;
                case SideType.Both:
                    #region LeftHand
                    // Both hands start a grasp independently; each side keeps an existing record
                    // while it is still in contact.
                    if (LeftGrabHand == null)
                    {
                        GraspableLeft(grabHand.Component);
                    }
                    else
                    {
                        if (!LeftGrabHand.IsContact)
                        {
                            GraspableLeft(grabHand.Component);
                        }
                    }
                    #endregion

                    #region RightHand
                    if (RightGrabHand == null)
                    {
                        GraspableRight(grabHand.Component);
                    }
                    else
                    {
                        if (!RightGrabHand.IsContact)
                        {
                            GraspableRight(grabHand.Component);
                        }
                    }
                    #endregion
                    break;
                case SideType.None:
                default:

                    // None and any unknown value release whatever either hand is holding.
                    if (RightGrabHand != null)
                    {
                        if (RightGrabHand.IBehaviour != null)
                        {
                            ReleaseObject(RightGrabHand.ContactData, RightGrabHand.Component);
                            RightGrabHand.Clear();
                        }
                    }

                    if (LeftGrabHand != null)
                    {
                        if (LeftGrabHand.IBehaviour != null)
                        {
                            ReleaseObject(LeftGrabHand.ContactData, LeftGrabHand.Component);
                            LeftGrabHand.Clear();
                        }
                    }

                    break;
            }

            ItemCheck(handType);
        }

        #endregion
    }
}
