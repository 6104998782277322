/*
 * Marks an animated piece. Awake caches its Transform and Renderer, and alpha starts at 1, fully
 * opaque. Awake also lists the piece's GameObject and all of its descendants in m_Hierarchy.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class DTFlashAnimationPart : MonoBehaviour
{
	[NonSerialized]
	public Transform m_Transform;

	[NonSerialized]
	public Renderer m_Renderer;

	[NonSerialized]
	public float m_fAlpha;

	private UnityScript.Lang.Array m_Hierarchy;

	public DTFlashAnimationPart()
	{
		m_fAlpha = 1;
		m_Hierarchy =    new UnityScript.Lang.Array();
	}

	public virtual void Awake()
	{
		m_Transform = this.transform;
		m_Renderer = this.renderer;
		StoreHierarchy(m_Hierarchy, m_Transform);
	}

	/// <summary>
	/// Walks the tree depth-first, adding each parent before its children, so the piece's own
	/// GameObject comes first.
	/// </summary>
	public virtual void StoreHierarchy(UnityScript.Lang.Array hierarchy, Transform transform)
	{
		m_Hierarchy.Add(transform.gameObject);
		foreach (Transform child in transform)
		{
			StoreHierarchy(hierarchy, child);
		}
	}
}
