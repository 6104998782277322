/*
 * A serializable DTMonoBehaviour subclass that adds no members of its own.
 */
using System;

[Serializable]
public class DTFlashAnimator : DTMonoBehaviour
{
}
