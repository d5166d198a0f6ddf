/*
 * Holds the set of selectable objects and an ordered list of selection algorithms that query it.
 * Start fills the set with objects found in the scene, and other code can add more. Every addition
 * rebuilds the algorithms so that those indexing the set at construction, such as the KD tree,
 * include the new items. SelectBest asks each algorithm in turn and returns the first hit, Update
 * lets each algorithm refresh once per frame, and trigger enter and exit on the required collider
 * are re-raised as events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BelmeZa;
using KDTree;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class Selector : UnityBehaviour
{
	[SerializeField]
	private ColliderSelectionSettings colliderColliderSettings;

	[SerializeField]
	private ConeSelectionSettings coneSelectionSettings;

	[SerializeField]
	private KdSelectionSettings kdSelectionSettings;
	
	private List<SelectionAlgorithm> algorithms;
	
	/// <summary>
	/// Backing store exposed through Selectables; within this class, AddSelectables is the only
	/// method that adds to it.
	/// </summary>
	private readonly UniqueList<Selectable> selectables = new UniqueList<Selectable>();

	public event Action<Collider> CollisionEnter;

	public event Action<Collider> CollisionExit;

	public float MinSelectionDot
	{
		get
		{
			return this.coneSelectionSettings.MinSelectionDot;
		}
	}

	public List<Selectable> Selectables
	{
		get
		{
			return this.selectables.GetList();
		}
	}

	public ColliderSelectionSettings ColliderSettings
	{
		get
		{
			return this.colliderColliderSettings;
		}
	}

	public ConeSelectionSettings ConeSettings
	{
		get
		{
			return this.coneSelectionSettings;
		}
	}

	public KdSelectionSettings KdSettings
	{
		get
		{
			return this.kdSelectionSettings;
		}
	}

	public bool IsPopulated
	{
		get
		{
			return this.Selectables.Count > 0;
		}
	}

	/// <summary>
	/// Priority follows the order set in RecreateAlgorithms: collider, then cone, then KD. If none
	/// returns a value, the last, empty result is returned.
	/// </summary>
	public Optional<Selectable> SelectBest()
	{
		Optional<Selectable> result = new Optional<Selectable>();
		for (int i = 0; i < this.algorithms.Count; i++)
		{
			result = this.algorithms[i].SelectBest(this);
			if (result.HasValue)
			{
				return result;
			}
		}

		return result;
	}

	public Optional<Selectable> SelectBestSelectable()
	{
		return new Optional<Selectable>(this.SelectBest().Value);
	}

	public void AddSelectables(IEnumerator<Selectable> newSelectables)
	{
		while (newSelectables.MoveNext())
		{
			this.selectables.Add(newSelectables.Current);
		}
		// The algorithms are rebuilt once after the whole batch has been added, so the KD tree is
		// rebuilt once per call and not once per item.
		this.RecreateAlgorithms();
	}

	private void OnTriggerEnter(Collider collider)
	{
		if (this.CollisionEnter != null)
		{
			this.CollisionEnter(collider);
		}
	}

	private void OnTriggerExit(Collider collider)
	{
		if (this.CollisionExit != null)
		{
			this.CollisionExit(collider);
		}
	}

	/// <summary>
	/// Creating the algorithms here, before Start populates the set, gives Update and SelectBest a
	/// list to walk from the first frame.
	/// </summary>
	private void Awake()
	{
		this.RecreateAlgorithms();
		this.SetComponentProperties();
	}

	/// <summary>
	/// Forces a gravity-free kinematic rigidbody and a trigger collider, so the selector produces
	/// OnTriggerEnter and OnTriggerExit calls without being moved by physics. It logs a warning
	/// each time a setting had to be changed.
	/// </summary>
	private void SetComponentProperties()
	{
		if (this.rigidbody.useGravity)
		{
			Debug.LogWarning("Selector shouldn't be affected by gravity!");
			this.rigidbody.useGravity = false;
		}
		if (!this.rigidbody.isKinematic)
		{
			Debug.LogWarning("Selector should be a kinematic!");
			this.rigidbody.isKinematic = true;
		}
		if (!this.collider.isTrigger)
		{
			Debug.LogWarning("Selector collider should be a trigger!");
			this.collider.isTrigger = true;
		}
	}

	private void RecreateAlgorithms()
	{
		this.algorithms = new List<SelectionAlgorithm>();
		this.algorithms.Add(new ColliderSelection(this));
		this.algorithms.Add(new ConeSelection());
		this.algorithms.Add(new KDSelection(this, this.kdSelectionSettings));
	}

	private void Start()
	{
		this.Populate();
	}

	private void Update()
	{
		for (int i = 0; i < this.algorithms.Count; i++)
		{
			this.algorithms[i].UpdateAlgorithm(this);
		}
	}

	public void Populate()
	{
		ObjectFinder<Selectable> finder = new ObjectFinder<Selectable>();
		IEnumerator<Selectable> newSelectables = finder.FindFromGameObjects();
		this.AddSelectables(newSelectables);
	}
}
