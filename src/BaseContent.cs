using System.Collections.Generic;

/// <summary>
/// One row of a config table, keyed by its Id.
/// </summary>
public abstract class BaseContent
{
	public int Id;

	public abstract void FormatTxtData(List<string> rowData);
}
