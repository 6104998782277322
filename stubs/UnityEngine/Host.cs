// Stand-in for the engine's (Unity's) player loop. Not the engine's API but the host's: one call
// runs one frame, as the engine would, and a reset clears every object for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour m_Owner;
			public string m_szName;
			public Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
			public object m_Wait;
			public float m_fWakeTime;
			public Coroutine m_Handle = new Coroutine();
		}

		internal static List<GameObject> m_Objects = new List<GameObject>();
		internal static List<Component> m_PendingAwake = new List<Component>();
		static List<Component> s_PendingStart = new List<Component>();
		static List<Routine> s_Routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static float s_fTime;
		internal static bool m_bDrawing;

		// Awake for components added since the last frame, then Start, then Update on active
		// behaviours, then coroutines and tweens; coroutines waiting for the end of the frame last.
		public static void RunFrame(float fDeltaTime)
		{
			Time.deltaTime = fDeltaTime;
			s_fTime += fDeltaTime;

			while (m_PendingAwake.Count > 0)
			{
				Component[] awake = m_PendingAwake.ToArray();
				m_PendingAwake.Clear();
				foreach (Component component in awake)
				{
					if (component)
						Call(component, "Awake");
					s_PendingStart.Add(component);
				}
			}
			Component[] start = s_PendingStart.ToArray();
			s_PendingStart.Clear();
			foreach (Component component in start)
			{
				component.m_bStarted = true;
				if (component)
					Call(component, "Start");
			}

			foreach (GameObject gameObject in m_Objects.ToArray())
				foreach (Component component in gameObject.m_Components.ToArray())
					if (gameObject.active && component && component.m_bStarted && component is MonoBehaviour)
						Call(component, "Update");

			foreach (Routine routine in s_Routines.ToArray())
				if (s_Routines.Contains(routine) && IsReady(routine))
					Advance(routine);

			iTween.Step(fDeltaTime);

			m_bDrawing = true;
			foreach (Routine routine in s_Routines.ToArray())
				if (s_Routines.Contains(routine) && routine.m_Wait is WaitForEndOfFrame && IsReady(routine))
					Advance(routine);
			m_bDrawing = false;

			Input.m_bMouseWasHeld = Input.m_bMouseHeld;
			Input.m_KeysDown.Clear();
		}

		public static void Reset()
		{
			m_Objects.Clear();
			m_PendingAwake.Clear();
			s_PendingStart.Clear();
			s_Routines.Clear();
			iTween.Clear();
			s_fTime = 0;
			Input.m_bMouseHeld = Input.m_bMouseWasHeld = false;
			Input.m_KeysDown.Clear();
			Application.m_bQuit = false;
		}

		// Calls a parameterless method by name when the component has one. As in the engine, an
		// exception is logged and the frame goes on.
		internal static void Call(Component component, string szMethod)
		{
			Type type = component.GetType();
			if (!s_Methods.TryGetValue((type, szMethod), out MethodInfo method))
				s_Methods[(type, szMethod)] = method = type.GetMethod(szMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try
			{
				if (method != null)
					method.Invoke(component, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		// Runs at once up to the first yield, as the engine does.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator enumerator, string szName)
		{
			Routine routine = new Routine { m_Owner = owner, m_szName = szName };
			routine.m_Stack.Push(enumerator);
			s_Routines.Add(routine);
			Advance(routine);
			return routine.m_Handle;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string szName)
		{
			s_Routines.RemoveAll(routine => routine.m_Owner == owner && routine.m_szName == szName);
		}

		// null waits a frame; WaitForSeconds, a web request or another coroutine wait until done;
		// WaitForEndOfFrame waits for the frame's end.
		static bool IsReady(Routine routine)
		{
			if (!routine.m_Owner)
			{
				s_Routines.Remove(routine);
				return false;
			}
			return routine.m_Wait is WaitForSeconds ? s_fTime >= routine.m_fWakeTime :
				routine.m_Wait is WWW www ? www.isDone :
				routine.m_Wait is WaitForEndOfFrame ? m_bDrawing :
				routine.m_Wait is Coroutine coroutine ? coroutine.m_bDone : true;
		}

		static void Advance(Routine routine)
		{
			while (routine.m_Stack.Count > 0)
			{
				IEnumerator enumerator = routine.m_Stack.Peek();
				bool bMoved = false;
				try
				{
					bMoved = enumerator.MoveNext();
				}
				catch (Exception e)
				{
					// The engine logs it and ends the coroutine.
					Debug.Log(e);
					routine.m_Stack.Clear();
					break;
				}
				if (!bMoved)
				{
					routine.m_Stack.Pop();
					continue;
				}
				if (enumerator.Current is IEnumerator nested)
				{
					routine.m_Stack.Push(nested);
					continue;
				}
				routine.m_Wait = enumerator.Current;
				if (routine.m_Wait is WaitForSeconds wait)
					routine.m_fWakeTime = s_fTime + wait.m_fSeconds;
				return;
			}
			routine.m_Handle.m_bDone = true;
			s_Routines.Remove(routine);
		}
	}
}
