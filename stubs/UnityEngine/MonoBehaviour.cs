// Stand-in for Unity's engine API: Behaviour and MonoBehaviour (enabled, Invoke, coroutines).
using System.Collections;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				var b = this as MonoBehaviour;
				if (b == null) return;
				if (value) Host.Activate(b);
				else Host.Deactivate(b, false);
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal AsyncOperation wait;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnabled, started;

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }

		public Coroutine StartCoroutine(string methodName)
		{
			var routine = Host.Call(this, methodName, null, false) as IEnumerator;
			return routine == null ? null : StartCoroutine(routine);
		}
		/// <summary>
		/// This stub starts the coroutine even on an inactive object; Unity logs an error in that
		/// case and starts nothing.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine, frame = Host.frameCount };
			Host.coroutines.Add(c);
			Host.Step(c);
			return c;
		}
	}
}
