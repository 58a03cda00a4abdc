/*
 * Holds the shopping data in static lists (categories, SMS recipients, and saved lists of items)
 * and keeps them in ShoppingList.xml beside the executable. Creating a ShopingData resets the
 * settings to defaults and calls loadXML. loadXML first adds the general category, then reads the
 * root attributes as settings, followed by categories, SMS targets and saved lists. When the file
 * cannot be loaded or its structure is off, it adds a single default list. The mutators set
 * _changed. Save rebuilds the whole document from the lists and clears _changed only when the
 * write succeeds, and checkAutoSave saves only when both _changed and _autoSave are set.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Reflection;

namespace ShoppingList
{
	public class ShopingData
	{
		public class Item : IComparable<Item>
		{
			public string name;
			public string category;
			public string count;
			public bool isChecked;
			public int dataIndex;
			
			public Item(string name, string category, string count, bool isChecked)
			{
				this.name = name;
				this.category = category;
				this.count = count;
				this.isChecked = isChecked;
			}

			public Item(string name, string category)
			{
				this.name = name;
				this.category = category;
				this.count = "";
				this.isChecked = false;
			}

			public Item()
			{
				this.count = "";
				this.isChecked = false;
			}

			public void setChecked(bool b)
			{
				this.isChecked = b;
			}

			/// <summary>
			/// Sorts by category and then by name, both ignoring case. For example,
			/// ("Dairy","milk") comes before ("dairy","Yogurt") because the categories tie and
			/// "milk" &lt; "yogurt".
			/// </summary>
			public int CompareTo(Item obj)
			{
				int byCategory = String.Compare(this.category, obj.category, true);
				return byCategory != 0 ? byCategory : String.Compare(this.name, obj.name, true);
			}

		}

		public class Category : IComparable<Category>
		{
			public string name;
			public bool isGeneralCat;

			public Category(string name)
			{
				this.name = name;
				this.isGeneralCat = false;
			}

			/// <summary>
			/// The general category sorts ahead of every other category whatever its name, so
			/// general "Zzz" comes before "Apples". A null argument sorts first.
			/// </summary>
			public int CompareTo(Category obj)
			{
				if (null == obj) return 1;
				if (this.isGeneralCat && !obj.isGeneralCat) return -1;
				if (!this.isGeneralCat && obj.isGeneralCat) return 1;
				return String.Compare(this.name, obj.name, true);
			}
		}

		public class SMSUser
		{
			public string name;
			public string phone;

			public SMSUser(string name, string phone)
			{
				this.name = name;
				this.phone = phone;
			}
		}

		public class SavedList : IComparable<SavedList>
		{
			public string name;
			public List<Item> itemsList;
			public bool isNamedList;

			public SavedList(string name)
			{
				this.name = name;
				this.isNamedList = true;
				this.itemsList = new List<Item>();
			}

			/// <summary>
			/// The unnamed default list sorts ahead of all named lists. Named lists then sort by
			/// name, ignoring case.
			/// </summary>
			public int CompareTo(SavedList obj)
			{
				if (null == obj) return 1;
				if (!this.isNamedList && obj.isNamedList) return -1;
				if (this.isNamedList && !obj.isNamedList) return 1;
				return String.Compare(this.name, obj.name, true);
			}
		}

		/// <summary>
		/// By convention, index 0 of categoryList is the general category and index 0 of savedLists
		/// is the default list. updateLang and Save rely on these positions.
		/// </summary>
		public static List<Category> categoryList = new List<Category>();
		public static List<SMSUser> smsTargetList = new List<SMSUser>();
		public static List<SavedList> savedLists = new List<SavedList>();
		private static string _path;
		private static string _baseDir;
		/// <summary>
		/// Set by every mutator here and cleared only by a Save whose write succeeds.
		/// </summary>
		public static bool _changed;
		public static string _userSetLanguage;
		public static string _skinName;
		public static bool _hideChecked;
		public static bool _autoSave;
        public static bool _fullScreen;
        public static bool _sendOnlyCheckedSMS;
        public static string _exportFile;

		/// <summary>
		/// Removes only neighbouring entries whose category and name match exactly
		/// (case-sensitive), so the list must be sorted first to catch every duplicate. Walking
		/// from the end keeps the unvisited indices stable. For example, [A,A,B] gives i=2 (B vs A,
		/// kept), then i=1 (A vs A, removed), leaving [A,B].
		/// </summary>
		public static void removeDuplicateItems(List<Item> itemsList)
		{
			for (int i = itemsList.Count-1; i>=1; i--)
			{
				Item item = itemsList[i];
				Item prevItem = itemsList[i-1];
				if ((item.category.Equals(prevItem.category)) && (item.name.Equals(prevItem.name)))
				{
					// Item does not override Equals, so Remove finds this exact object by
					// reference, not by its field values.
					itemsList.Remove(item);
				}
			}
		}

		public static void checkAutoSave()
		{
			if (_changed && _autoSave)
			{
				Save();
			}
		}

		/// <summary>
		/// loadXML adds to the static lists without clearing them. Each construction therefore adds
		/// another general category and another copy of the saved lists.
		/// </summary>
		public ShopingData()
		{
			_changed = false;
			_userSetLanguage = "";
			_skinName = "";
			_hideChecked = false;
			_autoSave = false;
			_fullScreen = true;
            _sendOnlyCheckedSMS = false;
            _exportFile = MainWin._baseDir + "\\export.txt";
			loadXML();
		}

		/// <summary>
		/// The indices are not checked. An index out of range throws ArgumentOutOfRangeException
		/// from the list indexer.
		/// </summary>
		public static void setItemChecked(int shopingListIdx, int itemIdx, bool b)
		{
			savedLists[shopingListIdx].itemsList[itemIdx].isChecked = b;
			_changed = true;
		}

		/// <summary>
		/// Adds the default list, named from the language file's SHOPPING_LIST entry or from the
		/// English text when no language file is loaded. Clearing isNamedList makes it sort first.
		/// </summary>
		private static void createEmptyDocument()
		{
			string generalStr;
			if (null != MainWin._ini)
			{
				generalStr = MainWin._ini["common"]["SHOPPING_LIST"];
			}
			else
			{
				generalStr = "Shopping List";
			}
			SavedList shopingList = new SavedList(generalStr);
			shopingList.isNamedList = false;
			savedLists.Add(shopingList);
		}

		/// <summary>
		/// Renames only the entries at index 0. Both lists must be non-empty and MainWin._ini must
		/// be loaded.
		/// </summary>
		public static void updateLang()
		{
			savedLists[0].name = MainWin._ini["common"]["SHOPPING_LIST"];
			categoryList[0].name = MainWin._ini["common"]["GENERAL"];
		}

		public static bool loadXML()
		{
			XmlDocument xmlDoc;
			XmlNode attr;
			XmlElement docRoot, smsRoot, targetRoot;
			XmlNodeList listNodes, nodeList;
			string generalStr;

			// Create General Category
			if (null != MainWin._ini)
			{
				generalStr = MainWin._ini["common"]["GENERAL"];
			}
			else
			{
				generalStr = "General";
			}
			Category cat = new Category(generalStr);
			cat.isGeneralCat = true;
			categoryList.Add(cat);

			xmlDoc = new XmlDocument();
			// With no resolver, the document loader fetches no external resources such as DTDs.
			xmlDoc.XmlResolver = null;
			Assembly me = Assembly.GetExecutingAssembly();
			// The data file lives in the folder of the running module, which is not always the
			// same as MainWin._baseDir used for the export file.
			_baseDir = Path.GetDirectoryName(me.ManifestModule.FullyQualifiedName);
			_path = _baseDir + "\\"+"ShoppingList.xml";
			
			try
			{
				xmlDoc.Load(_path);
			}
			catch (Exception e)
			{
				// Any load failure, such as a missing file or malformed XML, leaves just the
				// general category and a new default list.
				Console.WriteLine(e.Message);
				createEmptyDocument();
				return false;
			}
			nodeList = xmlDoc.GetElementsByTagName("MyShoppingList");
			// Exactly one root element is required. Zero or several are both treated as a broken
			// file.
			if (nodeList.Count != 1)
			{
				Console.WriteLine("This is an error we should have only one MyShoppingList");
				createEmptyDocument();
				return false;
			}

			docRoot = ((XmlElement)nodeList.Item(0));
			attr = docRoot.Attributes.GetNamedItem("language");
			if (null != attr)
				ShopingData._userSetLanguage = attr.Value;
			attr = docRoot.Attributes.GetNamedItem("skin");
			// A skin is accepted only if its folder exists. Otherwise _skinName stays empty and
			// Save omits the attribute.
			if ((null != attr) && Directory.Exists(_baseDir + "//skins//"+attr.Value))
				ShopingData._skinName = attr.Value;
			attr = docRoot.Attributes.GetNamedItem("hideChecked");
			if (null != attr)
				ShopingData._hideChecked = attr.Value.Equals("T");
			attr = docRoot.Attributes.GetNamedItem("autoSave");
			if (null != attr)
				ShopingData._autoSave = attr.Value.Equals("T");
			attr = docRoot.Attributes.GetNamedItem("exportFile");
			if (null != attr)
				_exportFile = attr.Value;
			attr = docRoot.Attributes.GetNamedItem("fullScreen");
			if (null != attr)
				ShopingData._fullScreen = attr.Value.Equals("T");
            attr = docRoot.Attributes.GetNamedItem("sendOnlyCheckedSMS");
            if (null != attr)
                ShopingData._sendOnlyCheckedSMS = attr.Value.Equals("T");

			// get available categories
			nodeList = xmlDoc.GetElementsByTagName("CategoriesList");
			if (nodeList.Count != 1)
			{
				Console.WriteLine("This is an error we should have only one CategoriesList");
				createEmptyDocument();
				return false;
			}
			docRoot = ((XmlElement)nodeList.Item(0));
			nodeList = docRoot.GetElementsByTagName("Category");
			for (int i=0; i < nodeList.Count; i++)
			{
				attr = nodeList[i].Attributes.GetNamedItem("name");
				cat = new Category(attr.Value);
				categoryList.Add(cat);
			}

			// get available gsm user target
			nodeList = xmlDoc.GetElementsByTagName("SMSTargetList");
			// The SMS section is optional. When it is absent or appears more than once,
			// smsTargetList stays empty and loading continues.
			if (nodeList.Count == 1)
			{
				smsRoot = ((XmlElement)nodeList.Item(0));
				nodeList = smsRoot.GetElementsByTagName("SMSTarget");
				for (int i=0; i < nodeList.Count; i++)
				{
					string name = nodeList[i].Attributes.GetNamedItem("name").Value;
					string phone = nodeList[i].Attributes.GetNamedItem("phone").Value;
					SMSUser user = new SMSUser(name, phone);
					smsTargetList.Add(user);
				}
			}

			// get available shopping lists
			listNodes = xmlDoc.GetElementsByTagName("ShoppingList");
			// When no lists are stored, the settings and categories read above are kept and only a
			// default list is added.
			if (listNodes.Count <= 0)
			{
				Console.WriteLine("Shopping list is empty");
				createEmptyDocument();
				return false;
			}
			for (int i = 0; i < listNodes.Count; i++)
			{
				attr = listNodes[i].Attributes.GetNamedItem("name");
				SavedList shopingList = new SavedList(attr.Value);
				// The first list in the file becomes the default list, which is the one Save
				// writes first.
				if (i==0)
					shopingList.isNamedList = false;	// for the general one -> hide
				savedLists.Add(shopingList);

				// Searching from this element finds only the items inside this list, not those of
				// the other lists.
				nodeList = ((XmlElement)listNodes[i]).GetElementsByTagName("Item");
				for (int j = 0; j < nodeList.Count; j++)
				{
					Item item = new Item();
					attr = nodeList[j].Attributes.GetNamedItem("text");
					item.name = attr.Value;
					attr = nodeList[j].Attributes.GetNamedItem("category");
					item.category = attr.Value;
					attr = nodeList[j].Attributes.GetNamedItem("count");
					// "text", "category" and "checked" are read without a null check, while
					// "count" is optional and defaults to "".
					if (null == attr)
						item.count = "";
					else
						item.count = attr.Value;
					attr = nodeList[j].Attributes.GetNamedItem("checked");
					item.isChecked = attr.Value.Equals("T");
					shopingList.itemsList.Add(item);
				}
			}
			return true;
		}

		public static void addItem(List<Item> itemList, string name, string category, string count)
		{
			Item item = new Item(name, category, count, false);
			itemList.Add(item);
			_changed = true;
		}

		public static void addItem(List<Item> itemList, string name, string category)
		{
			Item item = new Item(name, category, "", false);
			itemList.Add(item);
			_changed = true;
		}

		public static void addCategory(string name)
		{
			Category cat = new Category(name);
			categoryList.Add(cat);
			_changed = true;
		}

		public static void addList(string name)
		{
			SavedList list = new SavedList(name);
			savedLists.Add(list);
			_changed = true;
		}

		/// <summary>
		/// Items are removed from the end so that no RemoveAt has to shift the remaining entries.
		/// Index 0, the default list, is not protected here.
		/// </summary>
		public static void removeList(int listIdx)
		{
			// first clear item count so the List<>.Clear actually works!
			for (int i = savedLists[listIdx].itemsList.Count-1; i >= 0; i--)
			{
				savedLists[listIdx].itemsList.RemoveAt(i);
			}
			savedLists.RemoveAt(listIdx);
			_changed = true;
		}

		public static void RemoveItem(List<Item> itemList, int idx)
		{
			itemList.RemoveAt(idx);
			_changed = true;
		}

		public static void Save()
		{
			XmlElement myShoppingListRoot, categoriesListRoot, targetListRoot, rootEntry;
			XmlDocument xmlDoc = new XmlDocument();
			XmlNode newNode = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
			xmlDoc.AppendChild(newNode);
			myShoppingListRoot = xmlDoc.CreateElement("", "MyShoppingList", "");
			myShoppingListRoot.SetAttribute("version", "1.0");
			myShoppingListRoot.SetAttribute("author", "Sample Author");
			// Language and skin are written only when set, so an empty value leaves the attribute
			// out and loading keeps the defaults.
			if (_userSetLanguage.Length > 0)
				myShoppingListRoot.SetAttribute("language", _userSetLanguage);
			if (_skinName.Length > 0)
				myShoppingListRoot.SetAttribute("skin", _skinName);
			myShoppingListRoot.SetAttribute("hideChecked", (_hideChecked) ? "T" : "F");
			myShoppingListRoot.SetAttribute("autoSave", (_autoSave) ? "T" : "F");
			myShoppingListRoot.SetAttribute("exportFile", _exportFile);
			myShoppingListRoot.SetAttribute("fullScreen", (_fullScreen) ? "T" : "F");
            myShoppingListRoot.SetAttribute("sendOnlyCheckedSMS", (_sendOnlyCheckedSMS) ? "T" : "F");

			xmlDoc.AppendChild(myShoppingListRoot);

			categoriesListRoot = xmlDoc.CreateElement("", "CategoriesList", "");
			myShoppingListRoot.AppendChild(categoriesListRoot);
			// Starts at 1 to skip the general category, which loadXML recreates from the language
			// file.
			for (int i = 1; i < categoryList.Count; i++)
			{
				Category cat = categoryList[i];
				rootEntry = xmlDoc.CreateElement("", "Category", "");
				rootEntry.SetAttribute("name", cat.name);
				categoriesListRoot.AppendChild(rootEntry);
			}

			targetListRoot = xmlDoc.CreateElement("", "SMSTargetList", "");
			myShoppingListRoot.AppendChild(targetListRoot);
			for (int i = 0; i < smsTargetList.Count; i++)
			{
				SMSUser user = smsTargetList[i];
				rootEntry = xmlDoc.CreateElement("", "SMSTarget", "");
				rootEntry.SetAttribute("name", user.name);
				rootEntry.SetAttribute("phone", user.phone);
				targetListRoot.AppendChild(rootEntry);
			}

			// Lists are written in their current order. Whatever sits at index 0 becomes the
			// default list on the next load.
			for (int j = 0; j < savedLists.Count; j++)
			{
				SavedList shopingList = savedLists[j];
				// Save each list to the document
				categoriesListRoot = xmlDoc.CreateElement("", "ShoppingList", "");
				categoriesListRoot.SetAttribute("name", shopingList.name);
				myShoppingListRoot.AppendChild(categoriesListRoot);

				for (int i = 0; i < savedLists[j].itemsList.Count; i++)
				{
					Item item = savedLists[j].itemsList[i];
					rootEntry = xmlDoc.CreateElement("", "Item", "");
					rootEntry.SetAttribute("text", item.name);
					rootEntry.SetAttribute("category", item.category);
					// Count is always written, even when empty, so a reload gives back "" rather
					// than a missing attribute.
					rootEntry.SetAttribute("count", item.count);
					rootEntry.SetAttribute("checked", (item.isChecked) ? "T" : "F");
					categoriesListRoot.AppendChild(rootEntry);
				}
			}
			try
			{
				xmlDoc.Save(_path);
				_changed = false;
			}
			catch (Exception e)
			{
				// A failed write is only logged; _changed stays set, so the changes are saved
				// again by checkAutoSave and asked about on exit.
				Console.WriteLine(e.Message);
			}
		}

		public static void About()
		{
			// A failure to show the dialog is only logged.
			try
			{
                MyMessageBox.MessageBoxShow("About", "My Shopping List 2.0\r\nBy: Sample Author\r\nauthor@mail.example\r\n(c) All Rights Reserved\r\n\r\nUsing SliderList control by Sample Contributor", "OK");
            }
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}

	}
}
