// Stand-in for the engine's scripting runtime (UnityScript): its dynamic Array and the built-in
// number parsers, with only the members that the game's scripts call.
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array
	{
		ArrayList m_Items = new ArrayList();

		public int length
		{
			get { return m_Items.Count; }
		}

		public int Count
		{
			get { return m_Items.Count; }
		}

		public object this[int index]
		{
			get { return m_Items[index]; }
			set { m_Items[index] = value; }
		}

		public void Add(object value)
		{
			m_Items.Add(value);
		}

		public int push(object value)
		{
			m_Items.Add(value);
			return m_Items.Count;
		}

		public void Clear()
		{
			m_Items.Clear();
		}

		public void RemoveAt(int index)
		{
			m_Items.RemoveAt(index);
		}

		public void Sort()
		{
			m_Items.Sort();
		}

		public void Reverse()
		{
			m_Items.Reverse();
		}

		public override string ToString()
		{
			return string.Join(",", m_Items.ToArray());
		}
	}

	// The current culture, as the callers write with it; what is not a number gives 0.
	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture, out int iValue) ? iValue : 0;
		}

		public static float parseFloat(string value)
		{
			return float.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out float fValue) ? fValue : 0;
		}
	}
}
