/*
 * Covers the main window and its menu: starting through the program's entry point, saving and
 * reloading, choosing a language and a skin, options, About and the questions asked on Exit.
 * Reloading pairs App.Restart, which empties the in-memory lists, with App.Show, so whatever comes
 * back can only come from the saved file. Tests that add a language file or a skin remove it
 * afterwards, so later tests don't see it.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ARBOControls.PPC.SliderList;
using Xunit;

namespace ShoppingList.Tests
{
    /// <summary>
    /// The main window and its menu: start, save, language, skin, options, about and exit.
    /// </summary>
    public class MainScreenTests : UiTest
    {
        /// <summary>
        /// Field names of the five main buttons, in the order their texts are expected.
        /// </summary>
        private static readonly string[] Buttons = { "editShoppingBtn", "savedListsBtn", "categoriesBtn", "smsPeopleBtn", "goShoppingBtn" };

        [Fact]
        public void StartOpensTheMainWindowInTheGreenSkinWithFiveButtonsAndItsMenu()
        {
            App.Reset();
            string[] texts = null;
            string[] menu = null;
            Color back = Color.Empty;
            // RunMain returns only once the main window closes, so the step closes it after
            // reading its texts, menu and colour.
            Ui.Drive(App.RunMain, Ui.On<MainWin>(main =>
            {
                texts = Buttons.Select(b => App.Button(main, b).Text).ToArray();
                menu = main.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray();
                back = main.BackColor;
                main.Close();
            }));
            Assert.Equal(new[] { "Edit shopping list", "Saved lists", "Categories", "SMS recipients", "Go shopping" }, texts);
            Assert.Equal(new[] { "Exit", "Menu" }, menu);
            // This ARGB value is the background of the Green skin, the skin a fresh start uses.
            Assert.Equal(Color.FromArgb(unchecked((int)0xFFE8F5E0)), back);
        }

        [Fact]
        public void SaveWritesTheFileThatTheNextStartLoads()
        {
            MainWin main = App.Start();
            ShopingData.addList("Weekend");
            ShopingData.addItem(ShopingData.savedLists[1].itemsList, "Milk", "Dairy", "2");
            ShopingData.addCategory("Dairy");
            ShopingData.smsTargetList.Add(new ShopingData.SMSUser("Ann", "555"));
            ShopingData._autoSave = true;
            ShopingData._exportFile = "/tmp/lists.txt";
            Ui.Menu(main, "menuSave");
            main.Dispose();

            // Clearing the lists makes every value checked below come from the file menuSave
            // wrote, the autoSave option and the export path included; a freshly loaded state
            // counts as unchanged.
            App.Restart();
            main = App.Show();
            Assert.Equal(new[] { "Shopping List", "Weekend" }, ShopingData.savedLists.Select(l => l.name));
            ShopingData.Item milk = ShopingData.savedLists[1].itemsList.Single();
            Assert.Equal(("Milk", "Dairy", "2"), (milk.name, milk.category, milk.count));
            Assert.Equal(new[] { "General", "Dairy" }, ShopingData.categoryList.Select(c => c.name));
            Assert.Equal("555", ShopingData.smsTargetList.Single().phone);
            Assert.True(ShopingData._autoSave);
            Assert.Equal("/tmp/lists.txt", ShopingData._exportFile);
            Assert.False(ShopingData._changed);
            main.Dispose();
        }

        [Fact]
        public void PickingALanguageChangesTheTextsAndIsRemembered()
        {
            string file = App.PathOf(Path.Combine("lang", "testish.ini"));
            // The file supplies a language name and only two texts; anything it doesn't translate
            // stays in English, as 'Saved lists' shows.
            File.WriteAllText(file, "[general]\nlanguage=Testish\ntranslatedBy=Tester\n[common]\nEDIT_SHOPPING_LIST=Edit the list\n[menu]\nEXIT=Quit\n");
            try
            {
                MainWin main = App.Start();
                string[] names = null;
                Ui.Drive(() => Ui.Menu(main, "menuLanguage"), Ui.On<Settings>(settings =>
                {
                    SliderList list = Ui.List(settings);
                    names = Ui.Rows<HeadlineRadioItem>(list).Select(r => r.HeadlineText).ToArray();
                    Ui.Tap(list, Ui.Rows<HeadlineRadioItem>(list).Single(r => r.HeadlineText == "Testish"));
                }));
                // The language is listed under the name in its general section, 'Testish', while
                // the stored setting is its file name, testish.ini.
                Assert.Equal(new[] { "English", "Testish" }, names);
                Assert.Equal("Edit the list", App.Button(main, "editShoppingBtn").Text);
                Assert.Equal("Saved lists", App.Button(main, "savedListsBtn").Text);
                Assert.Equal("Quit", main.Menu.MenuItems[0].Text);
                Ui.Menu(main, "menuSave");
                main.Dispose();

                App.Restart();
                main = App.Show();
                Assert.Equal("testish.ini", ShopingData._userSetLanguage);
                Assert.Equal("Edit the list", App.Button(main, "editShoppingBtn").Text);
                main.Dispose();
            }
            finally
            {
                // Removing the file keeps Testish out of the language list in later tests.
                File.Delete(file);
            }
        }

        [Fact]
        public void LeavingLanguageWithCancelKeepsTheStoredLanguage()
        {
            MainWin main = App.Start();
            ShopingData._userSetLanguage = "language.ini";
            // Leaving with Back chooses nothing: the stored language stays, and nothing counts as
            // changed.
            Ui.Drive(() => Ui.Menu(main, "menuLanguage"), Ui.On<Settings>(settings => Ui.Menu(settings, "menuBack")));
            Assert.Equal("language.ini", ShopingData._userSetLanguage);
            Assert.False(ShopingData._changed);
            main.Dispose();
        }

        [Fact]
        public void PickingASkinRestylesTheMainWindowAndTinyFontsEndWithTheSkin()
        {
            using (new App.Skin("Tiny", "tiny", "1", "FF000080"))
            {
                MainWin main = App.Start();
                // The size before any skin change is the reference for both the tiny font and the
                // restored one.
                float boldSize = App.Button(main, "editShoppingBtn").Font.Size;
                string[] groups = null;
                Ui.Drive(() => Ui.Menu(main, "menuSelectSkin"), Ui.On<SelectSkin>(skins =>
                {
                    SliderList list = Ui.List(skins);
                    groups = list.Items.OfType<GroupItem>().Select(g => g.Text + ":" + string.Join(",", g.SubItems.OfType<HeadlineRadioItem>().Select(r => r.HeadlineText))).ToArray();
                    Ui.Tap(list, Ui.Rows<HeadlineRadioItem>(list).Single(r => r.HeadlineText == "Tiny"));
                }));
                // Skins are grouped by their ini: Tiny sets USE_TRANSPARENCY=1 and lands under
                // transparency, and Green lands under light skins.
                Assert.Equal(new[] { "Skins using transparency:Tiny", "Light skins:Green" }, groups);
                Assert.Equal("Tiny", ShopingData._skinName);
                Assert.Equal(Color.FromArgb(unchecked((int)0xFF000080)), main.BackColor);
                Font tiny = App.Button(main, "editShoppingBtn").Font;
                // A tiny skin draws the buttons 2 smaller and in regular style, with the same
                // texts.
                Assert.Equal((boldSize - 2, FontStyle.Regular), (tiny.Size, tiny.Style));
                Assert.Equal("Edit shopping list", App.Button(main, "editShoppingBtn").Text);

                Ui.Drive(() => Ui.Menu(main, "menuSelectSkin"), Ui.On<SelectSkin>(skins =>
                    Ui.Tap(Ui.List(skins), Ui.Rows<HeadlineRadioItem>(Ui.List(skins)).Single(r => r.HeadlineText == "Green"))));
                Font bold = App.Button(main, "editShoppingBtn").Font;
                // Going back to Green restores the size and the bold style, so the tiny font lasts
                // only as long as its skin.
                Assert.Equal((boldSize, FontStyle.Bold), (bold.Size, bold.Style));
                main.Dispose();
            }
        }

        [Fact]
        public void OptionsToggleTheSettingsAndKeepTheExportPathOnBack()
        {
            MainWin main = App.Start();
            Ui.Drive(() => Ui.Menu(main, "menuOption"), Ui.On<Options>(options =>
            {
                foreach (CheckItem toggle in Ui.Rows<CheckItem>(Ui.List(options)))
                    Ui.Tap(Ui.List(options), toggle, 10);
                Ui.Get<MyManilaTextBox>(options, "pathText").Text = "/tmp/out.txt";
                // The path is typed and the screen rotated before Back, and the typed path must
                // survive both.
                Ui.Rotate(options);
                Ui.Menu(options, "menuBack");
            }));
            Assert.True(ShopingData._autoSave);
            Assert.False(ShopingData._fullScreen);
            Assert.True(ShopingData._sendOnlyCheckedSMS);
            Assert.Equal("/tmp/out.txt", ShopingData._exportFile);
            main.Dispose();
        }

        [Fact]
        public void AboutOpensAndClosesWithItsButton()
        {
            MainWin main = App.Start();
            string header = null;
            Ui.Drive(() => Ui.Menu(main, "menuAbout"), Ui.Box(seen => header = seen));
            Assert.StartsWith("About|", header);
            main.Dispose();
        }

        [Fact]
        public void ExitWithChangesAsksAndSavesOnSave()
        {
            App.Reset();
            string header = null;
            Ui.Drive(App.RunMain,
                Ui.On<MainWin>(main =>
                {
                    ShopingData.addList("Weekend");
                    Ui.Menu(main, "menuExit");
                }),
                Ui.Box(seen => header = seen, MyMessageBox.Result.LeftButton));
            // The left button is Save, so the file written on exit holds the new list.
            Assert.Equal("Save changes||Do you want to save your changes?", header);
            Assert.Contains("Weekend", File.ReadAllText(App.PathOf("ShoppingList.xml")));
        }

        [Fact]
        public void ExitAnsweredNoOrWithAutoSaveAsksNothingMore()
        {
            MainWin main = App.Start();
            ShopingData.addList("Weekend");
            // Answering with the right button closes without saving: the window is disposed, and
            // no file is written.
            Ui.Drive(() => Ui.Menu(main, "menuExit"), Ui.Box(seen => { }, MyMessageBox.Result.RightButton));
            Assert.True(main.IsDisposed);
            Assert.False(File.Exists(App.PathOf("ShoppingList.xml")));

            main = App.Start();
            ShopingData._autoSave = true;
            ShopingData.addList("Weekend");
            // With autoSave on, Exit asks nothing, so no box step is given, and the file holds the
            // list.
            Ui.Drive(() => Ui.Menu(main, "menuExit"));
            Assert.True(main.IsDisposed);
            Assert.Contains("Weekend", File.ReadAllText(App.PathOf("ShoppingList.xml")));
        }

        [Fact]
        public void AnAutoSaveThatCannotWriteTheFileLeavesTheChangesToAskAboutOnExit()
        {
            MainWin main = App.Start();
            // A directory in place of the file makes writing the file fail.
            Directory.CreateDirectory(App.PathOf("ShoppingList.xml"));
            try
            {
                ShopingData._autoSave = true;
                ShopingData.addList("Weekend");
                string header = null;
                Ui.Drive(() => Ui.Menu(main, "menuExit"), Ui.Box(seen => header = seen, MyMessageBox.Result.RightButton));
                // The failed auto-save leaves the change pending, so Exit still asks; the right
                // button then leaves without saving.
                Assert.Equal("Save changes||Do you want to save your changes?", header);
            }
            finally
            {
                // The directory has to go, or later tests could neither load nor save the file.
                Directory.Delete(App.PathOf("ShoppingList.xml"));
            }
        }
    }
}
