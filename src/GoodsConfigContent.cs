using System.Collections.Generic;

/// <summary>
/// A coin pack of the shop: its store product id and product type.
/// </summary>
public class GoodsConfigContent : BaseContent
{
	public string ProductId;
	public int ProductType;

	public override void FormatTxtData(List<string> rowData)
	{
		Id = int.Parse(rowData[0]);
		ProductId = rowData[1];
		ProductType = int.Parse(rowData[2]);
	}
}
