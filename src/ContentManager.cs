using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton created on first access. Each config table is read once, on first use, from its
/// tab-separated text file under Resources, one row an Id.
/// </summary>
public class ContentManager
{
	private static ContentManager _instance;

	public static ContentManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = new ContentManager();
			return _instance;
		}
	}

	private Dictionary<int, LevelConfigContent> _dicLevelConfigContents;
	private Dictionary<int, GoodsConfigContent> _dicGoodsConfigContents;

	public Dictionary<int, LevelConfigContent> DicLevelConfigContents
	{
		get
		{
			if (_dicLevelConfigContents == null)
				_dicLevelConfigContents = LoadContents<LevelConfigContent>("LevelConfig");
			return _dicLevelConfigContents;
		}
	}

	public Dictionary<int, GoodsConfigContent> DicGoodsConfigContents
	{
		get
		{
			if (_dicGoodsConfigContents == null)
				_dicGoodsConfigContents = LoadContents<GoodsConfigContent>("GoodsConfig");
			return _dicGoodsConfigContents;
		}
	}

	private Dictionary<int, T> LoadContents<T>(string path) where T : BaseContent, new()
	{
		Dictionary<int, T> dic = new Dictionary<int, T>();
		TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		foreach (string line in textAsset.text.Split('\n'))
		{
			string row = line.TrimEnd('\r');
			if (row.Length == 0)
				continue;
			T content = new T();
			content.FormatTxtData(new List<string>(row.Split('\t')));
			dic[content.Id] = content;
		}
		return dic;
	}

	/// <summary>
	/// The row of that id, or null when the table has none.
	/// </summary>
	public T FindContent<T>(int id, Dictionary<int, T> dic) where T : BaseContent
	{
		T content;
		dic.TryGetValue(id, out content);
		return content;
	}

	/// <summary>
	/// All rows, in Id order.
	/// </summary>
	public List<T> DataToList<T>(Dictionary<int, T> dic) where T : BaseContent
	{
		List<T> list = new List<T>(dic.Values);
		list.Sort((a, b) => a.Id.CompareTo(b.Id));
		return list;
	}
}
