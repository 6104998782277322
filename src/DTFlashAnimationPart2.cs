/*
 * Marks an animated piece. Awake caches its Transform, its Renderer and its SpriteBase component,
 * and the sprite is null when there is none. The colour starts as opaque white.
 */
using System;
using UnityEngine;

[Serializable]
public class DTFlashAnimationPart2 : MonoBehaviour
{
	[NonSerialized]
	public Transform m_Transform;

	[NonSerialized]
	public Renderer m_Renderer;

	[NonSerialized]
	public Color m_Color;

	[NonSerialized]
	public SpriteBase m_Sprite;

	private UnityScript.Lang.Array m_Hierarchy;

	public DTFlashAnimationPart2()
	{
		m_Color = new Color(1, 1, 1, 1);
		m_Hierarchy =    new UnityScript.Lang.Array();
	}

	public virtual void Awake()
	{
		m_Transform = this.transform;
		m_Renderer = this.renderer;
		m_Sprite = (SpriteBase)this.GetComponent(typeof(SpriteBase));
	}
}
