/*
 * Keeps one game object alive across scene loads and exposes it through a static accessor. The
 * last instance to run Awake wins, and Awake calls the overridable Init straight away.
 */
using System;
using UnityEngine;


[Serializable]
public class BasicGame : DTMonoBehaviour
{
	[NonSerialized]
	private static BasicGame m_Instance;

	public static BasicGame GetInstance()
	{
		return m_Instance;
	}

	public virtual void Awake()
	{
		m_Instance = this;
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		this.Init();
	}

	public virtual void Start()
	{
	}

	public virtual void Init()
	{
	}

	public virtual void Update()
	{
	}

	public virtual bool IsSoundOn()
	{
		return true;
	}
}
