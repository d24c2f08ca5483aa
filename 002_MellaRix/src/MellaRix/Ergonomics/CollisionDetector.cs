/*
 * Turns per-step trigger contacts into one start event and one end event. OnTriggerStay fills
 * _detectCollider during each physics step, and the next FixedUpdate reads whether it holds
 * anything. It fires CollisionDetectorStart on the first non-empty step and CollisionDetectorEnd
 * on the first empty step after that, then clears the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Ergonomics
{
    public class CollisionDetector : MonoBehaviour
    { 
        protected List<Collider> _detectCollider;
        
        public UnityEvent CollisionDetectorStart =new UnityEvent();
        public UnityEvent CollisionDetectorEnd =new UnityEvent();
        
        private bool _isColliderDetect;
        private bool _isStartCollision;
        private bool _hasCollision;
        
        protected void Start()
        {
            gameObject.layer = LayerMask.NameToLayer("CollisionCAD");
            _detectCollider=new List<Collider>();
            _isStartCollision = false;
            _hasCollision = false;
        }
        protected void FixedUpdate()
        {
            // Example: two colliders staying give a count of 2, so Start fires once, and nothing
            // more fires until a step with no stay contacts.
            _isColliderDetect= _detectCollider.Count > 0;
            if (_hasCollision || _isColliderDetect)
            {
                if (_isColliderDetect && !_isStartCollision)
                {
                    CollisionDetectorStart.Invoke();
                    _isStartCollision = true;
                }
                if (!_isColliderDetect && _isStartCollision)
                {
                    CollisionDetectorEnd.Invoke();
                    _hasCollision = false;
                    _isStartCollision = false;
                }
            }
            // Clearing here limits each count to the contacts reported during one physics step.
            _detectCollider.Clear();
        }
        
        protected virtual void OnTriggerEnter(Collider other)
        {
            _hasCollision = true;
        }
        protected void OnTriggerStay(Collider other)
        {
            _detectCollider.Add(other);
        }
    }
}
