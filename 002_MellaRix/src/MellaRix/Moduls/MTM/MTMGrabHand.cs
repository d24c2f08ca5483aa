/*
 * Tracks what one hand currently holds: the component, its InteractionBehaviour, the contact data
 * record and where the component was when it was grabbed. Checks compare a given component against
 * the stored one and read the behaviour's isGrasped flag.
 */
using CAD2VR.UnityExport.ObjectScripts;
using Leap.Unity.Interaction;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    public class MTMGrabHand
    {
        public SideType SideType;

        public ComponentScript Component;

        public InteractionBehaviour IBehaviour;

        public MTMContactData ContactData;

        public Vector3 HoldPosition;

        /// <summary>
        ///     Check the contact is exits
        /// </summary>
        public bool IsContact
        {
            // Both references must be set; after Clear, or when the component has no
            // InteractionBehaviour, this is false.
            get
            {
                if (Component == null)
                {
                    return false;
                }

                if (IBehaviour == null)
                {
                    return false;
                }

                return true;
            }
        }

        public MTMGrabHand()
        {
        }

        /// <summary>
        /// component must not be null, since GetComponent and transform are read from it;
        /// HoldPosition is its world position at this moment.
        /// </summary>
        public MTMGrabHand(SideType sideType, ComponentScript component, MTMContactData contactData)
        {
            this.SideType = sideType;
            Component = component;
            IBehaviour = component.GetComponent<InteractionBehaviour>();
            ContactData = contactData;
            HoldPosition = component.transform.position;
        }

        /// <summary>
        /// True only when the same component is passed, its behaviour exists and it is no longer
        /// grasped; an object that is still grasped is kept.
        /// </summary>
        public bool IsRelease(ComponentScript component)
        {
            if (component != Component)
            {
                return false;
            }

            if (IBehaviour == null)
            {
                return false;
            }

            if (IBehaviour.isGrasped)
            {
                return false;
            }

            return true;
        }

        public bool Equal(ComponentScript component)
        {
            if (component != Component)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// HoldPosition is left as it was.
        /// </summary>
        public void Clear()
        {
            SideType = SideType.None;
            Component = null;
            IBehaviour = null;
            ContactData = null;
        }
    }
}
