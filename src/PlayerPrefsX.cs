using UnityEngine;

/// <summary>
/// Stores arrays in one PlayerPrefs string joined by '|'; an empty array deletes the key, so
/// reading it back gives an empty array.
/// </summary>
[System.Serializable]
public class PlayerPrefsX : MonoBehaviour {
	//Only supports primitive data types. int, string, float, bool.
	//Use like PlayerPrefs, but call PlayerPrefsX. Has Vector3 support too!

	public static bool SetVector3(string key, Vector3 vector) {
		// Stored as three floats, so GetVector3 returns zero if fewer than three were saved.
		return (SetFloatArray(key, new float[] { vector.x, vector.y, vector.z }));
	}

	public static Vector3 GetVector3(string key) {
		var array = GetFloatArray(key);
		if (array.Length >= 3) {
			return new Vector3(array[0], array[1], array[2]);
		}
		else {
			return Vector3.zero;
		}
	}

	public static bool SetIntArray(string key, int[] intArray) {
		var returnValue = false;
		try {
			// The last item is appended after the loop so no trailing separator is written.
			// Example: {1, 2, 3} is saved as "1|2|3".
			if (intArray.Length > 0) {
				var stringBuilder = new System.Text.StringBuilder();
				var i = 0;
				for (i = 0; i < intArray.Length - 1; i++) {
					stringBuilder.Append(intArray[i]).Append("|");
				}

				stringBuilder.Append(intArray[i]);
				PlayerPrefs.SetString(key, stringBuilder.ToString());
			}
			else {
				PlayerPrefs.DeleteKey(key);
			}
			// Any exception is swallowed and reported only through the false return value.
			returnValue = true;
		}
		catch (System.Exception) {
		}
		return returnValue;
	}

	public static int[] GetIntArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			// Every part is parsed, so a stored string that isn't the expected format yields
			// parsed values instead of an error.
			var intStrings = PlayerPrefs.GetString(key).Split('|');
			var intArray = new int[intStrings.Length];
			for (var i = 0; i < intStrings.Length; i++) {
				intArray[i] = UnityScript.Lang.UnityBuiltins.parseInt(intStrings[i]);
			}
			return intArray;
		}
		else {
			return new int[] {};
		}
	}

	/// <summary>
	/// Gets the int array, or an array of defaultSize values set to defaultValue when the key doesn't exist yet.
	/// </summary>
	/// <returns>The int array.</returns>
	/// <param name="key">Key.</param>
	/// <param name="defaultValue">Value of each default item.</param>
	/// <param name="defaultSize">Size of the default array.</param>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize) {
		// Defaults are used only when the key is missing; a stored array of another length is
		// returned as it is.
		if (PlayerPrefs.HasKey(key)) {
			return GetIntArray(key);
		} else {
			var intArray = new int[defaultSize];
			for (var i = 0; i < defaultSize; i++) {
				intArray[i] = defaultValue;
			}
			return intArray;
        }
    }

	/// Float Arrays

	/// <summary>
	/// Set a float array into PlayerPrefs.
	/// </summary>
	/// <returns><c>true</c> when set is successful, <c>false</c> otherwise.</returns>
	/// <param name="key">Key.</param> <param name="floatArray">float[] Array.</param>
	/// An empty array deletes the key.
	public static bool SetFloatArray(string key, float[] floatArray) {
		var returnValue = false;
		try {
			if (floatArray.Length > 0) {
				var stringBuilder = new System.Text.StringBuilder();
				var i = 0;
				for (i = 0; i < floatArray.Length - 1; i++) {
					// Floats are written with the current culture's format, so they must be read
					// back with a parser that accepts the same format.
					stringBuilder.Append(floatArray[i]).Append("|");
				}

				stringBuilder.Append(floatArray[i]);
				PlayerPrefs.SetString(key, stringBuilder.ToString());
			}
			else {
				PlayerPrefs.DeleteKey(key);
			}
			returnValue = true;
		}
		catch (System.Exception) {
		}
		return returnValue;
	}

	public static float[] GetFloatArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			var floatStrings = PlayerPrefs.GetString(key).Split('|');
			var floatArray = new float[floatStrings.Length];
			for (var i = 0; i < floatStrings.Length; i++) {
				floatArray[i] = UnityScript.Lang.UnityBuiltins.parseFloat(floatStrings[i]);
			}
			return floatArray;
		}
		else {
			return new float[] {};
		}
	}

	/// <summary>
	/// Gets the float array, or an array of defaultSize values set to defaultValue when the key doesn't exist yet.
	/// </summary>
	/// <returns>The float array.</returns>
	/// <param name="key">Key.</param>
	/// <param name="defaultValue">Value of each default item.</param>
	/// <param name="defaultSize">Size of the default array.</param>
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return GetFloatArray(key);
		} else {
			var floatArray = new float[defaultSize];
			for (var i = 0; i < defaultSize; i++) {
				floatArray[i] = defaultValue;
			}
			return floatArray;
        }
    }

    /// <summary>
    /// string array 'PlayerPrefs' function
    /// </summary>
    /// <returns><c>true</c> when set successiful, <c>false</c> otherwise.</returns>
    /// <param name="key">Key.</param> <param name="stringArray">Values.</param> <param name="separator">Separator.</param>
    public static bool SetStringArray(string key, string[] stringArray, char separator) {
		var returnValue = false;
		try {
			// Items that contain the separator are split into extra items on load. An empty array
			// writes an empty string, which reads back as one empty item, unlike the other
			// setters.
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
			returnValue = true;
		}
		catch (System.Exception) {
		}
		return returnValue;
	}

	/// Defaults to new line separator character of '\n'
	public static bool SetStringArray(string key, string[] stringArray) {
		return SetStringArray(key, stringArray, '\n');
	}

	public static string[] GetStringArray(string key, char separator) {
		// An empty array is returned when the key is missing, never null.
		return HasKey(key) ? PlayerPrefs.GetString(key).Split(separator) : new string[0];
	}

	/// <summary>
	/// Get string array from a key.
	/// </summary>
	/// <returns>String array split on the new line separator.</returns>
	/// <param name="key">Key.</param>
	public static string[] GetStringArray(string key) {
		return HasKey(key) ? PlayerPrefs.GetString(key).Split('\n') : new string[0];
	}

	/// <summary>
	/// Gets the string array, or an array of defaultSize values set to defaultValue when the key doesn't exist yet.
	/// </summary>
	/// <returns>The string array.</returns>
	/// <param name="key">Key.</param>
	/// <param name="separator">Separator.</param>
	/// <param name="defaultValue">Value of each default item.</param>
	/// <param name="defaultSize">Size of the default array.</param>
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return GetStringArray(key, separator);
		} else {
			var stringArray = new string[defaultSize];
			for (var i = 0; i < defaultSize; i++) {
				stringArray[i] = defaultValue;
			}
			return stringArray;
        }
    }

	/// <summary>
	/// Gets the string array split on new lines, or the default array when the key doesn't exist yet.
	/// </summary>
	/// <returns>The string array.</returns>
	/// <param name="key">Key.</param>
	/// <param name="defaultValue">Value of each default item.</param>
	/// <param name="defaultSize">Size of the default array.</param>
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize) {
		return GetStringArray(key, '\n', defaultValue, defaultSize);
	}

	// ---------------- Array version ----------------

	/// <summary>
	/// Set ints.
	/// </summary>
	/// <returns><c>true</c> when set successiful, <c>false</c> otherwise.</returns>
	/// <param name="key">Key.</param>
	/// <param name="array">Array.</param>
	public static bool SetInts(string key, UnityScript.Lang.Array array) {
		var returnValue = false;
		try {
			if (array.length > 0) {
				var stringBuilder = new System.Text.StringBuilder();
				var i = 0;
				for (i = 0; i < array.length - 1; i++) {
					stringBuilder.Append(array[i]).Append("|");
				}

				stringBuilder.Append(array[i]);
				PlayerPrefs.SetString(key, stringBuilder.ToString());
			}
			else {
				PlayerPrefs.DeleteKey(key);
			}
			returnValue = true;
		}
		catch (System.Exception) {
		}
		return returnValue;
	}

	/// <summary>
	/// Get ints.
	/// </summary>
	/// <returns>The ints.</returns>
	/// <param name="key">Key.</param>
	public static UnityScript.Lang.Array GetInts(string key) {
		if (PlayerPrefs.HasKey(key)) {
			var intStrings = PlayerPrefs.GetString(key).Split('|');
			var array = new UnityScript.Lang.Array();
			for (var i = 0; i < intStrings.Length; i++) {
				array.Add(UnityScript.Lang.UnityBuiltins.parseInt(intStrings[i]));
			}
			return array;
		}
		else {
			return new UnityScript.Lang.Array();
		}
	}

	public static bool SetFloats(string key, UnityScript.Lang.Array array) {
		var returnValue = false;
		try {
			if (array.length > 0) {
				var stringBuilder = new System.Text.StringBuilder();
				var i = 0;
				for (i = 0; i < array.length - 1; i++) {
					stringBuilder.Append(array[i]).Append("|");
				}

				stringBuilder.Append(array[i]);
				PlayerPrefs.SetString(key, stringBuilder.ToString());
			}
			else {
				PlayerPrefs.DeleteKey(key);
			}
			returnValue = true;
		}
		catch (System.Exception) {
		}
		return returnValue;
	}

	public static UnityScript.Lang.Array GetFloats(string key) {
		if (PlayerPrefs.HasKey(key)) {
			var floatStrings = PlayerPrefs.GetString(key).Split('|');
			var array = new UnityScript.Lang.Array();
			for (var i = 0; i < floatStrings.Length; i++) {
				array.Add(UnityScript.Lang.UnityBuiltins.parseFloat(floatStrings[i]));
			}
			return array;
		}
		else {
			return new UnityScript.Lang.Array();
		}
	}

	public static bool SetBooleans(string key, UnityScript.Lang.Array array) {
		var returnValue = false;
		try {
			if (array.length > 0) {
				var stringBuilder = new System.Text.StringBuilder();
				var i = 0;
				for (i = 0; i < array.length - 1; i++) {
					// Each item must be a bool or the cast throws and the method returns false.
					// Saved as 1 or 0.
					var bBool = (bool) array[i];
					stringBuilder.Append(bBool ? 1 : 0).Append("|");
				}
				var bBoolAppended = (bool) array[i];
				stringBuilder.Append(bBoolAppended ? 1 : 0);
				PlayerPrefs.SetString(key, stringBuilder.ToString());
			}
			else {
				PlayerPrefs.DeleteKey(key);
			}
			returnValue = true;
		}
		catch (System.Exception) {
		}
		return returnValue;
	}

	/// <summary>
	/// Get booleans.
	/// </summary>
	/// <returns>The bools.</returns>
	/// <param name="key">Key.</param>
	public static UnityScript.Lang.Array GetBooleans(string key) {
		if (PlayerPrefs.HasKey(key)) {
			var boolStrings = PlayerPrefs.GetString(key).Split('|');
			var array = new UnityScript.Lang.Array();
			for (var i = 0; i < boolStrings.Length; i++) {
				// Only the value 1 counts as true.
				array.Add(UnityScript.Lang.UnityBuiltins.parseInt(boolStrings[i]) == 1);
			}
			return array;
		}
		else {
			return new UnityScript.Lang.Array();
		}
	}

	public static bool SetStrings(string key, UnityScript.Lang.Array array) {
		var returnValue = false;
		try {
			if (array.length > 0) { 
				var stringBuilder = new System.Text.StringBuilder();
				var i = 0;
				for (i = 0; i < array.length - 1; i++) {
					// Strings containing '|' split into extra items on load.
					stringBuilder.Append(array[i]).Append("|");
				}
				stringBuilder.Append(array[i]);
				PlayerPrefs.SetString(key, stringBuilder.ToString());
			}
			else {
				PlayerPrefs.DeleteKey(key);
			}
			returnValue = true;
		}
		catch (System.Exception) {
		}
		return returnValue;
	}

	/// <summary>
	/// Get strings.
	/// </summary>
	/// <returns>The strings.</returns>
	/// <param name="key">Key.</param>
	public static UnityScript.Lang.Array GetStrings(string key) {
		if (PlayerPrefs.HasKey(key)) {
			var strings = PlayerPrefs.GetString(key).Split('|');
			var array = new UnityScript.Lang.Array();
			for (var i = 0; i < strings.Length; i++) {
				array.Add(strings[i]);
			}
			return array;
		}
		else {
			return new UnityScript.Lang.Array();
		}
	}

	//---------------- Single Types ----------------

	public static void SetBoolean(string key, bool bValue) {
		PlayerPrefs.SetInt(key, (bValue ? 1 : 0));
	}

	public static bool GetBoolean(string key) {
		// A missing key reads as 0, so it returns false.
		return (PlayerPrefs.GetInt(key) == 1);
	}

	public static void SetInt(string key, int iValue) {
		PlayerPrefs.SetInt(key, iValue);
	}

	public static int GetInt(string key) {
		return PlayerPrefs.GetInt(key);
	}

	public static void SetFloat(string key, float fValue) {
		PlayerPrefs.SetFloat(key, fValue);
	}

	public static float GetFloat(string key) {
		return PlayerPrefs.GetFloat(key);
	}

	public static void SetString(string key, string szValue) {
		PlayerPrefs.SetString(key, szValue);
	}

	public static string GetString(string key) {
		return PlayerPrefs.GetString(key);
	}

	//---------------- Wrapper Functions ----------------

	public static bool HasKey(string key) {
		return PlayerPrefs.HasKey(key);
	}

	public static void DeleteKey(string key) {
		PlayerPrefs.DeleteKey(key);
	}

	public static void DeleteAll() {
		PlayerPrefs.DeleteAll();
	}
}
