/*
 * Saves and loads string-keyed dictionaries as JSON through Newtonsoft.Json, one file per name in
 * a Data folder under the persistent data path. Save creates that folder first and overwrites any
 * earlier file of the same name.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

//名前付きのJSON保存データ：persistentDataPath/Data/名前 に1件1ファイル
public static class JsonSerializer
{
	static string path (string name)
	{
		return Application.persistentDataPath + "/Data/" + name;
	}

	public static void Save (Dictionary<string, object> data, string name)
	{
		Directory.CreateDirectory (Application.persistentDataPath + "/Data");
		File.WriteAllText (path (name), JsonConvert.SerializeObject (data));
	}

	//保存が無ければnull
	public static Dictionary<string, object> Load (string name)
	{
		if (!File.Exists (path (name))) {
			return null;
		}
		return JsonConvert.DeserializeObject<Dictionary<string, object>> (File.ReadAllText (path (name)));
	}
}
