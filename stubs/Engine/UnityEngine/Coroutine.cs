// Engine stand-in: a running coroutine: a stack of enumerators and what the top one waits for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_pOwner;
		internal bool m_bDone;
		Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_pWait;
		int m_iFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_pOwner = owner;
			m_Stack.Push(routine);
		}

		internal override bool IsOver() { return m_bDone; }

		// whether what it waits for is over (null and other values: the next frame)
		internal bool Ready()
		{
			if (m_pWait is YieldInstruction) return ((YieldInstruction)m_pWait).IsOver();
			return Time.frameCount > m_iFrame;
		}

		// runs the enumerators until one yields a wait or all are finished
		internal void Step()
		{
			while (!m_bDone)
			{
				IEnumerator e = m_Stack.Peek();
				bool bMoved;
				try { bMoved = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); m_bDone = true; return; }
				if (!bMoved)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0) m_bDone = true;
					continue;
				}
				object cur = e.Current;
				if (cur is IEnumerator) { m_Stack.Push((IEnumerator)cur); continue; }
				m_pWait = cur;
				m_iFrame = Time.frameCount;
				if (cur is YieldInstruction) ((YieldInstruction)cur).Begin();
				return;
			}
		}
	}
}
