/*
 * Lazily created static singleton that groups visual log categories, built with one cube category.
 * Its static methods add cubes, show, hide or flush every category, and visit each logged object.
 */
using System;
using System.Collections.Generic;
using Museum;
using UnityEngine;

public class VisualLogger
{
	static private VisualLogger instance;

	private List<VisualLogCategory> categories;
	private VisualLogCubeCategory cubeCategory;

	private bool isShown;

	static private VisualLogger Instance
	{
		get
		{
			if (instance == null)
			{
				CreateInstance();
			}
			return instance;
		}
	}

	static private void CreateInstance()
	{
		if (instance == null)
		{
			instance = new VisualLogger();
			// CreateInstance assigns instance before filling it, so the Instance getter used here
			// returns it without recursing.
			Instance.categories = new List<VisualLogCategory>();
			Instance.cubeCategory = new VisualLogCubeCategory();
			Instance.categories.Add(Instance.cubeCategory);
		}
	}

	static public void AddCube(string name, Vector3 center, Vector3 size, Color color, bool showLabel = true)
	{
		Instance.cubeCategory.AddCube(Instance, name, center, size, color, showLabel);
	}

	public bool IsShown
	{
		get { return isShown; }
	}

	static public void Show()
	{
		CreateInstance();
		Instance.isShown = true;
		Instance.categories.ForEach(x => x.Show());
	}

	static public void Hide()
	{
		// Instance is never null here because the getter creates it, so Hide and Flush also build
		// the logger on first use.
		if (Instance != null)
		{
			Instance.isShown = false;
			Instance.categories.ForEach(x => x.Hide());
		}
	}

	static public void Flush()
	{
		if (Instance != null)
		{
			Instance.isShown = false;
			Instance.categories.ForEach(x => x.Flush());
		}
	}

	public static void ForeachVisualLogObject(Action<VisualLogObject> action)
	{
		foreach (var visualLogCategory in Instance.categories)
		{
			visualLogCategory.ForeachVisualLogObject(action);
		}
	}
}
