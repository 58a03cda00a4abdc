/*
 * Exercises the Import and Export menu entries against text files. Import writes the given text to
 * a temporary file, picks that file in the file dialog and returns the message box's text. List
 * flattens a saved list to 'category,count,name' entries joined by ';'.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace ShoppingList.Tests
{
    /// <summary>
    /// Menu > Import and Menu > Export.
    /// </summary>
    public class ImportExportTests : UiTest
    {
        private static string Import(MainWin main, string text)
        {
            string file = Path.Combine(Path.GetTempPath(), "shopping-import.txt");
            File.WriteAllText(file, text);
            string message = null;
            Ui.Drive(() => Ui.Menu(main, "menuImport"),
                Ui.On("DialogForm", dialog => Ui.OpenFile(dialog, file)),
                Ui.Box(seen => message = seen));
            File.Delete(file);
            return message;
        }

        private static string List(string name)
        {
            return string.Join(";", ShopingData.savedLists.Single(l => l.name == name).itemsList.Select(i => i.category + "," + i.count + "," + i.name));
        }

        [Fact]
        public void ImportMergesTheListsAndSaysHowMany()
        {
            MainWin main = App.Start();
            ShopingData.addList("Weekend");
            ShopingData.addItem(ShopingData.savedLists[1].itemsList, "Bread", "Bakery", "");
            // The input mixes a comment, a comma after a list name, a bullet before an item, a
            // comma inside a name, a blank line and an item with no category or count. Bread is
            // already in Weekend and is not added twice, yet it counts among the three items.
            string message = Import(main, "# exported lists\nDatabase: Weekend,\nBakery,,Bread\n• Dairy,2,Milk, low fat\n\nDatabase: Party\nChips\n");
            Assert.Equal("Import||Import finished.|Lists: 2|Items: 3", message);
            Assert.Equal("Bakery,,Bread;Dairy,2,Milk, low fat", List("Weekend"));
            // An item without commas falls into General with an empty count.
            Assert.Equal("General,,Chips", List("Party"));
            Assert.Equal(new[] { "General", "Bakery", "Dairy" }, ShopingData.categoryList.Select(c => c.name));
        }

        [Fact]
        public void AnItemBeforeAnyDatabaseLineIsAnImportError()
        {
            MainWin main = App.Start();
            string message = Import(main, "Dairy,2,Milk\nDatabase: Weekend\n");
            Assert.Equal("Import error||The file must start with a \"Database:\" line.", message);
            // The error leaves the lists as they were.
            Assert.Single(ShopingData.savedLists);
        }

        [Fact]
        public void ExportWritesEveryListInTheImportFormatAndSaysWhere()
        {
            MainWin main = App.Start();
            ShopingData.addItem(ShopingData.savedLists[0].itemsList, "Milk", "Dairy", "2");
            ShopingData.addList("Weekend");
            ShopingData.addItem(ShopingData.savedLists[1].itemsList, "Chips", "General", "");
            string message = null;
            Ui.Drive(() => Ui.Menu(main, "menuExport"), Ui.Box(seen => message = seen));
            Assert.EndsWith("export.txt", message);
            // Each list is written as its 'Database:' line followed by one 'category,count,name'
            // line per item, the form Import reads.
            Assert.Equal("Database: Shopping List\nDairy,2,Milk\nDatabase: Weekend\nGeneral,,Chips\n",
                File.ReadAllText(App.PathOf("export.txt")).Replace("\r", ""));
        }
    }
}
