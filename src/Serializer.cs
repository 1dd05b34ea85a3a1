/*
 * Joins string or int arrays into one semicolon-separated string and splits such strings back into
 * arrays. The object persists across scene loads, and a duplicate copy destroys itself.
 */
using UnityEngine;
using System;

public class Serializer : MonoBehaviour {

	void Awake(){
		DontDestroyOnLoad(transform.gameObject);
		if (FindObjectsOfType(GetType()).Length > 1){
			Destroy(gameObject);
		}
	}

	public string SerializeStringData(string[] list) {
		string result = string.Empty;
		for (int i = 0; i < list.Length; i++){
			// No separator follows the last item, so {1,2,3} becomes "1;2;3" and an empty array
			// becomes an empty string.
			if (i == list.Length - 1){
				result += list[i];
			} else {
				result = result + list[i] + ";";
			}
		}
		return result;
	}

	public string SerializeIntData(int[] list) {
		string result = string.Empty;
		for (int i = 0; i < list.Length; i++){
			if (i == list.Length - 1){
				result += list[i].ToString();
			} else {
				result = result + list[i].ToString() + ";";
			}
		}
		return result;
	}

	public string[] DeserializeStringData(string serialized) {
		string[] parts = serialized.Split(new char[]{ ";"[0] });
		return parts;
	}

	public int[] DeserializeIntData(string serialized) {
		string[] parts = serialized.Split(new char[]{ ";"[0] });
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++){
			// int.Parse throws on an empty input or an empty segment.
			values[i] = int.Parse(parts[i]);
		}
		return values;
	}
}
