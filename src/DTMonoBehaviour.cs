/*
 * Gives game objects an event system keyed by event name, plus shortcuts for finding components,
 * driving packed sprites, playing sounds and destroying instanced materials. Listeners register
 * per event name in m_EventListeners. DispatchEvent stamps the event with this component as sender
 * and calls OnEvent on each registered listener in registration order. While a dispatch runs, add
 * and remove requests are parked in two pending arrays, and the outermost dispatch applies them
 * after its loop ends, adds before removes. Subclasses override OnEvent to react, and the
 * component helpers are independent of the event path.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class DTMonoBehaviour : MonoBehaviour
{
	//-----------------------------------------------------------------
	public Hashtable	m_EventListeners;
	
	/// <summary>
	/// True only while a DispatchEvent loop is running; AddEventListener and RemoveEventListener
	/// check it to queue their request instead of changing the listener arrays.
	/// </summary>
	bool						m_bDispatchingEvent = false;
	/// <summary>
	/// These two arrays hold the add and remove requests made during a dispatch, as
	/// DTPendingEventListener records, until the outermost dispatch replays and clears them.
	/// </summary>
	UnityScript.Lang.Array		m_PendingAddEventListeners;
	UnityScript.Lang.Array		m_PendingRemoveEventListeners;
	
	//-----------------------------------------------------------------
	public DTMonoBehaviour ()
	{
		// Maps an event name to an array of listeners, with one entry per AddEventListener call.
		m_EventListeners = new Hashtable();
		m_PendingAddEventListeners = new UnityScript.Lang.Array();
		m_PendingRemoveEventListeners = new UnityScript.Lang.Array();
	}
	//-----------------------------------------------------------------
	public virtual void AddEventListener (string szEvent, DTMonoBehaviour listener)
	{
		// During a dispatch the request is only queued, so the array being walked keeps its length
		// and the new listener is not called by the dispatch already in progress.
		if (m_bDispatchingEvent)
		{
			DTPendingEventListener pendingEventListener = new DTPendingEventListener();
			pendingEventListener.m_szEvent = szEvent;
			pendingEventListener.m_Listener = listener;
			m_PendingAddEventListeners.Add(pendingEventListener);
			return;
		}

		UnityScript.Lang.Array listeners = null;
		// There is no duplicate check: adding the same listener twice stores it twice, so it
		// receives each event twice.
		if (m_EventListeners.ContainsKey(szEvent))
		{
			listeners = m_EventListeners[szEvent] as UnityScript.Lang.Array;
			listeners.Add(listener);
		}
		else
		{
			listeners = new UnityScript.Lang.Array();
			listeners.Add(listener);
			m_EventListeners.Add(szEvent, listeners);
		}
	}
	//-----------------------------------------------------------------
	public virtual void RemoveEventListener (string szEvent, DTMonoBehaviour listener)
	{
		// A removal requested during a dispatch is queued, so the listener still receives the
		// current event if the loop has not reached it yet.
		if (m_bDispatchingEvent)
		{
			DTPendingEventListener pendingEventListener = new DTPendingEventListener();
			pendingEventListener.m_szEvent = szEvent;
			pendingEventListener.m_Listener = listener;
			m_PendingRemoveEventListeners.Add(pendingEventListener);
			return;
		}
		
		if (m_EventListeners.ContainsKey(szEvent))
		{
			UnityScript.Lang.Array listeners = m_EventListeners[szEvent] as UnityScript.Lang.Array;
			if (listeners != null)
			{
				for (int i = 0; i < listeners.Count; ++i)
				{
					DTMonoBehaviour dtmb = listeners[i] as DTMonoBehaviour;
					if (dtmb == listener)
					{
						listeners.RemoveAt(i);
						// Steps back so the element shifted into slot i is checked too, which
						// removes every occurrence. Example: removing A from [A, B, A] drops A at
						// i=0, rechecks slot 0 and keeps B, then drops the A that moved to slot 1,
						// leaving [B].
						i--;
					}
				}
			}
		}
	}
	//-----------------------------------------------------------------
	public virtual void DispatchEvent (string szEvent)
	{
		// Wraps the name in a fresh DTEvent and hands it to the other overload.
		DTEvent evt = new DTEvent();
		evt.Init(szEvent);
		DispatchEvent(evt);
	}
	//-----------------------------------------------------------------
	public virtual void DispatchEvent (DTEvent evt)
	{
		// Stamps this component as sender before any listener sees the event; the same DTEvent
		// object is handed to every listener in turn.
		evt.SetSender(this);
	
		// bug if removing or adding a gameObject while dispatching an event
		// we queue those listeners because if
		// we try to iterate and add or remove listeners at the same time
		// we'll exit the foreach loop and crash
		// A dispatch made from a listener leaves the queued changes to the outer one.
		bool bWasDispatchingEvent = m_bDispatchingEvent;
		m_bDispatchingEvent = true;
		
		// call all registered event listeners
		UnityScript.Lang.Array listeners = m_EventListeners[evt.GetName()] as UnityScript.Lang.Array;
		try
		{
			// Hashtable's indexer yields null for a name with no listeners, so dispatching an
			// unregistered event calls nothing but still applies any pending changes.
			if (listeners != null)
			{
				// foreach compile that as an enumerator so we can't use it and rather
				// do a for loop for that case (adding or removing an event listener 
				// while dispatching event)
				int i = 0;
				while (i < listeners.Count)
				{
					DTMonoBehaviour listener = listeners[i] as DTMonoBehaviour;
					// If OnEvent throws, the remaining listeners are skipped and the exception
					// leaves the method after the finally block, so queued changes stay pending
					// until a later outermost dispatch completes.
					listener.OnEvent(evt);
					i++;
				}
			}
		}
		finally
		{
			// The flag is restored, even when a listener throws. The outermost dispatch clears it
			// before the pending lists are applied, so the calls below change the listener arrays
			// directly instead of queuing again.
			m_bDispatchingEvent = bWasDispatchingEvent;
		}
		if (bWasDispatchingEvent)
			return;
		
		// refresh the event listeners cached when in m_bDispatchingEvent
		for (int i = 0; i < m_PendingAddEventListeners.Count; ++i)
		{
			// Adds are replayed before removes, so a listener that was both added and removed for
			// an event during one dispatch ends up absent, whatever order the two requests came
			// in.
			DTPendingEventListener pendingEventListener = m_PendingAddEventListeners[i] as DTPendingEventListener;
			AddEventListener(pendingEventListener.m_szEvent, pendingEventListener.m_Listener);
		}
		m_PendingAddEventListeners.Clear();
		for (int i = 0; i < m_PendingRemoveEventListeners.Count; ++i)
		{
			DTPendingEventListener pendingEventListener = m_PendingRemoveEventListeners[i] as DTPendingEventListener;
			RemoveEventListener(pendingEventListener.m_szEvent, pendingEventListener.m_Listener);
		}
		m_PendingRemoveEventListeners.Clear();
	}
	//-----------------------------------------------------------------
	public virtual void OnEvent (DTEvent evt)
	{
		
	}
	//-----------------------------------------------------------------
	public virtual UIActionBtn GetActionButton (GameObject gameObject, String szChildName)
	{
		// transform.Find looks up a child by name, and a '/' path reaches deeper descendants; a
		// missing child yields null. The same three overloads (by child name, on this object, on a
		// given object) repeat for each component type below.
		Transform childTransform = gameObject.transform.Find(szChildName);
		// Unity's bool conversion of an Object is false both for null and for a destroyed object.
		if (childTransform)
			return GetActionButton(childTransform.gameObject);
		else return null;
	}
	//-----------------------------------------------------------------
	public virtual UIActionBtn GetActionButton ()
	{
		return GetActionButton(this.gameObject);
	}
	//-----------------------------------------------------------------
	public virtual UIActionBtn GetActionButton (GameObject gameObject)
	{
		// GetComponent returns null when the object lacks the component, so callers must check the
		// result.
		return gameObject.GetComponent(typeof(UIActionBtn)) as UIActionBtn;
	}
	//-----------------------------------------------------------------
	public virtual UIStateToggleBtn GetStateToggleButton (GameObject gameObject, String szChildName)
	{
		Transform childTransform = gameObject.transform.Find(szChildName);
		if (childTransform)
			return GetStateToggleButton(childTransform.gameObject);
		else return null;
	}
	//-----------------------------------------------------------------
	public virtual UIStateToggleBtn GetStateToggleButton ()
	{
		return GetStateToggleButton(this.gameObject);
	}
	//-----------------------------------------------------------------
	public virtual UIStateToggleBtn GetStateToggleButton (GameObject gameObject)
	{
		return gameObject.GetComponent(typeof(UIStateToggleBtn)) as UIStateToggleBtn;
	}
	//-----------------------------------------------------------------
	public virtual SpriteText GetSpriteText (GameObject gameObject, String szChildName)
	{
		Transform childTransform = gameObject.transform.Find(szChildName);
		if (childTransform)
			return GetSpriteText(childTransform.gameObject);
		else return null;
	}
	//-----------------------------------------------------------------
	public virtual SpriteText GetSpriteText ()
	{
		return GetSpriteText(this.gameObject);
	}
	//-----------------------------------------------------------------
	public virtual SpriteText GetSpriteText (GameObject gameObject)
	{
		return gameObject.GetComponent(typeof(SpriteText)) as SpriteText;
	}
	//-----------------------------------------------------------------
	public virtual PackedSprite GetPackedSprite (GameObject gameObject, String szChildName)
	{
		Transform childTransform = gameObject.transform.Find(szChildName);
		if (childTransform)
			return GetPackedSprite(childTransform.gameObject);
		else return null;
	}
	//-----------------------------------------------------------------
	public virtual PackedSprite GetPackedSprite ()
	{
		return GetPackedSprite(this.gameObject);
	}
	//-----------------------------------------------------------------
	public virtual PackedSprite GetPackedSprite (GameObject gameObject)
	{
		return gameObject.GetComponent(typeof(PackedSprite)) as PackedSprite;
	}
	//-----------------------------------------------------------------
	public virtual DTFlashAnimator GetFlashAnimator (GameObject gameObject, String szChildName)
	{
		Transform childTransform = gameObject.transform.Find(szChildName);
		if (childTransform)
			return GetFlashAnimator(childTransform.gameObject);
		else return null;
	}
	//-----------------------------------------------------------------
	public virtual DTFlashAnimator GetFlashAnimator ()
	{
		return GetFlashAnimator(this.gameObject);
	}
	//-----------------------------------------------------------------
	public virtual DTFlashAnimator GetFlashAnimator (GameObject gameObject)
	{
		return gameObject.GetComponent(typeof(DTFlashAnimator)) as DTFlashAnimator;
	}
	//-----------------------------------------------------------------
	public virtual SuperSprite GetSuperSprite (GameObject gameObject, String szChildName)
	{
		Transform childTransform = gameObject.transform.Find(szChildName);
		if (childTransform)
			return GetSuperSprite(childTransform.gameObject);
		else return null;
	}
	//-----------------------------------------------------------------
	public virtual SuperSprite GetSuperSprite ()
	{
		return GetSuperSprite(this.gameObject);
	}
	//-----------------------------------------------------------------
	public virtual SuperSprite GetSuperSprite (GameObject gameObject)
	{
		return gameObject.GetComponent(typeof(SuperSprite)) as SuperSprite;
	}
	//-----------------------------------------------------------------
	public virtual MeshFilter GetMeshFilter (GameObject gameObject, String szChildName)
	{
		Transform childTransform = gameObject.transform.Find(szChildName);
		if (childTransform)
			return GetMeshFilter(childTransform.gameObject);
		else return null;
	}
	//-----------------------------------------------------------------
	public virtual MeshFilter GetMeshFilter ()
	{
		return GetMeshFilter(this.gameObject);
	}
	//-----------------------------------------------------------------
	public virtual MeshFilter GetMeshFilter (GameObject gameObject)
	{
		return gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter;
	}
	//-----------------------------------------------------------------
	public virtual void SetSpriteFrame (GameObject sprite, String szAnim, int iFrame)
	{
		// Starting the animation at iFrame and pausing it at once leaves the sprite holding that
		// frame; objects without a PackedSprite are ignored.
		PackedSprite packedSprite = sprite.GetComponent(typeof(PackedSprite)) as PackedSprite;
		if (packedSprite)
		{
			packedSprite.PlayAnim(szAnim, iFrame);
			packedSprite.PauseAnim();
		}
	}
	//-----------------------------------------------------------------
	public virtual void SetSpriteFrame (GameObject sprite, int iFrame)
	{
		PackedSprite packedSprite = sprite.GetComponent(typeof(PackedSprite)) as PackedSprite;
		if (packedSprite)
		{
			// Uses the animation at index 0 instead of looking one up by name.
			packedSprite.PlayAnim(0, iFrame);
			packedSprite.PauseAnim();
		}
	}
	//-----------------------------------------------------------------
	public virtual String GetSpriteAnim (GameObject sprite)
	{
		PackedSprite packedSprite = sprite.GetComponent(typeof(PackedSprite)) as PackedSprite;
		if (packedSprite && packedSprite.GetCurAnim() != null)
			return packedSprite.GetCurAnim().name;
		else return String.Empty;
	}
	//-----------------------------------------------------------------
	public virtual int GetSpriteFrame (GameObject sprite)
	{
		// 0 is returned for a missing sprite or animation as well as for a real first frame, so
		// this value alone cannot tell them apart.
		PackedSprite packedSprite = sprite.GetComponent(typeof(PackedSprite)) as PackedSprite;
		if (packedSprite && packedSprite.GetCurAnim() != null)
			return packedSprite.GetCurAnim().GetCurPosition();
		else return 0;
	}
	//-----------------------------------------------------------------
	public virtual int GetSpriteFrameCount (GameObject sprite)
	{
		PackedSprite packedSprite = sprite.GetComponent(typeof(PackedSprite)) as PackedSprite;
		if (packedSprite && packedSprite.GetCurAnim() != null)
			return packedSprite.GetCurAnim().GetFrameCount();
		else return 0;
	}
	//-----------------------------------------------------------------
	public virtual void PlaySpriteAnim (GameObject sprite, String szAnim)
	{
		PackedSprite packedSprite = sprite.GetComponent(typeof(PackedSprite)) as PackedSprite;
		// Does nothing when the object has no PackedSprite, while the PackedSprite overload
		// dereferences its argument without a check.
		if (packedSprite)
			PlaySpriteAnim(packedSprite, szAnim);
	}
	//-----------------------------------------------------------------
	public virtual void PlaySpriteAnim (PackedSprite packedSprite, String szAnim)
	{
		packedSprite.PlayAnim(szAnim);
	}
	//-----------------------------------------------------------------
	public virtual void PlaySound (AudioSource source)
	{
		PlaySound(source, null, false);
	}
	//-----------------------------------------------------------------
	public virtual void PlaySound (AudioSource source, AudioClip clip)
	{
		PlaySound(source, clip, false);
	}
	//-----------------------------------------------------------------
	public virtual void PlaySound (AudioSource source, AudioClip clip, bool bAsOneShot)
	{
		// Every PlaySound overload ends here, so the game-wide sound setting silences all of them.
		if (!BasicGame.GetInstance().IsSoundOn())
			return;
		
		// A null clip falls through to replaying whatever clip the source already holds.
		if (clip)
		{
			// PlayOneShot leaves source.clip untouched and can overlap earlier playback; the other
			// branch replaces the source's clip, which is what the two-argument overload always
			// does.
			if (bAsOneShot)
				source.PlayOneShot(clip);
			else 
			{
				source.clip = clip;
				source.Play();
			}
		}
		else
			source.Play();
	}
	//-----------------------------------------------------------------
	// check first if different before setting the new string to
	// the sprite text to avoid an unecessary update in sprite text system
	public virtual void SetText (SpriteText spriteText, String szText)
	{
		if (szText != spriteText.Text)
			spriteText.Text = szText;
	}
	//-----------------------------------------------------------------
	public virtual void SetActiveRecursively (GameObject gameObject, bool bActive)
	{
		// Only the root's own active flag is compared: if it already matches bActive, children
		// whose state differs are left as they are.
		if (bActive != gameObject.active)
			gameObject.SetActiveRecursively(bActive);
	}
	//-----------------------------------------------------------------
	public virtual void TryDestroyMaterial (Transform transform)
	{
		// if the renderer material was instanciated destroy it
		// (sharedMaterial, since reading material would instance it first)
		if (transform.renderer.sharedMaterial.name.IndexOf("(Instance)") != -1)
			UnityEngine.Object.Destroy(transform.renderer.sharedMaterial);
	}
	//-----------------------------------------------------------------
	public virtual void TryDestroyMaterialRecursively (Transform transform)
	{
		// transform.renderer is null on objects without a Renderer, and TryDestroyMaterial reads
		// it without a check, so this test keeps the walk going past plain transforms.
		if (transform.renderer)
			TryDestroyMaterial(transform);
		
		// recurse for every child
		foreach (Transform child in transform)
		{
			// Children are visited depth first whether or not their parent has a renderer.
			TryDestroyMaterialRecursively(child);
		}
	}
}
