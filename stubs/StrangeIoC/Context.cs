// Stand-in for StrangeIoC's context, which isn't served here: the view that holds an application
// context, and the context that an application's own derives from. Nothing is bound or injected.
using strange.extensions.context.api;
using UnityEngine;

namespace strange.extensions.context.api
{
	/// <summary>
	/// An application context.
	/// </summary>
	public interface IContext
	{
	}
}

namespace strange.extensions.context.impl
{
	/// <summary>
	/// The behaviour that holds the application's context.
	/// </summary>
	public class ContextView : MonoBehaviour
	{
		public IContext context { get; set; }
	}

	/// <summary>
	/// An application context, made with its view.
	/// </summary>
	public class Context : IContext
	{
		public object contextView { get; private set; }

		public Context(object view)
		{
			contextView = view;
		}
	}
}
