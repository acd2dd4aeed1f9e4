using UnityEngine;
using System.Linq;

namespace Util
{
	// Comma-separated lines: row 0 the header, column 0 the id.
	public class CsvLoader
	{
		string[][] cells;

		public CsvLoader(TextAsset asset)
		{
			// Trim drops the carriage return of CRLF lines.
			cells = asset.text.Split('\n').Select(line => line.Trim().Split(',')).ToArray();
		}

		public string GetDataByRowAndCol(int row, int col)
		{
			// Indices past the data throw IndexOutOfRangeException.
			return cells[row][col];
		}
	}
}
