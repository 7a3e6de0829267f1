/*
 * Gives entity components a state-machine front end. StateMapping pairs a state value with enter
 * and exit coroutines and per-frame callbacks. EntityController forwards state queries and changes
 * to a ControllerEngine on the same GameObject, found lazily and cached, and remembers the state
 * left by the last ChangeState so ChangePreviousState can switch back.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

namespace EntityControll
{
    public class StateMapping
    {
        public Enum state;
        /// <summary>
        /// Handlers default to ControllerEngine's DoNothing members rather than null, so a mapping
        /// may set only the callbacks it needs.
        /// </summary>
        public Func<IEnumerator> Enter = ControllerEngine.DoNothingCoroutine;
        public Func<IEnumerator> Exit = ControllerEngine.DoNothingCoroutine;
        public Action Update = ControllerEngine.DoNothing;
        public Action LateUpdate = ControllerEngine.DoNothing;
        public Action FixedUpdate = ControllerEngine.DoNothing;

        public StateMapping(Enum state)
        {
            this.state = state;
        }
    }

    [RequireComponent(typeof(ControllerEngine))]
    public class EntityController : MonoBehaviour
    {
        #region protected
        protected Enum previoueState = null;
        #endregion

		#region private
		private ControllerEngine _stateMachine;
		#endregion
		
		#region interface
		#region properity
		public ControllerEngine stateMachine
        {
            get
            {
				// GetComponent runs only while no engine is cached; a missing engine throws here
				// rather than failing later at a null access.
				if(_stateMachine == null)
				{
					_stateMachine = GetComponent(typeof(ControllerEngine)) as ControllerEngine; 
				}
                if (_stateMachine == null)
                {
                    throw new Exception(
                        "Please make sure ControllerEngine is also present on any EntityController objects"
                    );
                }
                return _stateMachine;
            }
        }
		#endregion
		
		#region method
        public Enum GetState()
        {
            return stateMachine.GetState();
        }

        protected void Initialize<T>()
        {
            stateMachine.Initialize<T>(this);
        }

        public void ChangeState(Enum newState)
        {
            previoueState = GetState();
            stateMachine.ChangeState(newState);
        }

        public void ChangePreviousState()
        {
            // This does not update previoueState: after A to B, calling it returns to A, and
            // calling it again switches to A again. Before any ChangeState it passes null.
            stateMachine.ChangeState(previoueState);
        }
		
        protected virtual bool handleItem(int type)
        {
            return true;
        }
		#endregion
		#endregion
    }
}
