using UnityEngine;
using JsonFx.Json;

public class LevelLoader : MonoBehaviour
{
	//load resources from folder and return object has type is inputed.
	public static T ParserDataFromTxtFile<T> (string from_file_txt)
	{
		// Path is relative to a Resources folder, without extension; the cast yields null if the
		// asset is missing or not text.
		TextAsset temp = Resources.Load (from_file_txt, typeof(TextAsset)) as TextAsset;

		return JsonReader.Deserialize<T> (temp.text);
	}

	//convert type to string.
	public static string ExportDataString<T>(T inputDataObj)
	{
		return JsonWriter.Serialize(inputDataObj);
	}

	//conver string to type.
	public static T ParserDataFromJsonString<T>(string json)
	{
		return JsonReader.Deserialize<T> (json);
	}

}
