/*
 * Converts between a dictionary and parallel key and value arrays. Building a dictionary pairs
 * entries by index up to the length of the shorter array, and a repeated key keeps its last value.
 */
using System.Collections.Generic;
using UnityEngine;

public class DictionarySerializerUtil<K, T> {
	public static Dictionary<K, T> BuildDictionaryFromLists(K[] keys, T[] values) {
		int size = keys.Length;
		if (values.Length < keys.Length) size = values.Length; 
		Dictionary<K, T>  dictionary = new Dictionary<K, T>();
		for(int i = 0; i < size; i++) {
			dictionary[keys[i]] = values[i];
		}
		return dictionary;
	}

	public static void BuildListsFromDictionary(Dictionary<K, T> input, out K[] keys, out T[] values) {
		List<K>  keyList  = new List<K>();
		List<T>  valueList  = new List<T>();
		foreach (K key in input.Keys) {
			keyList.Add(key);
			valueList.Add(input[key]);
		}
		keys = keyList.ToArray();
		values = valueList.ToArray();
	}
}
