/*
 * Marks a point on a hand that other transforms can attach to. Each frame every attachment is
 * snapped to this point's world position and rotation, and attachments are shown or hidden as this
 * component is enabled or disabled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.VRInput
{
    public class AnchorPoint : MonoBehaviour
    {
        /// <summary>
        /// Holds each transform at most once; AddAttachment returns false for a duplicate.
        /// </summary>
        private List<Transform> _attachments = new List<Transform>();

        public Vector3 Position
        {
            get { return new Vector3(transform.position.x, transform.position.y, transform.position.z); }
        }

        public Quaternion Rotation
        {
            get { return new Quaternion(transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w); }
        }

        public void UpdatePosition(Vector3 localPosition)
        {
            transform.localPosition = localPosition;
        }

        public void UpdateRotation(Quaternion localRotation)
        {
            transform.localRotation = localRotation;
        }

        public bool AddAttachment(Transform attachment)
        {
            if(_attachments.Contains(attachment))
            {
                return false;
            }

            _attachments.Add(attachment);
            return true;
        }

        /// <summary>
        /// Returns true when the transform was not attached, so callers can't use the result to
        /// tell removal from absence.
        /// </summary>
        public bool RemoveAttachment(Transform attachment)
        {
            if(!_attachments.Contains(attachment))
            {
                return true;
            }

            return _attachments.Remove(attachment);
        }

        private void Update()
        {
            foreach (var attachment in _attachments)
            {
                // The world pose is copied rather than parented, so attachments follow without
                // changing their hierarchy.
                attachment.transform.SetPositionAndRotation(transform.position, transform.rotation);
            }
        }

        private void OnEnable()
        {
            foreach (var attachment in _attachments)
            {
                attachment.gameObject.SetActive(true);
            }
        }

        private void OnDisable()
        {
            foreach (var attachment in _attachments)
            {
                if(attachment == null) { continue; }
                attachment.gameObject.SetActive(false);
            }
        }
    }
}
