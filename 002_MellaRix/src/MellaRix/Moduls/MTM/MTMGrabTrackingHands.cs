/*
 * Keeps the left and right hand records in step with grab and release events and with hand-type
 * changes. A grab always builds a fresh MTMContactData through AddNewData, tags it with the
 * controller side, stores a new MTMGrabHand and passes the data to ObtainObject. A release calls
 * ReleaseObject with the hand's data and component, then clears that hand. Hand-type changes are
 * handled according to MTMManager's TrackingHand mode, and every handled change ends with
 * ItemCheck.
 */
using CAD2VR.UnityExport.ObjectScripts;
using Leap.Unity.Interaction;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    public class MTMGrabTrackingHands : MTMGrab
    {
        protected override void Release(ComponentScript script)
        {
            base.Release(script);

            // Both sides are tried; IsRelease limits the effect to a hand that holds this
            // component and is no longer grasping it.
            ReleaseLeft(script);
            ReleaseRight(script);
        }

        private void ReleaseLeft(ComponentScript component)
        {
            if (LeftGrabHand != null)
            {
                if (LeftGrabHand.IsRelease(component))
                {
                    // Must run before Clear, which nulls ContactData and Component.
                    ReleaseObject(LeftGrabHand.ContactData, LeftGrabHand.Component);
                    LeftGrabHand.Clear();
                }
            }
        }

        private void ReleaseRight(ComponentScript component)
        {
            if (RightGrabHand != null)
            {
                if (RightGrabHand.IsRelease(component))
                {
                    ReleaseObject(RightGrabHand.ContactData, RightGrabHand.Component);
                    RightGrabHand.Clear();
                }
            }
        }

        protected override void Grab(ComponentScript component, bool isLeft)
        {
            // isLeft alone picks the side, so one event grabs with exactly one hand.
            base.Grab(component, isLeft);

            if (isLeft)
            {
                GrabLeft(component);
            }
            else
            {
                GrabRight(component);
            }
        }

        private void GrabRight(ComponentScript component)
        {
            if (RightGrabHand != null)
            {
                // Re-grabbing the same component drops the old record; a different component held
                // before is simply replaced below.
                if (RightGrabHand.Equal(component))
                {
                    RightGrabHand.Clear();
                }
            }

            // ControllerType is set before the hand record is built, so ObtainObject receives data
            // already tagged with the side.
            MTMContactData mtmContactData = AddNewData(component);
            mtmContactData.ControllerType = Side.right;
            RightGrabHand = new MTMGrabHand(SideType.Right, component, mtmContactData);
            ObtainObject(RightGrabHand.ContactData, component);
        }

        private void GrabLeft(ComponentScript component)
        {
            if (LeftGrabHand != null)
            {
                if (LeftGrabHand.Equal(component))
                {
                    LeftGrabHand.Clear();
                }
            }

            MTMContactData mtmContactData = AddNewData(component);
            mtmContactData.ControllerType = Side.left;
            LeftGrabHand = new MTMGrabHand(SideType.Left, component, mtmContactData);
            ObtainObject(LeftGrabHand.ContactData, component);
        }

        /// <summary>
        /// Only grabHand.Component is read from grabHand; handType decides which hand slots change.
        /// </summary>
        protected override void OnTypeChanged(MTMGrabHand grabHand, SideType handType)
        {
            base.OnTypeChanged(grabHand, handType);

            // None and unknown modes do nothing beyond the base call.
            switch (MTMManager.Instance.TrackingHand)
            {
                case TrackingHandType.None:
                default:
                    break;
                case TrackingHandType.Separately:
                    OnTypeChangedSeparately(grabHand, handType);
                    break;
                case TrackingHandType.Both:
                    OnTypeChangedBoth(grabHand, handType);
                    break;
            }
        }

        private void OnTypeChangedSeparately(MTMGrabHand grabHand, SideType handType)
        {
            // Left or Right grabs that hand unless it is already in contact and releases the
            // opposite hand; Both grabs each hand that lacks contact; None releases both.
            switch (handType)
            {
                case SideType.Left:
                    if (LeftGrabHand != null)
                    {
                        if (LeftGrabHand.IsContact == false)
                        {
                            GrabLeft(grabHand.Component);
                        }
                    }
                    else
                    {
                        GrabLeft(grabHand.Component);
                    }

                    if (RightGrabHand != null)
                    {
                        // Checking IBehaviour skips a hand that was already cleared, so it is not
                        // released twice.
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
                        if (RightGrabHand.IsContact == false)
                        {
                            GrabRight(grabHand.Component);
                        }
                    }
                    else
                    {
                        GrabRight(grabHand.Component);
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
                    if (LeftGrabHand != null)
                    {
                        if (LeftGrabHand.IsContact == false)
                        {
                            // Each hand is handled on its own, so a hand already in contact keeps
                            // its existing record and data.
                            GrabLeft(grabHand.Component);
                        }
                    }
                    else
                    {
                        GrabLeft(grabHand.Component);
                    }

                    if (RightGrabHand != null)
                    {
                        if (RightGrabHand.IsContact == false)
                        {
                            GrabRight(grabHand.Component);
                        }
                    }
                    else
                    {
                        GrabRight(grabHand.Component);
                    }

                    break;
                case SideType.None:
                default:
                    // Every hand record that still has a behaviour is released and cleared, right
                    // first.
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

            // Runs for every hand type, after any grabs and releases above.
            ItemCheck(handType);
        }

        private void OnTypeChangedBoth(MTMGrabHand grabHand, SideType handType)
        {
            // Only Left and Right can move a contact; None and Both change nothing before
            // ItemCheck.
            switch (handType)
            {
                case SideType.Left:
                    // Only a null slot triggers the transfer; a hand that was cleared is still
                    // non-null and is skipped.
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
            }

            ItemCheck(handType);
        }

        private void OtherHandRight(MTMGrabHand grabHand)
        {
            // Example: right holds A in contact and a Left change arrives. OtherHand gets the
            // right hand's data and A, the right slot becomes null, and a new left record for A is
            // created.
            if (RightGrabHand != null)
                if (RightGrabHand.IsContact)
                {
                    OtherHand(RightGrabHand.ContactData, grabHand.Component);
                    RightGrabHand = null;

                    MTMContactData mtmContactData = AddNewData(grabHand.Component);
                    mtmContactData.ControllerType = Side.left;
                    // Unlike GrabLeft, no ObtainObject call follows here.
                    LeftGrabHand = new MTMGrabHand(SideType.Left, grabHand.Component, mtmContactData);
                }
        }

        private void OtherHandLeft(MTMGrabHand grabHand)
        {
            if (LeftGrabHand != null)
            {
                if (LeftGrabHand.IsContact)
                {
                    OtherHand(LeftGrabHand.ContactData, grabHand.Component);
                    // The slot is set to null rather than cleared, so later null checks treat this
                    // hand as empty.
                    LeftGrabHand = null;

                    MTMContactData mtmContactData = AddNewData(grabHand.Component);
                    mtmContactData.ControllerType = Side.right;
                    RightGrabHand = new MTMGrabHand(SideType.Right, grabHand.Component, mtmContactData);
                }
            }
        }
    }
}
