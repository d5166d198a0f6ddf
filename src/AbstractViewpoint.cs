/*
 * Base for viewpoint components: subclasses call the two protected raisers to announce activation
 * or deactivation, and each raiser wraps this instance in an args object before invoking the
 * matching event.
 */
using System;
using BelmeZa;
using UnityEngine;

public abstract class AbstractViewpoint : UnityBehaviour
{
	public event Action<ViewpointActivatedArgs> ViewpointActivated;
	public event Action<ViewpointDeactivatedArgs> ViewpointDeactivated;

	protected void InvokeViewpointActivated()
	{
		var arguments = new ViewpointActivatedArgs
		{
			Viewpoint = this
		};

		FunctionUtil.SafeInvoke(ViewpointActivated, arguments);
	}

	protected void InvokeViewpointDeactivated()
	{
		var arguments = new ViewpointDeactivatedArgs
		{
			Viewpoint = this
		};

		FunctionUtil.SafeInvoke(ViewpointDeactivated, arguments);
	}
}
