using UnityEngine;
using JsonFx.Json;

public class LevelLoader : MonoBehaviour
{
	//load resources from folder and return object has type is inputed.
	public static T ParserDataFromTxtFile<T> (string from_file_txt)
	{
		TextAsset temp = Resources.Load (from_file_txt, typeof(TextAsset)) as TextAsset;

		T resultObj = JsonReader.Deserialize<T> (temp.text);

		return resultObj;
	}

	//convert type to string.
	public static string ExportDataString<T>(T inputDataObj)
	{
		return JsonWriter.Serialize(inputDataObj);
	}

	//conver string to type.
	public static T ParserDataFromJsonString<T>(string json)
	{
		T dataObject = JsonReader.Deserialize<T> (json);

		return dataObject;
	}

}
