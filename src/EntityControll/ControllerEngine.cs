using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace EntityControll
{
	/// <summary>
	/// The state machine under an EntityController on the same object. Each value of the state enum
	/// maps to the controller's methods named after it: State_Enter and State_Exit (coroutines),
	/// State_Update, State_LateUpdate and State_FixedUpdate; a missing one does nothing. A change runs
	/// the old state's Exit to its end, then the new state's Enter.
	/// </summary>
	public class ControllerEngine : MonoBehaviour
	{
		private Dictionary<Enum, StateMapping> _states = new Dictionary<Enum, StateMapping>();
		private StateMapping _current;

		public static IEnumerator DoNothingCoroutine()
		{
			yield break;
		}

		public static void DoNothing()
		{
		}

		public Enum GetState()
		{
			return _current != null ? _current.state : null;
		}

		public void Initialize<T>(EntityController entity)
		{
			_states.Clear();
			_current = null;
			foreach (Enum value in Enum.GetValues(typeof(T)))
			{
				_states.Add(value, new StateMapping(value));
			}

			MethodInfo[] methods = entity.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			foreach (MethodInfo m in methods)
			{
				int sep = m.Name.LastIndexOf('_');
				if (sep <= 0 || m.GetParameters().Length != 0 || !Enum.IsDefined(typeof(T), m.Name.Substring(0, sep)))
				{
					continue;
				}
				StateMapping map = _states[(Enum)Enum.Parse(typeof(T), m.Name.Substring(0, sep))];
				bool co = m.ReturnType == typeof(IEnumerator);
				bool act = m.ReturnType == typeof(void);
				switch (m.Name.Substring(sep + 1))
				{
					case "Enter" when co:
						map.Enter = (Func<IEnumerator>)Delegate.CreateDelegate(typeof(Func<IEnumerator>), entity, m);
						break;
					case "Exit" when co:
						map.Exit = (Func<IEnumerator>)Delegate.CreateDelegate(typeof(Func<IEnumerator>), entity, m);
						break;
					case "Update" when act:
						map.Update = (Action)Delegate.CreateDelegate(typeof(Action), entity, m);
						break;
					case "LateUpdate" when act:
						map.LateUpdate = (Action)Delegate.CreateDelegate(typeof(Action), entity, m);
						break;
					case "FixedUpdate" when act:
						map.FixedUpdate = (Action)Delegate.CreateDelegate(typeof(Action), entity, m);
						break;
				}
			}
		}

		/// <summary>
		/// A state that the enum does not hold (or null) is ignored.
		/// </summary>
		public void ChangeState(Enum newState)
		{
			if (newState != null && _states.ContainsKey(newState))
			{
				StartCoroutine(Transition(_states[newState]));
			}
		}

		private IEnumerator Transition(StateMapping next)
		{
			if (_current != null)
			{
				yield return StartCoroutine(_current.Exit());
			}
			_current = next;
			yield return StartCoroutine(next.Enter());
		}

		void Update()
		{
			if (_current != null)
			{
				_current.Update();
			}
		}

		void LateUpdate()
		{
			if (_current != null)
			{
				_current.LateUpdate();
			}
		}

		void FixedUpdate()
		{
			if (_current != null)
			{
				_current.FixedUpdate();
			}
		}
	}
}
