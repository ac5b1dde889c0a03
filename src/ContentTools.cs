using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Turns the cells of a config table into values. Numbers are read in the invariant culture and
/// separated by commas.
/// </summary>
public class ContentTools
{
	/// <summary>"x,y,z" to a Vector3.</summary>
	public static Vector3 FormatStringToVector3(string data)
	{
		List<float> values = FormatStringToFloatList(data);
		return new Vector3(values[0], values[1], values[2]);
	}

	/// <summary>"a,b,c" to a list of floats; an empty cell gives an empty list.</summary>
	public static List<float> FormatStringToFloatList(string data)
	{
		List<float> values = new List<float>();
		foreach (string item in data.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
		{
			values.Add(float.Parse(item, CultureInfo.InvariantCulture));
		}
		return values;
	}
}
