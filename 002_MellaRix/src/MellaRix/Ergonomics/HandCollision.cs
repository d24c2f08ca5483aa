/*
 * Builds a trigger copy of a Leap Motion interaction hand and reports when any copied bone touches
 * something. Update waits until the InteractionController has contact bones. On that frame it
 * clones each bone under a new root, strips its ContactBone and Joint, and adds FingersPosition to
 * follow the real bone and CollisionDetector to report contacts. The per-bone start and end events
 * feed one counter, which raises CollisionHandStart on the first touching bone and
 * CollisionHandEnd when none remain. Later frames mirror the hand's active state onto the copy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Leap.Unity.Interaction;

namespace MellaRix.Ergonomics
{
	public class HandCollision : MonoBehaviour
	{
	
		private bool _isHandActiveSelf;
		/// <summary>
		/// Number of copied bones in contact. Example: thumb enters (1, start fires), index enters
		/// (2), thumb leaves (1), index leaves (0, end fires).
		/// </summary>
		private int _collisionCount;
		private bool _isColliderTrigger; 
		private bool _contactBonesDetect;
		private Transform _handCollision;
		private Transform _contactBonesParent;
		private InteractionController _interactionController; 
	
		private List<FingersPosition> _collisionDetectors;
		
		public UnityEvent CollisionHandStart=new UnityEvent();
		public UnityEvent CollisionHandEnd=new UnityEvent();
		
		protected void Start()
		{
			_collisionCount = 0;
			_interactionController = gameObject.GetComponent<InteractionController>();
			_contactBonesDetect = false;
		}
		protected void Update()
		{
		    if (_interactionController.contactBones != null)
			{
				if (!_contactBonesDetect)
				{
					_contactBonesDetect = true;
					SetParentBehaviour();
				}
				else if(_handCollision != null)
				{
					HandTracking();
				}
			}
		}
		private void HandTracking()
		{
			// The parent of the first contact bone stands for the whole hand. When it is hidden,
			// the copy root is hidden too and any open contact is closed here, because inactive
			// detectors no longer run FixedUpdate to send their end events.
			bool isActiveSelf = _contactBonesParent.gameObject.activeSelf;
			if (isActiveSelf != _isHandActiveSelf)
			{
				_isHandActiveSelf = isActiveSelf;
				_handCollision.gameObject.SetActive(isActiveSelf);
				
				if (!isActiveSelf && _collisionCount != 0)
				{
					_collisionCount = 0;
					_isColliderTrigger = false;
					CollisionHandEnd.Invoke();
				}
			}
		}

		private void SetParentBehaviour()
		{
			CreatingFingersParent();
			CopyFingersOfHand();
		}

		private void CreatingFingersParent()
		{
			if (_interactionController.isLeft)
			{
				_handCollision = new GameObject("LeftHandCollision").transform;
			}
			else
			{
				_handCollision = new GameObject("RightHandCollision").transform;
			}
		}
		private void CopyFingersOfHand()
		{
			_collisionDetectors=new List<FingersPosition>();
			for (int i = 0; i < _interactionController.contactBones.Length; i++)
			{
				if (i == 0)
				{
					_contactBonesParent = _interactionController.contactBones[i].transform.parent;
				}
				ContactBone contactBone = _interactionController.contactBones[i];
				GameObject boneObject = Instantiate(contactBone.gameObject);
				boneObject.name = SetBoneName(i);
				boneObject.transform.SetParent(_handCollision);
				// Only the bone at index 5, named Index_3 by SetBoneName, keeps a solid collider;
				// every other copy becomes a trigger.
				boneObject.GetComponent<Collider>().isTrigger = (i!=5);
				// Destroy takes effect at the end of the frame, so these components still exist
				// while the new ones are added below.
				Destroy(boneObject.GetComponent<ContactBone>());
				Destroy(boneObject.GetComponent<Joint>());
				FingersPosition fingersPosition= boneObject.AddComponent<FingersPosition>();
				CollisionDetector collisionSender=boneObject.AddComponent<CollisionDetector>();
				_collisionDetectors.Add(fingersPosition);
				fingersPosition.Bone = contactBone.transform;
				collisionSender.CollisionDetectorStart.AddListener(BoneCollisionEnter);
				collisionSender.CollisionDetectorEnd.AddListener(BoneCollisionExit);
			}
		}
		
		private string SetBoneName(int boneNumber)
		{
			// Indices go in groups of three, e.g. 7 gives Middle_2, and 15 and up give PALM.
			if (boneNumber >= 0 && boneNumber < 3)
			{
				return "Thumb_" + (boneNumber +1);
			}
			else if (boneNumber >= 3 && boneNumber < 6)
			{
				return "Index_" + (boneNumber-2);
			}
			else if (boneNumber >= 6 && boneNumber < 9)
			{
				return "Middle_" + (boneNumber-5);
			}
			else if (boneNumber >= 9 && boneNumber < 12)
			{
				return "Ping_" + (boneNumber-8);
			}
			else if (boneNumber >= 12 && boneNumber < 15)
			{
				return "Pinky_" + (boneNumber-11);
			}
			else
			{
				return "PALM";
			}
		}
		private void BoneCollisionEnter()
		{
			_collisionCount++;
			if (!_isColliderTrigger)
			{
				_isColliderTrigger = true;
				CollisionHandStart.Invoke();
			}
		}
		private void BoneCollisionExit()
		{
			_collisionCount--;
			if (_collisionCount<=0)
			{
				_collisionCount = 0;
				_isColliderTrigger = false;
				CollisionHandEnd.Invoke();
			}
		}

		public void Destroy()
		{
			if (_handCollision != null)
			{
				Destroy(_handCollision.gameObject);
			}
			Destroy(this);
		}
	}
}
