using System;
using System.IO;
using System.Collections.Generic;


namespace Ini
{
	/// <summary>
	/// Maps section names to IniSection. Lookups are case sensitive under the default string
	/// comparer.
	/// </summary>
	public class IniFile : Dictionary < string, IniSection >
	{

		#region Private Members
		private string _FileName;

		/// <summary>
		/// Get the file name
		/// </summary>
		public string FileName
		{
			get
			{
				return _FileName;
			}
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Creates an empty INI file object connected to the specified file
		/// Does not load the file.
		/// </summary>
		/// <param name="file">file path</param>
		public IniFile(string file)
		{
			_FileName = file;
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Adds a section with formating
		/// </summary>
		/// <param name="line">The section name</param>
		/// <returns>The section name added</returns>
		public string Add(string line)
		{
			// TrimStart and TrimEnd remove every leading and trailing bracket, so "[[a]]" becomes
			// "a". Dictionary.Add throws if the section already exists.
			if (line.StartsWith("["))
				line = line.TrimStart(new char[] { '[' });
			if (line.EndsWith("]"))
				line = line.TrimEnd(new char[] { ']' });
			Add(line, new IniSection());
			return line;
		}

		/// <summary>
		/// Loads the file from the member FileName
		/// </summary>
		public bool Load()
		{
			// A missing file counts as success and leaves the contents unchanged.
			if (!Exists(_FileName))
				return true;
			// Any failure, such as a duplicate section or a key before the first section, returns
			// false. Sections read before the failure stay loaded, and the file is closed.
			StreamReader sr = null;
			try
			{
				sr = new StreamReader(_FileName);
				string line;
				string currentSection = "";
				// Lines that start with '#' or are blank are skipped. The '#' test is made before
				// trimming, so an indented '#' line is not treated as a comment.
				while (sr.Peek() != -1)
				{
					line = sr.ReadLine();
					//skipwhite space lines
					if (!(line.StartsWith("#") || line.Trim().Length == 0))
					{
						//if it is a section, try to find or add it
						if ((line.StartsWith("[")) && (line.EndsWith("]")))
							currentSection = Add(line);
						//if a section current exists
						else if (currentSection.Length != 0)
							//try and add it
							this[currentSection].Add(line);
						else
							throw new Exception("Ini file must start with a section.");
					}
				}
				sr.Close();
				sr.Dispose();
				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				if (sr != null) sr.Dispose();
			}
		}

		/// <summary>
		/// Loads the content of the file into this IniFile
		/// Any new sections / keys are added.  Any existing are skipped.
		/// </summary>
		/// <param name="fileName">The path to the file to load</param>
		/// <returns>True for a success, false otherwise</returns>
		public bool Merge(string fileName)
		{
			if (!Exists(fileName))
				return true;
			StreamReader sr = null;
			try
			{
				sr = new StreamReader(fileName);
				string line;
				string currentSection = "";
				while (sr.Peek() != -1)
				{
					line = sr.ReadLine();
					//skipwhite space lines
					if (!(line.StartsWith("#") || line.Trim().Length == 0))
					{
						//if it is a section, try to find or add it
						if ((line.StartsWith("[")) && (line.EndsWith("]")))
						{
							// Sections that are already present are not added again. Keys that
							// cannot be added are skipped.
							if (!HasSection(line))
							{
								try
								{
									currentSection = Add(line);
								}
								catch
								{
									// If adding fails, the stripped name still becomes the current
									// section, so the keys that follow go into it.
									if (line.StartsWith("["))
										currentSection = line.TrimStart(new char[] { '[' });
									if (currentSection.EndsWith("]"))
										currentSection = currentSection.TrimEnd(new char[] { ']' });
								}
							}
						}
						else
						{
							//if a section current exists
							if (currentSection.Length != 0)
							{
								try
								{
									//try and add it
									this[currentSection].Add(line);
									continue;
								}
								catch
								{
									continue;
								}
							}
							else
								throw new Exception("Ini file must start with a section.");
						}
					}
				}
				sr.Close();
				sr.Dispose();
				return true;
			}
			catch (Exception exp)
			{
				Console.WriteLine(exp.Message);
				return false;
			}
			finally
			{
				if (sr != null) sr.Dispose();
			}
		}

		/// <summary>
		/// Saves the changes from the member FileName
		/// </summary>
		/// <returns>True for success, false for failure</returns>
		public bool Save()
		{
			try
			{
				// Overwrites the whole file with a blank line after each section. Comments from
				// the loaded file are not written back.
				StreamWriter sw = new StreamWriter(_FileName);
				foreach (string SectionName in Keys)
				{
					sw.WriteLine("[" + SectionName + "]");
					foreach (string KeyName in this[SectionName].Keys)
					{
						sw.WriteLine(KeyName + "=" + this[SectionName][KeyName]);
					}
					sw.WriteLine();
					sw.Flush();
				}
				sw.Close();
				sw.Dispose();
				return true;
			}
			catch
			{
				return false;
			}

		}

		/// <summary>
		/// Determines if the file exists
		/// </summary>
		/// <param name="fileName">The file path to the file</param>
		/// <returns>true if exists, false otherwise</returns>
		public bool Exists(string fileName)
		{
			return File.Exists(fileName);
		}

		/// <summary>
		/// Deletes the ini file configured from the member FileName
		/// </summary>
		/// <returns>True for success, false otherwise</returns>
		public bool Delete()
		{
			try
			{
				File.Delete(_FileName);
				// The contents in memory are cleared only after the file has been deleted.
				this.Clear();
				return true;
			}
			catch
			{
				return false;
			}
		}

        /// <summary>
        /// Moves the file to the path specified and then sets the member equal to the path
        /// </summary>
        /// <param name="path">file path</param>
        /// <returns>True for success, false otherwise</returns>
        public bool Move(string path)
        {
            try 
	        {	        
		        File.Move(_FileName, path);
                // The file name changes only after the move succeeds.
                _FileName = path;
                return true;
	        }
	        catch
	        {
		        return false;
	        }
        }

		/// <summary>
		/// Gets an array of the sections as strings.
		/// </summary>
		/// <returns></returns>
		public string[] GetSections()
		{
			string[] sections = new string[this.Count];
			int i = 0;
			foreach (KeyValuePair<string, IniSection> kvp in this)
			{
				sections[i] = kvp.Key;
				i++;
			}
			return sections;
		}

		/// <summary>
		/// Exact, case-sensitive match on the stored name, which has no brackets.
		/// </summary>
		public bool HasSection(string section)
		{
			foreach (KeyValuePair<string, IniSection> kvp in this)
			{
				if (kvp.Key == section)
					return true;
			}
			return false;
		}
		#endregion

	}
}
