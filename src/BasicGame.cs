using System;
using System.Runtime.CompilerServices;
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

	/// <summary>
	/// The newest instance replaces the static one and survives scene loads; Init runs here, before
	/// Start.
	/// </summary>
	public override void Awake()
	{
		m_Instance = this;
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		this.Init();
	}

	public override void Start()
	{
	}

	public override void Init()
	{
	}

	public override void Update()
	{
	}

	/// <summary>
	/// Always reports sound on.
	/// </summary>
	public override bool IsSoundOn()
	{
		return true;
	}
}
