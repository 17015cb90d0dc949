/*
 * LoadCSV loads the text asset and splits it with readRows. It maps each public instance field
 * that carries CSVColumnAttributer to a header column, then builds one T per later row, converting
 * each cell with getValue. A missing asset is logged and gives an empty list, and so does an empty
 * text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

/// <summary>
/// 读取 Resources 下的 csv 表格：第一行是列名，其余每行是一条数据
/// </summary>
public static class CSVReader{

	public static List<T> LoadCSV<T>(string path) where T : new(){
		List<T> list = new List<T>();
		TextAsset textAsset = Resources.Load(path) as TextAsset;
		if(textAsset == null){
			Debug.LogError("csv is not found : " + path);
			return list;
		}
		List<List<string>> rows = readRows(textAsset.text);
		if(rows.Count == 0){
			return list;
		}

		//每个字段对应的列，表格里没有的列为 -1
		FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance);
		int[] columns = new int[fields.Length];
		for(int i = 0; i < fields.Length; i++){
			CSVColumnAttributer column = (CSVColumnAttributer)Attribute.GetCustomAttribute(fields[i], typeof(CSVColumnAttributer));
			// IndexOf needs an exact, case-sensitive match with a header cell; a name that is not
			// found also gives -1, so that field keeps its default.
			columns[i] = column == null ? -1 : rows[0].IndexOf(column.columnName);
		}

		for(int r = 1; r < rows.Count; r++){
			List<string> cells = rows[r];
			// A line with no commas and only whitespace splits into one blank cell; such rows are
			// skipped instead of adding an all-default object.
			if(cells.Count == 1 && cells[0].Trim() == string.Empty){
				continue;
			}
			T data = new T();
			for(int i = 0; i < fields.Length; i++){
				if(columns[i] < 0){
					continue;
				}
				// Rows shorter than the header give empty cells for the missing columns, so those
				// fields read as "" or zero.
				string cell = columns[i] < cells.Count ? cells[columns[i]] : string.Empty;
				fields[i].SetValue(data, getValue(cell, fields[i].FieldType));
			}
			list.Add(data);
		}
		return list;
	}

	//空单元格：字符串为 ""，数字为 0
	static object getValue(string cell, Type type){
		// Strings keep the cell exactly as read, spaces included; every other type is trimmed
		// first.
		if(type == typeof(string)){
			return cell;
		}
		cell = cell.Trim();
		if(cell == string.Empty){
			// Activator.CreateInstance gives the type's default value, 0 for int and float.
			return Activator.CreateInstance(type);
		}
		// The invariant culture means decimals use a dot, for example 0.25. Text that does not
		// convert throws here, and the exception ends the whole load.
		return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
	}

	//按行和逗号切开，引号里的逗号、换行和两个引号("")属于单元格
	static List<List<string>> readRows(string text){
		List<List<string>> rows = new List<List<string>>();
		List<string> cells = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool isQuoted = false;
		for(int i = 0; i < text.Length; i++){
			char c = text[i];
			if(isQuoted){
				// Inside quotes, a doubled quote adds one quote and skips the second, and a single
				// quote ends the quoted part. Later characters still join the same cell, so
				// "a""b",c gives the cells a"b and c.
				if(c == '"' && i + 1 < text.Length && text[i + 1] == '"'){
					cell.Append('"');
					i++;
				}else if(c == '"'){
					isQuoted = false;
				}else{
					cell.Append(c);
				}
			}else if(c == '"'){
				isQuoted = true;
			}else if(c == ','){
				cells.Add(cell.ToString());
				cell.Length = 0;
			}else if(c == '\n'){
				cells.Add(cell.ToString());
				cell.Length = 0;
				rows.Add(cells);
				cells = new List<string>();
			}else if(c != '\r'){
				cell.Append(c);
			}
		}
		// Text without a final newline still keeps its last row; after a trailing newline both
		// cell and cells are empty, so no empty row is added.
		if(cell.Length > 0 || cells.Count > 0){
			cells.Add(cell.ToString());
			rows.Add(cells);
		}
		return rows;
	}
}
