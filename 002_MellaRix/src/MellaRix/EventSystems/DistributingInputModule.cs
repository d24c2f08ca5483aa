/*
 * Keeps this module at the head of the current EventSystem's module list and, when processed, runs
 * the other registered input modules itself, so mouse and Leap UI raycasting can both happen
 * although the EventSystem runs only one module per frame. It reaches the EventSystem's private
 * module list and its private ChangeEventModule method through reflection, and looks them up
 * lazily on first use. UpdateModule makes this module current and moves it to index 0. Process
 * then forwards the call to the rest of the list.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using Leap.Unity.InputModule;
using UnityEngine;
using MellaRix.VRInput;
using MellaRix.UI;

namespace MellaRix.EventSystems {
    // This extends Unity's input module system by not exluding other input modules. This allows for
    // both the mouse and Leap Motion Unity UI raycasting to happen.
    public class DistributingInputModule : BaseInputModule {
        #region Monovariables

        #endregion

        #region Monoreferences

        /// <summary>
        /// Set in Awake from a LeapInputModule on the same GameObject, and only if no earlier
        /// instance has already set it. It is static, so every instance shares it.
        /// </summary>
        public static LeapInputModule LeapInputModule { get; set;}

        #endregion

        #region Variables

        
        //Input Modules
        
        // Use reflection to make the current EventSystem only run one module.
        private FieldInfo m_SystemInputModules;
        private MethodInfo _changeEventModuleMethod;
        
        private List<BaseInputModule> _activeInputModules = new List<BaseInputModule>();
        private object[] _module;
        #endregion
        
        #region Core
        protected override void Awake() {
            if(DistributingInputModule.LeapInputModule == null){
                DistributingInputModule.LeapInputModule = this.GetComponent<LeapInputModule>();
            }

            // A one-element argument array for the reflected ChangeEventModule call, built once so
            // UpdateModule does not allocate it every frame.
            _module = new object[] { this };
        }

        private void CacheCurrentModules() {
            // The lookups run only while either handle is still null, and EventSystem.current must
            // exist at that moment.
            if (m_SystemInputModules == null || _changeEventModuleMethod == null) {
                EventSystem currentEvntSystem = EventSystem.current;
                m_SystemInputModules = currentEvntSystem.GetType().GetField("m_SystemInputModules",
                    BindingFlags.NonPublic | BindingFlags.Instance);
                _changeEventModuleMethod = currentEvntSystem.GetType()
                    .GetMethod("ChangeEventModule", BindingFlags.NonPublic | BindingFlags.Instance,
                        null, new[]{typeof(BaseInputModule)}, null);
            }
        }
        
        private List<BaseInputModule> GetInputModules() {
            CacheCurrentModules();
            return m_SystemInputModules.GetValue(EventSystem.current) as List<BaseInputModule>;
        }

        private void SetInputModules(List<BaseInputModule> inputModules) {
            CacheCurrentModules();
            m_SystemInputModules.SetValue(EventSystem.current, inputModules);
        }
        
        #endregion

        #region Methods
        
        public override void UpdateModule() {
            CacheCurrentModules();

            _changeEventModuleMethod.Invoke(EventSystem.current, _module);
            EventSystem.current.UpdateModules();
            List<BaseInputModule> modules = GetInputModules();
            // Removing before inserting keeps a single entry. Index 0 matters because the
            // EventSystem activates the first module in its list that is able to run.
            modules.Remove(this);
            modules.Insert(0, this);
            SetInputModules(modules);
        }


        public override void Process() {
            CacheCurrentModules();

            //gets the local objects EventSystem.current currently has
            _activeInputModules.Clear();
            // Iterating this separate, reused list means changes to the EventSystem's own list do
            // not alter the loop below.
            _activeInputModules.AddRange(GetInputModules());

            //manually call each module
            for (int i = 0; i < _activeInputModules.Count; i++) {
                // Skipping itself avoids recursing into this Process. LeapInputModule instances
                // are not run from here.
                if (_activeInputModules[i] == this || _activeInputModules[i] is LeapInputModule) {
                    continue;
                }
                
                _activeInputModules[i].Process();
            }
        }

        #endregion
    }
}
