/*
 * Holds one parsed row of level settings (spawn pose, finish trigger and item transforms, a float
 * list and a scene name), which FormatTxtData fills from a list of text cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelConfigContent : BaseContent
{
	public Vector3 SpawnPointPos;
	public Vector3 SpawnPointAngle;
	public string ItemTriggerPath;
	public Vector3 FinishTriggerLocalPos;
	public Vector3 FinishTriggerLocalAngle;
	public Vector3 FinishTriggerLocalScale;
	public Vector3 CalculateItemsLoaclPos;
	public Vector3 CalculateItemsLocalAngle;
	public Vector3 CalculateItemsSacle;
	/// <summary>
	/// Starts as an empty list so it is not null before FormatTxtData runs; parsing then replaces
	/// the reference with whatever the parser returns.
	/// </summary>
	public List<float> FlagList = new List<float>();
	public string SceneName;
    /// <summary>
    /// Reads the cells by fixed position, so a row needs at least twelve entries in this column
    /// order; a shorter list makes the indexer throw, and a non-integer first cell makes int.Parse
    /// throw.
    /// </summary>
    public override void FormatTxtData(List<string> rowData)
    {
		Id = int.Parse(rowData[0]);
		SpawnPointPos = ContentTools.FormatStringToVector3(rowData[1]);
		SpawnPointAngle = ContentTools.FormatStringToVector3(rowData[2]);
		// The path and scene name are stored as raw strings, with no parsing.
		ItemTriggerPath = rowData[3];
		FinishTriggerLocalPos = ContentTools.FormatStringToVector3(rowData[4]);
		FinishTriggerLocalAngle = ContentTools.FormatStringToVector3(rowData[5]);
		FinishTriggerLocalScale = ContentTools.FormatStringToVector3(rowData[6]);
		CalculateItemsLoaclPos = ContentTools.FormatStringToVector3(rowData[7]);
		CalculateItemsLocalAngle = ContentTools.FormatStringToVector3(rowData[8]);
		CalculateItemsSacle = ContentTools.FormatStringToVector3(rowData[9]);
		FlagList = ContentTools.FormatStringToFloatList(rowData[10]);
		SceneName = rowData[11];
	}
}
