/*
 * Stores the key/value pairs of one INI section as a dictionary. Add(string) parses a "key=value"
 * line, skips empty lines and throws on a line with no '='. ToString(key) writes one pair back out
 * in the same form.
 */
using System;
using System.Collections.Generic;

namespace Ini
{
	//This class represents a section in an INI file
	public class IniSection : Dictionary<string, string>
	{
		public void Add(string line)
		{

			if (line.Length > 0)
			{
				// Splits at the first '=', so "a=b=c" gives key "a" and value "b=c". A repeated
				// key makes Dictionary.Add throw.
				int pos = line.IndexOf('=');

				if (pos != -1)
					this.Add(line.Substring(0, pos), line.Substring(pos + 1, line.Length - pos - 1));
				else
					throw new Exception("Keys must have an equal sign.");
			}
		}

		public string ToString(string key)
		{
			return key + "=" + this[key];
		}

		public string[] GetKeys()
		{
			string[] keys = new string[this.Count];

			int i = 0;
			foreach (KeyValuePair<string, string> key in this)
			{
				keys[i] = key.Key;
				i++;
			}
			return keys;
		}

		public bool HasKey(string key)
		{
			foreach (KeyValuePair<string, string> keyPair in this)
			{
				if (keyPair.Key == key)
					return true;
			}
			return false;
		}
	}
}
