// Stand-in for the GUI plug-in's sprite and text controls, with only the members that the game's
// scripts call. Nothing is drawn: the controls keep their text, frame and items for the host.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = string.Empty;
	public float characterSize = 1;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}
}

public class SpriteBase : MonoBehaviour
{
}

// One named animation of a packed sprite, with its frame count and current frame.
public class UVAnimation
{
	public string name;
	public int m_iFrameCount;
	public int m_iFrame;

	public int GetCurPosition()
	{
		return m_iFrame;
	}

	public int GetFrameCount()
	{
		return m_iFrameCount;
	}
}

public class PackedSprite : SpriteBase
{
	public UVAnimation[] animations = new UVAnimation[0];
	UVAnimation m_CurAnim;

	public void PlayAnim(string name)
	{
		PlayAnim(name, 0);
	}

	public void PlayAnim(string name, int frame)
	{
		for (int i = 0; i < animations.Length; ++i)
			if (animations[i].name == name)
				PlayAnim(i, frame);
	}

	public void PlayAnim(int index, int frame)
	{
		if (index >= animations.Length)
			return;
		m_CurAnim = animations[index];
		m_CurAnim.m_iFrame = Mathf.Max(0, System.Math.Min(frame, m_CurAnim.m_iFrameCount - 1));
	}

	// Nothing plays here, so the shown frame stays as it is.
	public void PauseAnim()
	{
	}

	public UVAnimation GetCurAnim()
	{
		return m_CurAnim;
	}
}

public class SuperSprite : MonoBehaviour
{
}

public class UIActionBtn : MonoBehaviour
{
}

public class UIStateToggleBtn : MonoBehaviour
{
}

public class UIListItemContainer : MonoBehaviour
{
}

// Its items become its children.
public class UIScrollList : MonoBehaviour
{
	public void ClearList(bool destroy)
	{
		foreach (Transform item in transform)
		{
			if (destroy)
				Destroy(item.gameObject);
			else
				item.parent = null;
		}
	}

	// Nothing scrolls here.
	public void ScrollListTo(float position)
	{
	}

	public void AddItem(UIListItemContainer item)
	{
		item.transform.parent = transform;
	}
}

public class UITextField : MonoBehaviour
{
	public string text = string.Empty;
	public bool controlIsEnabled = true;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}
}
