/*
 * Holds the header name that CSVReader matches exactly, case included, when filling a marked
 * field.
 */
using System;

/// <summary>
/// 表格的列名：CSVReader 按列名把单元格填进带这个标记的字段
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class CSVColumnAttributer : Attribute{

	public string columnName;

	public CSVColumnAttributer(string columnName){
		this.columnName = columnName;
	}
}
