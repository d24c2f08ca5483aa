/*
 * Plays UI feedback sounds from one AudioSource for Leap interaction toggles, buttons and sliders,
 * and for Leap input-module clicks. Start subscribes to each matching interaction object already
 * registered with the InteractionManager, and Update scans again whenever that manager's object
 * count changes; the two HashSets keep an object from being subscribed twice. Event handlers only
 * raise flags, and LateUpdate turns them into at most one PlayOneShot per frame before clearing
 * them. PlaySnapSound is the one sound played at once on request.
 */
using MellaRix;
using MellaRix.EventSystems;
using MellaRix.UI;

using Leap.Unity.InputModule;
using Leap.Unity.Interaction;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MellaRix.Audio
{
    [RequireComponent(typeof(AudioSource))]
    public class SoundEffectsManager : Singleton<SoundEffectsManager>
    {
        /// <summary>
        /// The sound to play when a toggle has been toggled.
        /// </summary>
        [Tooltip("The sound to play when a toggle has been toggled.")]
        public AudioClip ToggleSound;

        /// <summary>
        /// The sound to play when a toggle has been untoggled.
        /// </summary>
        [Tooltip("The sound to play when a toggle has been untoggled.")]
        public AudioClip UnToggleSound;

        /// <summary>
        /// The sound to play when a button has been pressed.
        /// </summary>
        [Tooltip("The sound to play when a button has been pressed.")]
        public AudioClip PressSound;

        /// <summary>
        /// The sound to play when an object has snapped into position.
        /// </summary>
        [Tooltip("The sound to play when an object has snapped into position.")]
        public AudioClip SnapSound;

        /// <summary>
        /// A reference to the leap-interaction manager class instance.
        /// </summary>
        private InteractionManager _interactionManager;
        /// <summary>
        /// Used to only call InteractionCallbacks, when the number of interaction-objects has changed
        /// </summary>
        private int _count;

        /// <summary>
        /// Objects already subscribed, so a repeated scan never adds a handler twice; sliders are
        /// stored in buttons.
        /// </summary>
        private HashSet<InteractionToggle> toggles;
        private HashSet<InteractionButton> buttons;

        private AudioSource _audioSource;
        private ScrollRect _scrollRect;

        /// <summary>
        /// Per-frame sound requests, set by the event handlers and consumed and reset in
        /// LateUpdate.
        /// </summary>
        private bool _playToggleSound;
        private bool _playUnToggleSound;
        private bool _playPressSound;

        private void Start()
        {
            _interactionManager = InteractionManager.instance;
            _audioSource = GetComponent<AudioSource>();
            toggles = new HashSet<InteractionToggle>();
            buttons = new HashSet<InteractionButton>();

            // Clicks from the Leap input module make no sound while this tree view's scroll rect
            // allows vertical scrolling.
            _scrollRect = Singleton<AssemblyTreeDesktop>.Instance.treeView.ScrollRect;

            // Needs _interactionManager and both sets assigned above. _count is still 0 here, so
            // the first Update scans again when any objects exist, which the sets make harmless.
            UpdateInteractionCallbacks();
            AddUnityUICallbacks();

            _playToggleSound = false;
            _playUnToggleSound = false;
            _playPressSound = false;
        }

        /// <summary>
        /// Will allow any new InteractionToggles or InteractionButtons added during runtime to be configured
        /// with the SoundEffectManager.
        /// </summary>
        private void Update()
        {
            if (_interactionManager != null)
            {
                // A changed count is the only trigger, so removing one object and adding another
                // in the same frame leads to no new scan.
                if (_interactionManager.interactionObjects.Count != _count)
                {
                    UpdateInteractionCallbacks();
                    _count = _interactionManager.interactionObjects.Count;
                }
            }
        }

        private void UpdateInteractionCallbacks()
        {
            foreach (var interactionObject in _interactionManager.interactionObjects)
            {
                // GetType().Equals matches the exact class only, so subclasses of these types are
                // not subscribed.
                if (interactionObject.GetType().Equals(typeof(InteractionToggle)) && !toggles.Contains((InteractionToggle)interactionObject))
                {
                    InteractionToggle asToggle = (InteractionToggle)interactionObject;
                    asToggle.OnToggle += OnToggle;
                    asToggle.OnUntoggle += OnUntoggle;
                    toggles.Add(asToggle);
                }
                else if (interactionObject.GetType().Equals(typeof(InteractionButton)) && !buttons.Contains((InteractionButton)interactionObject))
                {
                    InteractionButton asButton = (InteractionButton)interactionObject;
                    asButton.OnPress += OnPress;
                    buttons.Add(asButton);
                }
                else if(interactionObject.GetType().Equals(typeof(InteractionSlider)) && !buttons.Contains((InteractionButton)(InteractionSlider)interactionObject))
                {
                    var asSlider = (InteractionSlider)interactionObject;
                    // A slider is subscribed only when its OnPress already has at least one
                    // handler.
                    if (asSlider.OnPress != null)
                    {
                        asSlider.OnPress += OnPress;
                        buttons.Add(asSlider);
                    }
                }
            }
        }

        private void AddUnityUICallbacks()
        {
            var leapInputModule = DistributingInputModule.LeapInputModule;
            if (leapInputModule != null)
            {
                // The click argument is ignored; any click down only requests the press sound.
                leapInputModule.onClickDown.AddListener(x => OnLeapInputModulePress());
            }
        }

        /// <summary>
        /// Plays at most one clip per frame, chosen toggle first, then press, then untoggle; for
        /// example, a toggle and a press in the same frame give only ToggleSound. All flags are
        /// cleared whether or not a sound played.
        /// </summary>
        private void LateUpdate()
        {
            if (_playToggleSound)
                _audioSource.PlayOneShot(ToggleSound);
            else if (_playPressSound)
                _audioSource.PlayOneShot(PressSound);
            else if (_playUnToggleSound)
                _audioSource.PlayOneShot(UnToggleSound);
            _playToggleSound = false;
            _playUnToggleSound = false;
            _playPressSound = false;
        }

        private void OnToggle() => _playToggleSound = true;
        private void OnUntoggle() => _playUnToggleSound = true;
        private void OnPress() => _playPressSound = true;
        private void OnLeapInputModulePress()
        {
            if(_scrollRect.vertical)
            {
                return;
            }
            _playPressSound = true;
        }
        

        /// <summary>
        /// Skips the flags and LateUpdate, so it can overlap a UI sound in the same frame.
        /// </summary>
        public void PlaySnapSound() => _audioSource.PlayOneShot(SnapSound);
    }
}
