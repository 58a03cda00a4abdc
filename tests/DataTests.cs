/*
 * Checks the rules the screens rest on: how items, categories and saved lists sort, what a missing
 * or unreadable saved file falls back to, how IniFile reads and merges, and how a skin's ini
 * settings turn into colours and fonts. Skins come from App.Skin, which copies the Green images
 * and is deleted when disposed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Ini;
using Xunit;

namespace ShoppingList.Tests
{
    /// <summary>
    /// The rules the jobs rest on: item order, the saved file, the ini files and the skins.
    /// </summary>
    public class DataTests : UiTest
    {
        [Fact]
        public void ItemsSortByCategoryThenNameAndOnlyExactNeighboursAreDuplicates()
        {
            List<ShopingData.Item> items = new List<ShopingData.Item>
            {
                new ShopingData.Item("pear", "Fruit"),
                new ShopingData.Item("Apple", "fruit"),
                new ShopingData.Item("Milk", "Dairy"),
                new ShopingData.Item("Cheese", "Dairy"),
                new ShopingData.Item("Milk", "Dairy"),
            };
            // Sorting orders by category, then by name, which puts both Milk rows side by side so
            // removeDuplicateItems can drop one; 'fruit Apple' and 'Fruit pear' differ, so both
            // stay.
            items.Sort();
            ShopingData.removeDuplicateItems(items);
            Assert.Equal(new[] { "Dairy Cheese", "Dairy Milk", "fruit Apple", "Fruit pear" }, items.Select(i => i.category + " " + i.name));

            List<ShopingData.Category> categories = new List<ShopingData.Category> { new ShopingData.Category("bread"), new ShopingData.Category("Zucchini"), new ShopingData.Category("Apples") };
            // A general category goes first whatever its name, so Zucchini leads and the others
            // follow by name.
            categories[1].isGeneralCat = true;
            categories.Sort();
            Assert.Equal(new[] { "Zucchini", "Apples", "bread" }, categories.Select(c => c.name));

            List<ShopingData.SavedList> lists = new List<ShopingData.SavedList> { new ShopingData.SavedList("b"), new ShopingData.SavedList("Z"), new ShopingData.SavedList("a") };
            // Likewise the unnamed list leads the named ones.
            lists[1].isNamedList = false;
            lists.Sort();
            Assert.Equal(new[] { "Z", "a", "b" }, lists.Select(l => l.name));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("<MyShoppingList><CategoriesList>")]
        [InlineData("<MyShoppingList skin=\"Gone\"><CategoriesList/></MyShoppingList>")]
        public void AMissingBrokenOrEmptyFileStartsWithTheDefaults(string content)
        {
            App.Reset();
            // The cases are no file, XML cut off mid-element, and valid XML that names a skin
            // which doesn't exist and holds no categories.
            if (content != null)
                File.WriteAllText(App.PathOf("ShoppingList.xml"), content);
            App.Show();
            Assert.Equal("Shopping List", ShopingData.savedLists.Single().name);
            Assert.False(ShopingData.savedLists[0].isNamedList);
            Assert.Equal("General", ShopingData.categoryList.Single().name);
            Assert.Equal("", ShopingData._skinName);
            Assert.True(ShopingData._fullScreen);
            Assert.False(ShopingData._autoSave || ShopingData._hideChecked || ShopingData._sendOnlyCheckedSMS || ShopingData._changed);
            // Separators are made '/' so the stored path compares equal to App.PathOf's.
            Assert.Equal(App.PathOf("export.txt"), ShopingData._exportFile.Replace('\\', '/'));
        }

        [Fact]
        public void IniLoadSkipsCommentsAndFailsOnAKeyBeforeAnySection()
        {
            string file = Path.GetTempFileName();
            // Comment and blank lines are skipped, 'URL=a=b' keeps 'a=b' as its value, and
            // '[[menu]]' still opens section menu, as the next assert expects.
            File.WriteAllText(file, "# comment\n\n[common]\nA=1\nURL=a=b\n[[menu]]\nB=2\n");
            IniFile ini = new IniFile(file);
            Assert.True(ini.Load());
            Assert.Equal(("1", "a=b", "2"), (ini["common"]["A"], ini["common"]["URL"], ini["menu"]["B"]));

            File.WriteAllText(file, "A=1\n[common]\n");
            Assert.False(new IniFile(file).Load());
            Assert.False(new IniFile(file).Merge(file));
            // Opening with FileShare.None would throw if the failed Load or Merge had left the
            // file open.
            new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            // A file that doesn't exist loads as empty and counts as success.
            Assert.True(new IniFile(file + ".missing").Load());
            File.Delete(file);
        }

        [Fact]
        public void IniMergeAddsOnlyTheMissingSectionsAndKeys()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "[common]\nA=mine\n");
            IniFile ini = new IniFile(file);
            ini.Load();
            File.WriteAllText(file, "[common]\nA=base\nB=base\n[menu]\nC=base\n");
            // A keeps 'mine' from Load; only B and the whole menu section come from the merged
            // file.
            Assert.True(ini.Merge(file));
            Assert.Equal(("mine", "base", "base"), (ini["common"]["A"], ini["common"]["B"], ini["menu"]["C"]));
            File.Delete(file);
        }

        [Theory]
        [InlineData("normal", FontStyle.Regular, false)]
        [InlineData("italic", FontStyle.Italic, false)]
        [InlineData("bold-italic", FontStyle.Bold | FontStyle.Italic, false)]
        [InlineData("tiny", FontStyle.Regular, true)]
        [InlineData("other", FontStyle.Bold, false)]
        public void SkinColoursAreArgbAndTheFontStyleFollowsTheSkinAlone(string style, FontStyle expected, bool tiny)
        {
            App.Start();
            using (new App.Skin("Tiny", "tiny", "1", "FF000080"))
            using (new App.Skin("Styled", style, "0", "00112233"))
            {
                // Tiny is loaded first, so its tiny flag has to be cleared by loading Styled; the
                // asserts must see Styled's settings alone.
                SkinSupport.LoadSkin("Tiny");
                SkinSupport.LoadSkin("Styled");
                Assert.Equal((expected, tiny), (SkinSupport._fontStyle, SkinSupport._tinyFont));
                // Colours are read as AARRGGBB: 00112233 gives alpha 0, and 80FFFFFF gives white
                // with alpha 0x80; SHOW_BG_IMAGE=0 and USE_FONT_SHADOW=0 leave no bitmap and no
                // shadow.
                Assert.Equal(Color.FromArgb(0, 0x11, 0x22, 0x33), SkinSupport._bgColor);
                Assert.Equal(Color.FromArgb(0x80, 255, 255, 255), SkinSupport._fontShadowColor);
                Assert.False(SkinSupport._useFontShadow);
                Assert.Null(SkinSupport._backgroundBmp);
            }
        }
    }
}
