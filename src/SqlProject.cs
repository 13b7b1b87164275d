/*
 * Defines the XML layout of a project whose root element is "SQLS", with settings held as
 * attributes and checked file entries as repeated "sqlfiles" elements. The SQLFiles property
 * copies between an internal ArrayList and an array, which XmlSerializer reads and writes.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.IO;

namespace SQLS
{
	[XmlRoot("SQLS")]
	public class SqlProject
	{
		[XmlAttribute("ovsc")]
		public string OvscCode;
		[XmlAttribute("description")]
		public string Description;
		[XmlAttribute("sqlserver")]
		public string SQLServer;
		[XmlAttribute("database")]
		public string Database;
		[XmlAttribute("inputpath")]
		public string InputPath;
		[XmlAttribute("outputpart")]
		public string OutputPath;
		[XmlAttribute("clearoutput")]
		public bool ClearOutput;
		[XmlAttribute("orderby")]
		public bool OrderByPrefix;
		[XmlAttribute("useinput")]
		public bool UseInput;
		private ArrayList _SQLFiles;

		public SqlProject()
		{
			_SQLFiles = new ArrayList();
		}
		[XmlElement("sqlfiles")]
		public SQLFile[] SQLFiles
		{
			get
			{
				// Each get builds a new array, so changing the returned array never adds or
				// removes list entries.
				SQLFile[] sqlarray = new SQLFile[_SQLFiles.Count];
				_SQLFiles.CopyTo(sqlarray);
				return sqlarray;
			}
			set
			{
				// A null assignment keeps the current entries instead of clearing them.
				if (value == null) return;
				_SQLFiles.Clear();
				foreach (SQLFile File in value) _SQLFiles.Add(File);
			}
		}
		public int AddItem(SQLFile SQLFile)
		{
			// Returns the new entry's zero-based index in the list.
			return _SQLFiles.Add(SQLFile);
		}
	}
	public class SQLFile
	{
		[XmlAttribute("filename")]
		public string filename;
		[XmlAttribute("ischecked")]
		public bool ischecked;
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create entries while reading.
		/// </summary>
		public SQLFile() { }
		public SQLFile(string FileName, bool Checked)
		{
			filename = FileName;
			ischecked = Checked;
		}
	}
}
