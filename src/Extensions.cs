using System.Collections.Generic;
using UnityEngine;

	//For those common things.
public static class Extensions {

	//Take a color (1.0 scale) and convert it into int 255 values RGBA
	public static (int, int, int, int) To255(this Color color) {
		// Each channel is scaled to 0 to 255 and rounded, for example 0.5 gives 128.
		return (
			Mathf.RoundToInt(color.r * 255), 
			Mathf.RoundToInt(color.g * 255), 
			Mathf.RoundToInt(color.b * 255), 
			Mathf.RoundToInt(color.a * 255)
		);
	}

	//Take RGB/a int values in 255 format and output color
	public static Color From255(int r, int g, int b, int a = 255) {
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	//Copy elements from origin to new dictionary. Does not deep copy keys or values, 
	//because those swaths of memory area was ALREADY PRESENT.
	public static Dictionary<T1, T2> ShallowCopy<T1, T2>(this Dictionary<T1, T2> origin) {
		var temp = new Dictionary<T1, T2>();
		foreach(var point in origin) {
			temp.Add(point.Key, point.Value);
		}
		return temp;
	}

	//Copy the keys and values of origin into a new dictionary.
	public static Dictionary<Key, Value> DeepCopy<Key, Value>(this Dictionary<Key, Value> origin) {
		// Despite the name, keys and values are copied as references, as in ShallowCopy.
		var temp = new Dictionary<Key, Value>();
		var keys = new List<Key>(origin.Keys);
		var values = new List<Value>(origin.Values);
		if (origin.Keys.Count == origin.Values.Count) {
			for (int i = 0; i < keys.Count; i++) {
				temp.Add(keys[i], values[i]);
			}
			return temp;
		} else if (origin.Keys.Count != origin.Values.Count) {
			Debug.LogError("Could not clone dictionary: key and value counts do not match");
			return temp;
		}
		return temp;
	}

	//Shorthand for SetActive(true)
	public static void Activate(this GameObject thingy) => thingy.SetActive(true);
	public static CombatEntity GOActor(this GameObject input) {
		return input.Control().actor;
	}

	//Array to list conversion (bad idea, don't do this)
	public static List<T> ArrayToList<T>(this T[] array) {
		var tempList = new List<T>();
		foreach (var thing in array) {
			tempList.Add(thing);
		}
		return tempList;
	}
	//I like this idea though: don't allow duplicates on lists
	public static void AddToList<T>(List<T> listIn, T addedThing) {
		// Contains uses the type's equality, so for reference types only the same instance counts
		// as a duplicate.
		if (!listIn.Contains(addedThing)) {
			listIn.Add(addedThing);
		} else {
			Debug.LogWarning("Common::AddToList: " + addedThing + " already on list.");
		}
	}
	//Add multiple things to a list
	public static void AddMany<T>(this List<T> importList, T thing1, T thing2) {
		importList.Add(thing1);
		importList.Add(thing2);
	}
	public static void AddMany<T>(this List<T> importList, T thing1, T thing2, T thing3) {
		importList.AddMany(thing1, thing2);
		importList.Add(thing3);
	}
	public static void AddMany<T>(this List<T> importList, T thing1, T thing2, T thing3, T thing4) {
		importList.AddMany(thing1, thing2);
		importList.AddMany(thing3, thing4);
	}
	public static void AddMany<T>(this List<T> importList, T thing1, T thing2, T thing3, T thing4, T thing5) {
		importList.Add(thing1);
		importList.Add(thing2);
		importList.Add(thing3);
		importList.Add(thing4);
		importList.Add(thing5);
	}
	public static List<T> AddMany<T>(this List<T> importList, List<T> targetList, bool duplicates) {
		// Here true means duplicates are skipped and false means every item is added.
		if (duplicates) {
			foreach (var item in importList) {
				AddToList<T>(targetList, item);
			}
		} else if (!duplicates) {
			foreach (var item in importList) {
				targetList.Add(item);
			}
		}
		return targetList;
	}
	public static string Capitalize(this string stringIn) {
		// An empty string throws here.
		return stringIn.Substring(0, 1).ToUpper() + stringIn.Substring(1, (stringIn.Length - 1));
	}
	public static MonoControl Control(this GameObject go) {
		return go.GetComponent<MonoControl>();
	}
	public static SettlementMono SettlementControl(this GameObject go) {
		return go.GetComponent<SettlementMono>();
	}


	//List to list clone
	public static List<T> CloneList<T>(this List<T> importList) {
		var tempList = new List<T>();
		// An empty source still returns a new empty list, and logs an error.
		if (importList.Count > 0) {
			foreach (var thing in importList) {
				tempList.Add(thing);
			}
		} else if (importList.Count == 0) {
			Debug.LogError("Extensions::CloneList<T>(): Cloning blank list");
		}
		return tempList;
	}

	//Dict to list clone
	public static List<Value> ListValues<Key, Value>(this Dictionary<Key, Value> dictionaryIn) {
		List<Value> list = new List<Value>(dictionaryIn.Values);
		return list;
	}
	//Returns a random element from a given list
	public static T RandomThing<T>(this List<T> listIn) {
		// Roll's result is used directly as an index, so it must fall in the range 0 to Count - 1.
		// The count is cast to ushort.
		return listIn[Common.Roll((ushort)listIn.Count)];
	}

	public static T RandomThing<T>(this T[] arrayIn) {
		return arrayIn[Common.Roll((ushort)arrayIn.Length)];
	}
	public static Value RandomThing<Key, Value>(this Dictionary<Key, Value> dictionaryIn) {
		return ListValues(dictionaryIn).RandomThing();
	}
	public static void RemoveTo<T>(this List<T> source, T thingy, List<T> moveTo) {
		source.Remove(thingy);
		moveTo.Add(thingy);
	}
	public static void CheckAdd<Key,Value>(this Dictionary<Key, Value> dictIn, Key keyIn, Value valueIn) {
		if (!dictIn.ContainsKey(keyIn)) {
			dictIn.Add(keyIn, valueIn);
		} else {
			Debug.LogError("Tried to add duplicate entry to dictionary: " + keyIn);
		}
	}
}
